using System;

namespace StateMachine
{
    /// <summary>
    /// Base class for leaf states, the counterpart of MachineState for a state that holds no states
    /// of its own. Every step does nothing until a subclass overrides it.
    /// </summary>
    [Serializable]
    public abstract class State : IState
    {
        /// <summary>
        /// Name of the state, set on Initialize
        /// </summary>
        public string StateName { get; set; }

        /// <summary>
        /// Gets the machine that the state exists in
        /// </summary>
        public IMachine Machine { get; set; }

        public virtual void Initialize()
        {
            // Named like a machine: the owner's name, then this type. A state not yet added to a
            // machine gets just its type.
            StateName = (Machine != null ? Machine.Name + "." : "") + GetType();
        }

        /// <summary>
        /// Called when the state is entered
        /// </summary>
        public virtual void Enter() { }

        /// <summary>
        /// Called every frame that the state is active
        /// </summary>
        public virtual void Update() { }

        /// <summary>
        /// Called every frame at a fixed interval that the state is active
        /// </summary>
        public virtual void FixedUpdate() { }

        /// <summary>
        /// Called every frame which happens after Update
        /// </summary>
        public virtual void LateUpdate() { }

        /// <summary>
        /// Called when the state is left
        /// </summary>
        public virtual void Exit() { }
    }
}
