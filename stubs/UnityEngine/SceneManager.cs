// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are builders registered with EngineHost.RegisterScene.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0
    }

    public struct Scene
    {
        internal string m_Name;

        public string name
        {
            get { return m_Name ?? ""; }
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { m_Name = EngineHost.s_ActiveScene };
        }

        // Inside a frame the load happens at the end of that frame; outside one (host or test code) at once.
        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestLoadScene(sceneName);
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
