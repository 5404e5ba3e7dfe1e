/*
 * Persistent root scene machine. It creates the game kernel, saves skin 2005 as the selected skin,
 * registers both scene states starting at AppStartState, and turns vSync off so the 60 fps target
 * applies.
 */
using UnityEngine;

public class GameSceneMachine : StateMachine.SceneMachineBehaviour
{
    public override void Initialize()
    {
        GameKernel.Create();
        GameKernel.GetDataCenter().SaveCurSelectSkin(2005);
        base.Initialize();
        DontDestroyOnLoad(this);
    }

    public override void AddStates()
    {
        AddState<AppStartState>();
        AddState<MainSceneState>();
        SetInitialState<AppStartState>();
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
    }

    private void Init()
    {
    }
}
