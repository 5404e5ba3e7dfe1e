/*
 * Scene state for "MainScene" that creates a GameControlSystem once and initializes it on each
 * entry; it neither enables that system nor forwards updates to it.
 */
using UnityEngine;

public class MainSceneState_deprecated : StateMachine.SceneState
{
    public override string SceneName { get; protected set; }
    private GameControlSystem _gameControlSystem;

    public override void Initialize()
    {
        base.Initialize();
        SceneName = "MainScene";
        _gameControlSystem = new GameControlSystem();
    }

    public override void Enter()
    {
        base.Enter();
        _gameControlSystem.Initialize();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
