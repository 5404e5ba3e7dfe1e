/*
 * Fills one results row from an InGameRankInfo. Each call looks up the row's child widgets by
 * name, shows either the index or the dead marker, and writes the flock count and the player name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EndRankSet : MonoBehaviour
{
    public GameObject PlayerIndex;
    public GameObject DeadIcon;
    public Text PersonNum;
    public Text PlayerName;

    public void UpdateValue(InGameRankInfo info)
    {
        PlayerIndex = transform.Find("Index").gameObject;
        DeadIcon = transform.Find("imgDead").gameObject;
        PersonNum = transform.Find("txtPersonNum").GetComponent<Text>();
        PlayerName = transform.Find("txtPlayerName").GetComponent<Text>();

        PlayerIndex.SetActive(!info.IsDead);
        DeadIcon.SetActive(info.IsDead);
        PersonNum.text = "x" + info.FlockNum;

        // The local player's name is tinted by a rich-text tag only when it ranks below the top
        // three.
        if (info.IsLocalPlayer && info.RankNum > 3)
        {
            PlayerName.text = "<color=#00FF8F>" + info.PlayerName + "</color>";
        }
        else
        {
            PlayerName.text = info.PlayerName;
        }
    }
}
