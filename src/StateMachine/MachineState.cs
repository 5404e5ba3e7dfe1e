using System;
using System.Collections.Generic;

namespace StateMachine
{
    /// <summary>
    /// Base class for series of states
    /// </summary>
    [Serializable]
    public abstract class MachineState : IState,IMachine
    {
        /// <summary>
        /// Is this state/machine currently active
        /// </summary>
        public bool IsActive { get; private set; }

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

        public IMachine Machine { get; set; }
        
        /// <summary>
        /// Is called on Initialize of the machine
        /// </summary>
        public abstract void AddStates();

        /// <summary>
        /// Always throws. The machine is identified through Name instead.
        /// </summary>
        string IState.StateName { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public virtual void Initialize()
        {
            // The machine property must be assigned before Initialize, since its Name is read
            // here.
            Name = machine.Name + "." + GetType();
            AddStates();
            // AddStates must call SetInitialState, or this throws just below.
            currentState = initialState;

            if (currentState == null)
            {
                throw new Exception("\n" + Name + ".NextState is null on Initialize()!\t"
                + "Did you forget to call SetInitialState()?" + "\n");
            }

            foreach(KeyValuePair<Type,IState> state in States)
            {
                state.Value.Initialize();
            }

            // This makes the first Update call Enter on the initial state.
            onEnter = true;
            onExit = false;
        }
        /// <summary>
        /// Called when machine is starting
        /// </summary>
        public virtual void Enter() { IsActive = true; }

        /// <summary>
        /// Called every frame that machine is active
        /// </summary>
        public virtual void Update()
        {
            // Exit is handled before Enter, so one Update can exit the old state, swap in the
            // pending one, and enter it before running its Update.
            if (onExit)
            {
                currentState.Exit();

                currentState = nextState;
                // Clearing nextState lets ChangeState be called again after the swap.
                nextState = null;

                onEnter = true;
                onExit = false;
            }
            if(onEnter)
            {
                currentState.Enter();
                onEnter = false;
            }
            try
            {
                // Only a missing current state is rethrown as a plain Exception with the message
                // text kept; one thrown inside the state's own Update goes on as it is.
                currentState.Update();
            }
            catch(NullReferenceException e) when (currentState == null)
            {
                // A null initialState separates a never-set start from a change to a missing
                // state.
                if (initialState == null)
                {
                    throw new Exception("\n" + Name + ".GetCurrentState is null when calling OnUpdate()!\t"
                + "Did you set initial state?" + "\n" + e.Message);
                }
                else
                {
                    throw new Exception("\n" + Name + ".GetCurrentState is null when calling OnUpdate()!\t"
                + "Did you change state to a valid state?" + "\n" + e.Message);
                }
                
            }
        }

        /// <summary>
        /// Called every frame at a fixed interval that machine is active
        /// </summary>
        public virtual void FixedUpdate()
        {
            // This returns early only when both flags are set. A pending enter alone or a pending
            // exit alone still lets the current state run.
            if (onEnter && onExit) return;

            try
            {
                currentState.FixedUpdate();
            }
            catch (NullReferenceException e) when (currentState == null)
            {
                if(initialState == null)
                {
                    throw new Exception("\n" + Name + ".GetCurrentState is null when calling OnUpdate()!\t"
                + "Did you set initial state?" + "\n" + e.Message);
                }
                else
                {
                    throw new Exception("\n" + Name + ".GetCurrentState is null when calling OnUpdate()!\t"
                + "Did you change state to a valid state?" + "\n" + e.Message);
                }
                
            }
        }

        /// <summary>
        /// Called every frame which happens after Update
        /// </summary>
        public virtual void LateUpdate()
        {
            if (onEnter && onExit) return;

            try
            {
                currentState.LateUpdate();
            }
            catch (NullReferenceException e) when (currentState == null)
            {
                if (initialState == null)
                {
                    throw new Exception("\n" + Name + ".GetCurrentState is null when calling OnUpdate()!\t"
                + "Did you set initial state?" + "\n" + e.Message);
                }
                else
                {
                    throw new Exception("\n" + Name + ".GetCurrentState is null when calling OnUpdate()!\t"
                + "Did you change state to a valid state?" + "\n" + e.Message);
                }

            }
        }

        /// <summary>
        /// Called when machine is completing
        /// </summary>
        public virtual void Exit() { IsActive = false; }

        /// <summary>
        /// Gets the current machine that a state or machine exists in: Machine, which AddState sets
        /// </summary>
        public IMachine machine { get { return Machine; } set { Machine = value; } }

        /// <summary>
        /// Sets the initial state of the machine
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void SetInitialState<T>() where T : IState
        {
            // This throws KeyNotFoundException unless the state was added first.
            initialState = States[typeof(T)];
        }

        public void SetInitialState(Type T)
        {
            initialState = States[T];
        }

        /// <summary>
        /// Changes the current sub-state to another
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public void ChangeState<T>() where T : IState
        {
            ChangeState(typeof(T));
        }

        public void ChangeState(Type T)
        {
            // Only one change may be pending. A second call before the next Update throws.
            if(nextState != null)
            {
                throw new Exception(Name + " is already changing states, you must wait to call " +
                    "ChangeState()!\n");
            }

            try
            {
                nextState = States[T];
            }
            catch(KeyNotFoundException e)
            {
                throw new Exception("\n" + Name + ".ChangeState() cannot find the state in the machine!\t" +
                    "Did you add the state you are trying to change to?" + "\n" + e.Message);
            }
          
            // The switch is deferred. The current state keeps running until the next Update
            // performs the exit and enter.
            onExit = true;
        }

        /// <summary>
        /// Gets a boolean answer on if current state is typeof requested
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public Boolean IsCurrentState<T>() where T : IState
        {
            // This is an exact type match, so a subclass of T returns false. It throws if there is
            // no current state.
            if (currentState.GetType() == typeof(T))
                return true;
            return false;
        }

        public Boolean IsCurrentState(Type T)
        {
            if (currentState.GetType() == T)
                return true;
            return false;
        }

        /// <summary>
        /// Adds a new state to the machine
        /// </summary>
        /// <typeparam name="T">State</typeparam>
        public void AddState<T>() where T : IState, new()
        {
            // A duplicate type is ignored and the existing instance is kept.
            if (!ContainsState<T>()) { 
                var temp = new T();
                temp.Machine = this;
                States.Add(typeof(T), temp);
            }
        }

        public void AddState(Type T)
        {
            if (!ContainsState(T))
            {
                // The type must be an IState with a parameterless constructor, or this throws.
                var temp = (IState)Activator.CreateInstance(T);
                temp.Machine = this;
                States.Add(T, temp);
            }
        }

        /// <summary>
        /// Removes a state from the machine
        /// </summary>
        /// <typeparam name="T">State</typeparam>
        public void RemoveState<T>() where T : IState
        {
            // Removing the current or pending state does not clear currentState or nextState.
            States.Remove(typeof(T));
        }

        public void RemoveState(Type T)
        {
            States.Remove(T);
        }

        /// <summary>
        /// Does this sub machine contain the requested state
        /// </summary>
        public Boolean ContainsState<T>() where T : IState
        {
            return States.ContainsKey(typeof(T));
        }
        public Boolean ContainsState(Type T )
        {
            return States.ContainsKey(T);
        }

        public void RemoveAllStates()
        {
            States.Clear();
        }

        /// <summary>
        /// Gets the current State within the machine
        /// </summary>
        public T CurrentState<T>() where T : IState
        {
            // This throws InvalidCastException if the current state is not a T.
            return (T)currentState;
        }

        /// <summary>
        /// Gets a reference to the registered state within the machine
        /// </summary>
        public T GetState<T>() where T : IState
        {
            return (T)States[typeof(T)];
        }
    }
}
