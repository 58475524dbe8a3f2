// Stand-in for Unity's player loop: the host (example/ or a test) starts the engine and steps frames;
// the engine sends the messages, runs coroutines and reads the input that the host gives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: start, frames, input, data folder, reset.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static int building;
        internal static bool endOfFrame, inGUI;
        internal static double clock;
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        public static string PersistentDataPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

        /// <summary>Runs the [RuntimeInitializeOnLoadMethod] methods of the game's scripts once.</summary>
        public static void Start(params Assembly[] scripts)
        {
            foreach (MethodInfo m in scripts.SelectMany(a => a.GetTypes())
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))))
                m.Invoke(null, null);
        }

        /// <summary>One frame: Start, Update, coroutines, LateUpdate, camera, OnGUI, end of frame, destroys.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            Time.time = (float)clock;
            for (List<MonoBehaviour> pending; (pending = Scripts().Where(b => !b.started && b.isActiveAndEnabled).ToList()).Count > 0;)
                foreach (MonoBehaviour b in pending.Where(b => !b.started && b.isActiveAndEnabled && !b.destroyed))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Unity sends FixedUpdate before Update; this loop never sends it, so no FixedUpdate
            // method in the game runs.
            Each("Update");
            Resume(false);
            Each("LateUpdate");
            foreach (Camera cam in Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
            {
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnPreCull");
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnPostRender");
            }
            inGUI = true;
            // OnGUI goes out once a frame here, while Unity sends it once for each GUI event, at
            // least for layout and again for repaint.
            Each("OnGUI");
            inGUI = false;
            endOfFrame = true;
            Resume(true);
            endOfFrame = false;
            // Destroys wait until after OnGUI and the camera messages, while Unity completes
            // delayed destroys after the Update loop and before rendering.
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.wasHeld = Input.held;
            Input.keys.Clear();
        }

        public static void SetMouse(Vector2 screenPosition, bool buttonHeld)
        {
            Input.mousePosition = screenPosition;
            Input.held = buttonHeld;
        }

        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        /// <summary>Ends every object and routine and sets time and input back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            routines.Clear();
            toDestroy.Clear();
            Resources.cache.Clear();
            clock = 0;
            Time.time = Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.held = Input.wasHeld = false;
            Input.keys.Clear();
            Application.loadedLevelName = null;
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Scripts())
                if (b.started && b.isActiveAndEnabled && !b.destroyed) Send(b, message);
        }

        static void Resume(bool atEnd)
        {
            foreach (Coroutine c in routines.ToList())
                if (!c.done && c.Ready(atEnd)) c.Advance();
        }

        /// <summary>Calls a message by name, the most derived declaration of any visibility winning.</summary>
        internal static void Send(Behaviour b, string message)
        {
            MethodInfo m;
            string key = b.GetType().FullName + ":" + message;
            if (!messages.TryGetValue(key, out m))
            {
                for (Type t = b.GetType(); m == null && t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m == null) return;
            // A message that returns IEnumerator is called and its result dropped, so its body
            // never runs; Unity would run such a Start as a coroutine.
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!go.live || was == now) return;
            foreach (Transform t in go.transform.Subtree())
            {
                GameObject g = t.gameObject;
                if (now && g.activeInHierarchy)
                {
                    foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                        if (!b.awoken) Wake(b);
                        else if (b.enabled) Send(b, "OnEnable");
                }
                else if (!now && WasActiveUnder(g, go))
                {
                    foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToList())
                        Send(b, "OnDisable");
                    routines.RemoveAll(r => r.owner.gameObject == g);
                }
            }
        }

        static bool WasActiveUnder(GameObject g, GameObject top)
        {
            for (Transform t = g.transform; t != top.transform; t = t.parent)
                if (!t.gameObject.activeSelf) return false;
            return true;
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null) { o.destroyed = true; return; }
            List<Transform> tree = go.transform.Subtree().ToList();
            if (go.activeInHierarchy) ActivationChanged(go, true);
            foreach (Transform t in tree)
            {
                foreach (Behaviour b in t.gameObject.components.OfType<Behaviour>().Where(b => b.awoken).ToList()) Send(b, "OnDestroy");
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
                objects.Remove(t.gameObject);
                routines.RemoveAll(r => r.owner.gameObject == t.gameObject);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running routine; a routine that yields one waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object wait;
        int frame;
        bool yieldedAtEnd;
        double until;
        Coroutine parent;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Advance()
        {
            while (true)
            {
                bool more = false;
                if (!owner.destroyed && owner.gameObject.activeInHierarchy)
                {
                    try { more = routine.MoveNext(); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                if (!more)
                {
                    done = true;
                    Engine.routines.Remove(this);
                    Coroutine p = parent;
                    parent = null;
                    if (p != null && !p.done) p.Advance();
                    return;
                }
                wait = routine.Current;
                frame = Time.frameCount;
                yieldedAtEnd = Engine.endOfFrame;
                if (wait is WaitForSeconds) until = Engine.clock + ((WaitForSeconds)wait).seconds - 1e-6;
                Coroutine child = wait as Coroutine;
                if (child == null) return;
                if (!child.done)
                {
                    child.parent = this;
                    return;
                }
            }
        }

        internal bool Ready(bool atEnd)
        {
            if (wait is Coroutine) return false;
            if (wait is WaitForEndOfFrame) return atEnd && (Time.frameCount > frame || !yieldedAtEnd);
            if (atEnd || Time.frameCount <= frame) return false;
            if (wait is WaitForSeconds) return Engine.clock >= until;
            if (wait is WWW) return ((WWW)wait).isDone;
            return true;
        }
    }

    /// <summary>
    /// Only two key codes exist, against Unity's full list of keyboard, mouse and joystick codes.
    /// </summary>
    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>Reads the mouse and keys that the host set for this frame.</summary>
    public static class Input
    {
        internal static bool held, wasHeld;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can read as down, held or up; Unity also reports the right button as 1 and
        /// the middle button as 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public static class Screen
    {
        internal static bool constructing;
        /// <summary>
        /// The size is fixed at 1024 by 768, while Unity reports the actual size of the player's
        /// window.
        /// </summary>
        public static int width { get { return Read("width", 1024); } }
        public static int height { get { return Read("height", 768); } }

        // As in Unity, a component's constructor and field initializers may not read the screen.
        static int Read(string name, int value)
        {
            if (constructing) throw new InvalidOperationException("get_" + name + " is not allowed to be called from a MonoBehaviour constructor");
            return value;
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// The value is only stored; the frame time comes from the host through Step, while Unity
        /// uses this value to cap the frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; }
        public static string loadedLevelName { get; internal set; }
        public static bool isPlaying { get { return true; } }
        public static string persistentDataPath { get { return Engine.PersistentDataPath; } }

        /// <summary>Ends every object not kept by DontDestroyOnLoad; scenes are not written, so the level stays empty.</summary>
        public static void LoadLevel(string name)
        {
            foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList())
                Engine.DestroyNow(g);
            loadedLevelName = name;
            Debug.Log("Loaded level " + name);
        }

        /// <summary>
        /// Both only log; Unity's OpenURL hands the address to the device's browser or handler, and
        /// its Quit closes the player.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }

        internal static void Log(string message, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
            if (logMessageReceived != null) logMessageReceived(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message logs as an empty line here; Unity logs the word Null.
        /// </summary>
        public static void Log(object message) { Application.Log(message + "", "", LogType.Log); }
        public static void LogWarning(object message) { Application.Log(message + "", "", LogType.Warning); }
        public static void LogError(object message) { Application.Log(message + "", "", LogType.Error); }
        public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
    }
}
