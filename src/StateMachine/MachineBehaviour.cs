using UnityEngine;

namespace StateMachine
{
    /// <summary>
    /// The MonoBehaviour counterpart of MachineState: a machine on a GameObject. Start initializes
    /// its machine and Unity's Update, FixedUpdate and LateUpdate run it every frame.
    /// </summary>
    public abstract class MachineBehaviour : MonoBehaviour, IMachine
    {
        /// <summary>
        /// The machine that holds and runs the states; it asks this behaviour for them, and for
        /// leave to enter one.
        /// </summary>
        private sealed class BehaviourMachine : MachineState
        {
            private readonly MachineBehaviour _owner;

            public BehaviourMachine(MachineBehaviour owner)
            {
                _owner = owner;
                machine = owner;
            }

            public override void AddStates()
            {
                _owner.AddStates();
            }

            /// <summary>
            /// The state about to be entered waits, not updated, until the behaviour lets it in.
            /// </summary>
            public override void Update()
            {
                IState entering = onExit ? nextState : onEnter ? currentState : null;
                if (entering != null && !_owner.CanEnter(entering))
                {
                    return;
                }
                base.Update();
            }
        }

        private BehaviourMachine _machine;

        private BehaviourMachine Machine
        {
            get { return _machine ?? (_machine = new BehaviourMachine(this)); }
        }

        /// <summary>
        /// Name of the machine
        /// </summary>
        public string Name
        {
            get { return Machine.Name; }
            set { Machine.Name = value; }
        }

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
            Name = gameObject.name;
            Machine.Initialize();
        }

        protected virtual void Update()
        {
            Machine.Update();
        }

        protected virtual void FixedUpdate()
        {
            Machine.FixedUpdate();
        }

        protected virtual void LateUpdate()
        {
            Machine.LateUpdate();
        }

        /// <summary>
        /// Whether the state may be entered now; always true here.
        /// </summary>
        protected virtual bool CanEnter(IState state)
        {
            return true;
        }

        public void SetInitialState<T>() where T : IState
        {
            Machine.SetInitialState<T>();
        }

        public void ChangeState<T>() where T : IState
        {
            Machine.ChangeState<T>();
        }

        public void AddState<T>() where T : IState, new()
        {
            Machine.AddState<T>();
        }
    }
}
