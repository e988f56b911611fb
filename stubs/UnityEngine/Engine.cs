// Stand-in for the Unity player loop (Unity engine). The host registers scene builders, loads a
// scene, presses keys and runs frames of a fixed 1/30 s: Start before a behaviour's first Update,
// Update on enabled behaviours of active objects, then coroutines, then end-of-frame coroutines
// and pending scene activations.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long, unlike Unity, where deltaTime follows the real
        /// length of each frame.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        static List<GameObject> s_objects = new List<GameObject>();
        static List<Coroutine> s_coroutines = new List<Coroutine>();
        static Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static List<AsyncOperation> s_loads = new List<AsyncOperation>();
        static Coroutine s_running;
        static bool s_inFrame;

        public static bool quitRequested;

        internal static void Register(GameObject go)
        {
            s_objects.Add(go);
        }

        internal static void Unregister(GameObject go)
        {
            s_objects.Remove(go);
        }

        public static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in s_objects)
            {
                if (!go.transform.root.gameObject.m_isAsset)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        public static void RegisterScene(string name, Action build)
        {
            s_scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            Action build;
            if (!s_scenes.TryGetValue(name, out build))
            {
                Debug.LogError("No scene is registered under the name " + name);
                return;
            }
            foreach (GameObject go in SceneObjects())
            {
                if (go.transform.parent == null && !go.m_dontDestroyOnLoad)
                {
                    Object.Destroy(go);
                }
            }
            // The old objects are destroyed and the new scene is built at once, inside this call.
            // Unity's SceneManager.LoadScene finishes the load in the next frame.
            build();
        }

        internal static void AddLoad(AsyncOperation operation)
        {
            s_loads.Add(operation);
        }

        public static void PressKey(KeyCode key)
        {
            Input.s_pending.Add(key);
        }

        /// <summary>Destroys every object and coroutine, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
            {
                Object.Destroy(go);
            }
            s_objects.Clear();
            s_coroutines.Clear();
            s_loads.Clear();
            Input.s_pending.Clear();
            Resources.s_cache.Clear();
            quitRequested = false;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !quitRequested; i++)
            {
                Step();
            }
        }

        public static void Step()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            // This tracks the simulated clock rather than wall time, unlike Unity, where it reads
            // the real time since startup.
            Time.realtimeSinceStartup += FrameTime;
            Input.s_down = new HashSet<KeyCode>(Input.s_pending);
            Input.s_pending.Clear();
            s_inFrame = true;
            try
            {
                List<Behaviour> behaviours = ActiveBehaviours();
                foreach (Behaviour behaviour in behaviours)
                {
                    MonoBehaviour mono = behaviour as MonoBehaviour;
                    if (mono != null && !mono.m_started && IsLive(mono))
                    {
                        mono.CallStart();
                    }
                }
                foreach (Behaviour behaviour in behaviours)
                {
                    if (IsLive(behaviour))
                    {
                        behaviour.EngineUpdate();
                    }
                }
                foreach (Coroutine coroutine in s_coroutines.ToArray())
                {
                    if (!(coroutine.m_current is WaitForEndOfFrame) && IsReady(coroutine))
                    {
                        Resume(coroutine);
                    }
                }
                foreach (Coroutine coroutine in s_coroutines.ToArray())
                {
                    if (coroutine.m_current is WaitForEndOfFrame && coroutine.m_resumeFrame <= Time.frameCount)
                    {
                        Resume(coroutine);
                    }
                }
            }
            finally
            {
                s_inFrame = false;
                Input.s_down.Clear();
            }
            foreach (AsyncOperation operation in s_loads.ToArray())
            {
                if (operation.allowSceneActivation)
                {
                    s_loads.Remove(operation);
                    LoadScene(operation.m_sceneName);
                    operation.m_progress = 1f;
                    operation.m_isDone = true;
                }
            }
        }

        static List<Behaviour> ActiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.m_components)
                    {
                        Behaviour behaviour = component as Behaviour;
                        if (behaviour != null)
                        {
                            list.Add(behaviour);
                        }
                    }
                }
            }
            return list;
        }

        static bool IsLive(Behaviour behaviour)
        {
            return behaviour.enabled && !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.m_owner = owner;
            coroutine.m_routine = routine;
            coroutine.m_methodName = methodName;
            Resume(coroutine);
            if (!coroutine.m_done)
            {
                s_coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (coroutine.m_owner == owner && coroutine.m_methodName == methodName)
                {
                    Finish(coroutine);
                }
            }
            if (s_running != null && s_running.m_owner == owner && s_running.m_methodName == methodName)
            {
                s_running.m_done = true;
            }
        }

        static void Finish(Coroutine coroutine)
        {
            coroutine.m_done = true;
            s_coroutines.Remove(coroutine);
        }

        static bool IsReady(Coroutine coroutine)
        {
            object current = coroutine.m_current;
            if (current is WaitForSeconds)
            {
                return Time.time >= coroutine.m_resumeTime;
            }
            Coroutine inner = current as Coroutine;
            if (inner != null)
            {
                return inner.m_done;
            }
            AsyncOperation operation = current as AsyncOperation;
            if (operation != null)
            {
                return operation.isDone;
            }
            WWW www = current as WWW;
            if (www != null)
            {
                return www.isDone;
            }
            return coroutine.m_resumeFrame <= Time.frameCount;
        }

        static void Resume(Coroutine coroutine)
        {
            if (coroutine.m_owner.m_destroyed || !coroutine.m_owner.gameObject.activeInHierarchy)
            {
                Finish(coroutine);
                return;
            }
            Coroutine outer = s_running;
            s_running = coroutine;
            bool more;
            try
            {
                more = coroutine.m_routine.MoveNext();
            }
            finally
            {
                s_running = outer;
            }
            if (!more || coroutine.m_done)
            {
                Finish(coroutine);
                return;
            }
            coroutine.m_current = coroutine.m_routine.Current;
            WaitForSeconds wait = coroutine.m_current as WaitForSeconds;
            if (wait != null)
            {
                coroutine.m_resumeTime = Time.time + wait.m_seconds;
            }
            if (coroutine.m_current is WaitForEndOfFrame)
            {
                coroutine.m_resumeFrame = s_inFrame ? Time.frameCount : Time.frameCount + 1;
            }
            else
            {
                coroutine.m_resumeFrame = Time.frameCount + 1;
            }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float realtimeSinceStartup;
        public static int frameCount;
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_pending = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key);
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string identifier = "";
        public static string persistentDataPath = "";
        public static string temporaryCachePath = "";

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            // Nothing quits at once. This only sets the flag that ends the RunFrames loop.
            Engine.quitRequested = true;
        }

        public static AsyncOperation LoadLevelAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            operation.m_sceneName = sceneName;
            // Progress is 0.9 at once, and the scene switches at the end of the next Step that
            // finds allowSceneActivation true. Unity loads over several frames.
            operation.m_progress = 0.9f;
            Engine.AddLoad(operation);
            return operation;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_sceneName;
        internal float m_progress;
        internal bool m_isDone;

        public bool allowSceneActivation = true;

        public float progress
        {
            get { return m_progress; }
        }

        public bool isDone
        {
            get { return m_isDone; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed sizes, not the real display's as in Unity.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Random
    {
        static System.Random s_random = new System.Random();

        public static void InitState(int seed)
        {
            s_random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : s_random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // Because NextDouble stays below 1, max itself is never returned. Unity's float Range
            // can return max.
            return min + (float)s_random.NextDouble() * (max - min);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}
