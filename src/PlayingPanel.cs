/*
 * In-game HUD panel. Awake caches its text and transform references by child path. Display
 * subscribes three message handlers, and Hiding removes them. Those handlers refresh the
 * countdown, the kill count, the top-three rows and the local player's row from the message data
 * and RuntimeData. Every FixedUpdate, each icon and name child is moved over the player entity
 * that sits at the same index in SortedRankInfoList. This pairing depends on the child order
 * matching the list order. The pause button opens form 1004 and sends a paused message.
 */
using System;
using UnityEngine;
using DG.Tweening;
using GameSpace;
using UnityEngine.UI;

public class PlayingPanel : BaseUIForm {

    private Text txtTime;
    private Text txtKillNum;
    private Text txtMyRank;
    private Text txtMyPersonNum;
    private Text txtMyName;
    private Transform imgAllPlayerInfo;

    private Transform PlayerIcons;
    private Transform txtPlayerNames;

    private Camera _TagUICamera;

    /// <summary>
    /// Margins in canvas units that keep icons off the edges. X is limited to [60, 1020] and y to
    /// [30, height - 30].
    /// </summary>
    private int offect_wight = 60;
    private int offect_height = 30;
    void Awake()
    {
        _TagUICamera = GameObject.FindGameObjectWithTag("_TagUICamera").GetComponent<Camera>();
        txtPlayerNames = GetUIObj("txtPlayerNames").transform;
        PlayerIcons = GetUIObj("PlayerIcons").transform;
        txtMyRank = GetUIObj("imgMyInfo/myInfo/txtMyRank").GetComponent<Text>();
        txtMyPersonNum = GetUIObj("imgMyInfo/myInfo/txtMyPersonNum").GetComponent<Text>();
        txtMyName = GetUIObj("imgMyInfo/myInfo/txtMyName").GetComponent<Text>();
        imgAllPlayerInfo = GetUIObj("imgAllPlayerInfo").transform;
        txtTime = GetUIObj("imgTimeBg/txtTime").GetComponent<Text>();
        txtKillNum = GetUIObj("imgKillBg/txtKillNum").GetComponent<Text>();
        RegisterBtnEvent("btnPause", e => BtnPauseClick());
    }

	void Start () {
	    
	}

    public override void Display()
    {
        // Subscribing here and unsubscribing in Hiding ties updates to the panel being shown.
        MessageDispatcher.AddListener("Update_PlayingPanelTimeText", UpdateTxtTime, true);
        MessageDispatcher.AddListener("Updata_PlayingPanelAllPlayerInfo", UpdataPlayingRank, true);
        MessageDispatcher.AddListener("Updata_LocalPlayerKillNum", UptadaMyKillNum, true);
        base.Display();
    }
    public override void Hiding()
    {
        MessageDispatcher.RemoveListener("Update_PlayingPanelTimeText", UpdateTxtTime);
        MessageDispatcher.RemoveListener("Updata_PlayingPanelAllPlayerInfo", UpdataPlayingRank, true);
        MessageDispatcher.RemoveListener("Updata_LocalPlayerKillNum", UptadaMyKillNum, true);
        base.Hiding();
    }

    private void BtnPauseClick()
    {
        OpenUIForm(1004);
        MessageDispatcher.SendMessage("CommonState_GamePaused", 0f);
    }


    void Update () {
	}

    void FixedUpdate()
    {
        PlayerIconFollow();
    }

    //更新主玩家击杀数量
    private void UptadaMyKillNum(IMessage message)
    {
        txtKillNum.text = message.Data.ToString();
    }

    private void UpdateTxtTime(IMessage message)
    {
        // Data holds whole seconds. For example, 75 becomes minute 1 and second 15, shown as
        // "01:15". Values of 10 or below turn red, so 10 shows as red "00:10".
        int minute = (int)message.Data / 60;
        int second = (int)message.Data % 60;
        if ((int)message.Data > 10)
        {
            txtTime.text = "<color=#FFFFFF>" + String.Format("{0:d2}:{1:d2}", minute, second) + "</color>";
        }
        else
        {
            txtTime.text = "<color=#FF0000>" + String.Format("{0:d2}:{1:d2}", minute, second) + "</color>";
        }
        
    }

    //更新前三和自己的信息
    private void UpdataPlayingRank(IMessage message)
    {
        // Reads entries 0 to 2, so the sorted list must hold at least three players. In each row,
        // child 0 gets the team-coloured rank, child 2 the flock count and child 3 the name. Child
        // 1 is left untouched.
        for (int i = 0; i < 3; i++)
        {
            imgAllPlayerInfo.GetChild(i).GetChild(0).GetComponent<Text>().text = "<color=#" + RuntimeData.Instance.SortedRankInfoList[i].TeamColor_Hex + ">#" + RuntimeData.Instance.SortedRankInfoList[i].RankNum + "</color>" ;
            imgAllPlayerInfo.GetChild(i).GetChild(2).GetComponent<Text>().text = "x" + RuntimeData.Instance.SortedRankInfoList[i].FlockNum;
            imgAllPlayerInfo.GetChild(i).GetChild(3).GetComponent<Text>().text = RuntimeData.Instance.SortedRankInfoList[i].PlayerName;
        }
        txtMyRank.text = "#" + RuntimeData.Instance.PlayerRankInfo.RankNum;
        txtMyPersonNum.text = "x" + RuntimeData.Instance.PlayerRankInfo.FlockNum;
        txtMyName.text = RuntimeData.Instance.PlayerRankInfo.PlayerName;
        txtKillNum.text = RuntimeData.Instance.LocalPlayerKillCount + "";
    }

    //人物头顶头像跟随
    private void PlayerIconFollow()
    {
        int index = 0;
        // index tracks the child position. A dead entry hides its icon but still advances index,
        // so child i keeps pairing with list entry i.
        foreach (Transform icon in PlayerIcons)
        {
            if (RuntimeData.Instance.SortedRankInfoList[index].IsDead)
            {
                icon.gameObject.SetActive(false);
                index++;
                continue;
            }
            else
            {
                icon.gameObject.SetActive(true);
            }
            icon.GetComponent<Image>().color = ColorFormat.HexToRGB((RuntimeData.Instance.SortedRankInfoList[index].TeamColor_Hex));
            // The screen point 2.8 units above the entity is turned into a world point on the
            // icon's RectTransform plane through the UI camera. The result is then read back as
            // anchoredPosition for clamping.
            Vector3 pos = Camera.main.WorldToScreenPoint(RuntimeData.Instance.SortedRankInfoList[index].PlayerEntity.transform.position + new Vector3(0, 2.8f, 0));
            icon.GetChild(0).GetComponent<Text>().text = RuntimeData.Instance.SortedRankInfoList[index].FlockNum + "";
            Vector3 worldPos;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(icon.GetComponent<RectTransform>(),pos,_TagUICamera,out worldPos))
            {
                icon.transform.position = worldPos;
            }
            pos = icon.transform.GetComponent<RectTransform>().anchoredPosition;
            // When the entity lies more than 90 degrees from the camera's forward direction,
            // meaning behind it, both anchored coordinates are negated before clamping.
            if (Vector3.Angle(Camera.main.transform.forward, RuntimeData.Instance.SortedRankInfoList[index].PlayerEntity.transform.position - Camera.main.transform.position) > 90)
            {
                pos.x = -pos.x;
                pos.y = -pos.y;
            }
            pos.x = Mathf.Clamp(pos.x, offect_wight, 1080 - offect_wight);
            int height;
            // The vertical limit never drops below 1920. A 1080-high screen clamps y to [30,
            // 1890], while a 2400-high screen clamps it to [30, 2370].
            height = Screen.height > 1920  ? Screen.height : 1920;
            pos.y = Mathf.Clamp(pos.y, offect_height, height - offect_height);
            icon.transform.GetComponent<RectTransform>().anchoredPosition = pos;
            index++;
        }
        int i = 0;
        // Name labels follow the same index pairing and dead-hiding rule as the icons. They sit 4
        // units above the entity and get no behind-camera flip or edge clamp.
        foreach (Transform txtName in txtPlayerNames)
        {
            if (RuntimeData.Instance.SortedRankInfoList[i].IsDead)
            {
                txtName.gameObject.SetActive(false);
                i++;
                continue;
            }
            else
            {
                txtName.gameObject.SetActive(true);
            }
            Vector3 pos = Camera.main.WorldToScreenPoint(RuntimeData.Instance.SortedRankInfoList[i].PlayerEntity.transform.position + new Vector3(0, 4f, 0));
            Vector3 worldPos;
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(txtName.GetComponent<RectTransform>(), pos, _TagUICamera, out worldPos))
            {
                txtName.transform.position = worldPos;
            }
                txtName.GetComponent<Text>().text = "<color=#" + RuntimeData.Instance.SortedRankInfoList[i].TeamColor_Hex + ">" + RuntimeData.Instance.SortedRankInfoList[i].PlayerName + "</color>";
                i++;
        }
    }
}
