/*
 * Scene state named "AppStart" that, once entered, immediately switches its machine to
 * MainSceneState.
 */
using UnityEngine;

public class AppStartState : StateMachine.SceneState
{
    public override string SceneName { get; protected set; }

    public override void Initialize()
    {
        base.Initialize();
        SceneName = "AppStart";
    }

    public override void Enter()
    {
        base.Enter();
        Machine.ChangeState<MainSceneState>();
    }
}
