// Stand-in of the Unity engine, not the engine: the level, the frame step and the static services that src/ uses.
// Engine is host-only: the host registers level builders, loads a level and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        public static bool quit;
        internal static double time;
        internal static bool building;
        internal static string pendingLevel;
        internal static readonly List<(GameObject obj, double due)> doomed = new List<(GameObject, double)>();
        static readonly List<MonoBehaviour> awakes = new List<MonoBehaviour>();

        // Builds the named level afresh; Awake runs once all its objects exist.
        public static void Load(string name)
        {
            pendingLevel = null;
            foreach (GameObject obj in objects) obj.inLevel = false;
            objects.Clear();
            building = true;
            levels[name]();
            building = false;
            Wake();
        }

        // Takes an object and its children out of the level: the host keeps prefab assets so.
        public static void Remove(GameObject obj)
        {
            obj.transform.parent = null;
            foreach (GameObject o in Tree(obj)) { objects.Remove(o); o.inLevel = false; }
        }

        public static void Frame()
        {
            float dt = step * Time.timeScale;
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour b in behaviours.Where(b => Live(b) && !b.started)) { b.started = true; b.Message("Start"); }
            foreach (MonoBehaviour b in behaviours.Where(b => Live(b) && b.started)) b.Message("Update");
            // Unlike Unity, which steps physics at fixed intervals before Update, bodies here move
            // once per frame after all Updates, by 0.02 s times Time.timeScale, so at time scale 0
            // they stay put.
            foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList()) body.Step(dt);
            time += dt;
            foreach (var d in doomed.Where(d => d.due <= time).ToList()) { doomed.Remove(d); if (d.obj.inLevel) Remove(d.obj); }
            Input.EndFrame();
            if (pendingLevel != null) Load(pendingLevel);
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(Behaviour b) { return b.gameObject.inLevel && b.gameObject.activeInHierarchy && b.enabled; }

        static IEnumerable<GameObject> Tree(GameObject obj)
        {
            return new[] { obj }.Concat(obj.transform.children.SelectMany(c => Tree(c.gameObject))).ToList();
        }

        internal static T Find<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        internal static void Attach(GameObject obj, Component component)
        {
            obj.components.Add(component);
            if (component is MonoBehaviour behaviour) awakes.Add(behaviour);
        }

        internal static void Wake()
        {
            if (building) return;
            List<MonoBehaviour> waking = awakes.ToList();
            awakes.Clear();
            foreach (MonoBehaviour b in waking.Where(b => b.gameObject.inLevel)) b.Message("Awake");
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.local = original.transform.local;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components)
            {
                Component component = c.Copy();
                component.gameObject = copy;
                if (component is MonoBehaviour behaviour) behaviour.started = false;
                Attach(copy, component);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public enum KeyCode { Space, Escape, DownArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

        // Host-only: the host presses and releases keys; GetKeyUp is true in the frame after a release.
        public static void Press(KeyCode key) { held.Add(key); }
        public static void Release(KeyCode key) { if (held.Remove(key)) released.Add(key); }
        internal static void EndFrame() { released.Clear(); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform;

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        public static void Quit()
        {
            foreach (MonoBehaviour b in Engine.Behaviours()) b.Message("OnApplicationQuit");
            Engine.quit = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // Kept in a file beside the program, so that they outlive it.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs
        {
            get
            {
                return prefs ??= File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        /// <summary>
        /// Unlike Unity, which also writes prefs to disk when the application quits, this stub
        /// writes only here, and Application.Quit does not call it.
        /// </summary>
        public static void Save() { File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value)); }
        public static void DeleteAll() { prefs = new Dictionary<string, int>(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (max - min) * random.Next((1 << 24) + 1) / (1 << 24); }
    }
}
