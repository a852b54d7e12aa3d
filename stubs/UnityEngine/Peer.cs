// Stand-in for the Unity engine: one device running the game. A peer holds its own world
// (objects, PlayerPrefs, input, screen, time, loaded level, network state); the host creates
// peers, builds each level's objects in its level loader and runs their frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Peer
    {
        public static Peer Current;
        static int count;

        // The host builds a level's objects here; it is called with this peer current.
        public Action<string> LevelLoader;
        public string Address;
        public readonly Dictionary<string, object> Prefs = new Dictionary<string, object>();
        public readonly Dictionary<string, Object> Resources = new Dictionary<string, Object>();
        // What the last OnGUI pass drew, in order: labels, buttons and text fields.
        public readonly List<string> Drawn = new List<string>();
        public int Width = 1280, Height = 720;
        public float DeltaTime = 1 / 30f, TimeScale = 1;
        public string LoadedLevel = "";

        internal readonly List<GameObject> objects = new List<GameObject>();
        internal readonly List<Object> destroyQueue = new List<Object>();
        internal string pendingLevel;
        internal readonly List<Touch> touches = new List<Touch>();
        internal readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal readonly HashSet<string> buttons = new HashSet<string>();
        internal readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal string inputString = "", pressedButton;
        internal int pressedIndex;
        readonly List<Vector2> clicks = new List<Vector2>();
        readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public Peer(Action<string> levelLoader = null)
        {
            LevelLoader = levelLoader;
            Address = "127.0.0." + ++count;
            network = new NetworkState(this);
            Current = this;
        }

        // Forgets every server and registered host of the process.
        public static void Reset() { count = 0; NetworkState.Reset(); }

        // Runs code as this peer, the way the engine runs a script of this device.
        public void Run(Action action)
        {
            var previous = Current;
            Current = this;
            try { action(); }
            finally { Current = previous; }
        }

        public T Run<T>(Func<T> func) { T result = default(T); Run(() => { result = func(); }); return result; }

        // Takes an object out of the world: a prefab or a resource the host registers.
        public GameObject Asset(GameObject go)
        {
            foreach (var g in go.Hierarchy()) { objects.Remove(g); g.peer = null; }
            return go;
        }

        // Input for the next frame.
        public void Touch(Vector2 position, TouchPhase phase = TouchPhase.Began, Vector2 delta = default(Vector2))
        {
            touches.Add(new Touch { position = position, phase = phase, deltaPosition = delta, fingerId = touches.Count });
        }
        public void Click(Vector2 position) { clicks.Add(position); }
        public void Key(KeyCode key) { keysDown.Add(key); keysUp.Add(key); }
        public void Button(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
        public void Axis(string name, float value) { axes[name] = value; }
        public void Type(string text) { inputString += text; }
        // Presses the GUILayout button with this label, the index-th of those drawn with it.
        public void Press(string guiButton, int index = 0) { pressedButton = guiButton; pressedIndex = index; }

        public void Load(string level) { Run(() => LoadNow(level)); }

        public void Frame()
        {
            Run(() =>
            {
                network.Receive();
                foreach (var go in Active()) go.AwakeAll();
                foreach (var b in Scripts()) if (!b.started && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
                foreach (var b in Scripts()) if (b.started && b.enabled) Call(b, "Update");
                Physics.Contacts(this, contacts);
                foreach (var click in clicks) Mouse(click);
                Drawn.Clear();
                foreach (var b in Scripts()) if (b.started && b.enabled) Call(b, "OnGUI");
                touches.Clear(); keysDown.Clear(); keysUp.Clear(); clicks.Clear();
                inputString = ""; pressedButton = null;
                network.Sync();
                EndOfFrame();
            });
        }

        public void Quit() { Run(() => Broadcast("OnApplicationQuit")); }

        void Mouse(Vector2 position)
        {
            GameObject target = Active().Where(go => go.GetComponent<GUIElement>() is GUIElement e && e.enabled && e.HitTest(position))
                .OrderBy(go => go.transform.position.z).LastOrDefault()
                ?? (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(position), out RaycastHit hit, Camera.main.farClipPlane) ? hit.collider.gameObject : null);
            if (target == null) return;
            Catch(() => target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver));
            Catch(() => target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver));
        }

        void EndOfFrame()
        {
            foreach (var obj in destroyQueue.ToList()) DestroyNow(obj);
            destroyQueue.Clear();
            if (pendingLevel == null) return;
            string level = pendingLevel;
            pendingLevel = null;
            LoadNow(level);
        }

        void LoadNow(string level)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
            LoadedLevel = level;
            network.sceneViews = 0;
            LevelLoader?.Invoke(level);
        }

        internal void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in go.Hierarchy().Reverse().ToList())
                {
                    foreach (var c in g.components.ToList()) DestroyNow(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parent = null;
            }
            else
            {
                var c = (Component)obj;
                if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
        }

        internal IEnumerable<GameObject> Active() { return objects.Where(go => go.activeInHierarchy).ToList(); }

        IEnumerable<MonoBehaviour> Scripts()
        {
            return Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();
        }

        // Sends an engine message to every active object of this world.
        internal void Broadcast(string message, params object[] args)
        {
            foreach (var go in Active()) Catch(() => go.Message(message, args));
        }

        internal void Call(MonoBehaviour b, string method)
        {
            var m = GameObject.Method(b.GetType(), method);
            if (m != null && !b.destroyed && b.gameObject.activeInHierarchy) Catch(() => Object.Invoke(m, b, new object[0]));
        }

        // An exception in a script is logged and the frame goes on.
        internal static void Catch(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }

        internal readonly NetworkState network;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public enum KeyCode { None = 0, E = 101, P = 112, Q = 113, R = 114 }

    public static class Input
    {
        static Peer P { get { return Peer.Current; } }
        public static int touchCount { get { return P.touches.Count; } }
        public static Touch[] touches { get { return P.touches.ToArray(); } }
        public static string inputString { get { return P.inputString; } }
        public static bool GetKeyDown(KeyCode key) { return P.keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return P.keysUp.Contains(key); }
        public static bool GetButton(string name) { return P.buttons.Contains(name); }
        public static float GetAxis(string name) { return P.axes.TryGetValue(name, out float v) ? v : 0; }
    }

    public static class Time
    {
        public static float deltaTime { get { return Peer.Current.DeltaTime * Peer.Current.TimeScale; } }
        public static float timeScale { get { return Peer.Current.TimeScale; } set { Peer.Current.TimeScale = value; } }
    }

    public static class Screen
    {
        public static int width { get { return Peer.Current.Width; } }
        public static int height { get { return Peer.Current.Height; } }
        public static bool showCursor { get; set; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> Prefs { get { return Peer.Current.Prefs; } }
        public static int GetInt(string key) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static string GetString(string key) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }
        public static string loadedLevelName { get { return Peer.Current.LoadedLevel; } }
        // The level loads at the end of the frame.
        public static void LoadLevel(string name) { Peer.Current.pendingLevel = name; }
    }

    public static class Resources
    {
        // What the host registered for this peer; null for an asset that it lacks.
        public static Object Load(string path) { return Peer.Current.Resources.TryGetValue(path, out Object o) ? o : null; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
        public static float value { get { return (float)random.NextDouble(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class RenderSettings
    {
        public static float fogEndDistance { get; set; } = 300;
    }
}
