/*
 * Runs one timed brawl round as a state of the game state machine. Enter subscribes to the pause,
 * resume, end and back-to-menu messages, shows the playing page, starts the free sheep spawner and
 * a 120-second countdown, then starts the player role and rank sorting. Each countdown tick lowers
 * CurrentPlayTime, which pushes the value to the playing panel. When it reaches zero, or the end
 * message arrives, the machine moves to the end state and the timer, flocks and spawning stop.
 * Exit removes the listeners, so they only act while this state is current.
 */
using DataBase;
using Timers;
using UnityEngine;
using UnityEngine.Events;

public class BrawlModeEntityState : StateMachine.EntityState
{
    /// <summary>
    /// Round length in seconds; the timer ticks once per second, so 120 ticks end the round.
    /// </summary>
    private const int TotalPlayTime = 120;

    private Timer _countDownTimer;

    private int                       _currentPlayTime;
    private CreateFreeSheepGeneratorSystem _createFreeSheepGeneratorSystem;

    public BrawlModeEntityState() { }

    /// <summary>
    /// Every write, including the reset to TotalPlayTime, sends the new value to the playing
    /// panel's timer text.
    /// </summary>
    public int CurrentPlayTime
    {
        get => _currentPlayTime;
        set
        {
            _currentPlayTime = value;
            MessageDispatcher.SendMessage(this, "Update_PlayingPanelTimeText", _currentPlayTime);
        }
    }

    public override void Initialize( IEntity entity )
    {
        base.Initialize(entity);
        _createFreeSheepGeneratorSystem = new CreateFreeSheepGeneratorSystem();
    }

    public override void Enter()
    {
        base.Enter();

        Debug.Log("#BrawlModeEntityState#Entering BrawlMode State...");

        RegisterEvents();
        UIManager.Instance.ShowUIForms(UIFormID.PlayingViewPage);
        
        InitializeSceneNpc();

        InitializeSceneProps();

        StartPlayTimeCountDown();

        MessageDispatcher.SendMessage("SkinPeopleCrateSystem_StartPlayerRole");
        Singleton<RuntimeData>.Instance.StartSortingRankInfoList();
    }


    void RegisterEvents()
    {
        MessageDispatcher.AddListener("CommonState_GamePaused", PauseGameMode);
        MessageDispatcher.AddListener("CommonState_ResumeGame", ResumeGameMode);
        MessageDispatcher.AddListener("BrawlModeEntityState_EndGameMode", EndGameMode);
        MessageDispatcher.AddListener("BrawlModeEntityState_BackToMainMenu", BackToMainMenu);
    }

    void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("CommonState_GamePaused", PauseGameMode);
        MessageDispatcher.RemoveListener("CommonState_ResumeGame", ResumeGameMode);
        MessageDispatcher.RemoveListener("BrawlModeEntityState_EndGameMode", EndGameMode);
        MessageDispatcher.RemoveListener("BrawlModeEntityState_BackToMainMenu", BackToMainMenu);
    }

    void InitializeSceneNpc()
    {
        Debug.Log("#BrawlModeEntityState#Initializing Scene Npc...");
        _createFreeSheepGeneratorSystem.Initialize(null);
        _createFreeSheepGeneratorSystem.StartSpawnNpc();
    }

    void InitializeSceneProps()
    {
        Debug.Log("#BrawlModeEntityState#Initializing Scene Props...");
    }

    void StartPlayTimeCountDown()
    {
        // A leftover timer is cleared first so that entering the state again never runs two
        // countdowns at once.
        if (_countDownTimer != null)
        {
            TimersManager.Instance.ClearTimer(_countDownTimer.Delegate());
            _countDownTimer = null;
        }

        CurrentPlayTime = TotalPlayTime;
        _countDownTimer = TimersManager.Instance.SetLoopableTimer(this, 1f, () =>
        {
            // Example: starting at 120, the 120th tick writes 0 and ends the round.
            CurrentPlayTime -= 1;
            if (CurrentPlayTime <= 0)
            {
                EndGameMode();
            }
        });
    }

    /// <summary>
    /// Pausing freezes scaled time by setting timeScale to 0; ResumeGameMode sets it back to 1.
    /// </summary>
    void PauseGameMode(IMessage message) { Time.timeScale = 0; }

    void ResumeGameMode(IMessage message) { Time.timeScale = 1; }

    /// <summary>
    /// The null default lets the countdown call this directly as well as through the dispatcher.
    /// Flocks are only stopped here, while BackToMainMenu destroys them along with every People1000
    /// entity.
    /// </summary>
    void EndGameMode(IMessage message = null)
    {
        Machine.ChangeState<BrawlModeEndEntityState>();
        TimersManager.Instance.ClearTimer(_countDownTimer.Delegate());
        _countDownTimer = null;
        Singleton<RuntimeData>.Instance.StopAllFlockEntity();
        _createFreeSheepGeneratorSystem.StopSpawnNpc();
    }

    void BackToMainMenu(IMessage message)
    {
        // Restores normal time in case the menu request came while the game was paused.
        Time.timeScale = 1;
        Machine.ChangeState<MainMenuEntityState>();
        TimersManager.Instance.ClearTimer(_countDownTimer.Delegate());
        _countDownTimer = null;
        Singleton<RuntimeData>.Instance.DestroyAllFlockEntity();
        _createFreeSheepGeneratorSystem.StopSpawnNpc();
        Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.DestroyAllEntities();
    }
    
    
    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
    
    public override void OnLateUpdate()
    {
        base.OnLateUpdate();
    }

    public override void Exit()
    {
        base.Exit();
        // Rank sorting that was started in Enter ends here, and all audio events are released.
        UnRegisterEvents();
        Singleton<RuntimeData>.Instance.EndSortingRankInfoList();
        GameKernel.GetAudioMgr().ReleaseAllEvents();
    }
}
