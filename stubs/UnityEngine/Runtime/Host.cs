// The engine's player, which the stand-in does not rebuild: the object registry, the lifecycle calls and the
// player loop. This is the host API that the start (Mobile11x11/Start/Program.cs) and the tests drive:
//   Host.AssetsRoot             folder that Resources.Load resolves its paths against (the project's Assets/)
//   Host.DataRoot               folder under which Application.persistentDataPath, temporaryCachePath and
//                               dataPath (and the PlayerPrefs file) live
//   Host.RegisterScene(n, b)    a scene by name: b builds its root objects when SceneManager.LoadScene(n) runs;
//                               build indexes follow the order of registration
//   Host.Tick(seconds)          advances one frame: scene load, Start, FixedUpdate, Update, Invoke, coroutines,
//                               LateUpdate, end of frame, Destroy
//   Host.Run()                  ticks in real time until Application.Quit; Host.QuitRequested tells it happened
//   Host.Pause(bool)            sends OnApplicationPause to every script, as the device does on going to background
//   Host.PressKey(KeyCode)      the key is down during the next frame (Input.GetKeyDown/GetKey)
//   Host.InternetReachability, Host.BundleIdentifier, Host.OpenedUrls, Host.LogWriter, Host.Reset()
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        public static string AssetsRoot = "Assets";
        static string _dataRoot;
        public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string BundleIdentifier = "local.mobile11x11";
        public static readonly List<string> OpenedUrls = new List<string>();
        public static TextWriter LogWriter = Console.Out;

        public static string DataRoot
        {
            get { return _dataRoot ?? (_dataRoot = Path.Combine(Path.GetTempPath(), "Mobile11x11")); }
            set { _dataRoot = value; PlayerPrefs.Unload(); }
        }

        public static bool QuitRequested { get; private set; }

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static string pendingScene;
        static int deferAwake;
        internal static string ActiveSceneName = "";
        internal static int ActiveSceneIndex = -1;

        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }

        internal static void RequestScene(string name)
        {
            if (SceneIndex(name) < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        internal static void RequestQuit() { QuitRequested = true; }

        public static void PressKey(KeyCode key) { Input.Press(key); }

        /// <summary>
        /// Only the message is sent here. Tick keeps running frames if it is called while paused,
        /// and no OnApplicationFocus goes out. On a device, Unity stops updating the app in the
        /// background and also sends OnApplicationFocus.
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in LiveBehaviours()) Messages.Invoke(b, "OnApplicationPause", paused);
        }

        // Destroys every object (the scene's before those kept on load, as the engine unloads them) and forgets scenes' state, timers, caches and prefs, for a fresh start.
        public static void Reset()
        {
            // What OnDestroy creates (a singleton fetched to unsubscribe) goes as well.
            for (GameObject[] left = Roots(); left.Length > 0; left = Roots())
                foreach (GameObject root in left.OrderBy(r => r.keptOnLoad)) DestroyNow(root);
            roots.Clear(); pendingStart.Clear(); destroyQueue.Clear();
            Coroutines.Clear(); Invokes.Clear(); Resources.Clear(); PlayerPrefs.Unload();
            pendingScene = null; ActiveSceneName = ""; ActiveSceneIndex = -1; QuitRequested = false;
            OpenedUrls.Clear();
            Time.Reset();
        }

        public static void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            while (!QuitRequested)
            {
                double now = clock.Elapsed.TotalSeconds;
                Tick((float)(now - last));
                last = now;
                // A targetFrameRate of 0 or less paces the loop at 60 frames a second in this
                // stub. In Unity, the default of -1 means the platform's default rate, which is
                // usually 30 on mobile.
                int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
                double wait = 1.0 / fps - (clock.Elapsed.TotalSeconds - now);
                if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            }
            foreach (MonoBehaviour b in LiveBehaviours()) Messages.Invoke(b, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        public static void Tick(float seconds)
        {
            Time.Advance(seconds);
            Input.BeginFrame();
            if (pendingScene != null) LoadPendingScene();
            RunStarts();
            // FixedUpdate runs exactly once per Tick, whatever the number of seconds passed. Unity
            // instead runs it zero or more times a frame, in steps of Time.fixedDeltaTime.
            foreach (MonoBehaviour b in UpdatingBehaviours()) Messages.Invoke(b, "FixedUpdate", null);
            foreach (MonoBehaviour b in UpdatingBehaviours()) Messages.Invoke(b, "Update", null);
            Invokes.Run();
            Coroutines.Run(false);
            foreach (MonoBehaviour b in UpdatingBehaviours()) Messages.Invoke(b, "LateUpdate", null);
            Coroutines.Run(true);
            RunDestroyQueue();
            Input.EndFrame();
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            bool first = ActiveSceneIndex < 0;
            pendingScene = null;
            foreach (GameObject root in roots.ToArray())
                if (!root.keptOnLoad) DestroyNow(root);
            ActiveSceneName = name;
            ActiveSceneIndex = SceneIndex(name);
            Time.LevelLoaded();
            deferAwake++;
            try { scenes[ActiveSceneIndex].Value?.Invoke(); }
            finally { deferAwake--; }
            foreach (GameObject root in roots.ToArray()) Awaken(root);
            RunDestroyQueue(); // what the scene's Awake destroyed is gone before its first Update, as in the player
            if (first) return; // as in the player, the first scene gets no OnLevelWasLoaded
            foreach (MonoBehaviour b in LiveBehaviours()) Messages.Invoke(b, "OnLevelWasLoaded", ActiveSceneIndex);
        }

        static void RunStarts()
        {
            bool ran = true;
            while (ran)
            {
                ran = false;
                foreach (MonoBehaviour b in pendingStart.ToArray())
                {
                    if (!b.Exists || b.started) { pendingStart.Remove(b); continue; }
                    if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                    b.started = true;
                    pendingStart.Remove(b);
                    ran = true;
                    object result = Messages.Invoke(b, "Start", null);
                    if (result is System.Collections.IEnumerator routine) b.StartCoroutine(routine);
                }
            }
        }

        // --- the registry ---

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }

        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

        internal static int RootIndex(GameObject go) { return roots.IndexOf(go); }

        internal static void MoveRoot(GameObject go, int index)
        {
            if (!roots.Remove(go)) return;
            roots.Insert(Math.Max(0, Math.Min(index, roots.Count)), go);
        }

        internal static GameObject[] Roots() { return roots.Where(r => r.Exists).ToArray(); }

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            foreach (GameObject root in Roots())
                foreach (Transform t in root.transform.SelfAndDescendants())
                    yield return t.gameObject;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return AllGameObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed && b.awoken).ToArray();
        }

        static IEnumerable<MonoBehaviour> UpdatingBehaviours()
        {
            return LiveBehaviours().Where(b => b.started && b.enabled).ToArray();
        }

        // --- lifecycle ---

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: cannot add a component of type " + type.FullName);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(go);
            go.components.Add(c);
            if (!go.isTemplate && deferAwake == 0 && go.activeInHierarchy) Wake(c);
            return c;
        }

        internal static void BeginDefer() { deferAwake++; }

        internal static void EndDefer(GameObject go)
        {
            deferAwake--;
            if (deferAwake == 0) Awaken(go);
        }

        // Awake and OnEnable for every script of the subtree that is active and not yet awake.
        internal static void Awaken(GameObject go)
        {
            if (go.isTemplate || !go.Exists || !go.activeInHierarchy || deferAwake > 0) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Awaken(child.gameObject);
        }

        static void Wake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                pendingStart.Add(b);
                Messages.Invoke(b, "Awake", null);
                if (!b.Exists || !b.gameObject.activeInHierarchy) return;
                if (b.enabled) Messages.Invoke(b, "OnEnable", null);
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isTemplate || deferAwake > 0) return;
            if (nowActive) ActivateTree(go);
            else DeactivateTree(go);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.destroyed || !b.awoken) continue;
                Coroutines.StopAll(b);
                if (b.enabled) Messages.Invoke(b, "OnDisable", null);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.Exists || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.destroyed) continue;
                if (!b.awoken) Wake(b);
                else if (b.enabled) Messages.Invoke(b, "OnEnable", null);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) ActivateTree(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            MonoBehaviour m = b as MonoBehaviour;
            if (m == null || !m.awoken || m.destroyed || m.gameObject == null || !m.gameObject.activeInHierarchy) return;
            Messages.Invoke(m, enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroyQueue()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (entry.Value > Time.time) continue;
                destroyQueue.Remove(entry);
                if (entry.Key.Exists) DestroyNow(entry.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) Debug.LogError("Can't destroy Transform component of '" + t.name + "'.");
            else if (obj is Component c)
            {
                DisableAndDestroy(c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.destroyed) return;
            Transform[] tree = go.transform.SelfAndDescendants().ToArray();
            foreach (Transform t in tree)
                foreach (Component c in t.gameObject.components.ToArray()) DisableAndDestroy(c);
            Transform parent = go.transform.parent;
            if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
            else roots.Remove(go);
            foreach (Transform t in tree)
            {
                foreach (Component c in t.gameObject.components) c.destroyed = true;
                t.gameObject.destroyed = true;
            }
        }

        static void DisableAndDestroy(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null || b.destroyed) return;
            Coroutines.StopAll(b);
            Invokes.Cancel(b, null);
            if (!b.awoken) return;
            if (b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.isTemplate) Messages.Invoke(b, "OnDisable", null);
            Messages.Invoke(b, "OnDestroy", null);
        }
    }
}
