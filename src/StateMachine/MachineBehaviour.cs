using System;
using System.Collections.Generic;
using UnityEngine;

namespace StateMachine
{
    /// <summary>
    /// The MonoBehaviour counterpart of MachineState: a machine on a GameObject. Start initializes
    /// it and Unity's Update, FixedUpdate and LateUpdate run its current state every frame.
    /// </summary>
    public abstract class MachineBehaviour : MonoBehaviour, IMachine
    {
        /// <summary>
        /// Name of the machine
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// State that is currently running
        /// </summary>
        protected IState currentState { get; set; }

        /// <summary>
        /// State to switch to on the next update
        /// </summary>
        protected IState nextState { get; set; }

        /// <summary>
        /// Entry point of First state
        /// </summary>
        protected IState initialState { get; set; }

        protected Boolean onEnter { get; set; }

        protected Boolean onExit { get; set; }

        /// <summary>
        /// Collection of States
        /// </summary>
        protected Dictionary<Type, IState> States = new Dictionary<Type, IState>();

        /// <summary>
        /// Is called on Initialize of the machine
        /// </summary>
        public abstract void AddStates();

        /// <summary>
        /// Unity calls Start before the first Update, FixedUpdate or LateUpdate of this behaviour.
        /// </summary>
        protected virtual void Start()
        {
            Initialize();
        }

        public virtual void Initialize()
        {
            Name = gameObject.name + "." + GetType();
            AddStates();
            // AddStates must call SetInitialState, or this throws just below.
            currentState = initialState;

            if (currentState == null)
            {
                throw new Exception("\n" + Name + ".NextState is null on Initialize()!\t"
                + "Did you forget to call SetInitialState()?" + "\n");
            }

            foreach (KeyValuePair<Type, IState> state in States)
            {
                state.Value.Initialize();
            }

            // This makes the first Update call Enter on the initial state.
            onEnter = true;
            onExit = false;
        }

        /// <summary>
        /// Exits a state whose change is pending, then enters the current state if needed, then
        /// runs its Update, all in one frame.
        /// </summary>
        protected virtual void Update()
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
                // The current state waits, not updated, until the machine lets it be entered.
                if (!CanEnter(currentState))
                {
                    return;
                }
                currentState.Enter();
                onEnter = false;
            }
            try
            {
                currentState.Update();
            }
            catch (NullReferenceException e)
            {
                throw NullStateException(e);
            }
        }

        protected virtual void FixedUpdate()
        {
            if (onEnter && onExit) return;

            try
            {
                currentState.FixedUpdate();
            }
            catch (NullReferenceException e)
            {
                throw NullStateException(e);
            }
        }

        protected virtual void LateUpdate()
        {
            if (onEnter && onExit) return;

            try
            {
                currentState.LateUpdate();
            }
            catch (NullReferenceException e)
            {
                throw NullStateException(e);
            }
        }

        /// <summary>
        /// Whether the state may be entered now; always true here.
        /// </summary>
        protected virtual bool CanEnter(IState state)
        {
            return true;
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

        /// <summary>
        /// Sets the initial state of the machine; the state must have been added first.
        /// </summary>
        public void SetInitialState<T>() where T : IState
        {
            initialState = States[typeof(T)];
        }

        /// <summary>
        /// Changes the current state on the next Update. Only one change may be pending.
        /// </summary>
        public void ChangeState<T>() where T : IState
        {
            if (nextState != null)
            {
                throw new Exception(Name + " is already changing states, you must wait to call " +
                    "ChangeState()!\n");
            }

            try
            {
                nextState = States[typeof(T)];
            }
            catch (KeyNotFoundException e)
            {
                throw new Exception("\n" + Name + ".ChangeState() cannot find the state in the machine!\t" +
                    "Did you add the state you are trying to change to?" + "\n" + e.Message);
            }

            onExit = true;
        }

        /// <summary>
        /// Adds a new state to the machine; a duplicate type is ignored.
        /// </summary>
        public void AddState<T>() where T : IState, new()
        {
            if (!States.ContainsKey(typeof(T)))
            {
                var temp = new T();
                temp.Machine = this;
                States.Add(typeof(T), temp);
            }
        }
    }
}
