// Stand-in for the Unity engine (stubs/UnityEngine): its frame loop, time, input, scenes, saved prefs
// and log, as the game's scripts use them. The host (example/) builds the scenes, feeds the input and
// runs the frames through the Engine class, which Unity itself does not have.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit { get; internal set; }
        public static int sceneIndex { get; private set; } = -1;
        public static string sceneName { get; private set; }

        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static double clock, realClock;
        internal static object pendingScene;
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<object, (int index, string name, Action build)> scenes = new Dictionary<object, (int, string, Action)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static long frame;

        internal class Routine { public MonoBehaviour owner; public string name; public IEnumerator body; public double until; public long frame; }
        internal class Pending { public MonoBehaviour owner; public string method; public double at; }

        /// <summary>Host: registers the builder of a scene under its build index and name.</summary>
        public static void AddScene(int index, string name, Action build) => scenes[index] = scenes[name] = (index, name, build);

        /// <summary>Host: clears every scene object, time, input and the quit flag.</summary>
        public static void Reset()
        {
            objects.Clear(); doomed.Clear(); invokes.Clear(); routines.Clear(); touching.Clear();
            clock = realClock = 0; frame = 0; quit = false; pendingScene = null; sceneIndex = -1;
            Time.timeScale = 1; AudioListener.volume = 1; Input.Clear();
        }

        /// <summary>Host: loads a scene at once, as at launch.</summary>
        public static void Open(object scene)
        {
            pendingScene = scene;
            LoadPending();
        }

        /// <summary>Host: runs frames for the given game time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !quit; n--) Frame();
        }

        /// <summary>One frame: Start, FixedUpdate and overlaps (while time runs), Update, coroutines, Invokes,
        /// then destroys and scene loads.</summary>
        public static void Frame()
        {
            frame++;
            realClock += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            Input.NextFrame();
            Prime();
            if (Time.timeScale > 0)
            {
                foreach (var b in Scripts()) Send(b, "FixedUpdate", null);
                Overlaps();
            }
            foreach (var b in Scripts()) Send(b, "Update", null);
            foreach (var r in routines.ToList())
                if (r.frame < frame && clock >= r.until - 1e-6 && routines.Remove(r)) Resume(r);
            foreach (var p in invokes.Where(p => clock >= p.at - 1e-6).ToList())
            {
                invokes.Remove(p);
                Send(p.owner, p.method, null);
            }
            foreach (var go in doomed)
            {
                objects.Remove(go);
                routines.RemoveAll(r => r.owner.gameObject == go);
                invokes.RemoveAll(p => p.owner.gameObject == go);
            }
            doomed.Clear();
            LoadPending();
        }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            object key = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(key, out var scene))
            {
                Debug.Log("Scene '" + key + "' couldn't be loaded: it is not in the build");
                return;
            }
            objects.Clear(); routines.Clear(); invokes.Clear(); touching.Clear();
            sceneIndex = scene.index;
            sceneName = scene.name;
            scene.build();
            Prime();
        }

        static List<MonoBehaviour> Scripts() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Awake, then Start, for scripts of active objects that have not had them.</summary>
        static void Prime()
        {
            foreach (var b in Scripts().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake", null); }
            foreach (var b in Scripts().Where(b => !b.started)) { b.started = true; Send(b, "Start", null); }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A script's method by name, private or public, as Unity finds messages and named coroutines.</summary>
        internal static MethodInfo Method(MonoBehaviour target, string name)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        /// <summary>Calls a message by name; a script's exception goes to the log.</summary>
        static void Send(MonoBehaviour target, string message, object argument)
        {
            var m = Method(target, message);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static void Resume(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e) { Debug.Log(e); return; }
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? clock + w.seconds : 0;
            routines.Add(r);
        }

        /// <summary>Axis-aligned boxes around enabled BoxColliders; a pair where one side has a Rigidbody
        /// gets Enter, Stay and Exit, as triggers if either collider is one, else as collisions.</summary>
        static void Overlaps()
        {
            var boxes = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null) && Overlap(a, b))
                        now.Add((a, b));
                }
            foreach (var pair in now) Contact(pair, touching.Contains(pair) ? "Stay" : "Enter");
            foreach (var pair in touching.Where(p => !now.Contains(p))) Contact(pair, "Exit");
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        static void Contact((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self.gameObject.activeSelf || !objects.Contains(self.gameObject)) continue;
                object argument = trigger ? other : new Collision { gameObject = other.gameObject };
                foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase, argument);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.clock;
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static HashSet<string> now = new HashSet<string>(), before = new HashSet<string>();

        /// <summary>Host: the touches of the coming frames.</summary>
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        /// <summary>Host: presses or releases a button from the next frame on.</summary>
        public static void Hold(string button, bool down)
        {
            if (down) held.Add(button); else held.Remove(button);
        }

        internal static void Clear() { held.Clear(); now.Clear(); before.Clear(); touches = new Touch[0]; }

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<string>(held);
        }

        public static bool GetButton(string button) => now.Contains(button);
        public static bool GetButtonDown(string button) => now.Contains(button) && !before.Contains(button);
        public static bool GetButtonUp(string button) => !now.Contains(button) && before.Contains(button);
    }

    public static class Debug
    {
        /// <summary>The game's log is standard error.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Kept in a plain text file, one "key type value" a line, written when a value changes.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        /// <summary>Host: reads the prefs file at path, or starts empty and unsaved when path is null.</summary>
        public static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        static void Set(string key, object value)
        {
            if (values.TryGetValue(key, out var old) && old.Equals(value)) return;
            values[key] = value;
            if (path != null)
                File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" +
                    Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
