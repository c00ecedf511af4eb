// A plain stand-in for the Unity engine's own part: the frame loop, messages, coroutines, scenes,
// time and input. It simulates no physics, draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int rate = 50;
        public static int frame;
        public static string scene, pending;
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Routine> routines = new List<Routine>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int wake;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * rate); i > 0; i--)
                Step();
        }

        /// <summary>
        /// One frame of one fixed step; a scene load asked for during it takes effect at its end.
        /// </summary>
        public static void Step()
        {
            frame++;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Ready(b) && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Each("FixedUpdate");
            Each("Update");
            foreach (Routine r in routines.ToArray())
                if (r.wake <= frame)
                    Advance(r);
            Each("LateUpdate");
            Gizmos.cubes.Clear();
            Each("OnDrawGizmos");
            Input.keysDown.Clear();
            if (pending != null)
                Load();
        }

        static void Load()
        {
            foreach (GameObject o in objects)
                Object.Destroy(o);
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            scene = pending;
            pending = null;
            SceneManagement.SceneManager.scenes[scene]();
            Awaken();
        }

        // Awake runs once, when the object is first active: for a scene, once it is built; else when
        // it, or a parent, is set active.
        internal static void Awaken(GameObject root = null)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awoken && b && b.gameObject.activeInHierarchy && (root == null || Under(b.transform, root.transform)))
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        static bool Under(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (t == root)
                    return true;
            return false;
        }

        static bool Ready(MonoBehaviour b) => b.awoken && b && b.enabled && b.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Ready(b))
                    Send(b, message);
        }

        internal static void Send(MonoBehaviour b, string name, object value = null)
        {
            if (!messages.TryGetValue((b.GetType(), name), out MethodInfo m))
                messages[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                Log(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value }));
        }

        // Runs the routine up to its next yield; a routine stops with its object.
        internal static void Advance(Routine r)
        {
            routines.Remove(r);
            bool more = false;
            if (r.owner)
                Log(() => more = r.body.MoveNext());
            if (!more)
                return;
            r.wake = frame + (r.body.Current is WaitForSeconds w ? (int)Math.Round(w.seconds * rate) : 1);
            routines.Add(r);
        }

        // As in the engine, a script's exception is logged and the frame goes on.
        static void Log(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e.InnerException ?? e); }
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.frame / Engine.rate;
        public static float deltaTime => 1f / Engine.rate;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Axes and keys are set by the host; a key is down for the next frame only.
    /// </summary>
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> keysDown = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetKeyDown(string name)
        {
            return keysDown.Contains(name);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>
    /// Quit only tells the host that the player was asked to end.
    /// </summary>
    public static class Application
    {
        public static bool quit;

        public static void Quit()
        {
            quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The build settings' list: the host registers a builder for each scene name.
        /// </summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName)
        {
            if (scenes.ContainsKey(sceneName))
                Engine.pending = sceneName;
            else
                Console.Error.WriteLine("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }
}
