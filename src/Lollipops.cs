/*
 * Keeps score and ends the game. Triggers on this object handle good lollipops (+100 points, one
 * fewer left to collect), bad ones (−100) and life-taking objects. Each hit updates the HUD texts
 * and their shadow copies, plays a clip and destroys the object hit. Game over comes from these
 * counters, from Timer reaching 5:00 or from DetecWheel's volcado. Its coroutine sets CountDown's
 * statics so every gated script stops. accesibilidad is the caption table shared with CountDown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Lollipops : MonoBehaviour
{
    /// <summary>
    /// Index 0 is a blank caption used to clear the text. Other scripts index this array by number,
    /// so entries must keep their order.
    /// </summary>
    public static string[] accesibilidad = { " ", "[ SONIDO BOTÓN ]", "[ SONIDO APLAUSO, BOCINA Y AMBIENTE PÚBLICO ]", "[ SONIDO ARRANQUE MOTOR ]", "[ SONIDO RUIDO MOTOR Y MÚSICA SIMPÁTICA DURANTE TODO EL JUEGO ]", "[ SONIDO PITIDO ]", "[ SONIDO GO ]", "[ SONIDO ERROR ]", "[ SONIDO CORRECTO ]", "[ SONIDO QUITA VIDAS ]", "[ MUSICA ALEGRE Y MÁS ACELERADA DE FIN JUEGO ]" };

    public Text Accesib;

    public GameObject soundGame;

    public GameObject soundEngineCar;

    public Text points, piruletas_b, piruletas_m,
        shadowPoints, shadowPiruletas_b, shadowPiruletas_m, gameOver;

    private int pb, pm;

    public Image masPuntos;
    public Image menosPuntos;

    public int cuentaPuntos;
    public int cuentaPiruletas_b;
    public GameObject[] controlVidas;
    private int contadorVidas;

    AudioSource player;
    public AudioClip[] soundLollipop;

    public GameObject CrossAlpha;

    public GameObject imgGameOver;

    private void Awake()
    {
        imgGameOver.SetActive(false);

        CrossAlpha.SetActive(false);

        // Starting at 500 points, five bad lollipops with no good ones bring the score to 0 and
        // end the game.
        cuentaPuntos = 500;

        // Good lollipops still to collect; reaching 0 ends the game with the winning message.
        cuentaPiruletas_b = 30;

        masPuntos.CrossFadeAlpha(0, 0, false);
        menosPuntos.CrossFadeAlpha(0, 0, false);

        contadorVidas = 0;

        // Each life-taking hit hides controlVidas[contadorVidas] before incrementing. The third
        // hit therefore uses index 2 and then trips the contadorVidas >= 3 check.
        controlVidas[contadorVidas].SetActive(true);

        pb = 0;
        pm = 0;

        Accesib.text = accesibilidad[0];

        // Sounds play on the object tagged FX, which must exist when this Awake runs.
        player = GameObject.FindGameObjectWithTag("FX").GetComponent<AudioSource>();
    }

    void Update()
    {
        if (CountDown.EndCount == true && CountDown.endGame == false)
        {
            // 5:00 holds for a whole second, from 300 s to just under 301 s of race time, so the
            // first frame in that span calls game over.
            if (Timer.minutos == 5 && Timer.segundos == 0)
            {
                InitGameOver();
            }

            if (DetecWheel.volcado == true)
            { 
                InitGameOver();

            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (CountDown.EndCount == true && CountDown.endGame == false)
        {
            if (other.tag == "piruleta_b" && this.gameObject != null)
            {
                cuentaPuntos += 100;
                cuentaPiruletas_b--;
                points.text = cuentaPuntos.ToString() + " Points";
                shadowPoints.text = cuentaPuntos.ToString() + " Points";
                mostrarSumaPuntos();
                pb++;
                piruletas_b.text = pb.ToString() + " Good";
                shadowPiruletas_b.text = pb.ToString() + " Good";
                player.clip = soundLollipop[0];
                player.Play();
                Destroy(other.gameObject);
            }
            else
            if (other.tag == "piruleta_m" && this.gameObject != null)
            {
                cuentaPuntos -= 100;
                points.text = cuentaPuntos.ToString() + " Points";
                shadowPoints.text = cuentaPuntos.ToString() + " Points";
                mostrarRestaPuntos();
                pm++;
                piruletas_m.text = pm.ToString() + " Bad";
                shadowPiruletas_m.text = pm.ToString() + " Bad";
                player.clip = soundLollipop[2];
                player.Play();
                Destroy(other.gameObject);
            }
            else
            if (other.tag == "quitavidas" && this.gameObject != null)
            {
                controlVidas[contadorVidas].SetActive(false);
                contadorVidas++;
                player.clip = soundLollipop[1];
                player.Play();
                InitQuitaVidas();
                Destroy(other.gameObject);
            }

            // This is checked after every trigger, whatever its tag. The order of causes here does
            // not decide the message; StartInitGameOver does.
            if (cuentaPiruletas_b <= 0 || cuentaPuntos <= 0 || contadorVidas >= 3)
            {
                InitGameOver();
            }
        }
    }

    public void mostrarSumaPuntos()
    {
        StartCoroutine(SumaPuntos());
    }

    public IEnumerator SumaPuntos()
    {
        masPuntos.CrossFadeAlpha(1, 0.1f, false);
        Accesib.text = accesibilidad[8];
        yield return new WaitForSeconds(1f);
        masPuntos.CrossFadeAlpha(0, 0, false);
        Accesib.text = accesibilidad[0];
    }

    public void mostrarRestaPuntos()
    {
        StartCoroutine(RestaPuntos());
    }

    public IEnumerator RestaPuntos()
    {
        menosPuntos.CrossFadeAlpha(1, 0.1f, false);
        Accesib.text = accesibilidad[7];
        yield return new WaitForSeconds(1f);
        menosPuntos.CrossFadeAlpha(0, 0, false);
        Accesib.text = accesibilidad[0];
    }

    public void InitQuitaVidas()
    {
        StartCoroutine(QuitaVidas());
    }

    public IEnumerator QuitaVidas()
    {
        Accesib.text = accesibilidad[9];
        yield return new WaitForSeconds(1f);
        Accesib.text = accesibilidad[0];
    }

    public void InitGameOver()
    {
        StartCoroutine(StartInitGameOver());
    }

    public IEnumerator StartInitGameOver()
    {


        // endGame must be set before the first yield. StartCoroutine runs the body up to its first
        // yield at once, so the guards in Update and OnTriggerEnter block later calls.
        // SimpleCarController also sees endGame and zeroes its inputs.
        CountDown.endGame = true;
        CountDown.EndCount = false;
        CrossAlpha.SetActive(true);
        imgGameOver.SetActive(true);

        // The first matching cause sets the message: lives, then points, then all lollipops
        // collected, then volcado, then time. If none match, gameOver keeps its existing text.
        if (contadorVidas >= 3)
        {
            gameOver.text = "Te quedaste sin vidas, inténtalo de nuevo";
        }
        else
            if (cuentaPuntos <= 0)
        {
            gameOver.text = "Te quedaste sin puntos, inténtalo de nuevo";
        }
        else
            if (cuentaPiruletas_b <= 0)
        {
            gameOver.text = "Enhorabuena, conseguiste todas las piruletas";
        }
        else
            if (DetecWheel.volcado == true)
        {
            gameOver.text = "Haz volcado el Cupcake, inténtalo de nuevo";
        }
        else if (Timer.minutos == 5 && Timer.segundos == 0)
        {
            gameOver.text = "Finalizó el tiempo, inténtalo de nuevo";
        }

        soundEngineCar.GetComponent<AudioSource>().Stop();
        soundGame.GetComponent<AudioSource>().Stop();
        yield return new WaitForSeconds(1f);
        // Entry 8 is overwritten on the next line, so entry 10 is the caption that stays. The end
        // clip is set to loop.
        Accesib.text = accesibilidad[8];
        player.clip = soundLollipop[3];
        player.Play();
        player.loop = true;
        Accesib.text = accesibilidad[10];
    }
}
