/*
 * Moves work from other threads onto Unity's main thread. init creates a helper GameObject that is
 * kept across scene loads; its repeating invoke calls MainThreadDispatcher.update, which drains a
 * lock-guarded action list. init also installs a run function that adds actions to that list.
 * runOnAppMainThread goes through whichever run function is installed, or runs the action at once
 * on the calling thread if none is. init has to run on the main thread, because it creates a
 * GameObject.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using UnityEngine;

public class ThreadUtil
{
    /// <summary>
    /// Null until init or setRunOnMainThreadFunc is called; while it is null, actions run
    /// synchronously on the caller's thread.
    /// </summary>
    private static RunOnMainThreadFunc m_runOnMainThreadFunc = null;

    public static void init()
    {
        MainThreadDispatcher.init();
        m_runOnMainThreadFunc = (action) =>
        {
            MainThreadDispatcher.DispatchToMainThread(() => action());
        };
    }

    /// <summary>
    /// Replaces the run function that init installed; passing null makes later actions run inline.
    /// </summary>
    public static void setRunOnMainThreadFunc(RunOnMainThreadFunc runOnMainThreadFunc)
    {
        m_runOnMainThreadFunc = runOnMainThreadFunc;
    }

    public static void runOnAppMainThread(Action action)
    {
        if (m_runOnMainThreadFunc != null)
        {
            m_runOnMainThreadFunc(action);
        }
        else
        {
            action();
        }
    }

    public delegate void RunOnMainThreadFunc(Action action);

    internal static class MainThreadDispatcher
    {
        private static List<Action> dispatchActions = new List<Action>();
        private static bool helperCreated = false;
        public static int currentFrame = 0;
        public static bool gameActive = true;
        public static bool gameEnded = false;

        /// init
        public static void init()
        {
            // helperCreated limits repeated init calls to a single helper object.
            if (!helperCreated)
            {
                createHelperGameObject();
            }
        }

        private static void createHelperGameObject()
        {
            GameObject dispatchHelperGameObject = new GameObject("MainThreadDispatchHelper");
            dispatchHelperGameObject.AddComponent<MainThreadDispatchHelper>();
            helperCreated = true;
        }

        /// update
        public static void update()
        {
            dispatchActionsIfPresent();
        }

        private static void dispatchActionsIfPresent()
        {
            if (dispatchActions != null && dispatchActions.Count > 0)
            {
                Action[] actions;
                lock (dispatchActions)
                {
                    // The list is emptied under the lock and the actions run after it is let go,
                    // so one that queues another leaves it for the next tick.
                    actions = dispatchActions.ToArray();
                    dispatchActions.Clear();
                    // Wakes any thread waiting on the list's monitor once the list has been
                    // emptied.
                    Monitor.PulseAll(dispatchActions);
                }
                foreach (Action action in actions)
                {
                    action();
                }
            }
        }

        public static void DispatchToMainThread(Action action)
        {
            lock (dispatchActions)
            {
                dispatchActions.Add(action);
            }
        }
    }

    // <summary>
    // *** UnityMainThreadDispatcher用于实现由非UI线程触发的UI事件（收到服务器的数据包等，调用游戏逻辑函数）
    // </summary>*
    internal class MainThreadDispatchHelper : MonoBehaviour
    {
        private float WaitForSecondsTime = 0.001f;

        // Awake
        void Awake()
        {
            GameObject.DontDestroyOnLoad(gameObject);
            // Unity looks the method up by this name string, so renaming
            // UpdateMainThreadDispatcher stops the queue from being drained, with no compile
            // error.
            InvokeRepeating("UpdateMainThreadDispatcher", WaitForSecondsTime, WaitForSecondsTime);
        }
        // Update
        void Update()
        {
            MainThreadDispatcher.currentFrame = Time.frameCount;
        }

        // OnApplicationPause
        void OnApplicationPause(bool pause)
        {
            MainThreadDispatcher.gameActive = !pause;
        }

        // OnApplicationQuit
        void OnApplicationQuit()
        {
            MainThreadDispatcher.gameEnded = true;
        }

        // UpdateMainThreadDispatcher
        private void UpdateMainThreadDispatcher()
        {
            MainThreadDispatcher.update();
        }
    }
}
