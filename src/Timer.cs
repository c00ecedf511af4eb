/*
 * Counts race time only while the race runs and shows it as m:ss. Lollipops reads the static
 * minutos and segundos to end the game at 5:00.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text t;
    private float time;

    public static int minutos, segundos;

    void Start()
    {
        t = GetComponent<Text>();
        time = 0;
    }

    void Update()
    {
        if (CountDown.EndCount == true && CountDown.endGame == false)
        {
            time += Time.deltaTime;
            // The cast binds before the division: 125.7 s gives 125, which is 2 minutes and 5
            // seconds, shown as 2:05.
            minutos = (int)time / 60;
            segundos = (int)time % 60;

            t.text = minutos.ToString() + ":" + segundos.ToString().PadLeft(2, '0');
        }
    }
}
