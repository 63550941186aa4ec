// Stand-in for Unity's player loop (UnityEngine): the frame (pointer events, Start, Update,
// coroutines, LateUpdate, triggers and visibility, then Destroy and scene loads at its end), the
// messages found by name, the fixed frame time, the screen, Debug and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        internal static List<GameObject> sObjects = new List<GameObject>();
        internal static List<Object> sDestroyQueue = new List<Object>();
        internal static bool sLoading;
        internal static int sFrame;
        internal static string sPendingScene;
        internal static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Method(Type _type, string _name)
        {
            if (sMethods.TryGetValue((_type, _name), out MethodInfo m)) return m;
            for (Type t = _type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == _name && x.GetParameters().Length <= 1);
            return sMethods[(_type, _name)] = m;
        }

        /// <summary>Sends a message to one component, as Unity does: by name, private ones included.</summary>
        internal static void Send(Component _c, string _message, object _arg = null)
        {
            MethodInfo m = Method(_c.GetType(), _message);
            if (m == null) return;
            try { m.Invoke(_c, m.GetParameters().Length == 1 ? new[] { _arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void SendToObject(GameObject _go, string _message, object _arg = null)
        {
            foreach (Component c in _go.mComponents.ToArray())
                if (c is Behaviour b && b.enabled && !c.mDestroyed) Send(c, _message, _arg);
        }

        internal static void Wake(Component _c)
        {
            if (!_c.mAwakened)
            {
                _c.mAwakened = true;
                Send(_c, "Awake");
            }
            if (_c is Behaviour b && b.enabled && _c.gameObject.activeInHierarchy && !_c.mDestroyed) Send(_c, "OnEnable");
        }

        /// <summary>An object that became active: Awake (once) then OnEnable, object by object.</summary>
        internal static void Activate(GameObject _go, bool _subtree = false)
        {
            foreach (GameObject g in _subtree ? _go.Subtree() : new List<GameObject> { _go })
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.mComponents.ToArray()) Wake(c);
            }
        }

        internal static void Deactivate(GameObject _go)
        {
            foreach (Component c in _go.mComponents.ToArray())
            {
                if (c is Behaviour b && b.enabled && c.mAwakened) Send(c, "OnDisable");
                if (c is MonoBehaviour m) Coroutines.StopAll(m);
            }
        }

        /// <summary>Enabled behaviours of active objects: the scripts, and the engine's own that play over time.</summary>
        static IEnumerable<Behaviour> Running()
        {
            foreach (GameObject go in sObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.mComponents.ToArray())
                    if (c is Behaviour b && b.enabled && !b.mDestroyed && b.gameObject.activeInHierarchy) yield return b;
            }
        }

        static bool Started(Behaviour _b) { return !(_b is MonoBehaviour m) || m.mStarted; }

        /// <summary>One frame: input events, Start, Update, coroutines, LateUpdate, physics and visibility, end of frame.</summary>
        internal static void Frame()
        {
            // FixedUpdate is never sent, and triggers are checked after LateUpdate, whereas Unity
            // runs FixedUpdate and its trigger messages before Update.
            sFrame++;
            EventSystems.EventSystem.ProcessPointer();
            foreach (Behaviour b in Running().ToList())
                if (b is MonoBehaviour m && !m.mStarted) { m.mStarted = true; Send(m, "Start"); }
            foreach (Behaviour b in Running().ToList())
                if (Started(b)) Send(b, "Update");
            Coroutines.Tick();
            foreach (Behaviour b in Running().ToList())
                if (Started(b)) Send(b, "LateUpdate");
            AudioSource.Tick();
            Physics.Tick();
            Renderer.Tick();
            EndOfFrame();
        }

        internal static void EndOfFrame()
        {
            while (sDestroyQueue.Count > 0 || sPendingScene != null)
            {
                foreach (Object o in sDestroyQueue.ToArray()) DestroyNow(o);
                sDestroyQueue.Clear();
                if (sPendingScene != null)
                {
                    string scene = sPendingScene;
                    sPendingScene = null;
                    LoadNow(scene);
                }
            }
        }

        internal static void DestroyNow(Object _o)
        {
            if (!Object.Alive(_o)) return;
            if (_o is GameObject go)
            {
                List<GameObject> subtree = go.Subtree();
                bool[] active = subtree.Select(g => g.activeInHierarchy).ToArray();
                for (int i = 0; i < subtree.Count; i++)
                    foreach (Component c in subtree[i].mComponents.ToArray()) DestroyComponent(c, active[i]);
                if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
                foreach (GameObject g in subtree) { g.mDestroyed = true; sObjects.Remove(g); }
            }
            else if (_o is Component c && !(c is Transform))
            {
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.mComponents.Remove(c);
            }
        }

        static void DestroyComponent(Component _c, bool _active)
        {
            if (_c.mDestroyed) return;
            if (_c is Behaviour b && b.enabled && _active && _c.mAwakened) Send(_c, "OnDisable");
            if (_c.mAwakened) Send(_c, "OnDestroy");
            if (_c is MonoBehaviour m) Coroutines.StopAll(m);
            _c.mDestroyed = true;
        }

        /// <summary>Destroys the scene's objects, but those kept with DontDestroyOnLoad, and builds the scene.</summary>
        internal static void LoadNow(string _scene)
        {
            foreach (GameObject go in sObjects.ToArray())
                if (go.transform.parent == null && !go.mDontDestroy && !go.mIsAsset) DestroyNow(go);
            foreach (GameObject go in sObjects.ToArray())
                if (go.transform.root.gameObject.mIsAsset) sObjects.Remove(go);
            if (!sScenes.TryGetValue(_scene, out Action build))
            {
                Debug.LogError("Scene '" + _scene + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            int first = sObjects.Count;
            sLoading = true;
            try { build(); }
            finally { sLoading = false; }
            foreach (GameObject go in sObjects.Skip(first).ToArray())
                if (!go.mDestroyed && go.activeInHierarchy) Activate(go);
            EndOfFrame();
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts 0.02 seconds and the time is the frame count times that, unlike Unity,
        /// where both follow the elapsed time and frames vary in length.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return PlayerLoop.sFrame * 0.02f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// This gives a fixed 1280 by 720 screen at 96 dpi, unlike Unity, which reports the real
        /// display or window.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the player points it at its output.</summary>
        internal static TextWriter sOut = Console.Out;
        public static void Log(object _message) { sOut.WriteLine(_message); }
        public static void LogWarning(object _message) { sOut.WriteLine("Warning: " + _message); }
        public static void LogError(object _message) { sOut.WriteLine("Error: " + _message); }
        public static void LogException(Exception _e)
        {
            string where = _e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            sOut.WriteLine(_e.GetType().Name + ": " + _e.Message + (where != null ? " " + where : ""));
        }
    }

    public static class Application
    {
        /// <summary>$UNITY_PERSISTENT_DATA_PATH when set, else ~/.config/unity3d/City.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity reads no such variable and builds this path from the company and product
                // names.
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "City");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene that the host registered under this name, at the end of the frame.</summary>
        public static void LoadScene(string _sceneName) { PlayerLoop.sPendingScene = _sceneName; }
    }
}
