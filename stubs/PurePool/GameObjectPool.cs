// Stand-in for Umbrace.Unity.PurePool.GameObjectPool (Pure Pool): inactive copies of Source, handed out oldest-released first.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Umbrace.Unity.PurePool
{
    public class GameObjectPool
    {
        [Serializable]
        public class GameObjectEvent : UnityEvent<GameObject>
        {
        }

        private readonly GameObjectPoolSettings _settings;
        private readonly GameObject _container;
        private readonly Action<GameObject> _onAcquired;
        private readonly Action<GameObject> _onReleased;
        // Inactive copies in the order they came back: the front one was released longest ago.
        private readonly LinkedList<GameObject> _available = new LinkedList<GameObject>();
        private bool _filled;

        /// <summary>Raised by Acquire with the object, once it is active.</summary>
        public GameObjectEvent ObjectAcquiredEvent = new GameObjectEvent();

        internal GameObjectPool(GameObjectPoolSettings settings, GameObject container, Action<GameObject> onAcquired, Action<GameObject> onReleased)
        {
            _settings = settings;
            _container = container;
            _onAcquired = onAcquired;
            _onReleased = onReleased;
            if (settings.InitialiseOnStart)
            {
                Fill();
            }
        }

        public GameObject Acquire()
        {
            return Acquire(null, null);
        }

        public GameObject Acquire(Vector3 position, Quaternion rotation)
        {
            return Acquire((Vector3?)position, (Quaternion?)rotation);
        }

        /// <summary>Puts the object back inactive, or destroys it when the pool already holds MaximumSize.</summary>
        public void Release(GameObject go)
        {
            if (go == null || _available.Contains(go))
            {
                return;
            }
            go.SetActive(false);
            if (_container != null && go.transform.parent != _container.transform)
            {
                go.transform.SetParent(_container.transform, false);
            }
            if (_onReleased != null)
            {
                _onReleased(go);
            }
            if (_available.Count >= _settings.MaximumSize)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }
            _available.AddLast(go);
        }

        private GameObject Acquire(Vector3? position, Quaternion? rotation)
        {
            if (!_filled)
            {
                Fill();
            }
            GameObject go = null;
            while (go == null && _available.Count > 0)
            {
                // Copies destroyed by someone else are skipped.
                go = _available.First.Value;
                _available.RemoveFirst();
            }
            if (go == null)
            {
                go = MakeCopy();
            }
            if (position.HasValue)
            {
                go.transform.position = position.Value;
                go.transform.rotation = rotation.Value;
            }
            go.SetActive(true);
            if (_onAcquired != null)
            {
                _onAcquired(go);
            }
            ObjectAcquiredEvent.Invoke(go);
            return go;
        }

        private void Fill()
        {
            _filled = true;
            int count = Math.Min(_settings.InitialSize, _settings.MaximumSize);
            for (int i = _available.Count; i < count; i++)
            {
                _available.AddLast(MakeCopy());
            }
        }

        private GameObject MakeCopy()
        {
            GameObject go = UnityEngine.Object.Instantiate(_settings.Source, _container == null ? null : _container.transform);
            go.SetActive(false);
            return go;
        }
    }
}
