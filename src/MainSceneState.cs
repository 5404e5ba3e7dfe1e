/*
 * Scene state for "MainScene_Town" that owns a game-control system and a skin-people creation
 * system, both built once in Initialize.
 */
using UnityEngine;

public class MainSceneState : StateMachine.SceneState
{
    public override string SceneName { get; protected set; }
    private GameControlSystem _gameControlSystem;
    private SkinPeopleCreateSystem _skinPeopleCreateSystem;

    public override void Initialize()
    {
        base.Initialize();
        SceneName = "MainScene_Town";
        _gameControlSystem = new GameControlSystem();
        _skinPeopleCreateSystem = new SkinPeopleCreateSystem();
    }

    public override void Enter()
    {
        base.Enter();
        // Runs on every entry: the skin system is initialized first, then game control is
        // initialized and enabled. Update pumps only game control.
        _skinPeopleCreateSystem.Initialize();
        _gameControlSystem.Initialize();
        _gameControlSystem.IsEnable = true;
    }

    public override void Update()
    {
        base.Update();
        _gameControlSystem.OnUpdate();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
