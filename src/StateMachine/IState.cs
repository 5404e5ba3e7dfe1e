namespace StateMachine
{
    /// <summary>
    /// A state run by a machine: set up once, then entered, updated and exited as the machine
    /// changes state.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// Name of the state
        /// </summary>
        string StateName { get; set; }

        /// <summary>
        /// The machine this state belongs to, assigned when the machine adds the state
        /// </summary>
        IMachine Machine { get; set; }

        /// <summary>
        /// Called once, when the machine is initialized
        /// </summary>
        void Initialize();

        /// <summary>
        /// Called when the machine switches to this state
        /// </summary>
        void Enter();

        /// <summary>
        /// Called every frame while this state is current
        /// </summary>
        void Update();

        /// <summary>
        /// Called every physics step while this state is current
        /// </summary>
        void FixedUpdate();

        /// <summary>
        /// Called every frame after Update while this state is current
        /// </summary>
        void LateUpdate();

        /// <summary>
        /// Called when the machine switches away from this state
        /// </summary>
        void Exit();
    }
}
