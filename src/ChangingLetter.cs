/*
 * Runs a letter round while the race is live. Every fifteen seconds it picks a random letter and
 * plays its audio clip. It shows the letter in this object's Text, in a caption and in the
 * transcription image. It paints each object tagged "right" with that letter's texture and each
 * "wrong" object with a different random letter. The single index n picked in Update selects from
 * every parallel array, so abcAudio, texturas and pTexturas need an entry per letter, in the same
 * order as abecedario. All work waits on CountDown's static flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangingLetter : MonoBehaviour
{
    /// <summary>
    /// 27 entries including Ñ, so n and m range from 0 to 26.
    /// </summary>
    string[] abecedario = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "Ñ", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
    public Text accesibilidad;
    Text letra_buena;
    int n;
    public static int m;
    float t, elegido = -1;
    GameObject[] piruleta, right, wrong;
    public RawImage transcripcionLetra;
    public GameObject InitButtons;
    public AudioClip[] abcAudio;
    GameObject sonido;
    public Texture[] texturas;
    public Texture[] pTexturas;
    public Color[] colorSet;

    private void Awake()
    {
        // The tagged objects are collected once. Ones destroyed later stay in the arrays and
        // compare equal to null, which the loops skip.
        right = GameObject.FindGameObjectsWithTag("right");
        wrong = GameObject.FindGameObjectsWithTag("wrong");
        // A duration of zero hides the transcription image at once, before any letter has been
        // chosen.
        transcripcionLetra.CrossFadeAlpha(0, 0, false);
        InitButtons.SetActive(true);
    }

    private void Update()
    {
        if (CountDown.EndCount == true && CountDown.endGame == false)
        {
            // Time.time is cut to whole seconds, so the pick runs once in each second that is a
            // multiple of 15, e.g. 30 or 45.
            t = (int)Time.time;

            // Time.time counts from application start, not from scene load, so after a reload the
            // first pick waits for the next multiple of 15. elegido holds the last second already
            // used.
            if ((t % 15) == 0 && t != elegido)
            {
                elegido = t;
                n = UnityEngine.Random.Range(0, abecedario.Length);
                GetComponent<AudioSource>().clip = abcAudio[n];
                GetComponent<AudioSource>().Play();
                GetComponent<AudioSource>().loop = false;
                InitButtons.SetActive(false);

                letra_buena = GetComponent<Text>();
                letra_buena.text = abecedario[n];
                transcripcionLetra.texture = pTexturas[n];

                AccesibilidadSonido();

                for (int i = 0; i < right.Length; i++)
                {
                    if (right[i] != null)
                        right[i].GetComponent<Renderer>().material.mainTexture = texturas[n];
                }

                for (int j = 0; j < wrong.Length; j++)
                {
                    if (wrong[j] != null)
                    {
                        // m is static and is rerolled until it differs from n, so a wrong object
                        // never shows the correct letter. Wrong objects may still share letters
                        // with each other.
                        m = UnityEngine.Random.Range(0, abecedario.Length);

                        while (m == n)
                        {
                            m = UnityEngine.Random.Range(0, abecedario.Length);
                        }
                        wrong[j].GetComponent<Renderer>().material.mainTexture = texturas[m];
                    }
                }
            }

            if (Input.GetKeyDown("space"))
            {
                tiempo_transcripcionLetra();
            }
        }
    }

    public void tiempo_transcripcionLetra()
    {
        StartCoroutine(MuestraTranscripcion());
    }

    public IEnumerator MuestraTranscripcion()
    {
        transcripcionLetra.CrossFadeAlpha(1, 0.1f, false);
        yield return new WaitForSeconds(2f);
        // After the two-second wait a zero duration hides the image instantly, so it appears for
        // about two seconds per space press.
        transcripcionLetra.CrossFadeAlpha(0, 0, false);
    }

    public void AccesibilidadSonido()
    {
        StartCoroutine(MuestraSonido());
    }

    public IEnumerator MuestraSonido()
    {

        accesibilidad.text = "[ SONIDO: " + abecedario[n]+ " ]";
        yield return new WaitForSeconds(3f);
        accesibilidad.text = string.Empty;
    }
}
