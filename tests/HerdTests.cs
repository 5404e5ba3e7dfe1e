/*
 * Drives real rounds of the game: Round starts a fresh game, clicks play and destroys every
 * People1000 entity, then each test places sheep, runs engine frames or seconds and checks flock
 * counts, states, deaths and shown texts. FreeSheepAt and Feed add free sheep through the
 * People1000Context singleton, and FlockOf finds a head's followers by scanning scene objects.
 * Each test calls Round first, so it starts with a fresh engine and cleared statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The herd during a round: free sheep, flocks, heads and who takes whom, through the real states
/// and acts, with sheep put in place and the trigger spheres doing the rest.
/// </summary>
public class HerdTests
{
    /// <summary>
    /// A round started from the main menu, without the menu's free sheep, once the heads react to contact.
    /// </summary>
    static RuntimeData Round()
    {
        GameRun.Start();
        Program.Run("click btnPlay");
        // With these gone, People1000Context holds only the free sheep a test adds afterward.
        People1000Context.Instance.DestroyAllEntities();
        EngineHost.RunFrames(30);
        return RuntimeData.Instance;
    }

    static People1000Entity FreeSheepAt(Vector3 position)
    {
        People1000Entity sheep = People1000Context.Instance.CreateEntity(position, Vector3.zero);
        sheep.IsEnable = true;
        return sheep;
    }

    static void Feed(HeadSheepActorEntity head, int flockNum)
    {
        // Drops one free sheep on the head every half second until FlockNum reaches the target,
        // giving up after 10 drops (5 seconds). The Assert fails both when the target is never
        // reached and when it is overshot.
        for (int i = 0; i < 10 && head.FlockNum < flockNum; i++)
        {
            FreeSheepAt(head.transform.position);
            EngineHost.RunSeconds(0.5f);
        }
        Assert.Equal(flockNum, head.FlockNum);
    }

    static FlockSheepActorEntity[] FlockOf(HeadSheepActorEntity head)
    {
        // Matches followers by their HeadSheepActorEntity reference, so a sheep that changed
        // flocks counts under its new head.
        return Object.FindObjectsOfType<FlockSheepActorEntity>().Where(s => s.HeadSheepActorEntity == head).ToArray();
    }

    [Fact]
    public void AFreeSheepInThePathOfThePlayersHeadJoinsItsFlockAndFollowsIt()
    {
        HeadSheepActorEntity player = Round().PlayerHeadSheepActorEntity;
        // Thirty frames of joystick along +x turn the head until its forward is nearly +x, so a
        // spot 2 units ahead lies on its path.
        EngineHost.Joystick = new Vector2(1f, 0f);
        EngineHost.RunFrames(30);
        Assert.True(player.transform.forward.x > 0.95f);

        People1000Entity free = FreeSheepAt(player.transform.position + player.transform.forward * 2f);
        EngineHost.RunSeconds(1f);

        Assert.Equal(1, player.FlockNum);
        Assert.False(free.gameObject.activeSelf);
        Assert.Contains("Canvas(Clone)/Normal/PlayingPanel(Clone)/imgMyInfo/myInfo/txtMyPersonNum: x1", Program.ShownTexts());
        FlockSheepActorEntity follower = FlockOf(player).Single();
        Assert.True(follower.InternalEntityMachine.IsCurrentState<FollowHeadSheepNavMeshState>());
        EngineHost.RunSeconds(2f);
        // Two more seconds of +x movement carry the head past x = 15 while the follower stays
        // within 2 units.
        Assert.True(player.transform.position.x > 15f);
        Assert.True(Vector3.Distance(follower.transform.position, player.transform.position) < 2f);
    }

    [Fact]
    public void AFreeSheepJoinsAHeadOrAFlockSheepButNotAnotherFreeSheep()
    {
        HeadSheepActorEntity head = Round().OtherHeadSheepActorEntities[0];
        // Both free sheep share one spot far from the head, and they stay in
        // FindTargetPointAndMoveState, so neither took the other.
        People1000Entity[] pair = { FreeSheepAt(new Vector3(100f, 0f, 100f)), FreeSheepAt(new Vector3(100f, 0f, 100f)) };
        Feed(head, 1);
        Assert.All(pair, s => Assert.True(s.InternalEntityMachine.IsCurrentState<FindTargetPointAndMoveState>()));

        // Away from its head, the flock sheep alone takes the free sheep in for that head.
        FlockSheepActorEntity follower = FlockOf(head).Single();
        // On the opposite corner the follower is far from its head, so only the follower can reach
        // the new free sheep.
        follower.transform.position = new Vector3(-100f, 0f, -100f);
        FreeSheepAt(follower.transform.position);
        EngineHost.RunFrames(5);

        Assert.Equal(2, head.FlockNum);
        // The count of 2 is the untouched pair, so the new free sheep was taken.
        Assert.Equal(2, People1000Context.Instance.Count);
    }

    [Fact]
    public void AFlockSheepGoesOverOnlyToALargerFlockAndLowersItsHeadsCount()
    {
        RuntimeData data = Round();
        HeadSheepActorEntity big = data.OtherHeadSheepActorEntities[0];
        HeadSheepActorEntity small = data.OtherHeadSheepActorEntities[1];
        Feed(big, 2);
        Feed(small, 1);
        FlockSheepActorEntity bigSheep = FlockOf(big)[0];
        FlockSheepActorEntity smallSheep = FlockOf(small)[0];

        // Flocks of 2 and 1 meet through their followers: big goes from 2 to 3, small from 1 to 0,
        // and the moved sheep's object is deactivated.
        bigSheep.transform.position = smallSheep.transform.position = new Vector3(100f, 0f, 100f);
        EngineHost.RunFrames(5);

        Assert.Equal(3, big.FlockNum);
        Assert.Equal(0, small.FlockNum);
        Assert.Same(big, bigSheep.HeadSheepActorEntity);
        Assert.False(smallSheep.gameObject.activeSelf);
    }

    [Fact]
    public void AHeadIsTakenOnlyWithNoFlockOfItsOwnAndCountsAsTheTakingPlayersKill()
    {
        RuntimeData data = Round();
        HeadSheepActorEntity player = data.PlayerHeadSheepActorEntity;
        HeadSheepActorEntity small = data.OtherHeadSheepActorEntities[0];
        HeadSheepActorEntity bare = data.OtherHeadSheepActorEntities[1];
        Feed(player, 2);
        Feed(small, 1);

        // The bare head has no flock and the player's flock is 2, so the bare head dies and is
        // parked at (1000, 1000, 1000). A tonghua(Clone) marks the contact point, and the player's
        // flock becomes 3.
        Vector3 taken = bare.transform.position = player.transform.position;
        EngineHost.RunSeconds(0.5f);
        Assert.True(bare.IsDie);
        Assert.Equal(new Vector3(1000f, 1000f, 1000f), bare.transform.position);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "tonghua(Clone)" && t.position == taken);
        Assert.Equal(3, player.FlockNum);
        Assert.Equal(1, data.LocalPlayerKillCount);
        Assert.Contains("Canvas(Clone)/Normal/PlayingPanel(Clone)/imgKillBg/txtKillNum: 1", Program.ShownTexts());

        // A head with a flock of 1 is not taken by the same contact.
        small.transform.position = player.transform.position;
        EngineHost.RunSeconds(0.5f);
        Assert.False(small.IsDie);
        Assert.Equal(1, small.FlockNum);
    }

    [Fact]
    public void ThePlayersHeadTakenByALargerFlockIsMarkedDeadAndEndsTheRound()
    {
        RuntimeData data = Round();
        HeadSheepActorEntity player = data.PlayerHeadSheepActorEntity;
        HeadSheepActorEntity ai = data.OtherHeadSheepActorEntities[0];
        Feed(ai, 1);

        // The player's head has no flock and the AI head has 1, so the AI takes it, going to 2 and
        // stopping in NoneState.
        player.transform.position = ai.transform.position;
        EngineHost.RunSeconds(0.5f);

        Assert.True(player.IsDie);
        Assert.True(data.PlayerRankInfo.IsDead);
        Assert.Equal(2, ai.FlockNum);
        Assert.True(ai.InternalEntityMachine.IsCurrentState<NoneState>());
        Assert.Contains(Program.ShownTexts(), t => t.StartsWith("Canvas(Clone)/Normal/EndingPanel(Clone)/"));
    }

    [Fact]
    public void AfterAContactAHeadPausesForAboutAThirdOfASecond()
    {
        HeadSheepActorEntity head = Round().OtherHeadSheepActorEntities[0];
        HeadSheepAssimilation act = head.GetComponent<HeadSheepAssimilation>();
        FreeSheepAt(head.transform.position);
        for (int i = 0; i < 5 && act.CanTrigger; i++)
        {
            EngineHost.Frame();
        }
        Assert.False(act.CanTrigger);
        Assert.False(head.GetComponent<SphereCollider>().enabled);

        int frames = 0;
        // Frames are capped at 60, and frames / 60f reads them as seconds at 60 frames per second,
        // so the range allows 21 to 24 frames.
        while (!act.CanTrigger && frames < 60)
        {
            EngineHost.Frame();
            frames++;
        }
        Assert.InRange(frames / 60f, 0.34f, 0.4f);
        Assert.True(head.GetComponent<SphereCollider>().enabled);
    }
}
