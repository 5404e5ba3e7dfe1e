using System;
using System.Collections.Generic;

namespace StateMachine
{
    /// <summary>
    /// The state machine of one entity. States are added before Initialize, which initializes each
    /// with the entity; then the owner drives it with Update, FixedUpdate and LateUpdate. Changes
    /// are deferred to the next Update, as in MachineState.
    /// </summary>
    public class EntityMachine : IMachine
    {
        /// <summary>
        /// Name of the machine: the entity's type, then this type
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The entity that owns this machine
        /// </summary>
        public IEntity Entity { get; private set; }

        protected EntityState currentState { get; set; }

        protected EntityState nextState { get; set; }

        protected EntityState initialState { get; set; }

        protected Boolean onEnter { get; set; }

        protected Boolean onExit { get; set; }

        protected Dictionary<Type, EntityState> States = new Dictionary<Type, EntityState>();

        public EntityMachine(IEntity entity)
        {
            Entity = entity;
            Name = (entity != null ? entity.GetType().ToString() : "null") + "." + GetType();
        }

        /// <summary>
        /// Starts the machine on its initial state; SetInitialState must have been called.
        /// </summary>
        public virtual void Initialize()
        {
            currentState = initialState;

            if (currentState == null)
            {
                throw new Exception("\n" + Name + ".NextState is null on Initialize()!\t"
                + "Did you forget to call SetInitialState()?" + "\n");
            }

            foreach (KeyValuePair<Type, EntityState> state in States)
            {
                state.Value.Initialize(Entity);
            }

            // The first Update enters the initial state.
            onEnter = true;
            onExit = false;
        }

        /// <summary>
        /// Exits the current state, if it was entered, and applies a pending change without
        /// entering it. The machine is kept: the next Update enters its current state again.
        /// </summary>
        public virtual void Exit()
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

        public virtual void Update()
        {
            if (onExit)
            {
                currentState.Exit();

                currentState = nextState;
                nextState = null;

                onEnter = true;
                onExit = false;
            }
            if (onEnter)
            {
                currentState.Enter();
                onEnter = false;
            }
            try
            {
                currentState.OnUpdate();
            }
            catch (NullReferenceException e)
            {
                throw NullStateException(e);
            }
        }

        public virtual void FixedUpdate()
        {
            if (onEnter && onExit) return;

            try
            {
                currentState.OnFixedUpdate();
            }
            catch (NullReferenceException e)
            {
                throw NullStateException(e);
            }
        }

        public virtual void LateUpdate()
        {
            if (onEnter && onExit) return;

            try
            {
                currentState.OnLateUpdate();
            }
            catch (NullReferenceException e)
            {
                throw NullStateException(e);
            }
        }

        private Exception NullStateException(NullReferenceException e)
        {
            if (initialState == null)
            {
                return new Exception("\n" + Name + ".GetCurrentState is null when calling OnUpdate()!\t"
                + "Did you set initial state?" + "\n" + e.Message);
            }
            return new Exception("\n" + Name + ".GetCurrentState is null when calling OnUpdate()!\t"
                + "Did you change state to a valid state?" + "\n" + e.Message);
        }

        public void SetInitialState<T>() where T : EntityState
        {
            initialState = States[typeof(T)];
        }

        public void ChangeState<T>() where T : IState
        {
            ChangeState(typeof(T));
        }

        /// <summary>
        /// Only one change may be pending; a second call before the next Update throws.
        /// </summary>
        public void ChangeState(Type T)
        {
            if (nextState != null)
            {
                throw new Exception(Name + " is already changing states, you must wait to call " +
                    "ChangeState()!\n");
            }

            try
            {
                nextState = States[T];
            }
            catch (KeyNotFoundException e)
            {
                throw new Exception("\n" + Name + ".ChangeState() cannot find the state in the machine!\t" +
                    "Did you add the state you are trying to change to?" + "\n" + e.Message);
            }

            onExit = true;
        }

        /// <summary>
        /// Exact type match against the current state (not the pending one).
        /// </summary>
        public Boolean IsCurrentState<T>() where T : IState
        {
            return currentState.GetType() == typeof(T);
        }

        /// <summary>
        /// A duplicate type is ignored and the existing instance is kept.
        /// </summary>
        public void AddState<T>() where T : EntityState, new()
        {
            if (!ContainsState<T>())
            {
                var temp = new T();
                temp.Machine = this;
                States.Add(typeof(T), temp);
            }
        }

        public Boolean ContainsState<T>() where T : EntityState
        {
            return States.ContainsKey(typeof(T));
        }
    }
}
