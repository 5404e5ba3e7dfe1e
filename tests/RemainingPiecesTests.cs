/*
 * Exercises components the game's main flow does not reach by building GameObjects by hand and
 * stepping simulated frames with EngineHost's RunFrames and RunSeconds. The Pieces helpers make
 * sheep entities on layer 14 with a trigger sphere, and bundle steps into an Acts list or two
 * states into an EntityMachine. Either bundle is subscribed to MonoUpdateEvent's update event, so
 * it runs once per frame. The tests then move objects, press keys or the mouse, advance time, and
 * read forces, transforms, renderer flags or the current state. Each test class calls
 * GameRun.Fresh in its constructor, which xUnit runs once per test.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DataBase;
using EZCameraShake;
using StateMachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Pieces;
using static UnityEngine.EngineHost;

// Pieces the main flow does not reach, joined as their callers would: acts through Acts run each
// frame by MonoUpdateEvent, states through an entity machine, on objects made here.
static class Pieces
{
    /// <summary>
    /// Builds a bare entity on layer 14, the layer the radar test expects neighbours on. The yaw
    /// turns it about the vertical axis, so 90 faces +x. The trigger sphere lets overlap-driven
    /// steps see it.
    /// </summary>
    public static T Entity<T>(string name, Vector3 position, float yaw = 0f) where T : SheepActorEntity
    {
        var go = new GameObject(name);
        go.layer = 14;
        go.transform.SetPositionAndRotation(position, Quaternion.Euler(0f, yaw, 0f));
        go.AddComponent<SphereCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    // As the character placeholders: a table row, an agent, a trigger sphere, animations.
    public static T Character<T>(string name, Vector3 position) where T : SheepActorEntity
    {
        // ObjectData gives speed 6 and acceleration 8. The NavMeshAgent starts disabled, and only
        // the click-to-rotate test turns it on. The "run" clip is the one the follow test expects
        // to be playing.
        var entity = Entity<T>(name, position);
        entity.ObjectData = new PlayerCharacterDefine { Speed = 6f, Acceleration = 8f };
        entity.gameObject.AddComponent<NavMeshAgent>().enabled = false;
        entity.gameObject.AddComponent<Animator>();
        entity.gameObject.AddComponent<Animation>().AddClip(new AnimationClip(), "run");
        return entity;
    }

    /// <summary>
    /// Steps are added in argument order and then bound to the entity by Initialize. The list is
    /// enabled and its OnUpdate subscribed, so each simulated frame runs it while IsEnable stays
    /// true.
    /// </summary>
    public static Acts Join(IEntity entity, params IAct[] steps)
    {
        var acts = new Acts();
        Array.ForEach(steps, acts.AddAct);
        acts.Initialize(entity);
        acts.IsEnable = true;
        MonoUpdateEvent.Instance.UpdateEvent.AddListener(acts.OnUpdate);
        return acts;
    }

    /// <summary>
    /// TFirst is set as the initial state before Initialize, and TNext is registered so a state can
    /// change to it. The machine's Update is subscribed to the per-frame event, so states advance
    /// with RunFrames and RunSeconds.
    /// </summary>
    public static EntityMachine Run<TFirst, TNext>(IEntity entity) where TFirst : EntityState, new() where TNext : EntityState, new()
    {
        var machine = new EntityMachine(entity);
        machine.AddState<TFirst>();
        machine.AddState<TNext>();
        machine.SetInitialState<TFirst>();
        machine.Initialize();
        MonoUpdateEvent.Instance.UpdateEvent.AddListener(machine.Update);
        return machine;
    }

    /// <summary>
    /// Tagged MainCamera so that Unity's Camera.main resolves to it; several tests place one before
    /// anything reads screen positions.
    /// </summary>
    public static Transform MainCamera(Vector3 position, Vector3 euler)
    {
        var go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.SetPositionAndRotation(position, Quaternion.Euler(euler));
        go.AddComponent<Camera>();
        return go.transform;
    }

    /// <summary>
    /// Vectors are compared by the length of their difference. The default 0.001 suits exact
    /// steering results, and callers pass a looser tolerance for time-stepped motion.
    /// </summary>
    public static void Close(Vector3 expected, Vector3 actual, float tolerance = 1e-3f)
    {
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + " but was " + actual);
    }
}

public class PiecesSteeringTests
{
    public PiecesSteeringTests() { GameRun.Fresh(); }

    /// <summary>
    /// The neighbour list also holds the sheep itself. The sheep on layer 0 is left out until its
    /// layer is set back to 14.
    /// </summary>
    [Fact]
    public void RadarFindsSheepOnItsLayerForSeparationAndAlignment()
    {
        var sheep = Entity<People1001Entity>("Sheep", Vector3.zero);
        Entity<People1001Entity>("Neighbour", new Vector3(2f, 0f, 0f), 90f);
        var other = Entity<People1001Entity>("OtherLayer", new Vector3(0f, 0f, 2f));
        other.gameObject.layer = 0;
        var radar = sheep.gameObject.AddComponent<Radar>();
        var separation = sheep.gameObject.AddComponent<SteeringForSeparation>();
        var alignment = sheep.gameObject.AddComponent<SteeringForAlignment>();
        Join(sheep, radar, separation, alignment);
        // Half a simulated second of frames lets the radar fill its list before any force is read.
        RunSeconds(0.5f);
        Assert.Equal(new[] { "Sheep", "Neighbour" }, radar.Neighbors.ConvertAll(n => n.name));
        // 1/2 away from a neighbour 2 units off, times 5 inside the comfort distance.
        Close(new Vector3(-2.5f, 0f, 0f), separation.Force());
        // The neighbour faces +x, the sheep +z.
        Close(new Vector3(1f, 0f, -1f), alignment.Force());

        // A second close neighbour adds its own push, and the first is not scaled again.
        other.gameObject.layer = 14;
        RunSeconds(0.5f);
        Close(new Vector3(-2.5f, 0f, -2.5f), separation.Force());
    }

    class PointerSheep : AiSheepActorEntity { }

    /// <summary>
    /// The camera sits 20 up and 10 back, pitched 60 degrees down, so the pointer maps onto the
    /// ground. Without a press the force is zero. With button 0 held the force lies flat (y 0) and
    /// its length equals the sheep's MaxSpeed.
    /// </summary>
    [Fact]
    public void MoveControlSteersFlatTowardTheHeldPointerOnlyOnceItIsPressed()
    {
        MainCamera(new Vector3(0f, 20f, -10f), new Vector3(60f, 0f, 0f));
        var sheep = Entity<PointerSheep>("Sheep", Vector3.zero);
        var control = sheep.gameObject.AddComponent<SteeringSheepMoveControl>();
        Join(sheep, control);
        RunFrames(1);
        Assert.Equal(Vector3.zero, control.Force());

        MousePosition = new Vector3(900f, 1400f, 0f);
        SetMouseButton(0, true);
        RunFrames(1);
        Vector3 force = control.Force();
        Assert.Equal(0f, force.y);
        Assert.Equal(sheep.MaxSpeed, force.magnitude, 3);
    }

    /// <summary>
    /// Far from the target the force is (10, 0, 0) although the target sits at y 5, so height is
    /// dropped. At 4 units off, with a velocity of 1 toward it, the expected force falls to 2.
    /// </summary>
    [Fact]
    public void ArriveRunsAtFullSpeedThenBrakesNearTheTarget()
    {
        var sheep = Entity<People1001Entity>("Sheep", Vector3.zero);
        var arrive = sheep.gameObject.AddComponent<SteeringForArrive>();
        Join(sheep, arrive);
        arrive.Target = new GameObject("Target");
        arrive.Target.transform.position = new Vector3(20f, 5f, 0f);
        Close(new Vector3(10f, 0f, 0f), arrive.Force());
        arrive.Target.transform.position = new Vector3(4f, 0f, 0f);
        sheep.Velocity = new Vector3(1f, 0f, 0f);
        Close(new Vector3(2f, 0f, 0f), arrive.Force());
    }

    [Fact]
    public void EvadeLeaderEvadesOnlyNearThePointAheadOfTheHead()
    {
        var head = Entity<SkinPeople2001Entity>("Head", Vector3.zero);
        head.Velocity = new Vector3(0f, 0f, 5f);
        var sheep = Entity<People1001Entity>("Sheep", new Vector3(0f, 0f, 1.5f));
        sheep.HeadSheepActorEntity = head;
        var evadeLeader = sheep.gameObject.AddComponent<SteeringEvadeLeader>();
        var evade = sheep.gameObject.AddComponent<EvadeTargetAct>();
        Join(sheep, evadeLeader, evade);
        // The leader step is enabled on its own, in addition to the Acts list.
        evadeLeader.IsEnable = true;
        RunFrames(1);
        // The head is met at z 0.5 (look-ahead 1.5 / (10 + 5)), so the sheep flees along +z.
        Close(new Vector3(0f, 0f, 10f), evade.Force());
        // Five units to the side the sheep is no longer near the point ahead of the head, so the
        // evade force is zero.
        sheep.transform.position = new Vector3(5f, 0f, 0f);
        RunFrames(1);
        Assert.Equal(Vector3.zero, evade.Force());
    }
}

public class PiecesCameraAndRenderTests
{
    public PiecesCameraAndRenderTests() { GameRun.Fresh(); }

    /// <summary>
    /// With the target at (10, 1, 10), the camera ends 40 above and 45 behind it at (10, 41, -35)
    /// and looks along (0, -40, 45), straight at the target. Follow copies the target's position in
    /// the same frame.
    /// </summary>
    [Fact]
    public void CameraFollowAndFollowKeepUpWithTheirTarget()
    {
        var target = new GameObject("Target").transform;
        var cameraFollow = new GameObject("Camera").AddComponent<CameraFollow>();
        var follow = new GameObject("Follower").AddComponent<Follow>();
        cameraFollow.target = follow.obj = target;
        target.position = new Vector3(10f, 1f, 10f);
        RunFrames(1);
        Close(new Vector3(10f, 41f, -35f), cameraFollow.transform.position);
        Close(new Vector3(0f, -40f, 45f).normalized, cameraFollow.transform.forward);
        Assert.Equal(target.position, follow.transform.position);
    }

    /// <summary>
    /// Starting at (10, 5, 0), the camera is expected at (0, 5, -10) after 1.2 s. That is a quarter
    /// turn about the vertical axis through the origin, with radius 10 and height 5 unchanged.
    /// </summary>
    [Fact]
    public void CameraMovementCirclesTheOrigin()
    {
        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(10f, 5f, 0f);
        camera.AddComponent<CameraMovement>();
        RunSeconds(1.2f);
        Close(new Vector3(0f, 5f, -10f), camera.transform.position, 0.01f);
    }

    /// <summary>
    /// The screen is 1080 wide and the icon 64, so a target far to the right clamps the icon's x to
    /// 540 - 32 = 508, keeping the whole icon on screen. A target behind the camera gives the same
    /// x as its mirror in front, within 0.01.
    /// </summary>
    [Fact]
    public void CameraApiTestPointsTheIconAtTheTargetFrontOrBack()
    {
        MainCamera(Vector3.zero, Vector3.zero);
        var api = new GameObject("CameraApiTest").AddComponent<CameraApiTest>();
        api.testTargetIcon = new GameObject("Icon").AddComponent<RectTransform>();
        api.testTargetIcon.sizeDelta = new Vector2(64f, 64f);
        api.targetToFollow = new GameObject("Target");
        var xs = new List<float>();
        // Right of the camera: in front, behind (mirrored back), then far off the screen.
        foreach (var at in new[] { new Vector3(1f, 0f, 10f), new Vector3(1f, 0f, -10f), new Vector3(100f, 0f, 10f) })
        {
            api.targetToFollow.transform.position = at;
            RunFrames(1);
            xs.Add(api.testTargetIcon.anchoredPosition.x);
        }
        Assert.True(xs[0] > 100f);
        Assert.Equal(xs[0], xs[1], 2);
        Assert.Equal(1080f / 2f - 32f, xs[2], 3);
    }

    /// <summary>
    /// The camera is a child of CameraCtrl and carries a CameraShaker. With a 0.1 s fade-in it is
    /// displaced more than 0.1 after 0.2 s. A further second, well past the 0.5 s fade-out, brings
    /// its local position back to exactly zero.
    /// </summary>
    [Fact]
    public void ShakeCameraShakesTheMainCameraThenPutsItBack()
    {
        var ctrl = new GameObject("CameraCtrl").AddComponent<CameraCtrl>();
        Transform camera = MainCamera(Vector3.zero, new Vector3(55f, 0f, 0f));
        camera.SetParent(ctrl.transform, false);
        camera.gameObject.AddComponent<CameraShaker>();
        ctrl.shakeMagnitude = 1f;
        ctrl.shakeRoughness = 4f;
        ctrl.fadeInTime = 0.1f;
        ctrl.fadeOutTime = 0.5f;
        ctrl.ShakeCamera();
        RunSeconds(0.2f);
        Assert.True(camera.localPosition.magnitude > 0.1f);
        RunSeconds(1f);
        Assert.Equal(Vector3.zero, camera.localPosition);
    }

    /// <summary>
    /// Default sphere colliders have radius 0.5. So the player at x 0.5 overlaps the role at the
    /// origin, at x 9.5 it overlaps the wall at x 10, and at x 5 it touches neither. Each renderer
    /// is expected on only while the player overlaps its owner, and three frames run at each
    /// position before reading.
    /// </summary>
    [Fact]
    public void ShowOtherRenderShowsModelsWhileTouchingThem()
    {
        var role = new GameObject("Role");
        role.AddComponent<SphereCollider>().isTrigger = true;
        var roleRenderer = role.AddComponent<SkinnedMeshRenderer>();
        role.AddComponent<OperationRoleRender>().Render = roleRenderer;
        // As a prefab instance: the renderer is assigned before OnEnable.
        var wall = new GameObject("Wall");
        wall.SetActive(false);
        wall.transform.position = new Vector3(10f, 0f, 0f);
        wall.AddComponent<SphereCollider>();
        var wallRenderer = wall.AddComponent<MeshRenderer>();
        wall.AddComponent<OperationStaticRender>().Render = wallRenderer;
        wall.SetActive(true);
        var player = new GameObject("Player");
        player.AddComponent<SphereCollider>();
        player.AddComponent<ShowOtherRender>();
        var seen = new List<string>();
        foreach (float x in new[] { 5f, 0.5f, 9.5f, 5f })
        {
            player.transform.position = new Vector3(x, 0f, 0f);
            RunFrames(3);
            seen.Add(roleRenderer.enabled + "/" + wallRenderer.enabled);
        }
        Assert.Equal(new[] { "False/False", "True/False", "False/True", "False/False" }, seen);
    }

    /// <summary>
    /// Renderer and Animation switch together. Both are off behind the camera and far right at (50,
    /// 0, 10), and both are on straight ahead.
    /// </summary>
    [Fact]
    public void DisEnableRenderSwitchesOffOutOfView()
    {
        MainCamera(Vector3.zero, Vector3.zero);
        var sheep = new GameObject("Sheep");
        var animation = sheep.AddComponent<Animation>();
        var renderer = sheep.AddComponent<MeshRenderer>();
        sheep.AddComponent<DisEnableRender>();
        var seen = new List<string>();
        // Behind the camera, in view, then far right.
        foreach (var at in new[] { new Vector3(0f, 0f, -10f), new Vector3(0f, 0f, 10f), new Vector3(50f, 0f, 10f) })
        {
            sheep.transform.position = at;
            RunFrames(1);
            seen.Add(renderer.enabled + "/" + animation.enabled);
        }
        Assert.Equal(new[] { "False/False", "True/True", "False/False" }, seen);
    }
}

public class PiecesUiAndEventsTests
{
    public PiecesUiAndEventsTests() { GameRun.Fresh(); }

    /// <summary>
    /// A null parent leaves the object at the root, and SetParent with false keeps its local values
    /// rather than its world ones.
    /// </summary>
    static RectTransform UiObject(string name, Transform parent)
    {
        var rect = new GameObject(name).AddComponent<RectTransform>();
        rect.SetParent(parent, false);
        return rect;
    }

    /// <summary>
    /// The viewport is 300 high and each row 100, so five pooled rows serve 20 entries. Dragging
    /// the content up one row rebinds Row0 to entry 5. Dragging back binds it to entry 0 again and
    /// returns it to sibling index 0, so rows are reused rather than created.
    /// </summary>
    [Fact]
    public void RankListReusesRowsAsItScrollsWithTheRealIndex()
    {
        var scroll = UiObject("Scroll", null);
        scroll.sizeDelta = new Vector2(200f, 300f);
        var content = UiObject("Content", UiObject("Viewport", scroll));
        scroll.gameObject.AddComponent<ScrollRect>().content = content;
        var grid = content.gameObject.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(200f, 100f);
        grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        grid.constraintCount = 1;
        for (int i = 0; i < 5; i++)
        {
            UiObject("Row" + i, content).anchoredPosition = new Vector2(0f, -100f * i);
        }
        var list = content.gameObject.AddComponent<InfinityGridLayoutGroupRank>();
        var bound = new List<string>();
        list.updateChildrenCallback = (index, row) => bound.Add(index + ":" + row.name);
        list.SetAmount(20);
        RunFrames(1);
        Assert.Contains("4:Row4", bound);

        // Dragged up one row, then back.
        bound.Clear();
        content.anchoredPosition = new Vector2(0f, 100f);
        RunFrames(1);
        content.anchoredPosition = Vector2.zero;
        RunFrames(1);
        Assert.Equal(new[] { "5:Row0", "0:Row0" }, bound);
        Assert.Equal(0, content.Find("Row0").GetSiblingIndex());
    }

    /// <summary>
    /// One simulated second gives 60 update and late-update events and 50 fixed-update events,
    /// which are the host's frame and fixed-step rates.
    /// </summary>
    [Fact]
    public void MonoUpdateEventRaisesItsThreeEvents()
    {
        int updates = 0, lateUpdates = 0, fixedUpdates = 0;
        MonoUpdateEvent.Instance.UpdateEvent.AddListener(() => updates++);
        MonoUpdateEvent.Instance.LateUpdateEvent.AddListener(() => lateUpdates++);
        MonoUpdateEvent.Instance.FixedUpdateEvent.AddListener(() => fixedUpdates++);
        RunSeconds(1f);
        Assert.Equal((60, 60, 50), (updates, lateUpdates, fixedUpdates));
    }

    /// <summary>
    /// The neighbour starts 0.5 away, overlapping. While the Acts list is disabled the radar finds
    /// nothing; once enabled it lists the sheep and the neighbour. Disabling only the radar freezes
    /// that list even after the neighbour leaves. After UnInitialize, bringing the neighbour back
    /// adds no contact, so one contact is counted in all.
    /// </summary>
    [Fact]
    public void ActsRunEnabledStepsWhileEnabledAndUnInitializeThem()
    {
        var sheep = Entity<People1000Entity>("Sheep", Vector3.zero);
        var neighbour = Entity<People1000Entity>("Neighbour", new Vector3(0.5f, 0f, 0f));
        var radar = sheep.gameObject.AddComponent<Radar>();
        int contacts = 0;
        sheep.OnTriggerEnterEvents += other => contacts++;
        var acts = Join(sheep, radar, sheep.gameObject.AddComponent<CollisionDetectorAct>());
        acts.IsEnable = false;
        RunSeconds(0.5f);
        Assert.Empty(radar.Neighbors);
        acts.IsEnable = true;
        RunSeconds(0.5f);
        Assert.Equal(2, radar.Neighbors.Count);
        radar.IsEnable = false;
        neighbour.transform.position = new Vector3(30f, 0f, 0f);
        RunSeconds(0.5f);
        Assert.Equal(2, radar.Neighbors.Count);
        acts.UnInitialize();
        neighbour.transform.position = new Vector3(0.5f, 0f, 0f);
        RunFrames(3);
        Assert.Equal(1, contacts);
    }

    /// <summary>
    /// Filter gates each frame on the T key being held, and TriggerExecute counts the frames that
    /// pass.
    /// </summary>
    class HeldKeyAct : TriggerAct<GameControlSystem>
    {
        public int Runs;
        protected override bool Filter() { return Input.GetKey(KeyCode.T); }
        protected override bool TriggerExecute() { Runs++; return true; }
    }

    /// <summary>
    /// Five idle frames, ten with T held and five after release must give exactly ten runs, one per
    /// held frame.
    /// </summary>
    [Fact]
    public void TriggerActRunsOnFramesItsFilterPasses()
    {
        var act = new HeldKeyAct();
        Join(new GameControlSystem(), act);
        act.IsEnable = true;
        RunFrames(5);
        PressKey(KeyCode.T);
        RunFrames(10);
        ReleaseKey(KeyCode.T);
        RunFrames(5);
        Assert.Equal(10, act.Runs);
    }

    /// <summary>
    /// The camera looks straight down from 20 up. With the pointer held but no button, the head
    /// stays put. With button 0 held, the agent moves along +x with z near zero, toward where the
    /// pointer falls on the ground.
    /// </summary>
    [Fact]
    public void ClickToRotateSendsTheAgentTowardTheHeldMouse()
    {
        MainCamera(new Vector3(0f, 20f, 0f), new Vector3(90f, 0f, 0f));
        var head = Character<SkinPeople2001Entity>("Head", Vector3.zero);
        Join(head, head.gameObject.AddComponent<ClickToRotateAct>());
        head.GetComponent<NavMeshAgent>().enabled = true;
        MousePosition = new Vector3(900f, 960f, 0f);
        RunSeconds(0.5f);
        Assert.Equal(Vector3.zero, head.transform.position);
        SetMouseButton(0, true);
        RunSeconds(1f);
        Assert.True(head.transform.position.x > 1f && Math.Abs(head.transform.position.z) < 0.01f);
    }

    /// <summary>
    /// A nested machine whose only state, Step, is also its initial state.
    /// </summary>
    class Steps : MachineState
    {
        public override void AddStates() { AddState<Step>(); SetInitialState<Step>(); }
    }

    class Step : State
    {
        public int Updates;
        public override void Update() { Updates++; }
    }

    /// <summary>
    /// The outer machine has no entity. Two outer updates must show as two updates of the nested
    /// Step.
    /// </summary>
    [Fact]
    public void AMachineAddedAsAStateRunsItsOwnStates()
    {
        var machine = new EntityMachine(null);
        machine.AddState<Steps>();
        machine.SetInitialState<Steps>();
        machine.Initialize();
        machine.Update();
        machine.Update();
        Assert.Equal(2, machine.GetState<Steps>().GetState<Step>().Updates);
    }

    /// <summary>
    /// The head stays in WaitForMoveState through half a second of frames. Two frames after Q is
    /// pressed, it must be in AutoMoveAndTurnByJoyState.
    /// </summary>
    [Fact]
    public void WaitForMoveStateHandsTheHeadToTheJoystickOnQ()
    {
        var head = Character<SkinPeople2001Entity>("Head", Vector3.zero);
        head.gameObject.AddComponent<HeadSheepAssimilation>();
        head.gameObject.AddComponent<CollisionDetectorAct>();
        var machine = Run<WaitForMoveState, AutoMoveAndTurnByJoyState>(head);
        RunSeconds(0.5f);
        Assert.True(machine.IsCurrentState<WaitForMoveState>());
        PressKey(KeyCode.Q);
        RunFrames(2);
        Assert.True(machine.IsCurrentState<AutoMoveAndTurnByJoyState>());
    }

    /// <summary>
    /// The head faces +x at the origin, and its target is at (2, 0, 0). After a second, the sheep
    /// that started at (-20, 0, 1) faces the target, plays "run" and has trigger handlers attached.
    /// Two seconds later it has taken the head's heading, +x, and covers 2.5 units in the next 0.5
    /// s, or 5 a second. Changing to NoneState disables its sphere collider and clears the
    /// handlers.
    /// </summary>
    [Fact]
    public void FollowHeadSheepStateFacesTheTargetThenTakesTheHeading()
    {
        var head = Entity<SkinPeople2001Entity>("Head", Vector3.zero, 90f);
        head.LookQuaternion = head.transform.rotation;
        head.TargetGo = new GameObject("Target");
        head.TargetGo.transform.position = new Vector3(2f, 0f, 0f);
        var sheep = Character<People1001Entity>("Sheep", new Vector3(-20f, 0f, 1f));
        sheep.HeadSheepActorEntity = head;
        sheep.gameObject.AddComponent<AssimilationAct>();
        var machine = Run<FollowHeadSheepState, NoneState>(sheep);
        RunSeconds(1f);
        Close((head.TargetGo.transform.position - sheep.transform.position).normalized, sheep.transform.forward);
        Assert.True(sheep.GetComponent<Animation>().IsPlaying("run"));
        Assert.NotNull(sheep.OnTriggerEnterEvents);
        RunSeconds(2f);
        float x = sheep.transform.position.x;
        RunSeconds(0.5f);
        Close(Vector3.right, sheep.transform.forward);
        Assert.Equal(2.5f, sheep.transform.position.x - x, 1);

        machine.ChangeState<NoneState>();
        RunFrames(1);
        Assert.False(sheep.GetComponent<SphereCollider>().enabled);
        Assert.Null(sheep.OnTriggerEnterEvents);
    }

    /// <summary>
    /// A scene machine whose only state is MainSceneState_deprecated, set as the initial state.
    /// </summary>
    class DeprecatedSceneMachine : SceneMachineBehaviour
    {
        public override void AddStates()
        {
            AddState<MainSceneState_deprecated>();
            SetInitialState<MainSceneState_deprecated>();
        }
    }

    /// <summary>
    /// The state must load MainScene, registered with a builder that makes a marker object, and
    /// must log nothing during five frames. The log handler is removed before the asserts run.
    /// </summary>
    [Fact]
    public void MainSceneStateDeprecatedLoadsItsSceneOnly()
    {
        var logs = new List<string>();
        Application.LogCallback collect = (message, stack, type) => logs.Add(message);
        Application.logMessageReceived += collect;
        RegisterScene("MainScene", () => new GameObject("MainSceneObject"));
        new GameObject("Machine").AddComponent<DeprecatedSceneMachine>();
        RunFrames(5);
        Application.logMessageReceived -= collect;
        Assert.Equal("MainScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("MainSceneObject"));
        // Not even the main menu state is entered.
        Assert.Empty(logs);
    }

    /// <summary>
    /// Work handed over from a worker thread does not run at once. ranOn stays 0 after the thread
    /// finishes and is set to the main thread's id only during the next frame.
    /// </summary>
    [Fact]
    public void ThreadUtilRunsOtherThreadsWorkOnTheMainThread()
    {
        ThreadUtil.init();
        int mainThread = Environment.CurrentManagedThreadId, ranOn = 0;
        var worker = new Thread(() => ThreadUtil.runOnAppMainThread(() => ranOn = Environment.CurrentManagedThreadId));
        worker.Start();
        worker.Join();
        Assert.Equal(0, ranOn);
        RunFrames(1);
        Assert.Equal(mainThread, ranOn);
    }
}
