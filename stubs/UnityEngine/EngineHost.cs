// Stand-in for the Unity player loop (Unity engine): the host drives frames on simulated time, scenes and input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_Invokers = new List<MonoBehaviour>();
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static readonly List<AI.NavMeshAgent> s_Agents = new List<AI.NavMeshAgent>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<Object, double>> s_DelayedDestroy = new List<KeyValuePair<Object, double>>();
        private static string s_PendingScene;
        internal static bool s_InFrame;
        internal static bool s_DeferActivation;
        internal static string s_ActiveScene = "";
        private static string s_ResourcesRoot;

        public static event Action OnFrame;
        public static event Action OnReset;

        public static bool QuitRequested { get; set; }

        // Touch joystick direction (zero = released), read by the ETCJoystick stand-in.
        public static Vector2 Joystick { get; set; }

        public static Vector3 MousePosition
        {
            get { return Input.s_MousePosition; }
            set { Input.s_MousePosition = value; }
        }

        public static string ResourcesRoot
        {
            get { return s_ResourcesRoot ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { s_ResourcesRoot = value; }
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.Release(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down)
            {
                Input.Press(KeyCode.Mouse0 + button);
            }
            else
            {
                Input.Release(KeyCode.Mouse0 + button);
            }
        }

        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        // ---- frames ----

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            // Rounded first, so a float such as 1.2f (1.20000005) gives 72 frames, not 73.
            RunFrames((int)Math.Ceiling(Math.Round(seconds * 60.0, 3)));
        }

        public static void Frame()
        {
            if (s_InFrame)
            {
                throw new InvalidOperationException("EngineHost.Frame called inside a frame");
            }
            s_InFrame = true;
            try
            {
                Input.BeginFrame();
                Time.s_FrameCount++;
                // Each frame lasts exactly FrameTime of simulated time whatever real time passes,
                // unlike Unity's player loop, which measures frame length from the clock; with
                // timeScale 0.5, for example, deltaTime is 1/120 s while unscaled time still grows
                // by 1/60 s.
                Time.s_DeltaTime = Math.Min(FrameTime * Time.s_TimeScale, Time.maximumDeltaTime);
                Time.s_UnscaledTime += FrameTime;
                Time.s_Time += Time.s_DeltaTime;

                RunStarts();

                while (Time.s_FixedTime + Time.s_FixedDeltaTime <= Time.s_Time + 1e-7)
                {
                    Time.s_FixedTime += Time.s_FixedDeltaTime;
                    Time.s_InFixedStep = true;
                    try
                    {
                        CallAll("FixedUpdate");
                        Physics.Step();
                    }
                    finally
                    {
                        Time.s_InFixedStep = false;
                    }
                }

                RaiseOnFrame();
                RunStarts();
                CallAll("Update");
                foreach (MonoBehaviour mb in s_Invokers.ToArray())
                {
                    if (mb.m_Destroyed || mb.m_Invokes == null || mb.m_Invokes.Count == 0)
                    {
                        s_Invokers.Remove(mb);
                        continue;
                    }
                    mb.RunDueInvokes();
                }
                Coroutines.Run(false);
                AI.NavMeshAgent.StepAll(Time.s_DeltaTime);
                CallAll("LateUpdate");
                Coroutines.Run(true);
                FlushDestroys();
                if (s_PendingScene != null)
                {
                    string scene = s_PendingScene;
                    s_PendingScene = null;
                    DoLoadScene(scene);
                }
            }
            finally
            {
                s_InFrame = false;
            }
        }

        private static void RaiseOnFrame()
        {
            Action handlers = OnFrame;
            if (handlers == null)
            {
                return;
            }
            foreach (Action a in handlers.GetInvocationList())
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        private static void RunStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                MonoBehaviour[] batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled)
                    {
                        continue;
                    }
                    mb.m_Started = true;
                    Lifecycle.Send(mb, "Start");
                }
            }
        }

        private static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && !mb.m_Destroyed && mb.m_IsLive && mb.m_GameObject.activeInHierarchy)
                {
                    Lifecycle.Send(mb, message);
                }
            }
        }

        // ---- registries ----

        internal static List<GameObject> SceneObjects()
        {
            return s_Objects;
        }

        internal static GameObject[] SceneObjectsSnapshot()
        {
            return s_Objects.ToArray();
        }

        internal static void RegisterGameObject(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void UnregisterGameObject(GameObject go)
        {
            s_Objects.Remove(go);
        }

        internal static void RegisterComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_Behaviours.Add(mb);
            }
            Collider col = c as Collider;
            if (col != null)
            {
                s_Colliders.Add(col);
            }
            AI.NavMeshAgent agent = c as AI.NavMeshAgent;
            if (agent != null)
            {
                s_Agents.Add(agent);
            }
        }

        internal static void UnregisterComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_Behaviours.Remove(mb);
                s_PendingStart.Remove(mb);
                s_Invokers.Remove(mb);
            }
            Collider col = c as Collider;
            if (col != null)
            {
                s_Colliders.Remove(col);
                Physics.Forget(col);
            }
            AI.NavMeshAgent agent = c as AI.NavMeshAgent;
            if (agent != null)
            {
                s_Agents.Remove(agent);
            }
        }

        internal static void QueueStart(MonoBehaviour mb)
        {
            if (!s_PendingStart.Contains(mb))
            {
                s_PendingStart.Add(mb);
            }
        }

        internal static void RegisterInvoker(MonoBehaviour mb)
        {
            if (!s_Invokers.Contains(mb))
            {
                s_Invokers.Add(mb);
            }
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject go in s_Objects)
            {
                if (go.m_Transform.m_Parent == null)
                {
                    if (go.m_Transform == t)
                    {
                        return i;
                    }
                    i++;
                }
            }
            return 0;
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                s_DelayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + t));
            }
            else if (s_InFrame)
            {
                if (!s_PendingDestroy.Contains(obj))
                {
                    s_PendingDestroy.Add(obj);
                }
            }
            else
            {
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Lifecycle.DestroyGameObject(go);
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                Lifecycle.DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void FlushDestroys()
        {
            for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_DelayedDestroy[i].Value <= Time.s_Time + 1e-9)
                {
                    s_PendingDestroy.Add(s_DelayedDestroy[i].Key);
                    s_DelayedDestroy.RemoveAt(i);
                }
            }
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        // ---- scenes ----

        internal static void RequestLoadScene(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            if (s_InFrame)
            {
                s_PendingScene = name;
            }
            else
            {
                DoLoadScene(name);
            }
        }

        private static void DoLoadScene(string name)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
                {
                    Lifecycle.DestroyGameObject(go);
                }
            }
            s_PendingDestroy.Clear();
            s_ActiveScene = name;
            bool wasDeferring = s_DeferActivation;
            s_DeferActivation = true;
            try
            {
                s_Scenes[name]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_DeferActivation = wasDeferring;
            }
            if (!s_DeferActivation)
            {
                // Like a loaded scene: every object exists before the first Awake.
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.activeInHierarchy)
                    {
                        Lifecycle.ActivateHierarchy(go);
                    }
                }
            }
            SceneManagement.SceneManager.RaiseSceneLoaded(name);
        }

        // ---- reset ----

        public static void Reset()
        {
            s_InFrame = false;
            s_DeferActivation = false;
            s_PendingScene = null;
            for (int pass = 0; pass < 3 && s_Objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_Objects.ToArray())
                {
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                    {
                        try
                        {
                            Lifecycle.DestroyGameObject(go);
                        }
                        catch (Exception e)
                        {
                            Debug.LogException(e);
                        }
                    }
                }
            }
            foreach (GameObject go in s_Objects.ToArray())
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_Invokers.Clear();
            s_Colliders.Clear();
            s_Agents.Clear();
            s_PendingDestroy.Clear();
            s_DelayedDestroy.Clear();
            Coroutines.Clear();
            Physics.Reset();
            Resources.ClearCache();
            PlayerPrefs.Reload();
            Time.Reset();
            Input.Reset();
            Random.Reset();
            Joystick = Vector2.zero;
            QuitRequested = false;
            s_ActiveScene = "";
            Action handlers = OnReset;
            if (handlers != null)
            {
                foreach (Action a in handlers.GetInvocationList())
                {
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
