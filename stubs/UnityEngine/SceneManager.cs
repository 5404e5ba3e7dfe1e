// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are builders registered with EngineHost.RegisterScene.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal string m_Name;

        public string name
        {
            get { return m_Name ?? ""; }
        }

        public bool isLoaded
        {
            get { return !string.IsNullOrEmpty(m_Name); }
        }

        public bool IsValid()
        {
            return isLoaded;
        }

        public int buildIndex
        {
            get { return -1; }
        }

        public string path
        {
            get { return "Assets/Scenes/" + name + ".unity"; }
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCount
        {
            get { return 1; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { m_Name = EngineHost.s_ActiveScene };
        }

        // Inside a frame the load happens at the end of that frame; outside one (host or test code) at once.
        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestLoadScene(sceneName);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Additive)
            {
                Debug.LogError("Additive scene loading is not supported by the engine stand-in.");
                return;
            }
            EngineHost.RequestLoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            if (!EngineHost.HasScene(sceneName))
            {
                LoadScene(sceneName, mode);
                return null;
            }
            UnityAction<Scene, LoadSceneMode> onLoaded = null;
            onLoaded = (scene, m) =>
            {
                if (scene.name == sceneName)
                {
                    sceneLoaded -= onLoaded;
                    op.Complete();
                }
            };
            sceneLoaded += onLoaded;
            LoadScene(sceneName, mode);
            return op;
        }

        internal static void RaiseSceneLoaded(string name)
        {
            UnityAction<Scene, LoadSceneMode> handler = sceneLoaded;
            if (handler == null)
            {
                return;
            }
            foreach (Delegate d in handler.GetInvocationList())
            {
                try
                {
                    ((UnityAction<Scene, LoadSceneMode>)d)(new Scene { m_Name = name }, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
