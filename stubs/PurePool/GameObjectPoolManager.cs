// Stand-in for Umbrace.Unity.PurePool.GameObjectPoolManager (Pure Pool): makes the pools and keeps them by name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Umbrace.Unity.PurePool
{
    public class GameObjectPoolManager : MonoBehaviour
    {
        private static GameObjectPoolManager _instance;
        private readonly Dictionary<string, GameObjectPool> _pools = new Dictionary<string, GameObjectPool>();

        /// <summary>The manager in the loaded scenes, or else a new one kept across scene loads.</summary>
        public static GameObjectPoolManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<GameObjectPoolManager>();
                    if (_instance == null)
                    {
                        GameObject go = new GameObject("GameObjectPoolManager");
                        DontDestroyOnLoad(go);
                        _instance = go.AddComponent<GameObjectPoolManager>();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Makes a pool whose copies live under a new GameObject named poolName, made a child of
        /// parent (or a root when parent is null). With register true the manager keeps the pool
        /// under that name (replacing one of the same name); onAcquired and onReleased, when given,
        /// are called with each object acquired or released.
        /// </summary>
        public GameObjectPool CreatePool(GameObjectPoolSettings settings, GameObject parent, bool register, string poolName,
            Action<GameObject> onAcquired = null, Action<GameObject> onReleased = null)
        {
            if (settings == null || settings.Source == null)
            {
                throw new ArgumentException("GameObjectPoolSettings.Source is not set (pool " + poolName + ")");
            }
            GameObject container = new GameObject(poolName ?? settings.Source.name + " Pool");
            if (parent != null)
            {
                container.transform.SetParent(parent.transform, false);
            }
            else if (settings.DontDestroyOnLoad)
            {
                DontDestroyOnLoad(container);
            }
            GameObjectPool pool = new GameObjectPool(settings, container, onAcquired, onReleased);
            if (register)
            {
                _pools[container.name] = pool;
            }
            return pool;
        }
    }
}
