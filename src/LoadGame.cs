/*
 * Handles the menu buttons. Awake hides the credits and help panels and caches this object's
 * AudioSource, which every handler needs. Each handler then shows or hides panels and plays the
 * same click clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadGame : MonoBehaviour
{
    public GameObject credits;

    public GameObject help;

    AudioSource player;

    public AudioClip sound;
 	
    private void Awake()
    {
        credits.SetActive(false);
        help.SetActive(false);
        player = this.gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// sceneName must be a scene included in the build settings.
    /// </summary>
    public void Play(string sceneName)
    {
        // LoadScene completes in the following frame, so the click clip below is still started on
        // this object before the current scene unloads.
        SceneManager.LoadScene(sceneName);
        player.clip = sound;
        player.Play();
    }

    public void Exit()
    {
        player.Stop();
        Application.Quit();
        player.clip = sound;
        player.Play();
    }

    public void Credits()
    {
        // Credits and Help each hide the other panel, so only one is open at a time.
        help.SetActive(false);
        credits.SetActive(true);
        player.clip = sound;
        player.Play();
    }

    public void Back()
    {
        credits.SetActive(false);
        player.clip = sound;
        player.Play();
    }

    public void Help()
    {
        credits.SetActive(false);
        help.SetActive(true);
        player.clip = sound;
        player.Play();
    }

    public void HBack()
    {
        help.SetActive(false);
        player.clip = sound;
        player.Play();
    }
}
