using System;
using UnityEngine;

namespace StateMachine
{
    /// <summary>
    /// A state of an entity's machine. The machine initializes it with its entity; its Update,
    /// FixedUpdate and LateUpdate call OnUpdate, OnFixedUpdate and OnLateUpdate while it is current.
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

        /// <summary>
        /// Called by the machine's Initialize: initializes the state with the machine's entity.
        /// </summary>
        public override void Initialize()
        {
            Initialize(((EntityMachine)Machine).Entity);
        }

        public override void Update() { OnUpdate(); }

        public override void FixedUpdate() { OnFixedUpdate(); }

        public override void LateUpdate() { OnLateUpdate(); }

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
