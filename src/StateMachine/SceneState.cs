using UnityEngine.SceneManagement;

namespace StateMachine
{
    /// <summary>
    /// A state that stands for a scene: entering it loads SceneName. Subclasses set SceneName in
    /// Initialize.
    /// </summary>
    public abstract class SceneState : State
    {
        public abstract string SceneName { get; protected set; }

        /// <summary>
        /// Loads the scene unless it is already the active one, so the state for the scene that
        /// holds the machine does not load that scene (and the machine) a second time. Under a
        /// SceneMachineBehaviour the scene is already in when Enter runs.
        /// </summary>
        public override void Enter()
        {
            base.Enter();
            if (SceneManager.GetActiveScene().name != SceneName)
            {
                SceneManager.LoadScene(SceneName);
            }
        }
    }
}
