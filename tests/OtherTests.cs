/*
 * Each test loads a scene with Drive.Load, advances simulated time in fixed 1/30 s steps with
 * Host.Step or in whole seconds with Drive.Frames, and then checks transforms, component flags,
 * materials, static fields or captured console text. The helpers Hold, Output and Near are shared
 * by several tests. Injected key presses and mouse clicks go through Host and Drive. Several tests
 * read or change process-wide state such as Console.Out, Host.EditorMode, AudioListener.volume and
 * static scene fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit never runs test classes that share a collection name in parallel, so these tests cannot
/// interleave their changes to Console.Out and other static state.
/// </summary>
[Collection("Engine")]
public class OtherTests
{
    /// <summary>
    /// Holds the key down for the given time, then steps one more 1/30 s frame after the release,
    /// so the caller reads state from a frame that ran with the key up.
    /// </summary>
    static void Hold(KeyCode key, float seconds)
    {
        Host.PressKey(key);
        Drive.Frames(seconds);
        Host.ReleaseKey(key);
        Host.Step(1f / 30f);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter, runs the action and returns everything it wrote.
    /// </summary>
    static string Output(Action run)
    {
        TextWriter old = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        // The finally block puts the old writer back even if the action throws; otherwise later
        // tests would keep writing into this writer.
        try { run(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }

    /// <summary>
    /// The bounds are inclusive: Near(5, 4.99f) passes with the default tolerance of 0.01.
    /// </summary>
    static void Near(float expected, float actual, float tolerance = 0.01f)
    {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }

    [Fact]
    public void Emit_EmitsAtOnceOrAfterItsDelay()
    {
        Drive.Load("Emit");
        Host.Step(1f / 30f);
        Assert.True(Drive.Find("Emitter0").GetComponent<ParticleEmitter>().emit);
        // After the first 1/30 s step plus 1.9 s, Emitter2 is still off; 0.2 s later it is on, so
        // its delay falls between about 1.93 s and 2.13 s.
        Drive.Frames(1.9f);
        Assert.False(Drive.Find("Emitter2").GetComponent<ParticleEmitter>().emit);
        Drive.Frames(0.2f);
        Assert.True(Drive.Find("Emitter2").GetComponent<ParticleEmitter>().emit);
    }

    [Fact]
    public void Walker_GoesRoundTheWallToTheCamera()
    {
        Drive.Load("NewBehaviourScript");
        Transform walker = Drive.Find("Walker").transform;
        float widest = 0;
        // 450 steps of 1/30 s give the walker 15 simulated seconds.
        for (int i = 0; i < 450; i++)
        {
            Host.Step(1f / 30f);
            Vector3 p = walker.position;
            // The box where |x| < 2.5 and |z| < 0.5 is treated as the wall; the walker must be
            // outside it on every frame.
            Assert.False(Mathf.Abs(p.x) < 2.5f && Mathf.Abs(p.z) < 0.5f, "inside the wall at " + p);
            widest = Mathf.Max(widest, Mathf.Abs(p.x));
        }
        // Reaching past |x| = 2.5 shows that the walker went round the side of the wall.
        Assert.True(widest > 2.5f);
        Assert.True(Vector3.Distance(walker.position, Camera.main.transform.position) < 0.5f);
    }

    [Fact]
    public void FindPath_GoesRoundAWallInClearSteps_OrGivesNothingPastItsLimit()
    {
        Drive.Load("NewBehaviourScript");
        navMesh nav = Drive.Find("navMesh").GetComponent<navMesh>();
        Vector3 from = new Vector3(0, 0, -10), to = new Vector3(0, 0, 10.5f);
        List<Vector3> path = nav.findPath(from, to);
        Assert.Equal(from, path[0]);
        Assert.Equal(to, path[path.Count - 1]);
        // Each pair of neighbouring points must have a clear line of sight, so the path never cuts
        // through geometry.
        for (int i = 1; i < path.Count; i++)
            Assert.False(Physics.Linecast(path[i - 1], path[i]));
        Assert.Contains(path, p => Mathf.Abs(p.x) > 2.5f);
        // With only 20 nodes allowed, the search gives up and returns an empty list, not a partial
        // path.
        nav.NodeLimit = 20;
        Assert.Empty(nav.findPath(from, to));
    }

    [Fact]
    public void BestNodeList_HandsOutItsLastNode()
    {
        Vector3 goal = Vector3.zero;
        // The three nodes are added in the order 5, 3, 4 units from the goal at the origin.
        NewNode far = new NewNode(new Vector3(5, 0, 0), null, goal, 1), near = new NewNode(new Vector3(3, 0, 0), null, goal, 1), middle = new NewNode(new Vector3(4, 0, 0), null, goal, 1);
        BestNodeList list = new BestNodeList();
        list.Add(far);
        list.Add(near);
        list.Add(middle);
        // The pops come out nearest-first, whatever the order of adding.
        Assert.Same(near, list.PopBestNode());
        Assert.Same(middle, list.PopBestNode());
        Assert.Same(far, list.PopBestNode());
        Assert.Empty(list.nodelist);
    }

    [Fact]
    public void Nodes_MeasureDistanceInSteps()
    {
        Node node = new Node(Vector3.zero, null, new Vector3(9, 5, 6), 3);
        Assert.Equal(5, node.H);
        // A child placed 3 units (one step of size 3) from its parent gets a G of 1, so distance
        // is counted in steps.
        Assert.Equal(1, new Node(new Vector3(3, 0, 0), node, new Vector3(9, 5, 6), 3).G);
        NewNode newNode = new NewNode(Vector3.zero, null, new Vector3(0, 0, 6), 3);
        // From the origin to (0,0,6) with a step of 3 gives 6 / 3 = 2.
        Assert.Equal(2, newNode.TotalScore);
        // A child at the same spot as its parent still scores 1: one step from the source.
        Assert.Equal(1, new NewNode(Vector3.zero, newNode, Vector3.zero, 3).SourceScore);
    }

    [Fact]
    public void LevelChoiceDemo_FlipsDayNightAndLoadsTheChosenLevel()
    {
        Drive.Load("LevelChoiceDemo");
        // The state is recorded before the click, so the check works whichever state the scene
        // starts in.
        DayNight.STATE state = DayNight.DayNightState;
        Drive.Click(550, 150);
        Assert.NotEqual(state, DayNight.DayNightState);
        Drive.Click(150, 260);
        Assert.Equal(1.3f, LevelManager.level);
        Assert.Equal("RevivePart2", LoadingScreen.SceneName);
        // Picking a level opens LoadingScene first and leaves the target name in
        // LoadingScreen.SceneName.
        Assert.Equal("LoadingScene", Application.loadedLevelName);
    }

    [Fact]
    public void TestGUI_ClickTogglesThePlaneUnderIt()
    {
        Drive.Load("TestGUI");
        // The scene gets one frame of scripts before any input arrives.
        Host.Step(1f / 30f);
        Drive.Click(98, 200);
        Assert.False(Drive.Find("btn").activeSelf);
        Assert.True(Drive.Find("btn1").activeSelf);
        // A second click at the same point brings btn back, so the click toggles.
        Drive.Click(98, 200);
        Assert.True(Drive.Find("btn").activeSelf);
    }

    [Fact]
    public void GUIScale_PlacesAndSizesItsPlane()
    {
        Drive.Load("GUIScale");
        Host.Step(1f / 30f);
        Transform plane = Drive.Find("Button").transform;
        Assert.Equal(768, Camera.main.orthographicSize);
        // The y value 768 - 247.5 turns a distance from the top of the screen into
        // ScreenToWorldPoint's bottom-up coordinate; z = 10 is the depth in front of the camera.
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(58.5f, 768 - 247.5f, 10)), plane.position);
        Assert.Equal(new Vector3(194, 1, 950), plane.localScale);
    }

    [Fact]
    public void Test_EveryButtonIsAnsweredByTheService()
    {
        // All clicks run inside Output, so every service reply printed to the console lands in the
        // log.
        string log = Output(() =>
        {
            Drive.Load("Test");
            Host.Step(1f / 30f);
            Drive.Click(320, 320);
            Drive.Click(320, 530);
            Drive.Click(320, 320);
            Drive.Click(110, 110);
            Drive.Click(320, 110);
            Drive.Click(110, 320);
            Drive.Click(110, 530);
        });
        string id = GameCenter.Service.PlayerID;
        Assert.Contains(GameCenter.Service.PlayerAlias + " player is online", log);
        Assert.Contains("Cant retrive scores for player " + id + " from table test_lead", log);
        Assert.Contains(id + " player have 50 scores in test_lead table", log);
        // Carriage returns are stripped so that the trailing "\n" matches on platforms whose
        // newline is "\r\n".
        Assert.Contains("grp.ufohotseat.achievement.only_hk_usp\n", log.Replace("\r", ""));
        Assert.Contains("achievements: grp.ufohotseat.achievement.only_hk_usp", log);
        Assert.Contains("leaderboard: [test_lead, 50]", log);
    }

    [Fact]
    public void AStar_DrawsAPathRoundTheWall()
    {
        Drive.Load("AStarAlgorithm");
        // Five seconds of frames give the search time to finish before PathFound is read.
        Drive.Frames(5);
        AStarAlgorithm search = Drive.Find("AStar").GetComponent<AStarAlgorithm>();
        Assert.True(search.PathFound);
        List<Vector3> points = search.l.Positions;
        Assert.Equal(new Vector3(0, 0, 9), points[0]);
        Assert.Equal(new Vector3(0, 0, -9), points[points.Count - 1]);
        for (int i = 1; i < points.Count; i++)
            Assert.False(Physics.Linecast(points[i - 1], points[i]));
    }

    [Fact]
    public void Animations_KeepPlayingWhileTheSplineTurns()
    {
        Drive.Load("AnimationAndMove");
        Drive.Frames(2);
        Assert.True(Drive.Find("Soldier").GetComponent<Animation>().IsPlaying("W_R_Walk_F"));
        // After 2 s, the spline's x rotation is within 1.5 degrees of 60.
        Near(60, Drive.Find("spline").transform.localEulerAngles.x, 1.5f);
        Drive.Load("MultipleAnimation");
        Drive.Frames(2.5f);
        Assert.True(Drive.Find("Soldier").GetComponent<Animation>().IsPlaying("W_R_Run_F"));
        // The spline ends up facing along the normalized diagonal (1,1,1).
        Assert.True(Vector3.Distance(new Vector3(100, 100, 100).normalized, Drive.Find("spline").transform.forward) < 0.01f);
    }

    [Fact]
    public void Markers_PulseScaleAndTexture()
    {
        Drive.Load("DynamicMarker");
        Drive.Frames(1.5f);
        // The expected value is worked out from the same Time.time the scene used, so the check
        // follows PingPong(t, 1) at whatever moment the frames stopped.
        Near(Mathf.PingPong(Time.time, 1), Drive.Find("Marker").transform.localScale.x);
        Drive.Load("MarkerAnimation");
        Drive.Frames(1.5f);
        Material m = Drive.Find("Marker").GetComponent<Renderer>().sharedMaterial;
        // The texture scale swings between 1 and 3. An offset of (1 - scale) / 2 keeps the texture
        // centred: at scale 2 the offset is -0.5.
        float scale = Mathf.PingPong(Time.time, 2) + 1;
        Near(scale, m.mainTextureScale.x);
        Near((1 - scale) / 2, m.mainTextureOffset.y);
    }

    [Fact]
    public void MeshAnimation_BurstsAwayFromTheExplosionAfterFiveSeconds()
    {
        Drive.Load("MeshAnimation");
        // Mesh and explosion moved off the origin together: the burst is the same in the mesh's space.
        Drive.Find("Mesh").transform.position = new Vector3(3, 0, 0);
        Drive.Find("Explosion").transform.position = new Vector3(3, -1, 0);
        MeshFilter filter = Drive.Find("Mesh").GetComponent<MeshFilter>();
        // The blast point (0,-1,0) is the explosion's position relative to the mesh, which sits 1
        // unit above it.
        Vector3 before = filter.sharedMesh.vertices[0], blast = new Vector3(0, -1, 0);
        Drive.Frames(4.9f);
        // At 4.9 s the working mesh still matches the shared mesh.
        Assert.Equal(before, filter.mesh.vertices[0]);
        Drive.Frames(0.2f);
        Vector3 after = filter.mesh.vertices[0];
        Near(5, Vector3.Distance(before, after));
        // A move of exactly 5 that also adds 5 to the distance from the blast can only run
        // straight away from it.
        Near(Vector3.Distance(before, blast) + 5, Vector3.Distance(after, blast));
    }

    [Fact]
    public void Hair_ArrowKeysShiftTheTextureScale()
    {
        Drive.Load("Hair");
        Hold(KeyCode.UpArrow, 0.5f);
        Material m = Drive.Find("Hair").GetComponent<Renderer>().material;
        // Holding Up for 0.5 s leaves x at 1 and brings y to about 0.5; then 0.25 s of Down moves
        // both to about 0.75. The 0.05 tolerance absorbs the extra frame Hold adds.
        Assert.Equal(1, m.mainTextureScale.x);
        Near(0.5f, m.mainTextureScale.y, 0.05f);
        Hold(KeyCode.DownArrow, 0.25f);
        Near(0.75f, m.mainTextureScale.x, 0.05f);
        Near(0.75f, m.mainTextureScale.y, 0.05f);
    }

    [Fact]
    public void Jump_RisesEasingOutThenFallsBackToTheGround()
    {
        Drive.Load("JumpingScript");
        Transform jumper = Drive.Find("Jumper").transform;
        Drive.Frames(0.5f);
        while (!jumper.GetComponent<CharacterController>().isGrounded) Host.Step(1f / 30f);
        float ground = jumper.position.y;
        Drive.Key(KeyCode.J);
        List<float> heights = new List<float>();
        // 90 steps record 3 s of heights.
        for (int i = 0; i < 90; i++)
        {
            Host.Step(1f / 30f);
            heights.Add(jumper.position.y);
        }
        int top = heights.IndexOf(heights.Max());
        Near(ground + 5, heights[top], 0.5f);
        // The first rise is bigger than the last rise into the peak, which shows ease-out. This
        // needs top ≥ 1.
        Assert.True(heights[1] - heights[0] > heights[top] - heights[top - 1]);
        // Ten frames after the peak, the drop per frame is bigger than just after it, so the fall
        // speeds up. This needs top + 11 < 90.
        Assert.True(heights[top + 10] - heights[top + 11] > heights[top + 1] - heights[top + 2]);
        Near(ground, heights[heights.Count - 1]);
    }

    [Fact]
    public void The4D_BouncesOffTheWalls()
    {
        Drive.Load("The4D");
        Transform ball = Drive.Find("Ball").transform;
        Vector3 heading = ball.forward;
        for (int i = 0; i < 90; i++)
        {
            Host.Step(1f / 30f);
            // The walls are taken to lie at |x| = 5 and |z| = 5; the ball must stay inside them on
            // every frame.
            Assert.True(Mathf.Abs(ball.position.x) < 5 && Mathf.Abs(ball.position.z) < 5, "through a wall at " + ball.position);
        }
        // A changed heading shows that at least one bounce happened in 3 s.
        Assert.NotEqual(heading, ball.forward);
    }

    [Fact]
    public void RandomNumbers_StayInRangeWithTheirRunningAverage()
    {
        Drive.Load("RandomNumberGen");
        Drive.Find("Numbers").GetComponent<RandomNumberGen>().Range = 4;
        TextMesh text = Drive.Find("Numbers").GetComponent<TextMesh>();
        float sum = 0;
        for (int i = 1; i <= 100; i++)
        {
            Host.Step(1f / 30f);
            // The text has the form "value || average". With Range 4, the values run from 0 to 3.
            string[] parts = text.text.Split(new[] { " || " }, StringSplitOptions.None);
            int value = int.Parse(parts[0]);
            Assert.InRange(value, 0, 3);
            sum += value;
            // The average is parsed with the invariant culture, so "1.5" reads the same on any
            // machine. For example, draws of 2 then 0 must show 1 after the second frame.
            Near(sum / i, float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), 0.001f);
        }
    }

    [Fact]
    public void FrameRateCamera_RendersAtItsFrameRate()
    {
        Drive.Load("FrameRateCamera");
        Camera camera = Drive.Find("Main Camera").GetComponent<Camera>();
        int last = 0, rendered = 0;
        for (int i = 1; i <= 90; i++)
        {
            Host.Step(1f / 30f);
            // Frames where the camera is disabled are skipped. Enabled frames must be 3 or 4 steps
            // apart, which at 30 steps per second is about 7.5–10 renders per second.
            if (!camera.enabled) continue;
            Assert.InRange(i - last, 3, 4);
            last = i;
            rendered++;
        }
        Assert.InRange(rendered, 22, 30);
    }

    [Fact]
    public void MultipleLightMaps_SwapsBetweenTheTwoSets()
    {
        Drive.Load("MultipleLightMaps");
        MultipleLightMaps maps = Drive.Find("LightMaps").GetComponent<MultipleLightMaps>();
        HashSet<int> seen = new HashSet<int>();
        for (int i = 0; i < 90; i++)
        {
            Host.Step(1f / 30f);
            // Over 3 s, Index has to take exactly two distinct values.
            seen.Add(maps.Index);
        }
        Assert.Equal(2, seen.Count);
        Assert.Equal("LightmapColor-0", LightmapSettings.lightmaps[0].lightmapFar.name);
        Assert.Equal("LightmapScale-0", LightmapSettings.lightmaps[0].lightmapNear.name);
    }

    [Fact]
    public void RunTimeStaticAndREADFILE_MarkStaticAndPrintTheText()
    {
        Drive.Load("RunTimeStatic");
        Assert.True(Drive.Find("Static").isStatic);
        string log = Output(() => { Drive.Load("READFILE"); Host.Step(1f / 30f); });
        Assert.Contains("level=1.1\nenemies=11", log.Replace("\r", ""));
    }

    [Fact]
    public void EditorTools_ActWhenTheirBoxIsTicked()
    {
        Drive.Load("CustomizeCollider");
        // Editor mode is switched on before the step, so the tool runs under editor conditions.
        Host.EditorMode = true;
        Host.Step(1f / 30f);
        // Nothing is built until the box is ticked.
        Assert.Null(Drive.Find("Hips").GetComponent<CapsuleCollider>());
        Drive.Find("Hips").GetComponent<CustomizeCollider>().Check = true;
        Host.Step(1f / 30f);
        CapsuleCollider hips = Drive.Find("Hips").GetComponent<CapsuleCollider>(), spine = Drive.Find("Spine").GetComponent<CapsuleCollider>();
        Assert.Equal(new Vector3(0, 0.5f, 0), hips.center);
        Near(1, hips.height);
        Near(0.1f, hips.radius);
        Near(0.5f, spine.height);
        Assert.Equal(0, spine.direction);
        Assert.NotNull(Drive.Find("Head").GetComponent<CapsuleCollider>());
        Assert.Null(Drive.Find("Arm_ik").GetComponent<CapsuleCollider>());
        // The tool unticks Check once it has acted, so it runs once per tick.
        Assert.False(Drive.Find("Hips").GetComponent<CustomizeCollider>().Check);

        // A second bone beside the spine sizes the hips' collider, not the last one made.
        Drive.Load("CustomizeCollider");
        Host.EditorMode = true;
        Transform leg = new GameObject("Leg").transform;
        leg.parent = Drive.Find("Hips").transform;
        // The leg sits 3 units below the hips, so a height of 3 shows that this bone, not the
        // spine, sized the collider.
        leg.localPosition = new Vector3(0, -3, 0);
        Drive.Find("Hips").GetComponent<CustomizeCollider>().Check = true;
        Host.Step(1f / 30f);
        Near(3, Drive.Find("Hips").GetComponent<CapsuleCollider>().height);

        Drive.Load("Scriopttttt");
        Host.EditorMode = true;
        Drive.Find("Source").GetComponent<Scriopttttt>().ChangeTexture = true;
        Host.Step(1f / 30f);
        Transform target = Drive.Find("Target").transform;
        Assert.Equal(new Vector3(1, 2, 3), target.position);
        Assert.Equal(new Vector3(2, 2, 2), target.localScale);
        Assert.Same(Drive.Find("Holder").transform, target.parent);
    }

    [Fact]
    public void ToggleSound_TurnsTheListenerOffAndOn()
    {
        Drive.Load("GUISoundManager");
        bool on = GUISoundManager.isSoundOn;
        GUISoundManager.ToggleSound();
        // The expected volume comes from the starting flag, so two toggles must flip the listener
        // and then restore it.
        Assert.Equal(on ? 0 : 1, AudioListener.volume);
        GUISoundManager.ToggleSound();
        Assert.Equal(on ? 1 : 0, AudioListener.volume);
    }
}
