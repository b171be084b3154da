// Stand-in for the Unity engine, not the engine: time, input, saved preferences, scene loading and
// the frame loop that a host drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { A, D, LeftArrow, RightArrow, Keypad4, Keypad6, KeypadEnter, LeftShift, RightShift }

    /// <summary>
    /// The host sets what is held, the mouse position and the axes before a frame; Down and Up are
    /// true only in the frame where that state changed.
    /// </summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        static readonly HashSet<int> lastButtons = new HashSet<int>();

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);
        public static bool GetMouseButtonDown(int button) => mouseButtons.Contains(button) && !lastButtons.Contains(button);
        public static bool GetMouseButtonUp(int button) => !mouseButtons.Contains(button) && lastButtons.Contains(button);
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

        internal static void EndFrame()
        {
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            lastButtons.Clear();
            lastButtons.UnionWith(mouseButtons);
        }
    }

    /// <summary>Kept in memory for as long as the program runs.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static string GetString(string key) => prefs.GetValueOrDefault(key) as string ?? "";
        public static void SetString(string key, string value) => prefs[key] = value;
        public static float GetFloat(string key) => prefs.GetValueOrDefault(key) is float f ? f : 0;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Application
    {
        internal static bool inFrame;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Set by Quit, so that the host stops.</summary>
        public static bool hasQuit { get; private set; }
        public static void Quit() => hasQuit = true;

        /// <summary>
        /// Runs one frame: Start once for each live script before its first Update, Update, the
        /// trigger messages, LateUpdate, then the pending Destroys and scene load.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            inFrame = true;
            var scripts = Scripts();
            foreach (var s in scripts.Where(s => !s.started && Live(s)))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var s in scripts.Where(s => s.started && Live(s))) Call(s, "Update");
            Triggers();
            foreach (var s in scripts.Where(s => s.started && Live(s))) Call(s, "LateUpdate");
            foreach (var o in Object.pendingDestroy.ToArray()) o?.End();
            Object.pendingDestroy.Clear();
            inFrame = false;
            SceneManagement.SceneManager.Apply();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Scripts() =>
            GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeSelf;

        /// <summary>Sends OnTriggerEnter2D and OnTriggerExit2D to the scripts of both objects.</summary>
        static void Triggers()
        {
            var colliders = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<Collider2D>()).Where(Live).ToList();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    bool now = colliders[i].Touches(colliders[j]);
                    if (now != touching.Contains(pair))
                    {
                        string message = now ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                        if (now) touching.Add(pair); else touching.Remove(pair);
                        foreach (var s in colliders[i].gameObject.components.OfType<MonoBehaviour>().ToList()) Call(s, message, colliders[j]);
                        foreach (var s in colliders[j].gameObject.components.OfType<MonoBehaviour>().ToList()) Call(s, message, colliders[i]);
                    }
                }
        }

        /// <summary>Finds a script's message by name, whatever its access, as the engine does.</summary>
        internal static void Call(Component c, string message, params object[] args)
        {
            if (c is MonoBehaviour)
                c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>The host registers how each scene is built.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Scene active;
        static string pending;

        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Within a frame the load waits for the frame's end; a host's call outside a frame loads at
        /// once. Every object of the current scene ends.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
            if (!Application.inFrame) Apply();
        }

        internal static void Apply()
        {
            if (pending == null) return;
            foreach (var g in GameObject.scene.ToArray()) g.End();
            active = new Scene { name = pending };
            pending = null;
            scenes[active.name]();
        }
    }
}
