/*
 * Plays whole rounds through the running game: GameRun.Start, then clicks sent as commands to
 * Program.Run. The tests check the HUD clock text, the ranking rows against RuntimeData, the end
 * and loading forms, pause and resume, and going back to the menu. One test drives the rank
 * sorting alone on hand-built heads. Small helpers read Text components by path, test whether a
 * form's clone is under the canvas, and count free sheep through People1000Context.
 */
using System.Collections.Generic;
using System.Linq;
using DataBase;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    static string Text(string path)
    {
        return Program.Find(path).GetComponent<Text>().text;
    }

    static string Clock()
    {
        return Text("imgTimeBg/txtTime");
    }

    /// <summary>
    /// Forms show up as clones under the canvas clone, inside a layer group such as Normal or
    /// PopUp. A form counts as shown while that path resolves.
    /// </summary>
    static bool Shown(string form)
    {
        return Program.Find("Canvas(Clone)/" + form + "(Clone)") != null;
    }

    /// <summary>
    /// Checks the button exists first, so a missing one fails with its name, then sends the click
    /// command.
    /// </summary>
    static void Click(string button)
    {
        Assert.True(Program.Find(button) != null, "no button " + button);
        Program.Run("click " + button);
    }

    static int FreeSheep()
    {
        return People1000Context.Instance.GetEntities().Length;
    }

    // The HUD's top three rows show the ranking, as RuntimeData sorted it last.
    static void AssertRankingRows()
    {
        var sorted = RuntimeData.Instance.SortedRankInfoList;
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("x" + sorted[i].FlockNum, Text("imgAllPlayerInfo/row" + i + "/txtPersonNum"));
            Assert.Equal(sorted[i].PlayerName, Text("imgAllPlayerInfo/row" + i + "/txtName"));
        }
    }

    /// <summary>
    /// The clock starts at 02:00 and shows what is left of two minutes.
    /// </summary>
    [Fact]
    public void ARoundCountsDownToTheEndFormAndTheLoadingFormLeadsToASecondRound()
    {
        GameRun.Start();
        Click("btnPlay");
        Assert.True(Shown("Normal/PlayingPanel"));
        Assert.Equal("<color=#FFFFFF>02:00</color>", Clock());

        // Seven AI heads named from the auto-name table, and the player's head under the player's name.
        var names = new HashSet<string>(Enumerable.Range(1000, 200).Select(id => GameKernel.GetBinData().GetPlayerAutoNameById(id).Name));
        var heads = RuntimeData.Instance.OtherHeadSheepActorEntities;
        Assert.Equal(7, heads.Count);
        Assert.All(heads, h => Assert.Contains(h.SheepName, names));
        Assert.Equal("Player", RuntimeData.Instance.PlayerHeadSheepActorEntity.SheepName);

        // After 30.5 s, 89.5 s remain and the clock reads 01:30.
        EngineHost.RunSeconds(30.5f);
        Assert.Equal("<color=#FFFFFF>01:30</color>", Clock());
        AssertRankingRows();
        Assert.True(FreeSheep() > 6, "the generators spawn");

        // Now 109.5 s have passed, so 10.5 s remain and the clock shows 00:11. One second later
        // 9.5 s remain and it turns red at 00:10.
        EngineHost.RunSeconds(79f);
        Assert.Equal("<color=#FFFFFF>00:11</color>", Clock());
        EngineHost.RunSeconds(1f);
        Assert.Equal("<color=#FF0000>00:10</color>", Clock());

        // The last 10 s run out, and the end form replaces the playing form.
        EngineHost.RunSeconds(10f);
        Assert.True(Shown("Normal/EndingPanel"));
        Assert.False(Shown("Normal/PlayingPanel"));

        // Eight rows in rank order: the living by flock size, then the dead, later deaths first.
        var sorted = RuntimeData.Instance.SortedRankInfoList;
        Assert.Equal(8, sorted.Count);
        for (int i = 0; i < 8; i++)
        {
            // Rows 0 to 2 sit under imgBg1 and the rest under imgBg2. The local player's name is
            // coloured green only in a lower row.
            string item = (i < 3 ? "imgBg1" : "imgBg2") + "/item" + i;
            bool coloured = sorted[i].IsLocalPlayer && i >= 3;
            Assert.Equal(coloured ? "<color=#00FF8F>" + sorted[i].PlayerName + "</color>" : sorted[i].PlayerName, Text(item + "/txtPlayerName"));
            Assert.Equal("x" + sorted[i].FlockNum, Text(item + "/txtPersonNum"));
            Assert.Equal(sorted[i].IsDead, Program.Find(item + "/imgDead") != null);
            Assert.Equal(i + 1, sorted[i].RankNum);
            // Each living row must follow a living row with at least its flock, so no living row
            // comes after a dead one.
            if (i > 0 && !sorted[i].IsDead)
            {
                Assert.True(!sorted[i - 1].IsDead && sorted[i - 1].FlockNum >= sorted[i].FlockNum);
            }
        }

        // The round is over: nothing spawns while the end form is shown.
        int sheep = FreeSheep();
        EngineHost.RunSeconds(6f);
        Assert.True(FreeSheep() <= sheep, "no free sheep spawned");

        // Closing shows the loading form at 1%, then 51% a second later. It is still shown at 1.9
        // s and gone by 2.1 s, with the main form back.
        Click("btnClose");
        Assert.False(Shown("Normal/EndingPanel"));
        Assert.Equal("1%", Text("LoadingPanel(Clone)/imgBG/txtProgress"));
        EngineHost.RunSeconds(1f);
        Assert.Equal("51%", Text("LoadingPanel(Clone)/imgBG/txtProgress"));
        EngineHost.RunSeconds(0.9f);
        Assert.True(Shown("PopUp/LoadingPanel"));
        EngineHost.RunSeconds(0.2f);
        Assert.False(Shown("PopUp/LoadingPanel"));
        Assert.True(Shown("Normal/MainPanel"));

        Click("btnPlay");
        Assert.Equal("<color=#FFFFFF>02:00</color>", Clock());
        // In the second round 118.5 s remain after 1.5 s, shown as 01:59.
        EngineHost.RunSeconds(1.5f);
        Assert.Equal("<color=#FFFFFF>01:59</color>", Clock());
    }

    [Fact]
    public void PauseStopsTheClockAndTheSpawningAndResumeStartsThemAgain()
    {
        GameRun.Start();
        Click("btnPlay");
        // After 3.5 s, 116.5 s remain, shown as 01:57. Ten paused seconds must change neither the
        // clock nor the free sheep count, and two seconds after resuming the clock reads 01:55.
        EngineHost.RunSeconds(3.5f);
        Assert.Equal("<color=#FFFFFF>01:57</color>", Clock());
        int sheep = FreeSheep();

        Click("btnPause");
        Assert.True(Shown("PopUp/PausePanel"));
        EngineHost.RunSeconds(10f);
        Assert.Equal("<color=#FFFFFF>01:57</color>", Clock());
        Assert.Equal(sheep, FreeSheep());

        Click("btnResume");
        Assert.False(Shown("PopUp/PausePanel"));
        EngineHost.RunSeconds(2f);
        Assert.Equal("<color=#FFFFFF>01:55</color>", Clock());
        Assert.True(FreeSheep() > sheep, "the generators spawn again");
    }

    [Fact]
    public void BackFromThePauseFormShowsTheMainFormWithNoFlockLeft()
    {
        GameRun.Start();
        Click("btnPlay");
        EngineHost.RunSeconds(20f);
        Assert.NotEmpty(Object.FindObjectsOfType<FlockSheepActorEntity>());

        Click("btnPause");
        // Leaving from the pause form must restore time scale 1, destroy every flock sheep and
        // zero each AI head's flock. After that, only the menu's six free sheep remain.
        Click("btnBackMenu");
        Assert.True(Shown("Normal/MainPanel"));
        Assert.False(Shown("Normal/PlayingPanel"));
        Assert.False(Shown("PopUp/PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Object.FindObjectsOfType<FlockSheepActorEntity>());
        Assert.All(RuntimeData.Instance.OtherHeadSheepActorEntities, h => Assert.Equal(0, h.FlockNum));

        // Only the menu's own six free sheep: the generators are stopped.
        EngineHost.RunSeconds(6f);
        Assert.Equal(6, FreeSheep());
    }

    [Fact]
    public void TheRankingSortsByFlockThenTheDeadBelowTheLivingLaterDeathsFirst()
    {
        // Reset instead of starting the game, so the heads and player are built by hand and only
        // RuntimeData's sorting runs.
        EngineHost.Reset();
        int[] flocks = { 5, 9, 0, 2, 0, 0, 7 };
        var heads = flocks.Select((flock, i) =>
        {
            var head = new GameObject("Head" + i).AddComponent<SkinPeople2001Entity>();
            head.SheepName = "Head" + i;
            head.ObjectData = new PlayerCharacterDefine();
            head.FlockNum = flock;
            return (HeadSheepActorEntity)head;
        }).ToList();
        var player = new GameObject("Player").AddComponent<SkinPeople2002Entity>();
        player.SheepName = "Player";
        player.ObjectData = new PlayerCharacterDefine();
        player.FlockNum = 3;

        var data = RuntimeData.Instance;
        data.PlayerHeadSheepActorEntity = player;
        data.OtherHeadSheepActorEntities = heads;
        // Deaths are recorded between Start and End. Head2 dies before Head4, so Head4 ranks above
        // it. The living sort by flock as 9, 7, 5, player 3, 2, 0, which gives the player rank 4.
        data.StartSortingRankInfoList();
        heads[2].IsDie = true;
        data.RecordFlockDeath("Head2");
        heads[4].IsDie = true;
        data.RecordFlockDeath("Head4");
        data.EndSortingRankInfoList();

        Assert.Equal(new[] { "Head1", "Head6", "Head0", "Player", "Head3", "Head5", "Head4", "Head2" },
            data.SortedRankInfoList.Select(r => r.PlayerName));
        Assert.Equal(4, data.PlayerRankInfo.RankNum);

        // Fewer opponents: the player's row is still the last one added.
        data.OtherHeadSheepActorEntities = heads.Take(3).ToList();
        data.StartSortingRankInfoList();
        data.EndSortingRankInfoList();
        Assert.Equal(new[] { "Head1", "Head0", "Player", "Head2" }, data.SortedRankInfoList.Select(r => r.PlayerName));
    }

    [Fact]
    public void TheClockShowsMinutesAndSecondsAndTurnsRedFromTenSeconds()
    {
        GameRun.Start();
        Click("btnPlay");
        // Select is lazy, so each message is sent and the clock read only as Assert.Equal walks
        // the sequence, one pair at a time.
        var shown = new[] { 125, 61, 11, 10, 9 }.Select(seconds =>
        {
            // For example, 125 s shows 02:05, and 10 s or less is shown in red.
            MessageDispatcher.SendMessage(null, "Update_PlayingPanelTimeText", seconds);
            return Clock();
        });
        Assert.Equal(new[]
        {
            "<color=#FFFFFF>02:05</color>", "<color=#FFFFFF>01:01</color>", "<color=#FFFFFF>00:11</color>",
            "<color=#FF0000>00:10</color>", "<color=#FF0000>00:09</color>"
        }, shown);
    }
}
