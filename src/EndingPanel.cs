/*
 * Drives the results panel. Display closes form 1003, reads the sorted rank list from RuntimeData
 * and fills the rows before showing itself. Rows 0 to 2 are children of the top-three background
 * and the rest are children of the second background. The close button sends the back-to-main-menu
 * message, closes this form and form 1003, and opens form 1005.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 结算界面

public class EndingPanel : BaseUIForm
{
    public GameObject BestThreeBg;
    public GameObject RankBg;

    private List<InGameRankInfo> _rankInfos;

    public override void Display()
    {
        CloseOtherUIForm(1003);

        GetRankInfo();

        base.Display();
    }

    void Awake()
    {
        RegisterBtnEvent("btnClose", CloseBtnEvent);

        BestThreeBg = GetUIObj("imgBg1");
        RankBg = GetUIObj("imgBg2");
    }

    // Use this for initialization
    void Start()
    {
        // This relies on Display having already set _rankInfos.
        SetValue();
    }

    /// <summary>
    /// 获取排行数据
    /// </summary>
    void GetRankInfo()
    {
        _rankInfos = new List<InGameRankInfo>();

        // This keeps a reference to RuntimeData's list, so the new list made just above is
        // discarded.
        _rankInfos = Singleton<RuntimeData>.Instance.SortedRankInfoList;

        SetValue();
    }

    /// <summary>
    /// 设置选手数据
    /// </summary>
    void SetValue()
    {
        // 排行数据

        for (var i = 0; i < _rankInfos.Count; i++)
        {
            GameObject go = null;

            // The index is not reset when switching backgrounds, so RankBg's children are found as
            // item3, item4 and onward.
            if (i < 3)
                go = BestThreeBg;
            else
                go = RankBg;

            var item = go.transform.Find("item" + i).gameObject;
            var endRankSet = item.GetComponent<EndRankSet>();

            endRankSet.UpdateValue(_rankInfos[i]);
        }
    }

    private void CloseBtnEvent(GameObject go)
    {
        MessageDispatcher.SendMessage("BrawlModeEndEntityState_BackToMainMenu", 0);

        CloseUIForm();

        CloseOtherUIForm(1003);

        OpenUIForm(1005);
    }
}
