/*
 * Drives the game through Program.Run clicks and EngineHost frames to check what choosing a skin
 * does. The chosen head moves to the BirthPoint, the previous head goes to Parked, only the chosen
 * entry shows its tick, and the camera anchor moves to the new head. Each test calls GameRun.Start
 * first, then reads heads from the per-skin contexts or from RuntimeData. The tests also carry a
 * choice into a new round and check that the camera rig follows the head, making blockers on its
 * sight line show a material named Transparent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkinChoiceTests
{
    /// <summary>
    /// Position a head is sent to once another skin replaces it; StartTests asserts the same vector
    /// written out.
    /// </summary>
    static Vector3 Parked = new Vector3(1000f, 1000f, 1000f);

    static string[] ShownTicks()
    {
        // Gives the parent name of each Transform named imgTick, so a one-element result means
        // exactly one skin entry shows its tick.
        return Object.FindObjectsOfType<Transform>().Where(t => t.name == "imgTick").Select(t => t.parent.name).ToArray();
    }

    [Fact]
    public void ChoosingTwoSkinsInTurnMovesEachHeadToTheBirthPoint()
    {
        GameRun.Start();
        var birth = GameObject.FindGameObjectWithTag("BirthPoint").transform.position;
        // Single also asserts that each of these skin contexts holds exactly one entity.
        var head2001 = SkinPeople2001Context.Instance.GetEntities().Single();
        var head2007 = SkinPeople2007Context.Instance.GetEntities().Single();

        Program.Run("click btnSkin");
        Assert.Equal(new[] { "Skin2001" }, ShownTicks());
        Assert.Equal(birth, head2001.transform.position);
        Assert.True(head2001.IsEnable && head2001.IsUse);

        Program.Run("click Contant/Skin2007");
        Assert.Equal(new[] { "Skin2007" }, ShownTicks());
        Assert.Equal(birth, head2007.transform.position);
        Assert.True(head2007.IsEnable && head2007.IsUse);
        // Choosing 2007 parks head 2001 and clears both its IsEnable and IsUse flags.
        Assert.Equal(Parked, head2001.transform.position);
        Assert.False(head2001.IsEnable || head2001.IsUse);
        Assert.Same(head2007.transform, MonoSingleton<CameraCtrl>.Instance.Anchor);
        Assert.Equal(2007, GameKernel.GetDataCenter().SkinData.CurSkinId);

        Program.Run("click btnClose");
        Assert.Null(Program.Find("SkinPanel(Clone)"));
        Assert.NotNull(Program.Find("MainPanel(Clone)"));
    }

    [Fact]
    public void AHeadThatWasAnOpponentStartsTheNextRoundAtTheBirthPoint()
    {
        GameRun.Start();
        var birth = GameObject.FindGameObjectWithTag("BirthPoint").transform.position;
        Program.Run("click btnPlay");
        EngineHost.RunSeconds(1f);
        // Index 0 takes whichever AI head exists after one second of play; its ObjectData.ID then
        // names the skin entry clicked below.
        var opponent = RuntimeData.Instance.OtherHeadSheepActorEntities[0];
        Program.Run("click btnPause");
        Program.Run("click btnBackMenu");

        Program.Run("click btnSkin");
        Program.Run("click Contant/Skin" + opponent.ObjectData.ID);
        Program.Run("click btnClose");
        Program.Run("click btnPlay");
        EngineHost.RunFrames(2);
        // After the two frames the former opponent is the player head and is gone from the
        // opponent list.
        Assert.Same(opponent, RuntimeData.Instance.PlayerHeadSheepActorEntity);
        Assert.DoesNotContain(opponent, RuntimeData.Instance.OtherHeadSheepActorEntities);
        // Checked within 1 unit, unlike the exact equality of the first test.
        Assert.True(Vector3.Distance(birth, opponent.transform.position) < 1f);
    }

    [Fact]
    public void TheCameraFollowsTheHeadAndSeesThroughWhatIsBetween()
    {
        GameRun.Start();
        Program.Run("click btnSkin");
        Program.Run("click Contant/Skin2003");
        var head = SkinPeople2003Context.Instance.GetEntities().Single().transform;
        var rig = MonoSingleton<CameraCtrl>.Instance.transform;
        float rigY = rig.position.y;

        head.position = new Vector3(7f, 0f, -4f);
        EngineHost.Frame();
        // The rig copies the head's x and z but keeps its own height, e.g. (7, rigY, -4).
        Assert.Equal(new Vector3(7f, rigY, -4f), rig.position);

        // Two blockers on the line from the camera to the head, each with its own material.
        var camera = Camera.main.transform.position;
        // Lerp at 0.3 and 0.6 puts the blockers 30% and 60% of the way from camera to head; the
        // third sits 10 units off along x.
        var near = Blocker(Vector3.Lerp(camera, head.position, 0.3f), "Near");
        var far = Blocker(Vector3.Lerp(camera, head.position, 0.6f), "Far");
        var aside = Blocker(head.position + new Vector3(10f, 0f, 0f), "Aside");
        EngineHost.Frame();
        Assert.Equal("Transparent", near.material.name);
        Assert.Equal("Transparent", far.material.name);
        Assert.Equal("Aside", aside.material.name);

        // A 10-unit shift on x takes both blockers off the sight line, and the next frame gives
        // back their own materials.
        near.transform.position += new Vector3(10f, 0f, 0f);
        far.transform.position += new Vector3(10f, 0f, 0f);
        EngineHost.Frame();
        Assert.Equal("Near", near.material.name);
        Assert.Equal("Far", far.material.name);
    }

    /// <summary>
    /// Each blocker gets a radius-1 sphere collider and a material named after it, so a test can
    /// tell the original material from a swapped one by name.
    /// </summary>
    static Renderer Blocker(Vector3 position, string material)
    {
        var go = new GameObject(material);
        go.transform.position = position;
        go.AddComponent<SphereCollider>().radius = 1f;
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.material = new Material(Shader.Find("Standard")) { name = material };
        return renderer;
    }
}
