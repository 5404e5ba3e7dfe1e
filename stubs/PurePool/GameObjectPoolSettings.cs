// Stand-in for Umbrace.Unity.PurePool.GameObjectPoolSettings (Pure Pool): what a pool is made from.
using UnityEngine;

namespace Umbrace.Unity.PurePool
{
    public class GameObjectPoolSettings
    {
        /// <summary>The object (usually a prefab) that the pool copies.</summary>
        public GameObject Source;

        /// <summary>How many inactive copies the pool makes up front.</summary>
        public int InitialSize;

        /// <summary>The most inactive copies the pool holds; one released beyond that is destroyed.</summary>
        public int MaximumSize = int.MaxValue;

        /// <summary>True: the initial copies are made when the pool is created; false: on the first Acquire.</summary>
        public bool InitialiseOnStart = true;

        /// <summary>Keeps the pool's container (a root one) across scene loads.</summary>
        public bool DontDestroyOnLoad;
    }
}
