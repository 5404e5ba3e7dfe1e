/*
 * Main menu state. On Enter it shows the menu page, resets camera zoom, asks the skin system to
 * select the player role with the current skin id, starts the menu music and spawns AI entities.
 * It listens for a single message, which moves the machine to the brawl state, and Exit removes
 * that listener.
 */
using DataBase;
using UnityEngine;

public class MainMenuEntityState : StateMachine.EntityState
{
    
    private GameObject AiPoint;

    public MainMenuEntityState() { }

    public override void Initialize( IEntity entity )
    {
        base.Initialize(entity);
    }

    public override void Enter()
    {
        Debug.Log("#MainMenuEntityState#Entering MainMenu State...");
        RegisterEvents();
        UIManager.Instance.ShowUIForms(UIFormID.MainMenuViewPage);
        MonoSingleton<CameraCtrl>.Instance.ResetCameraZoom();
        InitializePlayer();

        GameKernel.GetAudioMgr().StartAudioEvent("event:/BGM/Bgm_MainMenu");
        
        // The scene needs an object tagged AiHeadSheepPoint, and each of its children is a spawn
        // position.
        AiPoint= GameObject.FindGameObjectWithTag("AiHeadSheepPoint");
       
        for (int i = 0; i < AiPoint.transform.childCount; i++)
        {
            // Two enabled entities are created at every child, so three children give six
            // entities.
            Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.CreateEntity(AiPoint.transform.GetChild(i).position, Vector3.zero).IsEnable = true;
            Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.CreateEntity(AiPoint.transform.GetChild(i).position, Vector3.zero).IsEnable = true;
        }
    }
    
    void RegisterEvents()
    {
        MessageDispatcher.AddListener("MainMenuState_EnterSelectedGameMode", StartSelectedGameMode);
    }

    void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("MainMenuState_EnterSelectedGameMode", StartSelectedGameMode);
    }

    void InitializePlayer()
    {
        MessageDispatcher.SendMessage(this,"SkinPeopleCrateSystem_SelectPlayerRole", GameKernel.GetDataCenter().SkinData.CurSkinId);
    }

    void StartSelectedGameMode(IMessage message)
    {
        Machine.ChangeState<BrawlModeEntityState>();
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
        UnRegisterEvents();
    }
}
