namespace StateMachine
{
    /// <summary>
    /// A machine that holds states by type and switches between them.
    /// </summary>
    public interface IMachine
    {
        /// <summary>
        /// Name of the machine
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Asks the machine to switch to the state of type T on its next Update
        /// </summary>
        void ChangeState<T>() where T : IState;
    }
}
