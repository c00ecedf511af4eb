/*
 * Runs the scripts as a text game host. Start registers the scene builders, asks for the menu and
 * steps one frame so that the load happens. Main then reads one event per line. Do turns each
 * event into stub input or a message and steps a frame, and Screen prints every active object's
 * visible state. All of this works through shared statics: Engine.objects, Input, Time and
 * Application.quit.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the scripts, reads one host event a line from standard
/// input and prints what the screen shows after each.
/// </summary>
public static class Program
{
    static readonly string[] wheels = { "FR", "FL", "BR", "BL" };

    public static void Main()
    {
        // Makes float.Parse read "0.5", and the "0.00" formats write a dot, whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Console.Write(Screen());
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
            Console.Write(Screen());
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // LoadScene only sets Engine.pending; this step builds the menu at its end and wakes its
        // scripts, so the first screen reads 0.02 s.
        Engine.Step();
    }

    /// <summary>
    /// One host event; every event but wait takes one frame.
    /// </summary>
    public static void Do(string line)
    {
        string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string[] args = w.Length > 1 ? w[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
        switch (w.Length == 0 ? "" : w[0])
        {
            case "wait":
                // Run rounds seconds times 50 to frames, half to even: "wait 0.03" is 2 frames and
                // "wait 0.01" is none. It returns here because its frames are already stepped.
                Engine.Run(float.Parse(args[0]));
                return;
            case "axis":
                // Axes stay set until changed; only keys are cleared after each frame.
                Input.axes[args[0]] = float.Parse(args[1]);
                break;
            case "key":
                Input.keysDown.Add(args[0]);
                break;
            case "click":
                // Picks the first active object whose first script has a public method of that
                // name. A second word is passed as the message value, so "click Play Game" sends
                // Play with "Game".
                GameObject button = Engine.objects.Find(o => o && o.activeInHierarchy && o.GetComponent<MonoBehaviour>()?.GetType().GetMethod(args[0]) != null);
                button?.SendMessage(args[0], args.Length > 1 ? args[1] : null);
                break;
            case "hit":
                // Stands in for physics: the first active object with the tag is handed to the
                // car's scripts as the collider it touched. If none is active, only a frame
                // passes.
                GameObject touched = GameObject.FindGameObjectWithTag(args[0]);
                if (touched)
                    Find("Cupcake").SendMessage("OnTriggerEnter", touched.GetComponent<Collider>());
                break;
            case "wheels":
                // Takes four flags in FR FL BR BL order; anything but 1 means off the ground.
                for (int i = 0; i < 4; i++)
                    Find(wheels[i]).GetComponent<WheelCollider>().isGrounded = args[i] == "1";
                break;
            default:
                Console.Error.WriteLine("unknown event: " + line);
                return;
        }
        Engine.Step();
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o && o.name == name);
    }

    public static string Screen()
    {
        StringBuilder s = new StringBuilder($"-- {Time.time:0.00} s, scene {Engine.scene}\n");
        List<string> shown = new List<string>(), faces = new List<string>();
        foreach (GameObject o in Engine.objects.Where(o => o && o.activeInHierarchy))
        {
            foreach (Component c in o.components)
            {
                // Each component prints under its first matching kind; blank labels are skipped
                // and, being Text, never fall through to images.
                if (c is Camera camera && camera.enabled)
                    s.AppendLine($"camera {o.name} at {o.transform.position}, looking {o.transform.eulerAngles}");
                else if (c is WheelCollider wheel)
                    s.AppendLine($"wheel {o.name}: steer {wheel.steerAngle}, torque {wheel.motorTorque}, on ground {wheel.isGrounded}, shown turned {wheel.transform.GetChild(0).eulerAngles.y:0}");
                else if (c is Text text && !string.IsNullOrWhiteSpace(text.text))
                    s.Append("text ").Append(o.name).Append(": ").AppendLine(text.text);
                else if (c is Graphic image && !(c is Text) && image.alpha > 0)
                    s.Append("image ").AppendLine(o.name + (image is RawImage raw ? ": " + raw.texture?.name : ""));
                else if (c is AudioSource audio)
                    Sounds(s, o.name, audio);
                else if (c is Renderer renderer)
                    faces.Add(o.tag + " " + renderer.material.mainTexture.name);
            }
            // Root objects with only their Transform are bare markers, such as panels, lives or
            // countdown numbers, whose being active is what the screen shows.
            if (o.components.Count == 1 && o.transform.parent == null)
                shown.Add(o.name);
        }
        s.Append("shown: ").AppendLine(string.Join(", ", shown));
        if (faces.Count > 0)
            s.Append("lollipops: ").AppendLine(string.Join(", ", faces.GroupBy(f => f).Select(g => g.Key + " x" + g.Count())));
        return s.ToString();
    }

    static void Sounds(StringBuilder s, string name, AudioSource audio)
    {
        if (audio.isPlaying)
            s.Append("sound ").Append(name).Append(": ").Append(audio.clip?.name).AppendLine(audio.loop ? " (loop)" : "");
        if (audio.oneShot != null)
            s.Append("sound ").Append(name).Append(": ").Append(audio.oneShot.name).AppendLine(" (once)");
        // Cleared once printed, so a one-shot appears only on the screen after the frame that
        // played it.
        audio.oneShot = null;
    }
}
