/*
 * Entity state for the end of a brawl round. Entering it subscribes to a back-to-main-menu message
 * and opens UI form 1006. That message switches the machine to MainMenuEntityState. Leaving the
 * state unsubscribes, then destroys every flock head through RuntimeData and all People1000
 * entities.
 */
using DataBase;
using UnityEngine;

public class BrawlModeEndEntityState : StateMachine.EntityState
{
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
    }

    public override void Enter()
    {
        base.Enter();
        Debug.Log("#ModeEndEntityState#Entering ModeEnd State...");
        RegisterEvents();
        Debug.Log("#ModeEndEntityState#Opening GameEnd Menu...");
        UIManager.Instance.ShowUIForms(1006);
    }

    private void RegisterEvents()
    {
        MessageDispatcher.AddListener("BrawlModeEndEntityState_BackToMainMenu", BackToMainMenu);
    }

    private void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("BrawlModeEndEntityState_BackToMainMenu", BackToMainMenu);
    }

    private void BackToMainMenu(IMessage message)
    {
        Machine.ChangeState<MainMenuEntityState>();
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
        // Unsubscribing on exit stops a late back-to-menu message from calling ChangeState again
        // once this state is no longer active.
        UnRegisterEvents();
        Singleton<RuntimeData>.Instance.DestroyAllFlockEntity();
        Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.DestroyAllEntities();
    }
}
