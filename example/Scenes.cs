/*
 * Builds each scene as plain objects whose names, tags, parents and creation order are what the
 * scripts and host rely on. Register maps scene names to the two builders. Engine calls a builder
 * when a load takes effect and then wakes every script. The small helpers create objects, attach
 * components and placeholder assets, and Serialize sets private fields as a scene file would.
 * Scripts get their messages in the order they were added here.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The menu and game scenes, built in code as their scene files would be. Textures and sounds are
/// blank placeholders named after what they stand for.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Holds 27 letters, including Ñ; the three arrays below are built in this order, so index i of
    /// each is the same letter.
    /// </summary>
    const string letters = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ";

    public static void Register()
    {
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
    }

    public static void Menu()
    {
        GameObject credits = New("Credits"), help = New("Help");
        // One object carries the click sound and LoadGame, so Program's click event reaches every
        // menu button through LoadGame's public methods.
        LoadGame menu = Sound("Menu", "click").gameObject.AddComponent<LoadGame>();
        menu.credits = credits;
        menu.help = help;
        menu.sound = menu.GetComponent<AudioSource>().clip;
    }

    public static void Game()
    {
        // Timer comes first: it must tick before Lollipops reads its statics, or a replay after
        // 5:00 would end at once.
        Label("Timer", "0:00").gameObject.AddComponent<Timer>();
        // One caption shared by Lollipops, CountDown and ChangingLetter.
        Text caption = Label("Caption", "");
        Camera intro = Add<Camera>("IntroCamera"), chase = Add<Camera>("ChaseCamera");
        // Only the intro camera starts on; the tests expect the countdown to swap them at 8 s.
        chase.enabled = false;
        chase.transform.position = new Vector3(0, 5, -10);

        // Program's hit event sends OnTriggerEnter to the object of this name, so the scripts that
        // react to lollipops sit on it.
        GameObject car = New("Cupcake");
        car.AddComponent<Rigidbody>();
        car.AddComponent<CenterOfMass>();
        // x is ±0.8 to the sides and z is ±1.2 front and back; the names are the ones Program's
        // wheels event sets.
        WheelCollider fr = Wheel(car, "FR", 0.8f, 1.2f), fl = Wheel(car, "FL", -0.8f, 1.2f);
        WheelCollider br = Wheel(car, "BR", 0.8f, -1.2f), bl = Wheel(car, "BL", -0.8f, -1.2f);
        SimpleCarController controller = car.AddComponent<SimpleCarController>();
        // Front axle steers, rear drives: the tests expect Vertical 0.5 to give the rear 200
        // torque and Horizontal -1 a front steer of -30.
        controller.axleInfos = new List<AxleInfo>
        {
            new AxleInfo { leftWheel = fl, rightWheel = fr, steering = true },
            new AxleInfo { leftWheel = bl, rightWheel = br, motor = true }
        };
        controller.maxMotorTorque = 400;
        controller.maxSteeringAngle = 30;
        DetecWheel detec = car.AddComponent<DetecWheel>();
        detec.carWheelFR = fr;
        detec.carWheelFL = fl;
        detec.carWheelBR = br;
        detec.carWheelBL = bl;

        SmoothFollow follow = chase.gameObject.AddComponent<SmoothFollow>();
        Serialize(follow, "target", car.transform);
        Serialize(follow, "rotationDamping", 3f);
        Serialize(follow, "heightDamping", 2f);

        AudioSource engine = Sound("Engine", "engine noise"), music = Sound("Music", "cheerful music");
        engine.loop = music.loop = true;
        Sound("FX", "pickup").gameObject.tag = "FX";

        Lollipops lollipops = car.AddComponent<Lollipops>();
        lollipops.Accesib = caption;
        lollipops.soundGame = music.gameObject;
        lollipops.soundEngineCar = engine.gameObject;
        lollipops.points = Label("Points", "500 Points");
        lollipops.shadowPoints = Label("PointsShadow", "500 Points");
        lollipops.piruletas_b = Label("Good", "0 Good");
        lollipops.shadowPiruletas_b = Label("GoodShadow", "0 Good");
        lollipops.piruletas_m = Label("Bad", "0 Bad");
        lollipops.shadowPiruletas_m = Label("BadShadow", "0 Bad");
        lollipops.masPuntos = Add<Image>("+100");
        lollipops.menosPuntos = Add<Image>("-100");
        lollipops.controlVidas = new[] { New("Life1"), New("Life2"), New("Life3") };
        lollipops.soundLollipop = new[] { Clip("right lollipop"), Clip("life taken"), Clip("wrong lollipop"), Clip("end music") };
        lollipops.CrossAlpha = New("Fade");
        lollipops.imgGameOver = New("GameOver");
        // GameOverMessage and Replay are children of GameOver, so they are active only while it
        // is.
        lollipops.gameOver = Label("GameOverMessage", "", lollipops.imgGameOver);
        Sound("Replay", "button", lollipops.imgGameOver).gameObject.AddComponent<RePlay>();

        // After the car, so that Lollipops.Awake clears the caption before the intro sets it.
        CountDown count = Sound("CountDown", "").gameObject.AddComponent<CountDown>();
        count.accesibilidad = caption;
        // Index order is GO, 1, 2, 3, then the backdrop, which starts inactive.
        count.numbersCountDown = new[] { New("GO"), New("1"), New("2"), New("3"), New("Backdrop") };
        count.numbersCountDown[4].SetActive(false);
        count.soundCountdown = new[] { Clip("beep"), Clip("go"), Clip("engine start"), Clip("applause, horn and crowd") };
        count.cam0 = intro;
        count.cam1 = chase;
        count.soundGame = music.gameObject;
        count.soundEngineCar = engine.gameObject;

        ChangingLetter letter = Label("Letter", "").gameObject.AddComponent<ChangingLetter>();
        // The letter's own voice source; the tests read its clip after each pick.
        letter.gameObject.AddComponent<AudioSource>();
        letter.accesibilidad = caption;
        letter.transcripcionLetra = Add<RawImage>("Transcription");
        letter.InitButtons = New("IntroButtons");
        letter.abcAudio = Array.ConvertAll(letters.ToCharArray(), c => Clip("letter " + c));
        letter.texturas = Array.ConvertAll(letters.ToCharArray(), c => Texture("lollipop " + c));
        letter.pTexturas = Array.ConvertAll(letters.ToCharArray(), c => Texture("transcription " + c));

        // Makes 30 good lollipops with faces tagged right, 10 bad ones tagged wrong and 3 life
        // takers with no face; the tests count down from these numbers.
        for (int i = 0; i < 30; i++)
            Lollipop("piruleta_b", "right");
        for (int i = 0; i < 10; i++)
            Lollipop("piruleta_m", "wrong");
        for (int i = 0; i < 3; i++)
            Lollipop("quitavidas", null);
    }

    static GameObject New(string name, GameObject parent = null)
    {
        // The constructor adds the object to Engine.objects, so creation order is the order that
        // Find and tag lookups search.
        GameObject o = new GameObject(name);
        if (parent != null)
            o.transform.SetParent(parent.transform);
        return o;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        // Scripts added this way wait for the scene's Awaken instead of waking at once.
        return New(name, parent).AddComponent<T>();
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static AudioSource Sound(string name, string clip, GameObject parent = null)
    {
        AudioSource source = Add<AudioSource>(name, parent);
        source.clip = Clip(clip);
        return source;
    }

    /// <summary>
    /// Assets carry only a name, which the host prints and the tests compare.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static Texture Texture(string name) => new Texture { name = name };

    static WheelCollider Wheel(GameObject car, string name, float x, float z)
    {
        WheelCollider wheel = Add<WheelCollider>(name, car);
        // Set as a world position, 0.3 up; moving the car does not move it.
        wheel.transform.position = new Vector3(x, 0.3f, z);
        // The visual wheel, child 0, which Screen reads for "shown turned".
        New(name + " wheel", wheel.gameObject);
        return wheel;
    }

    static void Lollipop(string tag, string letterTag)
    {
        GameObject lollipop = New(tag);
        // The root's tag is what a hit looks up; the child face carries right or wrong.
        lollipop.tag = tag;
        lollipop.AddComponent<Collider>();
        if (letterTag == null)
            return;
        GameObject face = New(letterTag, lollipop);
        face.tag = letterTag;
        face.AddComponent<Renderer>().material.mainTexture = Texture("lollipop");
    }

    // The scene file sets [SerializeField] private fields; so does this.
    static void Serialize(object script, string field, object value)
    {
        // Looks up a non-public instance field by name; a wrong name makes GetField return null,
        // and the SetValue call then throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
