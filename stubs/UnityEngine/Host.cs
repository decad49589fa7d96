// Stand-in for the Unity engine (UnityEngine): Host is not Unity's. It is the host's side of the
// engine: it registers scenes and prefabs, runs frames, resets state between runs and quits.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A frame runs: posted actions and Task continuations, scene loads in progress, Awake/OnEnable
    /// for the newly active, Start, Update, coroutines and Invokes due, LateUpdate, FrameUpdate,
    /// WaitForEndOfFrame coroutines, Destroy; then Time advances by FrameTime.
    /// </summary>
    public static partial class Host
    {
        /// <summary>Game time per frame (Time.deltaTime).</summary>
        public static float FrameTime = 0.02f;

        /// <summary>Folder holding Resources/ and StreamingAssets/ (Application.dataPath).</summary>
        public static string DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');

        /// <summary>PlayerPrefs file; null keeps them in memory only.</summary>
        public static string PrefsFile;

        public static event Action Resetting;

        /// <summary>Raised once a frame after all Updates and coroutines.</summary>
        public static event Action FrameUpdate;

        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// Drops every object at once (no messages), scenes, prefabs, coroutines, timers and posted
        /// work; Time starts again at 0; raises Resetting; loads PlayerPrefs from the file (none if
        /// missing or null). Until the first frame or scene load, objects get no messages.
        /// </summary>
        public static void Reset(string prefsFile = null)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            scenes.Clear();
            prefabs.Clear();
            posted.Clear();
            scheduler.queue.Clear();
            SceneManagement.SceneManager.loads.Clear();
            Input.Clear();
            time = realtime = 0;
            frame = 0;
            Time.timeScale = 1;
            Application.platform = RuntimePlatform.LinuxPlayer;
            QuitRequested = false;
            awake = false;
            building = 0;
            Resetting?.Invoke();
            PrefsFile = prefsFile;
            PlayerPrefs.Load(prefsFile);
        }

        /// <summary>Runs the action on the loop at the start of the next frame (any thread).</summary>
        public static void Post(Action a) => posted.Enqueue(a);

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Resources.Load(path) returns it. A registered game object is an asset: it gets no messages
        /// and survives scene loads (any path will do for a template that no code loads by name).
        /// </summary>
        public static void RegisterPrefab(string resourcesPath, Object prefab)
        {
            prefabs[resourcesPath] = prefab;
            GameObject g = prefab as GameObject ?? (prefab as Component)?.gameObject;
            if (!(g is null)) g.transform.root.gameObject.asset = true;
        }

        /// <summary>
        /// Destroys the current scene's objects (not DontDestroyOnLoad ones), runs the scene's builder
        /// (no messages meanwhile), then Awake/OnEnable for its active objects.
        /// </summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            OnLoop(() =>
            {
                UnloadScene();
                building++;
                try { build(); }
                finally { building--; }
                awake = true;
                WakeAll();
            });
        }

        internal static bool HasScene(string name) => scenes.ContainsKey(name);

        public static void Step()
        {
            OnLoop(Frame);
            frame++;
            time += FrameTime * Time.timeScale;
            realtime += FrameTime;
        }

        /// <summary>Steps until that many seconds of game time have passed.</summary>
        public static void Run(float seconds)
        {
            double end = realtime + seconds - FrameTime / 2;
            while (realtime < end) Step();
        }

        /// <summary>OnDisable/OnDestroy for every object, then PlayerPrefs.Save().</summary>
        public static void Quit()
        {
            OnLoop(() =>
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent is null) DestroyNow(g);
            });
            PlayerPrefs.Save();
        }
    }
}
