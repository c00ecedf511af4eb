using UnityEngine;
using UnityEngine.SceneManagement;

public class RePlay : MonoBehaviour
{
    AudioSource player;

    private void Awake()
    {
        player = this.gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Reloads the named scene and plays this object's button sound.
    /// </summary>
    public void Play(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        player.Play();
    }
}
