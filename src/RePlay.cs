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
    /// Reloads the scene named x and plays this object's button sound.
    /// </summary>
    public void Play(string x)
    {
        SceneManager.LoadScene(x);
        player.Play();
    }
}
