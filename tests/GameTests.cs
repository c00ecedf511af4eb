/*
 * Plays the game through Program.Do with the host's own event strings and checks the stub state
 * the scripts leave behind, finding objects by the names Scenes gives them. At 50 frames a second,
 * waits count whole frames, so several tests pin an effect to one exact frame by waiting 0.02 s at
 * a time. The constructor resets what a scene load does not.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes as the host does: the scripts' statics are shared, so
/// tests run one at a time, each as a new player from the menu.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Scene loads clear
    /// objects, scripts and routines but not statics, so those are zeroed here; Start's step then
    /// destroys the last test's scene and loads the menu.
    /// </summary>
    public GameTests()
    {
        CountDown.EndCount = false;
        Timer.minutos = Timer.segundos = 0;
        Application.quit = false;
        Input.axes.Clear();
        Engine.frame = 0;
        Program.Start();
    }

    static void Do(params string[] events)
    {
        foreach (string e in events)
            Program.Do(e);
    }

    // Play starts 8 s after the game scene loads.
    static void Play() => Do("click Play Game", "wait 8");

    static T Get<T>(string name) where T : Component => Program.Find(name).GetComponent<T>();

    static string Text(string name) => Get<Text>(name).text;

    static bool Shown(string name) => Program.Find(name).activeInHierarchy;

    /// <summary>
    /// Counts only live, active objects, so a collected lollipop drops out once it is destroyed or
    /// hidden.
    /// </summary>
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>
    /// Two decimals absorb float error: an angle of 26.565 compares as 26.57.
    /// </summary>
    static float Round(float value) => MathF.Round(value, 2);

    [Fact]
    public void MenuPanelsHideEachOtherEveryButtonClicksAndPlayLoadsTheGame()
    {
        AudioSource click = Get<AudioSource>("Menu");
        // Each step is a button, followed by whether Credits and Help should then be shown.
        var steps = new[] { ("Credits", true, false), ("Help", false, true), ("Credits", true, false), ("Back", false, false), ("Help", false, true), ("HBack", false, false), ("Exit", false, false) };
        foreach (var (button, credits, help) in steps)
        {
            // Stopped first, so isPlaying proves this click played the sound.
            click.Stop();
            Do("click " + button);
            Assert.Equal((button, credits, help, true), (button, Shown("Credits"), Shown("Help"), click.isPlaying));
        }
        Assert.True(Application.quit);
        Do("click Play Game");
        // The load asked for in the click's frame happens at that frame's end.
        Assert.Equal("Game", Engine.scene);
    }

    [Fact]
    public void CountdownPlaysTheIntroThenThreeTwoOneGoAndStartsPlayAtEightSeconds()
    {
        Do("click Play Game");
        AudioSource player = Get<AudioSource>("CountDown");
        Assert.Equal(("applause, horn and crowd", "[ SONIDO APLAUSO, BOCINA Y AMBIENTE PÚBLICO ]", false), (player.clip.name, Text("Caption"), Shown("3")));
        Do("wait 4");
        // Four seconds after the load, 3 is up with the backdrop, and a beep has played once.
        Assert.Equal((true, true, "beep", "[ SONIDO PITIDO ]"), (Shown("3"), Shown("Backdrop"), player.oneShot.name, Text("Caption")));
        Do("wait 2");
        Assert.Equal((false, true), (Shown("2"), Shown("1")));
        Do("wait 1");
        Assert.Equal((true, "go", "[ SONIDO GO ]"), (Shown("GO"), player.oneShot.name, Text("Caption")));
        // Play should begin exactly 8 s, or 400 frames, after the click: still false one frame
        // before, true on it.
        Do("wait 0.98");
        Assert.False(CountDown.EndCount);
        Do("wait 0.02");
        Assert.Equal((true, false, false, false, true), (CountDown.EndCount, Shown("GO"), Shown("Backdrop"), Get<Camera>("IntroCamera").enabled, Get<Camera>("ChaseCamera").enabled));
        Assert.Equal(("engine start", "[ SONIDO ARRANQUE MOTOR ]"), (player.clip.name, Text("Caption")));
        Do("wait 2");
        Assert.Equal((true, true, "[ SONIDO RUIDO MOTOR Y MÚSICA SIMPÁTICA DURANTE TODO EL JUEGO ]"), (Get<AudioSource>("Engine").isPlaying, Get<AudioSource>("Music").isPlaying, Text("Caption")));
    }

    [Fact]
    public void DrivingTurnsTheFrontAxleDrivesTheRearAndPosesEachVisualWheel()
    {
        Play();
        Do("axis Vertical 0.5", "axis Horizontal -1");
        // Expected: half throttle times 400 gives 200 rear torque, and full left times 30 gives a
        // -30 front steer.
        foreach (var (name, steer, torque) in new[] { ("FL", -30f, 0f), ("FR", -30f, 0f), ("BL", 0f, 200f), ("BR", 0f, 200f) })
        {
            WheelCollider wheel = Get<WheelCollider>(name);
            Transform visual = wheel.transform.GetChild(0);
            Assert.Equal((steer, torque, wheel.transform.position), (wheel.steerAngle, wheel.motorTorque, visual.position));
            // eulerAngles.y runs 0 to 360, so a -30 steer reads as 330.
            Assert.Equal(Round((360 + steer) % 360), Round(visual.eulerAngles.y));
        }
    }

    [Fact]
    public void CenterOfMassMovesHalfDownTheCarsUpAndAGreenCubeMarksIt()
    {
        Do("click Play Game");
        Transform car = Program.Find("Cupcake").transform;
        // Rolled 90 degrees about z, the car's up points along -x, so half a unit down its up is
        // +0.5 x in the world, while the local centre of mass is (0, -0.5, 0).
        car.eulerAngles = new Vector3(0, 0, 90);
        Do("wait 0.02");
        Vector3 center = car.GetComponent<Rigidbody>().centerOfMass;
        // Gizmos.cubes is emptied before each frame's OnDrawGizmos, so only the last frame's cube
        // is there.
        var (color, position, size) = Assert.Single(Gizmos.cubes);
        position -= car.position;
        Assert.Equal((0f, -0.5f, 0f), (Round(center.x), Round(center.y), Round(center.z)));
        Assert.Equal((Color.green, 0.5f, 0f, 0f, Vector3.one * 0.1f), (color, Round(position.x), Round(position.y), Round(position.z), size));
    }

    [Fact]
    public void ChaseCameraSettlesBehindAndAboveTheCarAndLooksAtIt()
    {
        Do("click Play Game");
        Transform car = Program.Find("Cupcake").transform, camera = Program.Find("ChaseCamera").transform;
        // With the car at (3, 1, 4) facing +x, the test expects the camera to settle 10 behind and
        // 5 above, at (-7, 6, 4), pitched down atan(5/10) = 26.57 degrees and turned 90.
        car.position = new Vector3(3, 1, 4);
        car.eulerAngles = new Vector3(0, 90, 0);
        Do("wait 0.02");
        // One frame in, the damped height and turn have barely moved: y is still under 5.5, and
        // the camera is not yet round on the -x side.
        Assert.True(camera.position.x > 0 && camera.position.y < 5.5f);
        Do("wait 10");
        Assert.Equal((-7f, 6f, 4f), (Round(camera.position.x), Round(camera.position.y), Round(camera.position.z)));
        Assert.Equal((26.57f, 90f), (Round(camera.eulerAngles.x), Round(camera.eulerAngles.y)));
    }

    [Fact]
    public void EachFifteenSecondsALetterIsSpokenShownCaptionedAndPaintedAndSpaceShowsItsTranscription()
    {
        Play();
        // Time.time is now 15.04 s: the constructor's frame, the click's frame and 8 + 7 s of
        // waits make 752 frames.
        Do("wait 7");
        string letter = Text("Letter");
        AudioSource voice = Get<AudioSource>("Letter");
        RawImage transcription = Get<RawImage>("Transcription");
        Assert.Equal(("letter " + letter, true, "[ SONIDO: " + letter + " ]", "transcription " + letter, false), (voice.clip.name, voice.isPlaying, Text("Caption"), transcription.texture.name, Shown("IntroButtons")));
        Assert.All(GameObject.FindGameObjectsWithTag("right"), o => Assert.Equal("lollipop " + letter, o.GetComponent<Renderer>().material.mainTexture.name));
        Assert.Equal(0f, transcription.alpha);
        for (int frame = 1; frame < Engine.rate; frame++)
        {
            Do("wait 0.02");
            Assert.Equal(letter, Text("Letter"));
        }
        // The key frame and 99 more make 2 s with the transcription shown; the next frame hides
        // it.
        Do("key space", "wait 1.98");
        Assert.Equal(1f, transcription.alpha);
        Do("wait 0.02");
        Assert.Equal(0f, transcription.alpha);
        Do("wait 1");
        Assert.Equal("", Text("Caption"));
    }

    [Fact]
    public void EveryLetterComesUpWrongLollipopsNeverShowItAndCollectedOnesAreSkipped()
    {
        Play();
        // One good lollipop is collected first; the checks below see only faces still active.
        Do("hit piruleta_b");
        var seen = new HashSet<string>();
        // The clock jumps to the last frame before each next multiple of 15 s, so every step is a pick.
        for (int pick = 1; pick <= 500; pick++)
        {
            // Lands one frame before pick times 750 frames, so the wait falls exactly on a
            // multiple of 15 s.
            Engine.frame = pick * 15 * Engine.rate - 1;
            Do("wait 0.02");
            string target = "lollipop " + Text("Letter");
            seen.Add(target);
            Assert.All(GameObject.FindGameObjectsWithTag("right"), o => Assert.Equal(target, o.GetComponent<Renderer>().material.mainTexture.name));
            Assert.All(GameObject.FindGameObjectsWithTag("wrong"), o => Assert.NotEqual(target, o.GetComponent<Renderer>().material.mainTexture.name));
        }
        Assert.Equal(27, seen.Count);
    }

    [Fact]
    public void PickupsScoreShowTheirImageAndCaptionForASecondAndVanish()
    {
        Play();
        Do("wait 2");
        AudioSource fx = Get<AudioSource>("FX");
        Do("hit piruleta_b");
        // 500 + 100 = 600 points, and 30 - 1 = 29 good lollipops left.
        Assert.Equal(("600 Points", "600 Points", "1 Good", "1 Good", 29), (Text("Points"), Text("PointsShadow"), Text("Good"), Text("GoodShadow"), Count("piruleta_b")));
        Assert.Equal(("right lollipop", true, 1f, "[ SONIDO CORRECTO ]"), (fx.clip.name, fx.isPlaying, Get<Image>("+100").alpha, Text("Caption")));
        Do("wait 1");
        // A second later the image has faded out and the caption is a single space.
        Assert.Equal((0f, " "), (Get<Image>("+100").alpha, Text("Caption")));
        Do("hit piruleta_m");
        Assert.Equal(("500 Points", "1 Bad", "1 Bad", 9), (Text("Points"), Text("Bad"), Text("BadShadow"), Count("piruleta_m")));
        Assert.Equal(("wrong lollipop", 1f, "[ SONIDO ERROR ]"), (fx.clip.name, Get<Image>("-100").alpha, Text("Caption")));
        Do("hit quitavidas");
        Assert.Equal((false, true, 2), (Shown("Life1"), Shown("Life2"), Count("quitavidas")));
        Assert.Equal(("life taken", "[ SONIDO QUITA VIDAS ]"), (fx.clip.name, Text("Caption")));
    }

    [Fact]
    public void ThreeLivesLostEndTheRoundStopTheEngineAndLoopTheEndMusic()
    {
        Play();
        // Three life takers after 2 s of play end the round at once.
        Do("wait 2", "hit quitavidas", "hit quitavidas", "hit quitavidas");
        Assert.Equal((true, false, true, true, false, false), (CountDown.endGame, CountDown.EndCount, Shown("GameOver"), Shown("Fade"), Get<AudioSource>("Engine").isPlaying, Get<AudioSource>("Music").isPlaying));
        Assert.Equal("Te quedaste sin vidas, inténtalo de nuevo", Text("GameOverMessage"));
        Do("wait 1");
        AudioSource fx = Get<AudioSource>("FX");
        Assert.Equal(("end music", true, true, "[ MUSICA ALEGRE Y MÁS ACELERADA DE FIN JUEGO ]"), (fx.clip.name, fx.isPlaying, fx.loop, Text("Caption")));
    }

    /// <summary>
    /// Each row sets up the state so that the final hit meets its end reason. Row three is also
    /// flipped, yet the all-collected message is expected.
    /// </summary>
    [Theory]
    [InlineData(2, 0, 30, false, "quitavidas", "Te quedaste sin vidas, inténtalo de nuevo")]
    [InlineData(0, 100, 0, false, "piruleta_m", "Te quedaste sin puntos, inténtalo de nuevo")]
    [InlineData(0, 500, 1, true, "piruleta_b", "Enhorabuena, conseguiste todas las piruletas")]
    public void EachEndReasonShowsItsMessageAndTheFirstInTheCodesOrderWins(int livesLost, int points, int goodLeft, bool flipped, string last, string message)
    {
        Play();
        for (int i = 0; i < livesLost; i++)
            Do("hit quitavidas");
        Lollipops lollipops = Get<Lollipops>("Cupcake");
        // Fields are set directly: 100 points then a wrong hit reaches 0, and one good left then a
        // right hit collects the last.
        lollipops.cuentaPuntos = points;
        lollipops.cuentaPiruletas_b = goodLeft;
        DetecWheel.volcado = flipped;
        Do("hit " + last);
        Assert.Equal((true, message), (CountDown.endGame, Text("GameOverMessage")));
    }

    [Fact]
    public void FiveSecondsWithAnAxleOffTheGroundIsAFlipThatEndsTheRound()
    {
        Play();
        // Both front wheels are off: no flip at 4.9 s, a flip at 5 s.
        Do("wheels 0 0 1 1", "wait 4.9");
        Assert.False(CountDown.endGame);
        Do("wait 0.1");
        Assert.Equal((true, true, "Haz volcado el Cupcake, inténtalo de nuevo"), (DetecWheel.volcado, CountDown.endGame, Text("GameOverMessage")));
    }

    [Fact]
    public void OneWheelOffIsNoFlipButSidesAndAxlesAddUpOverSeparateSpells()
    {
        Play();
        // Args go FR FL BR BL: one wheel off for 6 s, then the left side for 2 s, the right side
        // for 1.5 s and the rear axle for 1.4 s, each spell ended by all four down. The flip is
        // expected only after 0.1 s more.
        Do("wheels 0 1 1 1", "wait 6", "wheels 1 0 1 0", "wait 2", "wheels 1 1 1 1", "wheels 0 1 0 1", "wait 1.5", "wheels 1 1 1 1", "wheels 1 1 0 0", "wait 1.4");
        Assert.False(DetecWheel.volcado);
        Do("wait 0.1");
        Assert.True(DetecWheel.volcado);
    }

    [Fact]
    public void TheClockShowsMinutesAndSeconds()
    {
        Play();
        Do("wait 125.5");
        Assert.Equal("2:05", Text("Timer"));
    }

    [Fact]
    public void TheRoundEndsAtFiveMinutesAndAReplayIsAFullNewRound()
    {
        Play();
        Do("wait 300.5");
        Assert.Equal(("5:00", "Finalizó el tiempo, inténtalo de nuevo"), (Text("Timer"), Text("GameOverMessage")));
        // Click Play reaches the first active script with a public Play. 9.1 s covers the 8 s
        // countdown and 1.1 s of play, so the new timer must read 0:01, not carry 5:00 over.
        Do("click Play Game", "wait 9.1");
        Assert.Equal((true, false, "0:01"), (CountDown.EndCount, Shown("GameOver"), Text("Timer")));
    }

    [Fact]
    public void ReplayReloadsTheGameWithTheButtonSound()
    {
        Play();
        Do("wait 2", "hit quitavidas", "hit quitavidas", "hit quitavidas");
        GameObject replay = Program.Find("Replay");
        // Sent directly and then stepped by hand, so the button sound is checked before the load
        // at that frame's end destroys the object.
        replay.SendMessage("Play", "Game");
        Assert.True(replay.GetComponent<AudioSource>().isPlaying);
        Engine.Step();
        Assert.Equal((false, false, true, "500 Points"), ((bool)replay, Shown("GameOver"), Shown("Life1"), Text("Points")));
    }

    [Fact]
    public void NothingDrivesScoresTicksOrChangesLetterBeforeGoOrAfterTheEnd()
    {
        // Waiting in the menu, then input and a hit during the 8 s countdown (7.9 s here), should
        // have no effect.
        Do("wait 10", "click Play Game", "axis Vertical 1", "axis Horizontal 1", "hit piruleta_b", "wait 7.9");
        Assert.Equal((0f, 0f, "500 Points", 30, "0:00", "", true), (Get<WheelCollider>("BL").motorTorque, Get<WheelCollider>("FL").steerAngle, Text("Points"), Count("piruleta_b"), Text("Timer"), Text("Letter"), Shown("IntroButtons")));
        // 0.2 s after GO, the round ends at once; later input, hits and 12 s of waiting must not
        // move the car, score, clock or letter.
        Do("wait 0.2", "hit quitavidas", "hit quitavidas", "hit quitavidas", "axis Vertical -1", "hit piruleta_b", "wait 12");
        Assert.Equal((0f, 0f, "500 Points", 30, "0:00", ""), (Get<WheelCollider>("BL").motorTorque, Get<WheelCollider>("FL").steerAngle, Text("Points"), Count("piruleta_b"), Text("Timer"), Text("Letter")));
    }
}
