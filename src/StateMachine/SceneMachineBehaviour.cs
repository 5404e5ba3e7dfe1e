using UnityEngine.SceneManagement;

namespace StateMachine
{
    /// <summary>
    /// A MachineBehaviour whose states are scenes. It enters a SceneState only once that state's
    /// scene is the active one: the load is asked for when the state becomes current, and Enter
    /// runs on the first Update after the scene is in, so the state finds the scene's objects.
    /// </summary>
    public abstract class SceneMachineBehaviour : MachineBehaviour
    {
        /// <summary>
        /// The scene asked for and not yet active
        /// </summary>
        private string _loadingSceneName;

        protected override bool CanEnter(IState state)
        {
            SceneState sceneState = state as SceneState;
            if (sceneState == null || SceneManager.GetActiveScene().name == sceneState.SceneName)
            {
                _loadingSceneName = null;
                return true;
            }

            if (_loadingSceneName != sceneState.SceneName)
            {
                _loadingSceneName = sceneState.SceneName;
                SceneManager.LoadScene(sceneState.SceneName);
            }
            return false;
        }
    }
}
