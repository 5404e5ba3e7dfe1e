/*
 * Runs the main menu. Awake caches the sound buttons and the name field and wires every handler.
 * Display calls Inite to load the saved name and mute markers before showing. Each sound button's
 * first child is a marker that is active whenever its volume is not 1. The music toggle also
 * changes the audio manager's volume, while the effects toggle only updates and saves its stored
 * value. Starting a game closes this form, opens form 1003 and sends the enter-mode message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DataBase;

/// <summary>
/// 主菜单面板
/// </summary>

public class MainPanel : BaseUIForm
{
    private GameObject btnYinXiao;
    private GameObject btnYinYue;
    private InputField ipdfPlayerName;

    void Awake()
    {
        btnYinXiao = GetUIObj("btnYinXiao");
        btnYinYue = GetUIObj("btnYinYue");
        ipdfPlayerName = GetUIObj("ipdfPlayerName").GetComponent<InputField>();

        // The name is saved only when editing ends, not on every keystroke.
        ipdfPlayerName.onEndEdit.AddListener((m) => { UserNameChangedEvent(); });

        RegisterBtnEvent("btnYinYue", 
            (go) => { BtnYinYueClick(); });

        RegisterBtnEvent("btnYinXiao",
            (go) => { BtnYinXiaoClick(); });

        RegisterBtnEvent("btnPlay", (go) => { BtnStartGameClick(); });

        RegisterBtnEvent("btnSkin",
            (go) => { BtnSkinClick(); });
    }

    void Inite()
    {
        ipdfPlayerName.text = GameKernel.GetDataCenter().PlayerData.userName;

        // Volumes are stored as 0 or 1, so any value other than 1 shows the marker.
        if (GameKernel.GetDataCenter().MusicData.BG_Volume == 1)
        {
            btnYinYue.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            btnYinYue.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (GameKernel.GetDataCenter().MusicData.Sfx_Volume == 1)
        {
            btnYinXiao.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            btnYinXiao.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public override void Display()
    {
        Inite();

        base.Display();
    }

    // 皮肤
    void BtnSkinClick()
    {
        OpenUIForm(1007);
    }

    // 开始游戏
    void BtnStartGameClick()
    {
        // The form is closed before form 1003 opens, and the mode message goes out after that.
        CloseUIForm();
        OpenUIForm(1003);
        MessageDispatcher.SendMessage("MainMenuState_EnterSelectedGameMode", 0);
    }

    // 音乐
    void BtnYinYueClick()
    {
        // The toggle changes the live volume, the stored value and the saved setting together, so
        // they stay in step; e.g. from 1 all three become 0 and the marker appears.
        if (GameKernel.GetDataCenter().MusicData.BG_Volume == 1)
        {
            GameKernel.GetAudioMgr().SetGlobalMusicVolume(0);
            GameKernel.GetDataCenter().MusicData.BG_Volume = 0;
            GameKernel.GetDataCenter().SaveMusic(0);
            btnYinYue.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            GameKernel.GetAudioMgr().SetGlobalMusicVolume(1);
            GameKernel.GetDataCenter().MusicData.BG_Volume = 1;
            GameKernel.GetDataCenter().SaveMusic(1);
            btnYinYue.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    // 音效
    void BtnYinXiaoClick()
    {
        // Unlike music, no audio-manager call is made here; only the stored and saved effects
        // value flips.
        if (GameKernel.GetDataCenter().MusicData.Sfx_Volume == 1)
        {
            GameKernel.GetDataCenter().MusicData.Sfx_Volume = 0;
            GameKernel.GetDataCenter().SaveSfx(0);
            btnYinXiao.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            GameKernel.GetDataCenter().MusicData.Sfx_Volume = 1;
            GameKernel.GetDataCenter().SaveSfx(1);
            btnYinXiao.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    // 角色名字改动
    void UserNameChangedEvent()
    {
        // Saves whatever text the field holds, including an empty string.
        GameKernel.GetDataCenter().SavePlayerNameData(ipdfPlayerName.text);
    }
}
