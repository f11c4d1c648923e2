using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gameplay scene RevivePart2 (jobs 13 to 19): the player at the origin, the pause and
/// post-mission screens, four first-generation guards, second-generation enemies with cover, an
/// alarm group and a spawner.
/// </summary>
public static class GameplayScene
{
    // Roots built inactive and activated in this order at the end, so each Awake finds what it needs.
    static List<GameObject> roots;

    public static void Register()
    {
        Host.RegisterScene("RevivePart2", Build);
    }

    static GameObject Obj(string name, Transform parent, Vector3 position)
    {
        GameObject go = new GameObject(name);
        if (parent)
        {
            go.transform.parent = parent;
            go.transform.localPosition = position;
        }
        else
        {
            go.SetActive(false);
            roots.Add(go);
            go.transform.position = position;
        }
        return go;
    }

    /// <summary>An inactive object standing for a prefab that copies are made from.</summary>
    static GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, int layer)
    {
        GameObject go = Obj(name, null, position);
        go.AddComponent<BoxCollider>().size = size;
        go.layer = layer;
        return go;
    }

    static void Build()
    {
        roots = new List<GameObject>();
        LevelManager levelManager = Obj("LevelManager", null, Vector3.zero).AddComponent<LevelManager>();
        levelManager.AlarmEnemies = Prefab("AlarmEnemies");
        Obj("EnemyHearingAndCommunication", null, Vector3.zero).AddComponent<EnemyHearingAndCommunication>().levelMgr = levelManager;
        Obj("BloodSprayPoolManager", null, Vector3.zero).AddComponent<BloodSprayPoolManager>().Prefab = Prefab("BloodSpray");
        Obj("BloodSplatterPoolManager", null, Vector3.zero).AddComponent<BloodSplatterPoolManager>().Prefab = Prefab("BloodSplatter");
        Obj("BloodSplat", null, Vector3.zero);
        UniversalObjectsReference sounds = Obj("UniversalObjectsReference", null, Vector3.zero).AddComponent<UniversalObjectsReference>();
        sounds.FootStepSound = Placeholders.Clip("FootStep", 0.3f);
        sounds.ReloadSound = Placeholders.Clip("Reload", 0.2f);
        sounds.ShootSound = Placeholders.Clip("Shoot", 0.2f);
        Obj("MassMuzzelFlashAdd", null, Vector3.zero).AddComponent<MassMuzzelFlashAdd>().MuzzelFlash = Prefab("MuzzleFlash");
        GameObject plane = Placeholders.Plane("GUIPlane");
        plane.transform.position = new Vector3(0, -2000, 0);
        Obj("GUIManager", null, Vector3.zero).AddComponent<GUIManager>().ThePlane = plane;
        Obj("CameraFollowPoint", null, Vector3.zero).AddComponent<CustomJoyStick>();
        GameObject ambience = Obj("Sound_Ambience", null, Vector3.zero);
        ambience.AddComponent<AudioSource>().clip = Placeholders.Clip("Ambience", 60);
        ambience.AddComponent<MusicSound>();

        GameObject player = Obj("TheShooter", null, Vector3.up);
        player.tag = "Player";
        // Layer 8: the enemies' lines of sight look through it, their rifle rays still hit it.
        player.layer = 8;
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<PlayerController>();
        Obj("AimingPoint", player.transform, Vector3.up * 0.5f);
        // Named as GunsData names them: WeaponID keeps the ammo under the weapon screen's key.
        GameObject rifle = Obj("AK 47", player.transform, Vector3.zero), sniper = Obj("Sniper", player.transform, Vector3.zero);
        rifle.AddComponent<WeaponID>().Name = "AK 47";
        rifle.GetComponent<WeaponID>().NumberOfAmmo = 120;
        sniper.AddComponent<WeaponID>().Name = "Sniper";
        sniper.GetComponent<WeaponID>().NumberOfAmmo = 20;
        player.AddComponent<WeopenInventory>().WeaponsInventory = new[] { rifle, sniper };

        // The gameplay camera is named "Main Camera", which OptionScreen looks up (no SetupMenu on it
        // here); BG, the pause button in front of it far above the level, covers about (13,0)-(166,154)
        // of the screen, y from the top.
        GameObject camera = Obj("Main Camera", null, new Vector3(0, 1000, 0));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 10;
        camera.AddComponent<Pause>();
        PauseScreen pauseScreen = camera.AddComponent<PauseScreen>();
        // Off until Pause opens it, so its OnEnable does not save the ammo before WeaponID reads it.
        pauseScreen.enabled = false;
        pauseScreen.Tex_BG = Placeholders.Texture("PauseBG", 512, 330);
        Box("BG", new Vector3(-11, 1008, 10), new Vector3(4, 4, 1), 0);
        OptionScreen options = Obj("OptionScreen", null, Vector3.zero).AddComponent<OptionScreen>();
        options.MainOption = Placeholders.Texture("MainOption", 700, 500);
        options.On = Placeholders.Texture("On", 100, 60);
        options.Off = Placeholders.Texture("Off", 100, 60);
        pauseScreen.optionscr = options;

        GameObject scoreText = Obj("ScoreText", null, new Vector3(0, -3000, 0));
        scoreText.AddComponent<TextMesh>().fontSize = 40;
        GameObject postMission = Obj("Camera_PostMission", null, new Vector3(0, -1000, 0));
        postMission.AddComponent<Camera>();
        InnerScreen_MissionDone missionDone = postMission.AddComponent<InnerScreen_MissionDone>();
        missionDone.Tex_MissionCompleted_Failed = new[] { Placeholders.Texture("MissionCompleted", 1024, 768), Placeholders.Texture("MissionFailed", 1024, 768) };
        missionDone.TextPrefab = scoreText;

        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200), 9);
        Box("Wall", new Vector3(50, 2, -20), new Vector3(1, 4, 30), 0);
        Box("Cover_1", new Vector3(-22, 1, 16), new Vector3(2, 2, 2), 14);
        Box("Cover_2", new Vector3(24, 1, 22), new Vector3(2, 2, 2), 14);

        Guard("Guard_Static", new Vector3(-40, 1, 0), 90, EnemyBrain.EnemyType.STATIC, 15);
        Guard("Guard_Dynamic", new Vector3(40, 1, -20), 90, EnemyBrain.EnemyType.DYNAMIC, 15);
        Guard("Guard_Sniper", new Vector3(0, 1, 25), 180, EnemyBrain.EnemyType.SNIPER, 20);
        Guard("Guard_Watch", new Vector3(15, 1, 0), 90, EnemyBrain.EnemyType.STATIC, 30);

        Soldier("Enemy_Watch", null, new Vector3(-20, 1, 20), 135, TheEnemyMovement.EnemyType.STATICUNIDIRECTIONAL);
        Soldier("Enemy_Patrol", null, new Vector3(20, 1, 25), 0, TheEnemyMovement.EnemyType.DYNAMIC);
        Soldier("Enemy_alarm", levelManager.AlarmEnemies.transform, new Vector3(-30, 1, -30), 45, TheEnemyMovement.EnemyType.DYNAMIC);
        GameObject template = Soldier("SpawnEnemy", null, Vector3.zero, 0, TheEnemyMovement.EnemyType.DYNAMIC);
        roots.Remove(template);
        Obj("Spawner", null, new Vector3(30, 1, -30)).AddComponent<TestInstantiation>().TestEnemy = template;

        foreach (GameObject go in roots)
            go.SetActive(true);
    }

    /// <summary>A first-generation guard; its collider on layer 13 tagged ENEMYBRAIN hears.</summary>
    static void Guard(string name, Vector3 position, float yaw, EnemyBrain.EnemyType type, float fieldOfView)
    {
        GameObject go = Obj(name, null, position);
        go.layer = 13;
        go.tag = "ENEMYBRAIN";
        go.AddComponent<CapsuleCollider>().height = 2.2f;
        EnemyBrain brain = go.AddComponent<EnemyBrain>();
        brain._EnemyType = type;
        brain.FieldOfView = fieldOfView;
        Animation animation = Placeholders.Animation(go, "RunRifle", "Walk", "StandingShoot", "Hide", "Die", "DieHead", "Hurt1", "Hurt2");
        // As the game's model does, the guard starts on its default clip and its shooting clip loops;
        // the engine stand-in has no wrap modes, so that placeholder clip outlasts any run.
        animation["StandingShoot"].clip.length = 3600;
        animation.Play("RunRifle");
        go.AddComponent<AudioSource>();
        EnemyController controller = go.AddComponent<EnemyController>();
        controller.FireLineObject = Obj("FireLine", go.transform, new Vector3(0, 0.5f, 0.7f));
        controller.ShootingSound = Placeholders.Clip("Rifle", 1);
        EnemyHealth health = go.AddComponent<EnemyHealth>();
        health.Voices.Add(Placeholders.Clip("Voice", 1));
        health.HeadReference = Obj("Head", go.transform, Vector3.up * 0.8f);
        health.HeadReference.AddComponent<SphereCollider>().radius = 0.25f;
        health.Head_BloodFountain = Obj("BloodFountain", go.transform, Vector3.up * 0.8f);
        health.Head_BloodFountain.SetActive(false);
        go.transform.eulerAngles = new Vector3(0, yaw, 0);
    }

    /// <summary>
    /// A second-generation enemy: the root walks, the child "Brain" sees, hears (layer 13 tagged
    /// ENEMYBRAIN) and shoots.
    /// </summary>
    static GameObject Soldier(string name, Transform parent, Vector3 position, float yaw, TheEnemyMovement.EnemyType type)
    {
        GameObject root = Obj(name, parent, position);
        root.AddComponent<CharacterController>();
        root.AddComponent<NavMeshAgent>();
        Placeholders.Animation(root, "Walk", "Run", "Idle", "Reload", "Hide", "Hurt1", "Hurt2");
        root.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        GameObject brain = Obj("Brain", root.transform, Vector3.up * 0.5f);
        brain.layer = 13;
        brain.tag = "ENEMYBRAIN";
        brain.AddComponent<SphereCollider>().radius = 0.3f;
        TheEnemyMovement movement = brain.AddComponent<TheEnemyMovement>();
        movement.MyActionType = type;
        movement.FireTrail = Obj("FireTrail", brain.transform, Vector3.forward * 0.5f).transform;
        movement.WalkAnimation = "Walk";
        movement.RunAnimation = "Run";
        movement.IdleAnimation = "Idle";
        movement.ReloadAnimation = "Reload";
        movement.HideAnimation = "Hide";
        Obj("spline", Obj("RIFLE", brain.transform, Vector3.forward * 0.3f).transform, Vector3.zero);
        root.AddComponent<TheEnemyHealth>();
        root.transform.eulerAngles = new Vector3(0, yaw, 0);
        return root;
    }
}
