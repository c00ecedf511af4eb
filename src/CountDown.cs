/*
 * Plays the pre-race countdown as one coroutine started from Awake. It times the visuals, sounds,
 * captions and the switch from cam0 to cam1, then sets the static EndCount. ChangingLetter,
 * DetecWheel, Lollipops, SimpleCarController and Timer all wait on that flag. Captions come by
 * index from the shared Lollipops.accesibilidad table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour
{
    public Text accesibilidad;

    public GameObject[] numbersCountDown;

    AudioSource player;

    public AudioClip[] soundCountdown;

    public static bool EndCount = false;

    public static bool endGame;

    public Camera cam0;

    public Camera cam1;

    public GameObject soundGame;

    public GameObject soundEngineCar;

    private void Awake()
    {
        // Only endGame is reset here. EndCount starts false from its initializer and is set false
        // again by Lollipops at game over, which matters because static fields keep their values
        // across a scene reload.
        endGame = false;

        player = this.gameObject.GetComponent<AudioSource>();

        InitCountDown();
        // Only indices 0 to 3 are hidden here. Index 4 is switched on and off by the coroutine, so
        // the array needs at least five entries.
        for (int i = 0; i < 4; i++)
            numbersCountDown[i].SetActive(false);
    }

    public void InitCountDown()
    {
        StartCoroutine(StartCountDown());
    }

    public IEnumerator StartCountDown()
    {
        accesibilidad.text = Lollipops.accesibilidad[2];
        player.clip = soundCountdown[3];
        player.Play();
        // Timeline from Awake: beeps at 4, 5 and 6 seconds show elements 3, 2 and 1, and clip 1
        // plays at 7 s with element 0. The race starts at 8 s, engine and music start at 9 s, and
        // the last caption clears at 17 s.
        yield return new WaitForSeconds(4f);
        numbersCountDown[3].SetActive(true);
        player.PlayOneShot(soundCountdown[0], 1.0f);
        accesibilidad.text = Lollipops.accesibilidad[5];
        numbersCountDown[4].SetActive(true);
        yield return new WaitForSeconds(1f);
        numbersCountDown[3].SetActive(false);
        numbersCountDown[2].SetActive(true);
        player.PlayOneShot(soundCountdown[0], 1.0f);
        yield return new WaitForSeconds(1f);
        numbersCountDown[2].SetActive(false);
        numbersCountDown[1].SetActive(true);
        player.PlayOneShot(soundCountdown[0], 1.0f);
        yield return new WaitForSeconds(1f);
        numbersCountDown[1].SetActive(false);
        numbersCountDown[0].SetActive(true);
        player.PlayOneShot(soundCountdown[1], 1.0f);
        // This caption is replaced on the very next line, so only entry 6 is shown.
        accesibilidad.text = Lollipops.accesibilidad[0];
        accesibilidad.text = Lollipops.accesibilidad[6];
        yield return new WaitForSeconds(1f);
        // Turning EndCount true here is what lets every gated script start the race.
        EndCount = true;
        numbersCountDown[0].SetActive(false);
        accesibilidad.text = Lollipops.accesibilidad[0];
        numbersCountDown[4].SetActive(false);
        cam0.enabled = false;
        cam1.enabled = true;
        player.clip = soundCountdown[2];
        player.Play();
        accesibilidad.text = Lollipops.accesibilidad[3];
        yield return new WaitForSeconds(1f);
        soundEngineCar.GetComponent<AudioSource>().Play();
        accesibilidad.text = Lollipops.accesibilidad[0];
        soundGame.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1f);
        accesibilidad.text = Lollipops.accesibilidad[4];
        yield return new WaitForSeconds(7f);
        accesibilidad.text = Lollipops.accesibilidad[0];
    }
}
