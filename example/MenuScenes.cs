/*
 * Builds three menu scenes from code, and registering a name with the host is what lets that name
 * be loaded later. The starting menu keeps its main camera inactive while its many fields are
 * filled in. It activates the option screen just before the main camera, so the option screen
 * wakes first. Its prefab holder stays inactive so that its children serve as templates. The
 * loading scene falls back to the starting menu when no target is set, and the story scene puts
 * three placeholder frames on a plane.
 */
using UnityEngine;

/// <summary>
/// The menu scenes built in code with blank placeholder art: StartingMenuScreen, LoadingScene, Story.
/// </summary>
public static class MenuScenes
{
    /// <summary>
    /// Eight names in display order; each becomes the name of the placeholder texture at the same
    /// index of AllWeapons, so AllWeapons[3] is the texture named "Sniper".
    /// </summary>
    public static readonly string[] Weapons = { "AK 47", "M4", "Shotgun", "Sniper", "Uzi", "Royal Knife", "Cleaver", "Knife" };

    /// <summary>
    /// Only maps names to builders; nothing is built until the host loads one of these names.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("StartingMenuScreen", StartingMenuScreen);
        Host.RegisterScene("LoadingScene", LoadingScene);
        Host.RegisterScene("Story", Story);
    }

    /// <summary>
    /// Keeps the many texture lines short; width and height are the blank texture's size in pixels.
    /// </summary>
    static Texture2D Tex(string name, int width, int height)
    {
        return Placeholders.Texture(name, width, height);
    }

    /// <summary>
    /// A bare camera at (x, 0, 0) with nothing else on it; the callers here ignore the returned
    /// camera.
    /// </summary>
    static Camera GUICamera(string name, float x)
    {
        Camera camera = new GameObject(name).AddComponent<Camera>();
        camera.transform.position = new Vector3(x, 0, 0);
        return camera;
    }

    static void StartingMenuScreen()
    {
        // Made first so SetupMenu starts (and sets the 800x600 resolution) before the other screens measure it.
        GameObject main = new GameObject("Main Camera");
        // Inactive so the components added below do not wake before their fields are set; it is
        // switched on as the very last step.
        main.SetActive(false);

        // Kept inactive like prefab assets; their copies are made active.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject plane = Placeholders.Plane("ThePlane");
        // Parenting under the inactive holder hides the plane while its own active flag stays on,
        // so copies made from it come out active.
        plane.transform.parent = prefabs.transform;
        GameObject textPrefab = new GameObject("TextPrefab");
        textPrefab.AddComponent<TextMesh>().fontSize = 30;
        textPrefab.transform.parent = prefabs.transform;

        // GUIManager is active at once and gets the hidden template plane.
        new GameObject("GUIManager").AddComponent<GUIManager>().ThePlane = plane;
        // One camera per menu screen, 5000 units apart along x.
        GUICamera("Camera_MainMenu", 5000);
        GUICamera("Camera_LevelScreen", 10000);
        GUICamera("Camera_WeaponSelection", 15000);
        GUICamera("Camera_Shop", 20000);
        new GameObject("StoreKit").AddComponent<ShopManager>();

        GameObject options = new GameObject("OptionScreen");
        // Kept off until its three textures are set, then switched on just before the main camera.
        options.SetActive(false);
        OptionScreen os = options.AddComponent<OptionScreen>();
        os.MainOption = Tex("MainOption", 520, 330);
        os.On = Tex("On", 120, 60);
        os.Off = Tex("Off", 120, 60);

        GameObject exitScreen = new GameObject("ExitScreen");
        // Never activated here; HardwareBack only receives a reference to it.
        exitScreen.SetActive(false);

        main.tag = "MainCamera";
        main.transform.position = new Vector3(0, 0, -10);
        // Orthographic size 5 makes the view 10 units tall.
        main.AddComponent<Camera>().orthographicSize = 5;
        main.AddComponent<AudioSource>();
        SetupMenu menu = main.AddComponent<SetupMenu>();
        HelpScreen help = main.AddComponent<HelpScreen>();
        help.HelpScreenTex = Tex("HelpScreen", 1024, 768);
        // HardwareBack gets references to the menu, exit screen, option screen and help screen
        // built above.
        HardwareBack back = main.AddComponent<HardwareBack>();
        back.SetupMenuInstance = menu;
        back.ExitScreen = exitScreen;
        back.OsInstance = os;
        back.HSInstance = help;

        menu.ButtonClickSound = Placeholders.Clip("ButtonClick", 0.2f);
        menu.MainBg = Tex("MainBg", 1024, 768);
        menu.PlayerIcon = Tex("PlayerIcon", 595, 631);
        menu.GameNameText = Tex("GameName", 729, 228);
        menu.Achievement = Tex("Achievement", 200, 90);
        menu.Story = Tex("Story", 200, 90);
        menu.StartGame = Tex("StartGame", 239, 110);
        menu.Setting = Tex("Setting", 90, 90);
        menu.Shop = Tex("Shop", 90, 90);
        menu.HelpBtn = Tex("Help", 90, 90);
        menu.htlScren = help;
        menu.LevelScreen_Tex_BG = Tex("LevelScreenBG", 1024, 768);
        // Writes into an existing array rather than making one, so SetupMenu must already hold at
        // least six slots here.
        for (int i = 0; i < 6; i++)
            menu.LevelScreen_Tex_LvlText[i] = Tex("LevelText_" + i, 268, 91);
        menu.LevelScreen_Tex_ModeTitle = Tex("ModeTitle", 375, 54);
        menu.LevelScreen_Tex_Day = Tex("Day", 268, 105);
        menu.LevelScreen_Tex_Night = Tex("Night", 268, 105);
        menu.LevelScreen_Tex_Back = Tex("Back", 76, 72);
        menu.Settings_Shop_More = new[] { Tex("Settings", 79, 72), Tex("ShopButton", 79, 72), Tex("More", 79, 72) };
        menu.WeaponSelectionBG = Tex("WeaponSelectionBG", 1024, 768);
        // Sized from Weapons so the two arrays stay index for index.
        menu.AllWeapons = new Texture2D[Weapons.Length];
        for (int i = 0; i < Weapons.Length; i++)
            menu.AllWeapons[i] = Tex(Weapons[i], 260, 130);
        menu.PreviousNext = new[] { Tex("Previous", 97, 91), Tex("Next", 97, 91) };
        menu.Tex_Play = Tex("Play", 239, 110);
        // The only real asset loaded; if GunsData is missing or not a TextAsset, the field ends up
        // null.
        menu.GunsData = Resources.Load("GunsData", typeof(TextAsset)) as TextAsset;
        menu.TextPrefab = textPrefab;
        menu.Tex_Buy = Tex("Buy", 180, 70);
        menu.Tex_Equip = Tex("Equip", 180, 70);
        menu.Tex_UnEquip = Tex("UnEquip", 180, 70);
        menu.Tex_AddAmmo = Tex("AddAmmo", 180, 70);
        menu.Tex_ShopScreen = Tex("ShopScreen", 1024, 768);
        menu.Tex_LockButton = Tex("LockButton", 268, 91);

        // Cross-promotion popup along the bottom of the main camera's view (60 px a unit); its
        // InputMngr holds the menu's input off until the popup is answered and destroyed.
        GameObject popup = new GameObject("CrossPromotionPopup");
        popup.AddComponent<InputMngr>();
        // With orthographic size 5 the bottom edge is at y -5, so the popup's centre sits 0.7
        // units, about 42 px at 60 px a unit, above it.
        popup.transform.position = new Vector3(0, -4.3f, 0);
        DownloadPopUpAtStart_New download = popup.AddComponent<DownloadPopUpAtStart_New>();
        download.MarketURL = "market://details?id=cross.promotion.game";
        // The two buttons sit at local x -3 and 1 under the popup.
        PopupButton("NoToPopUp", -3, popup, download);
        PopupButton("YesToPopUp", 1, popup, download);

        options.SetActive(true);
        main.SetActive(true);
    }

    /// <summary>
    /// Builds one popup button; both buttons point at the same popup object and the same download
    /// component.
    /// </summary>
    static void PopupButton(string name, float x, GameObject popup, DownloadPopUpAtStart_New download)
    {
        GameObject button = Placeholders.Plane(name);
        button.AddComponent<BoxCollider>();
        button.transform.parent = popup.transform;
        button.transform.localPosition = new Vector3(x, 0, 0);
        button.transform.localScale = new Vector3(2, 0.6f, 1);
        PopupSelection selection = button.AddComponent<PopupSelection>();
        selection.PopUpPerent = popup;
        selection.PopupObject = download;
        // Half grey, at full alpha.
        selection.TouchedColor = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    static void LoadingScene()
    {
        // A scene name set earlier is kept; only when none is set does the loader head for the
        // starting menu.
        if (LoadingScreen.SceneName == null)
            LoadingScreen.SceneName = "StartingMenuScreen";
        new GameObject("Loading").AddComponent<LoadingScreen>();
    }

    static void Story()
    {
        GameObject screen = Placeholders.Plane("StoryScreen");
        StoryMoviePlayer player = screen.AddComponent<StoryMoviePlayer>();
        // Three placeholder frames handed to the player in order.
        player.MovieTextures = new[] { Tex("Story_0", 1024, 768), Tex("Story_1", 1024, 768), Tex("Story_2", 1024, 768) };
    }
}
