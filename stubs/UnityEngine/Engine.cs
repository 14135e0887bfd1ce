// Stand-in for the Unity engine: the frame loop, coroutines, scene loading, time, input and the host side
// with which a program or a test plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host side: step frames, press keys, register what a scene holds, reset between runs.</summary>
    public static class Engine
    {
        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static string nextScene;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static string SceneName { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }
        private static int frame;
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            scenes.Clear();
            touching.Clear();
            nextScene = null;
            SceneName = "";
            QuitRequested = false;
            frame = 0;
            Time.now = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.down.Clear();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        /// <summary>Builds the scene's objects when SceneManager.LoadScene names it.</summary>
        public static void Register(string scene, Action build) => scenes[scene] = build;

        /// <summary>Down for the next frame only.</summary>
        public static void Press(KeyCode key) => Input.down.Add(key);

        public static void Hold(KeyCode key)
        {
            if (Input.held.Add(key))
                Input.down.Add(key);
        }

        public static void Release(KeyCode key) => Input.held.Remove(key);

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--)
                Step(deltaTime);
        }

        public static void Step(float deltaTime = 0.02f)
        {
            frame++;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts())
                if (!script.started && Runs(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            // Physics moves bodies once per frame by the frame's deltaTime, whereas Unity steps
            // physics on a fixed timestep; this stub also sends no FixedUpdate or LateUpdate.
            Physics.Fall();
            touching = Physics.Touch(touching);
            foreach (MonoBehaviour script in Scripts())
                if (script.started && Runs(script))
                    Send(script, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routines.Contains(routine) && frame > routine.frame && Time.now >= routine.until - 1e-6)
                    Advance(routine);
            // OnGUI is sent once per frame here, while Unity calls it several times per frame,
            // once for each GUI event such as layout and repaint.
            foreach (MonoBehaviour script in Scripts())
                if (Runs(script))
                    Send(script, "OnGUI");
            foreach (GameObject go in doomed.ToArray())
                Remove(go);
            doomed.Clear();
            if (nextScene != null)
            {
                foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
                    Remove(go);
                SceneName = nextScene;
                nextScene = null;
                if (scenes.TryGetValue(SceneName, out Action build))
                    build();
            }
            Input.down.Clear();
        }

        private static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        private static bool Runs(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        private static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                Remove(child.gameObject);
            go.destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
            routines.RemoveAll(r => r.owner.gameObject == go);
        }

        internal static void Awake(MonoBehaviour script)
        {
            if (!script.awoken && script.gameObject.activeInHierarchy)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        /// <summary>Calls a message found on the script by name, public or not; an IEnumerator it returns runs as a coroutine.</summary>
        internal static void Send(MonoBehaviour script, string message, params object[] args)
        {
            for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                if (method == null)
                    continue;
                try
                {
                    if (method.Invoke(script, args) is IEnumerator body)
                        StartCoroutine(script, body);
                }
                catch (TargetInvocationException e)
                {
                    Debug.Log(e.InnerException);
                }
                return;
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        private static void Advance(Routine routine)
        {
            try
            {
                if (routine.body.MoveNext())
                {
                    routine.frame = frame;
                    routine.until = Time.now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            routines.Remove(routine);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This is the current time here; in Unity fixedTime is the time of the latest fixed step.
        /// </summary>
        public static float fixedTime => (float)now;
    }

    public enum KeyCode
    {
        A, C, D, E, P, S, W, Space, Return, Escape, KeypadEnter, LeftShift, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);

        /// <summary>
        /// Only "Jump" is known, read from Space. Any other name gives false, while Unity throws
        /// for a button that is not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);

        /// <summary>
        /// Returns exactly -1, 0 or 1 as soon as a key changes, with no smoothing, while Unity's
        /// keyboard axes ramp toward those values under the default input settings. Any name but
        /// "Horizontal" reads the vertical keys, where Unity throws for an unknown axis.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal")
                return Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow);
            return Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);
        }

        private static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Resources
    {
        /// <summary>Art is missing: a blank asset named by the path stands in for it.</summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}
