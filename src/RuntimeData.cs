/*
 * Keeps the live ranking of flocks during a match, plus the local player's kill count.
 * StartSortingRankInfoList builds one InGameRankInfo per opponent with the player's row last,
 * reads flock sizes from the heads, and starts a loopable timer with interval 1f. On each tick the
 * timer re-sorts the rows and posts "Updata_PlayingPanelAllPlayerInfo". RecordFlockDeath stamps a
 * death order on a row, and EndSortingRankInfoList stops the timer and sorts one last time.
 * PlayerHeadSheepActorEntity and OtherHeadSheepActorEntities must be filled before starting, and
 * the opponent list must keep its order and size until the end.
 */
using Timers;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InGameRankInfo
{
    /// <summary>
    /// 1-based position after the last sort; it stays 0 until a sort has run.
    /// </summary>
    public int RankNum;
    public int FlockNum;
    public string PlayerName;
    public bool IsDead;
    /// <summary>
    /// 0 while the flock is alive; otherwise the 1-based order in which it died.
    /// </summary>
    public int DeathOrder;
    public bool IsLocalPlayer;
    public int RewardCoin;
    public string TeamColor_Hex;
    public HeadSheepActorEntity PlayerEntity;
}

public class RuntimeData : Singleton<RuntimeData>
{
    public int LocalPlayerKillCount { get; private set; }

    public HeadSheepActorEntity PlayerHeadSheepActorEntity;

    public InGameRankInfo PlayerRankInfo { get; private set; }
    public List<InGameRankInfo> SortedRankInfoList { get; private set; }

    private Timer _recordRankInfoTimer;

    private List<InGameRankInfo> _rawRankInfoList;
    private List<string> _flockDeathList;

    public List<HeadSheepActorEntity> OtherHeadSheepActorEntities = new List<HeadSheepActorEntity>();
    private int _flockDeathCount;

    public override void OnSingletonInit()
    {
    }

    private void AcquireFlockData()
    {
        PlayerRankInfo.FlockNum = PlayerHeadSheepActorEntity.FlockNum;
        PlayerRankInfo.IsDead = PlayerHeadSheepActorEntity.IsDie;

        // Row i mirrors opponent i because the rows were built in that same order.
        for (int i = 0; i < OtherHeadSheepActorEntities.Count; ++i)
        {
            _rawRankInfoList[i].FlockNum = OtherHeadSheepActorEntities[i].FlockNum;
            _rawRankInfoList[i].IsDead = OtherHeadSheepActorEntities[i].IsDie;
        }

        // The player's row sits last, after one row per opponent.
        _rawRankInfoList[OtherHeadSheepActorEntities.Count].FlockNum = PlayerRankInfo.FlockNum;
        _rawRankInfoList[OtherHeadSheepActorEntities.Count].IsDead = PlayerRankInfo.IsDead;

        // A new list over the same row objects: sorting reorders it without touching the raw
        // order, while field updates show in both lists.
        SortedRankInfoList = new List<InGameRankInfo>(_rawRankInfoList);
        for (int i = 0; i < SortedRankInfoList.Count; ++i)
        {
            // Copies the rank from the previous sort, since the rows have not been re-sorted yet.
            // This list is still in raw order, so an opponent with the same name would match
            // before the player's own row.
            if (SortedRankInfoList[i].PlayerName == PlayerRankInfo.PlayerName)
            {
                PlayerRankInfo.RankNum = SortedRankInfoList[i].RankNum;
                break;
            }
        }
    }

    private void SortInGameRankInfoList()
    {
        AcquireFlockData();

        bool flag = false;

        // Bubble sort by flock size, largest first; swapping only on strictly less keeps equal
        // sizes in their existing order.
        do
        {
            flag = false;

            for (int i = 0; i < SortedRankInfoList.Count - 1; ++i)
            {
                if (SortedRankInfoList[i].FlockNum < SortedRankInfoList[i + 1].FlockNum)
                {
                    var tmpPlayerInfo = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = tmpPlayerInfo;
                    flag = true;
                }
            }

        } while (flag);

        // The second pass moves living rows (DeathOrder 0) above dead ones and orders the dead
        // with the later death first, keeping flock order among the living. Example: B died 1st, C
        // died 2nd and A is alive; the order B, C, A ends as A, C, B.
        do
        {
            flag = false;

            for (int i = 0; i < SortedRankInfoList.Count - 1; ++i)
            {
                if (SortedRankInfoList[i].DeathOrder > 0 &&
                         SortedRankInfoList[i].DeathOrder < SortedRankInfoList[i + 1].DeathOrder)
                {
                    var tmpPlayerInfo = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = tmpPlayerInfo;
                    flag = true;
                }
                else if (SortedRankInfoList[i + 1].DeathOrder == 0 &&
                         SortedRankInfoList[i].DeathOrder > SortedRankInfoList[i + 1].DeathOrder)
                {
                    var tmpPlayerInfo = SortedRankInfoList[i];
                    SortedRankInfoList[i] = SortedRankInfoList[i + 1];
                    SortedRankInfoList[i + 1] = tmpPlayerInfo;
                    flag = true;
                }
            }
        } while (flag);

        for (int i = 0; i < SortedRankInfoList.Count; ++i)
        {
            SortedRankInfoList[i].RankNum = i + 1;
        }
        MessageDispatcher.SendMessage("Updata_PlayingPanelAllPlayerInfo", 0f);
    }

    private void ResetInGameData()
    {
        LocalPlayerKillCount = 0;
        _flockDeathCount = 0;
        PlayerRankInfo = null;
        _rawRankInfoList = null;
        _flockDeathList = null;
        SortedRankInfoList = null;
    }

    public void StartSortingRankInfoList()
    {
        ResetInGameData();

        PlayerRankInfo = new InGameRankInfo();
        PlayerRankInfo.PlayerName =  PlayerHeadSheepActorEntity.SheepName;
        PlayerRankInfo.TeamColor_Hex = PlayerHeadSheepActorEntity.ObjectData.IndicatorColor;
        PlayerRankInfo.PlayerEntity = PlayerHeadSheepActorEntity;
        PlayerRankInfo.IsLocalPlayer = true;
        PlayerRankInfo.DeathOrder = 0;

        _rawRankInfoList = new List<InGameRankInfo>();

        for (int i = 0; i < OtherHeadSheepActorEntities.Count; ++i)
        {
            _rawRankInfoList.Add(new InGameRankInfo()
            {
                PlayerName = OtherHeadSheepActorEntities[i].SheepName,
                TeamColor_Hex = OtherHeadSheepActorEntities[i].ObjectData.IndicatorColor,
                PlayerEntity = OtherHeadSheepActorEntities[i],
                IsLocalPlayer = false,
                DeathOrder = 0,
            });
        }

        _rawRankInfoList.Add(PlayerRankInfo);

        SortedRankInfoList = new List<InGameRankInfo>();

        _flockDeathList = new List<string>();

        AcquireFlockData();

        // Clears a timer left from an earlier start, so a restart does not leave the old timer
        // running.
        if (_recordRankInfoTimer != null)
        {
            MonoSingleton<TimersManager>.Instance.ClearTimer(_recordRankInfoTimer.Delegate());
            _recordRankInfoTimer = null;
        }

        _recordRankInfoTimer =
            MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this, 1f, SortInGameRankInfoList);
        // Sent before any sort has run, so the rows are still in raw order and every RankNum is 0,
        // as the log below shows.
        MessageDispatcher.SendMessage("Updata_PlayingPanelAllPlayerInfo", 0f);

        Debug.Log("#RuntimeData#Local Player Info: #" + PlayerRankInfo.RankNum + " FlockNum = " + PlayerRankInfo.FlockNum);
    }

    public void EndSortingRankInfoList()
    {
        // Expects StartSortingRankInfoList to have run already; one last sort after the timer is
        // cleared fixes the final standing.
        MonoSingleton<TimersManager>.Instance.ClearTimer(_recordRankInfoTimer.Delegate());
        _recordRankInfoTimer = null;

        SortInGameRankInfoList();
    }

    public void RecordFlockDeath(string playerName)
    {
        // The count goes up even when no row has the name, so the first recorded death gets 1.
        // Only the first row with a matching name is stamped.
        _flockDeathCount++;
        for (int i = 0; i < SortedRankInfoList.Count; ++i)
        {
            if (SortedRankInfoList[i].PlayerName == playerName)
            {
                SortedRankInfoList[i].DeathOrder = _flockDeathCount;
                break;
            }
        }
        
        Debug.Log("#RuntimeData#Death #" + _flockDeathCount + " : " + playerName);
    }

    public void AddLocalPlayerKillCount()
    {
        LocalPlayerKillCount++;
        MessageDispatcher.SendMessage(this, "Updata_LocalPlayerKillNum", LocalPlayerKillCount, 0f);
    }

    /// <summary>
    /// A dead head was already parked in NoneState when it was taken, perhaps this very frame, when
    /// a second state change would throw: only the living are stopped.
    /// </summary>
    public void StopAllFlockEntity()
    {
        if (!PlayerHeadSheepActorEntity.IsDie)
            PlayerHeadSheepActorEntity.StopHeadSheepActorEntity();
        for (int i = 0; i < OtherHeadSheepActorEntities.Count; ++i)
        {
            if (!OtherHeadSheepActorEntities[i].IsDie)
                OtherHeadSheepActorEntities[i].StopHeadSheepActorEntity();
        }
    }

    public void DestroyAllFlockEntity()
    {
        // Destroys the player's head first, then each opponent's; BrawlModeEndEntityState calls
        // this on exit.
        PlayerHeadSheepActorEntity.DestoryAllSheepActorEntity();
        for (int i = 0; i < OtherHeadSheepActorEntities.Count; ++i)
        {
            OtherHeadSheepActorEntities[i].DestoryAllSheepActorEntity();
        }
    }
}
