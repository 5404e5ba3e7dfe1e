using UnityEngine;

/// <summary>
/// 暂停界面 (form 1004), opened by the playing panel's pause button, which also pauses the round.
/// </summary>
public class PausePanel : BaseUIForm
{
    void Awake()
    {
        RegisterBtnEvent("btnResume", go => BtnResumeClick());
        RegisterBtnEvent("btnBackMenu", go => BtnBackMenuClick());
    }

    // 继续游戏
    void BtnResumeClick()
    {
        CloseUIForm();
        MessageDispatcher.SendMessage("CommonState_ResumeGame", 0f);
    }

    // 返回主菜单
    void BtnBackMenuClick()
    {
        MessageDispatcher.SendMessage("BrawlModeEntityState_BackToMainMenu", 0f);
        CloseUIForm();
        CloseOtherUIForm(UIFormID.PlayingViewPage);
    }
}
