using System;
using UnityEngine;

namespace StateMachine
{
    /// <summary>
    /// A state of an entity's machine. The machine initializes it with its entity and calls
    /// OnUpdate, OnFixedUpdate and OnLateUpdate while it is current.
    /// </summary>
    [Serializable]
    public abstract class EntityState : State
    {
        /// <summary>
        /// The entity that owns the machine, set by Initialize
        /// </summary>
        protected IEntity Entity { get; private set; }

        public virtual void Initialize(IEntity entity)
        {
            Entity = entity;
            base.Initialize();
        }

        public virtual void OnUpdate() { }

        public virtual void OnFixedUpdate() { }

        public virtual void OnLateUpdate() { }

        /// <summary>
        /// Looks up a component (an act, an agent, a collider) on the entity's GameObject; null if
        /// it has none.
        /// </summary>
        protected T GetAct<T>(GameObject go) where T : Component
        {
            return go.GetComponent<T>();
        }
    }
}
