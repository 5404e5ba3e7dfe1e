using System;

namespace StateMachine
{
    /// <summary>
    /// The state machine of one entity: a MachineState whose states are added by the entity before
    /// Initialize, which initializes each with the entity. The owner drives it with Update,
    /// FixedUpdate and LateUpdate.
    /// </summary>
    public class EntityMachine : MachineState
    {
        /// <summary>
        /// The entity that owns this machine
        /// </summary>
        public IEntity Entity { get; private set; }

        public EntityMachine(IEntity entity)
        {
            Entity = entity;
            // MachineState names itself after the machine it runs in: an entity's machine is its own.
            Name = entity != null ? entity.GetType().ToString() : "null";
            machine = this;
        }

        /// <summary>
        /// The entity adds the states itself, before Initialize.
        /// </summary>
        public override void AddStates() { }

        /// <summary>
        /// Exits the current state, if it was entered, and applies a pending change without
        /// entering it. The machine is kept: the next Update enters its current state again.
        /// </summary>
        public override void Exit()
        {
            if (currentState == null)
            {
                return;
            }

            if (onExit)
            {
                currentState.Exit();
                currentState = nextState;
                nextState = null;
                onExit = false;
            }
            else if (!onEnter)
            {
                currentState.Exit();
            }
            onEnter = true;
        }
    }
}
