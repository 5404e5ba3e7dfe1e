/*
 * Boots the game and checks the main menu: the player name text, the saved skin 2005 head at the
 * BirthPoint with the camera on it, and a parked head. It also checks that the menu music plays
 * through FMOD and that the free sheep wander. The second test checks the sheep's five-second
 * turning and that a sheep released to the pool and taken again resumes turning.
 */
using System.Linq;
using FMOD.Studio;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsInTheMainMenu()
    {
        GameRun.Start();

        // Shown texts read as the object path, a colon, then the text.
        Assert.Contains("Canvas(Clone)/Normal/MainPanel(Clone)/ipdfPlayerName: Player", Program.ShownTexts());

        // The saved skin's head stands at BirthPoint with the camera on it; the other heads are parked.
        var head = SkinPeople2005Context.Instance.GetEntities().Single();
        Assert.Equal(GameObject.FindGameObjectWithTag("BirthPoint").transform.position, head.transform.position);
        Assert.Same(head.transform, MonoSingleton<CameraCtrl>.Instance.Anchor);
        Assert.Equal(new Vector3(1000f, 1000f, 1000f), SkinPeople2001Context.Instance.GetEntities().Single().transform.position);

        FMODUnity.RuntimeManager.GetEventDescription("event:/BGM/Bgm_MainMenu").getInstanceList(out EventInstance[] music);
        // Single asserts that exactly one instance of the menu event exists.
        music.Single().getPlaybackState(out PLAYBACK_STATE state);
        Assert.Equal(PLAYBACK_STATE.PLAYING, state);

        // Two free sheep per child of AiHeadSheepPoint, and they walk.
        var sheep = People1000Context.Instance.GetEntities();
        // E.g. three children under AiHeadSheepPoint would give six sheep.
        Assert.Equal(2 * GameObject.FindGameObjectWithTag("AiHeadSheepPoint").transform.childCount, sheep.Length);
        var before = sheep.Select(s => s.transform.position).ToArray();
        EngineHost.RunSeconds(1f);
        // Every sheep must have moved more than 1 unit in the one second.
        Assert.All(sheep.Select((s, i) => Vector3.Distance(before[i], s.transform.position)), d => Assert.True(d > 1f));
    }

    [Fact]
    public void TheMenuSheepTurnEveryFiveSeconds()
    {
        GameRun.Start();
        var sheep = People1000Context.Instance.GetEntities();
        var headings = sheep.Select(s => s.transform.eulerAngles.y).ToArray();

        EngineHost.RunSeconds(4.5f);
        // Headings stay unchanged at 4.5 seconds.
        Assert.Equal(headings, sheep.Select(s => s.transform.eulerAngles.y).ToArray());

        EngineHost.RunSeconds(1f);
        // DeltaAngle handles wrap-around, so 359 to 1 counts as 2 degrees.
        Assert.All(sheep.Select((s, i) => Mathf.Abs(Mathf.DeltaAngle(headings[i], s.transform.eulerAngles.y))), d => Assert.True(d > 0.5f));

        // Released to the pool and taken again, a sheep wanders again and still turns.
        sheep[0].OnActorRelease();
        // A frame between release and acquire lets each step take effect.
        EngineHost.Frame();
        sheep[0].OnActorAcquire();
        EngineHost.Frame();
        float heading = sheep[0].transform.eulerAngles.y;
        EngineHost.RunSeconds(5.5f);
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(heading, sheep[0].transform.eulerAngles.y)) > 0.5f);
    }
}
