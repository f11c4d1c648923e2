/*
 * Registers one small test scene per stand-alone script, each under that script's own name. Each
 * scene builds just the objects and field values that script works on. Short scenes are lambdas,
 * and longer ones are builder methods. Shared helpers make a tagged main camera, a box collider at
 * a position, a soldier carrying three named clips, and child bones. Where a script's fields must
 * be ready when it wakes, the builder sets them right after AddComponent or keeps the object
 * inactive until they are set.
 */
using UnityEngine;

/// <summary>
/// One scene per stand-alone script (jobs 1, 2 and 20 to 36), each named after its script.
/// </summary>
public static class OtherScenes
{
    public static void Register()
    {
        Host.RegisterScene("Emit", Emit);
        Host.RegisterScene("NewBehaviourScript", Walker);
        // Scenes whose script needs nothing else are built by a single lambda.
        Host.RegisterScene("LevelChoiceDemo", () => new GameObject("LevelChoiceDemo").AddComponent<LevelChoiceDemo>());
        Host.RegisterScene("TestGUI", TestGUIScene);
        // A camera at the origin plus a quad carrying GUIScale.
        Host.RegisterScene("GUIScale", () => { MainCamera(Vector3.zero); Placeholders.Plane("Button").AddComponent<GUIScale>(); });
        Host.RegisterScene("Test", () => new GameObject("GameCenterTest").AddComponent<Test>());
        Host.RegisterScene("AStarAlgorithm", AStar);
        Host.RegisterScene("AnimationAndMove", () => Soldier().AddComponent<AnimationAndMove>());
        Host.RegisterScene("MultipleAnimation", () => Soldier().AddComponent<MultipleAnimation>());
        Host.RegisterScene("DynamicMarker", () => Placeholders.Plane("Marker").AddComponent<DynamicMarker>());
        Host.RegisterScene("MarkerAnimation", () => Placeholders.Plane("Marker").AddComponent<MarkerAnimation>());
        Host.RegisterScene("MeshAnimation", MeshAnimationScene);
        Host.RegisterScene("Hair", () => Placeholders.Plane("Hair").AddComponent<Hair>());
        Host.RegisterScene("JumpingScript", Jumping);
        Host.RegisterScene("The4D", The4DScene);
        // The number script writes into a TextMesh on its own object.
        Host.RegisterScene("RandomNumberGen", () => { GameObject go = new GameObject("Numbers"); go.AddComponent<RandomNumberGen>().txt = go.AddComponent<TextMesh>(); });
        Host.RegisterScene("FrameRateCamera", FrameRate);
        // Installs a single empty lightmap entry before MultipleLightMaps is added, so the
        // lightmap array it sees has length one.
        Host.RegisterScene("MultipleLightMaps", () => { LightmapSettings.lightmaps = new[] { new LightmapData() }; new GameObject("LightMaps").AddComponent<MultipleLightMaps>(); });
        Host.RegisterScene("RunTimeStatic", () => new GameObject("Static").AddComponent<RunTimeStatic>());
        // The metadata is two key=value lines separated by a newline.
        Host.RegisterScene("READFILE", () => new GameObject("Reader").AddComponent<READFILE>().metaData = new TextAsset("level=1.1\nenemies=11"));
        Host.RegisterScene("CustomizeCollider", Bones);
        Host.RegisterScene("Scriopttttt", CopyTransform);
        Host.RegisterScene("GUISoundManager", () =>
        {
            // The listener goes on the camera so there is something to hear what the sound manager
            // plays.
            MainCamera(Vector3.zero).gameObject.AddComponent<AudioListener>();
            new GameObject("SoundManager").AddComponent<GUISoundManager>();
            // A button in the middle of the screen that calls ToggleSound, as the game's UI would.
            GameObject button = new GameObject("SoundButton");
            // Five units in front of the camera at the origin, and 2 by 2 units across.
            button.transform.position = new Vector3(0, 0, 5);
            button.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
            button.AddComponent<SoundButton>();
        });
    }

    /// <summary>
    /// Tagged MainCamera so that Camera.main finds it; returns the Camera component and not the
    /// GameObject.
    /// </summary>
    static Camera MainCamera(Vector3 position)
    {
        GameObject go = new GameObject("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = position;
        return go.AddComponent<Camera>();
    }

    /// <summary>
    /// A collider only, with no renderer, on the default layer.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    static void Emit()
    {
        // Two emitters named "Emitter0" and "Emitter2", each starting with emit off and given its
        // time value.
        foreach (float time in new[] { 0f, 2f })
        {
            GameObject go = new GameObject("Emitter" + time);
            go.AddComponent<ParticleEmitter>().emit = false;
            go.AddComponent<Emit>().time = time;
        }
    }

    /// <summary>The walker starts south of a wall that stands between it and the camera.</summary>
    static void Walker()
    {
        new GameObject("navMesh").AddComponent<navMesh>();
        // A 5-unit-wide wall at the origin on the line between the walker at z -10 and the camera
        // at z 10.
        Box("Wall", Vector3.zero, new Vector3(5, 2, 1));
        MainCamera(new Vector3(0, 0, 10));
        GameObject walker = new GameObject("Walker");
        walker.transform.position = new Vector3(0, 0, -10);
        // The walker counts a node as reached within 0.5 units.
        walker.AddComponent<NewBehaviourScript>().distanceToNode = 0.5f;
    }

    static void TestGUIScene()
    {
        GameObject plane = Placeholders.Plane("ThePlane");
        new GameObject("GUIManager").AddComponent<GUIManager>().ThePlane = plane;
        MainCamera(new Vector3(0, 0, -100));
        GameObject go = new GameObject("TestGUI");
        // Inactive until tex is set, so TestGUI never wakes with an empty texture.
        go.SetActive(false);
        go.AddComponent<TestGUI>().tex = Placeholders.Texture("tex", 64, 64);
        go.SetActive(true);
    }

    static void AStar()
    {
        // The search is bounded by a 40 by 40 box, and a 12-wide wall at z 0 blocks the straight
        // line from the start at z -9 to the destination at z 9.
        Box("SearchBound", Vector3.zero, new Vector3(40, 10, 40));
        Box("Wall", Vector3.zero, new Vector3(12, 4, 1));
        GameObject destination = new GameObject("Destination");
        destination.transform.position = new Vector3(0, 0, 9);
        GameObject go = new GameObject("AStar");
        go.transform.position = new Vector3(0, 0, -9);
        AStarAlgorithm search = go.AddComponent<AStarAlgorithm>();
        // Finds the box just built by name, so the bound and its name must match.
        search.SearchBoundMesh = GameObject.Find("SearchBound").GetComponent<BoxCollider>();
        search.DestinationTransform = destination.transform;
        // The LineRenderer lives on the searcher's own object.
        search.l = go.AddComponent<LineRenderer>();
    }

    static GameObject Soldier()
    {
        // A loose root-level object named spline, made apart from the soldier.
        new GameObject("spline");
        GameObject go = new GameObject("Soldier");
        // The three clip names the soldier's scripts play, each one second long.
        Placeholders.Animation(go, "W_R_Walk_F", "W_R_Run_F", "Reload");
        return go;
    }

    static void MeshAnimationScene()
    {
        GameObject explosion = new GameObject("Explosion");
        // The explosion object sits one unit below the mesh plane.
        explosion.transform.position = new Vector3(0, -1, 0);
        Placeholders.Plane("Mesh").AddComponent<MeshAnimation>().ExplosionObject = explosion;
    }

    /// <summary>A character standing on a floor box, jumpSpeed 10 so a jump rises 5 units.</summary>
    static void Jumping()
    {
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
        GameObject go = new GameObject("Jumper");
        // The floor box spans y -1 to 0, so the jumper starts one unit above the floor top.
        go.transform.position = new Vector3(0, 1, 0);
        go.AddComponent<CharacterController>();
        go.AddComponent<JumpingScript>().jumpSpeed = 10;
    }

    /// <summary>A ball heading north inside four walls 10 units apart.</summary>
    static void The4DScene()
    {
        // The walls' inner faces lie at ±5, so a ball of radius 0.5 keeps its centre within ±4.5.
        Box("North", new Vector3(0, 0, 5.5f), new Vector3(12, 4, 1));
        Box("South", new Vector3(0, 0, -5.5f), new Vector3(12, 4, 1));
        Box("East", new Vector3(5.5f, 0, 0), new Vector3(1, 4, 12));
        Box("West", new Vector3(-5.5f, 0, 0), new Vector3(1, 4, 12));
        GameObject ball = new GameObject("Ball");
        // A yaw of 30 degrees makes the ball's first heading point north-east of straight north.
        ball.transform.rotation = Quaternion.Euler(0, 30, 0);
        ball.AddComponent<SphereCollider>().radius = 0.5f;
        ball.AddComponent<The4D>();
    }

    static void FrameRate()
    {
        GameObject go = new GameObject("Main Camera");
        // Inactive until FrameRate is set to 10.
        go.SetActive(false);
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        go.AddComponent<FrameRateCamera>().FrameRate = 10;
        go.SetActive(true);
    }

    /// <summary>A root bone with a spine and head, and an "ik" helper the tool leaves alone.</summary>
    static void Bones()
    {
        GameObject root = new GameObject("Hips");
        root.AddComponent<CustomizeCollider>();
        Transform spine = Bone("Spine", root.transform, new Vector3(0, 1, 0));
        Bone("Head", spine, new Vector3(0, 0.5f, 0));
        // An arm at x 1 from Hips with a hand one more unit out, at world x 2.
        Bone("Hand_ik", Bone("Arm_ik", root.transform, new Vector3(1, 0, 0)), new Vector3(1, 0, 0));
    }

    static Transform Bone(string name, Transform parent, Vector3 localPosition)
    {
        // Sets localPosition after parenting, so each offset is measured from the parent bone.
        Transform t = new GameObject(name).transform;
        t.parent = parent;
        t.localPosition = localPosition;
        return t;
    }

    static void CopyTransform()
    {
        GameObject holder = new GameObject("Holder");
        GameObject source = new GameObject("Source");
        // Holder sits at the origin with no rotation or scale, so Source's world and local values
        // match: position (1,2,3), yaw 90, scale 2.
        source.transform.position = new Vector3(1, 2, 3);
        source.transform.eulerAngles = new Vector3(0, 90, 0);
        source.transform.localScale = new Vector3(2, 2, 2);
        source.transform.parent = holder.transform;
        // The target is a fresh object at the origin for the script to copy onto.
        source.AddComponent<Scriopttttt>().Target = new GameObject("Target").transform;
    }
}
