/*
 * Drives a menu scene's main menu, level picker, weapon shop and in-app store as four plane
 * groups. Each group is drawn by one camera. Start lowers the screen resolution and schedules
 * PostStart a second later. PostStart loads the saved unlocks, dollars and equipped weapons from
 * PlayerPrefs, builds every group, then frees the textures that are no longer needed. After that,
 * Update sends each frame's click to the handler chosen by MenuIndex, and the handlers switch
 * groups by changing that value and activating or hiding groups. Weapon data, the equipped list
 * and a redirect target are static, so they survive a reload of this scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetupMenu : MonoBehaviour
{
    /// <summary>
    /// Played through this object's AudioSource with PlayOneShot whenever a handler accepts a
    /// click.
    /// </summary>
    public AudioClip ButtonClickSound;

    /// <summary>
    /// Main-menu textures. UnloadTextures drops these references once PostStart has built their
    /// planes.
    /// </summary>
    public Texture2D MainBg;
    public Texture2D Sun;
    public Texture2D PlayerIcon;
    public Texture2D GameNameText;
    [HideInInspector]
    public GUIPlanes Mesh_MainBg;
    [HideInInspector]
    public GUIPlanes Mesh_Sun;
    [HideInInspector]
    public GUIPlanes Mesh_PlayerIcon;
    [HideInInspector]
    public GUIPlanes Mesh_GameNameText;

    /// <summary>
    /// Button textures for the main menu. Only Story, Help, Setting and StartGame get planes.
    /// Achievement and Shop are read only for their heights when placing those buttons.
    /// </summary>
    public Texture2D Achievement;
    public Texture2D Story;
    public Texture2D More;
    public Texture2D StartGame;
    public Texture2D Setting;
    public Texture2D Shop;
    public Texture2D HelpBtn;
    [HideInInspector]
    public GUIPlanes Mesh_Achievement;
    [HideInInspector]
    public GUIPlanes Mesh_Story;
    [HideInInspector]
    public GUIPlanes Mesh_More;
    [HideInInspector]
    public GUIPlanes Mesh_StartGame;
    [HideInInspector]
    public GUIPlanes Mesh_Setting;
    [HideInInspector]
    public GUIPlanes Mesh_Shop;
    [HideInInspector]
    public GUIPlanes Mesh_HelpBtn;

    /// <summary>
    /// Found by name in PostStart. It is enabled, and this component disabled, when a Settings
    /// button is pressed.
    /// </summary>
    [HideInInspector]
    public OptionScreen optionScrn;

    /// <summary>
    /// A 1x1 half-transparent red texture created in PostStart.
    /// </summary>
    Texture2D tst;
    public GameObject PRIDALINMoreButton;

    /// <summary>
    /// MenuInteraction has branches for MainMenu, LevelScreen, Weapons and Shop. Settings has no
    /// branch there.
    /// </summary>
    public enum MenuType { MainMenu, LevelScreen, Weapons, Shop, Settings }
    /// <summary>
    /// Chooses which input handler MenuInteraction calls each frame. Every screen change in this
    /// class is made by setting this value.
    /// </summary>
    public MenuType MenuIndex;

    /// <summary>
    /// Enabled in place of this component when the main menu's Help button is hit.
    /// </summary>
    public HelpScreen htlScren;
    public Vector3 MoreTempPosition;

    /// <summary>
    /// Degrees per second that AnimatedSun turns the sun plane.
    /// </summary>
    public float SpeedOfAnimation = 10.0f;

    public string SCREEN = "---- Level Screen ---";

    public Texture2D LevelScreen_Tex_BG;
    public GUIPlanes LevelScreen_Mesh_BG;

    /// <summary>
    /// The dollar label on the level screen. It is created in SetupLevelScreenMenu and kept in step
    /// with Mesh_Dollar2 by RefreshDollarMesh.
    /// </summary>
    TextMesh Mesh_Dollar;

    /// <summary>
    /// Six level buttons. Index i selects level 1.1, 1.2, 1.3, 2.1, 2.2 or 3.0. Even indices form
    /// the left column and odd indices the right column.
    /// </summary>
    public Texture2D[] LevelScreen_Tex_LvlText = new Texture2D[6];
    public GUIPlanes[] LevelScreen_Mesh_LvlText = new GUIPlanes[6];

    public Texture2D LevelScreen_Tex_ModeTitle;
    public Texture2D LevelScreen_Tex_Day;
    public Texture2D LevelScreen_Tex_Night;

    public GUIPlanes LevelScreen_Mesh_ModeTitle;
    public GUIPlanes LevelScreen_Mesh_Day;
    public GUIPlanes LevelScreen_Mesh_Night;

    public Texture2D LevelScreen_Tex_Back;
    public GUIPlanes LevelScreen_Mesh_Back;

    /// <summary>
    /// True while the mode title and the Day/Night buttons replace the six level buttons.
    /// ShowModeSelection keeps it in sync with what is shown.
    /// </summary>
    bool isDayNightSelectionScreen = false;

    public Vector3 MoreDefaultPosition;

    public Texture2D[] Settings_Shop_More = new Texture2D[3];
    /// <summary>
    /// Slot 0 is assigned in SetupLevelScreenMenu and again in SetWeaponSelection. Both use
    /// Rect(717, 6, 79, 72), so the Settings hit test in either screen reads the same area.
    /// </summary>
    GUIPlanes[] Mesh_SettingsShopMore = new GUIPlanes[3];

    bool OtherScreenVisible = false;
    //----------------- Weapon Selection Screen Variables --------//

    public string WEAPON_SELECTION = " WEAPON_SELECTION ";

    public Texture2D WeaponSelectionBG;
    /// <summary>
    /// Each texture's name, lower-cased, must be a key of WeaponsDataDictionary. It is used to look
    /// up the price label and later the popup data. The plane built from it carries the same name.
    /// </summary>
    public Texture2D[] AllWeapons = new Texture2D[1];
    GUIPlanes[] Mesh_AllWeapons;

    public Texture2D[] PreviousNext = new Texture2D[2];
    GUIPlanes[] Mesh_PreviousNext = new GUIPlanes[2];

    public Texture2D Tex_Play;
    GUIPlanes Mesh_Play;

    /// <summary>
    /// One parent object per page of up to six weapon planes. ShowWeaponGUIGroup shows exactly one
    /// of them.
    /// </summary>
    List<GameObject> WeaponsGUIGroup = new List<GameObject>();
    int CurrentWeaponGUIGroup = 0;

    /// <summary>
    /// Text of weapon records separated by '$'. Each record holds '#'-separated name, fire delay,
    /// power, reload limit and gun cost.
    /// </summary>
    public TextAsset GunsData;

    /// <summary>
    /// The dollar label on the weapon screen, created at the end of SetWeaponSelection.
    /// </summary>
    TextMesh Mesh_Dollar2;

    //WeaponDetailPopup
    [HideInInspector]
    public GameObject WeaponPopUpParent;
    public GameObject TextPrefab;

    /// <summary>
    /// Value labels of the weapon popup: 0 name, 1 reload limit, 2 fire delay, 3 power, 4 ammo.
    /// </summary>
    TextMesh[] WeaponDetailsTextMesh = new TextMesh[5];

    /// <summary>
    /// World position of the second weapon plane. A clicked gun is moved here while its popup is
    /// open, so AllWeapons needs at least two textures.
    /// </summary>
    Vector3 SelectedWeaponPosition;
    /// <summary>
    /// The clicked gun's position and parent before it was moved. OnBackButtonClickedWeapon puts
    /// them back.
    /// </summary>
    Vector3 LastPosition;
    Transform LastParent;

    public Texture2D Tex_CloseButtonWp;
    GUIPlanes Mesh_CloseButtonWp;

    public Texture2D Tex_Buy;
    public Texture2D Tex_Equip;
    public Texture2D Tex_UnEquip;
    public Texture2D Tex_AddAmmo;

    GUIPlanes Mesh_Buy;
    GUIPlanes Mesh_Equip;
    GUIPlanes Mesh_UnEquip;
    GUIPlanes Mesh_AddAmmo;

    bool isWeaponSelectionScreenVisible = false;

    bool isWeaponDetailPopUpIsVisible = false;
    /// <summary>
    /// The weapon plane whose popup is open. Its name is the key for every popup action.
    /// </summary>
    GUIPlanes ClickedGun;

    //-------------- Shop Screen ---------//
    public Texture2D Tex_ShopScreen;
    GUIPlanes Mesh_ShopScreen;
    /// <summary>
    /// Seven store rows, each named after a ShopManager product identifier. That name is what
    /// PurchaseProduct receives.
    /// </summary>
    GUIPlanes[] Mesh_Product_Buttons = new GUIPlanes[7];

    /// <summary>
    /// GUI group name hidden while the store is open. Closing the store shows it again.
    /// </summary>
    string RedirectedFromScreen = "";

    GUIPlanes Mesh_ShopClose;
    GUIPlanes Mesh_Restore_Purchases;

    public Texture2D Tex_LockButton;
    /// <summary>
    /// Index 0 is always open. Indices 1 to 5 are opened by AssignLevelLocksUnlocks from saved
    /// flags, and OnGUI draws a lock over each one still closed.
    /// </summary>
    [HideInInspector]
    public bool[] isLevelOpen = new bool[6];

    /// <summary>
    /// The MenuIndex in force when the store opened. Closing the store restores it.
    /// </summary>
    MenuType LastMenuIndex;

    //---------------- End Shop   ---------//

    void AssignLevelLocksUnlocks()
    {
        // The saved flag for index i unlocks button i + 1. For example, i = 3 reads "LEVEL_" +
        // 2.1f, which is "LEVEL_2.1" under a dot-decimal culture, and sets isLevelOpen[4]. The
        // loop stops at 4, so the i == 5 branch is never reached here.
        for (int i = 0; i < 5; i++)// All Levels except last
        {
            float Level = 0;
            if (i == 0)
                Level = 1.1f;
            if (i == 1)
                Level = 1.2f;
            if (i == 2)
                Level = 1.3f;
            if (i == 3)
                Level = 2.1f;
            if (i == 4)
                Level = 2.2f;
            if (i == 5)
                Level = 3.0f;

            int isUnlocked = PlayerPrefs.GetInt("LEVEL_" + Level);
            if (isUnlocked == 1)
                isLevelOpen[i + 1] = true;
        }
        // The first level is open whatever PlayerPrefs holds.
        isLevelOpen[0] = true;
    }

    /// <summary>
    /// Caps the screen width at 800 pixels, keeping the aspect ratio, before any layout is built.
    /// It then defers all setup by one second through PostStart.
    /// </summary>
    void Start()
    {
        print("Screen Previous Resoultion :: " + Screen.width + "," + Screen.height);
        if (Screen.width > 800)
        {
            // Example: a 1920x1080 screen gives factor 0.4167, so the new resolution is 800x450 at
            // full screen and 30 Hz.
            float factor = 800.0f / Screen.width;
            float NewWidth = (Screen.width * factor);
            float NewHeight = (Screen.height * factor);
            Screen.SetResolution(Mathf.RoundToInt(NewWidth), Mathf.RoundToInt(NewHeight), true, 30);
        }

        // Update ignores input while this invoke is pending, so no handler runs before the planes
        // exist.
        Invoke("PostStart", 1.0f);
        // A static flag, so it remains true on later loads of this scene once the first Start has
        // set it.
        if (!IsAlreadyLoaded)
        {
            IsAlreadyLoaded = true;
            return;
        }

    }

    void Awake()
    {
    }

    /// <summary>
    /// Builds the whole menu in a fixed order: saved state first, then the four plane groups, then
    /// the texture release. Each group is opened with GUIPlanes.Set and closed with PackAndCompress
    /// before the next group starts.
    /// </summary>
    void PostStart()
    {
        print("Post Start Called");

        tst = new Texture2D(1, 1);
        tst.SetPixel(0, 0, new Color(1, 0, 0, 0.5f));
        tst.Apply();
        print("Post Start Called  1 ");
        AssignLevelLocksUnlocks();

        // This runs before the list is cleared. It writes EQUIPED from whatever the static list
        // still holds. PreLoadEquippedWeapons later refills the list from the per-weapon flags.
        DoEquipOrUnEquip(string.Empty, true);
        ListOfNameOfEquipedWeapons.Clear();

        // Resets the time scale to normal so the menu does not inherit a changed value.
        Time.timeScale = 1;

        RapidGUIPackTextures.ClearAllTexturesAndMaterials();

        // Both objects are looked up by name. If either is missing, GetComponent is called on null
        // and setup stops here.
        optionScrn = GameObject.Find("OptionScreen").GetComponent<OptionScreen>();
        shpMgr = GameObject.Find("StoreKit").GetComponent<ShopManager>();
        Constants.LoadPreviousDollars();

        CustomDebug.Log(GetComponent<Camera>().aspect);
        // The main-menu group may pack into a sheet of up to 2048 pixels. The level and store
        // groups later use 1024.
        GUIPlanes.MaxSizeOfSpriteSheet = 2048;
        GUIPlanes.Set(GameObject.Find("Camera_MainMenu").GetComponent<Camera>(), "MainMenu");

        // Rects are laid out on a 1024x768 reference page, as the full-size background shows.
        Mesh_MainBg = new GUIPlanes("Main_BG", new Rect(0, 0, 1024, 768), MainBg, 100, true);
        Mesh_PlayerIcon = new GUIPlanes("PlayerIcon", new Rect(73, 50, 595, 631), PlayerIcon, 50, true);
        Mesh_GameNameText = new GUIPlanes("GameName", new Rect(10, 430, 729, 228), GameNameText, 40, true);

        // Story sits 10 below a gap the height of Achievement plus 20. For example, with a
        // 100-pixel Achievement, Story's top edge is at 130, right-aligned to x = 1014.
        float y = 20 + Achievement.height;

        Mesh_Story = new GUIPlanes("Story", new Rect(1014 - Story.width, y + 10, Story.width, Story.height), Story, 50, true);

        y += 10 + Story.height;

        // Help is right-aligned to 1014 with its bottom edge at 648.
        Mesh_HelpBtn = new GUIPlanes("Help", new Rect(1014 - HelpBtn.width, 648 - HelpBtn.height, HelpBtn.width, HelpBtn.height), HelpBtn, 50, true);

        // Top edge = 738 − 2 × Help height − 10 − Shop height. For example, with Help and Shop
        // both 90 tall, this gives 738 − 180 − 10 − 90 = 458.
        Mesh_Setting = new GUIPlanes("Setting", new Rect(1014 - Setting.width, 738 - HelpBtn.height - 10 - Shop.height - HelpBtn.height, Setting.width, Setting.height), Setting, 50, true);

        // Right-aligned to 1024. The size is fixed at 239x110 whatever the texture's size.
        Mesh_StartGame = new GUIPlanes("StartGame", new Rect(1024 - StartGame.width, 327, 239, 110), StartGame, 50, true);
        GUIPlanes.PackAndCompress();

        // Each of these reads texture fields that UnloadTextures clears, so all three must run
        // before it. SetWeaponSelection also builds the weapon data that SetDefaultWeaponsData and
        // the popup depend on.
        SetupLevelScreenMenu();
        SetWeaponSelection();
        SetShopScreen();

        UnloadTextures();

        CustomDebug.Log(GetComponent<Camera>().aspect);

        // Runs after BuildWeaponsData. On a first run, AK 47's LoadPreviousAmmo has therefore
        // already seen it as unbought and stored the default ammo.
        SetDefaultWeaponsData();
        // A static value, so another scene can send the player straight to the level screen when
        // this scene loads.
        if (RedirectToScreen == MenuType.LevelScreen)
        {
            MenuIndex = MenuType.LevelScreen;
            GUIPlanes.GetGUIGroup("MainMenu").SetActive(false);
            GUIPlanes.GetGUIGroup("LevelScreen").SetActive(true);
            isDayNightSelectionScreen = false;
        }
        // Needs both dollar labels, which exist only after SetupLevelScreenMenu and
        // SetWeaponSelection.
        RefreshDollarMesh();
        print("Screen Current Resoultion :: " + Screen.width + "," + Screen.height);
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        // The first condition gates input on AIS.InputX being enabled. The second waits until
        // PostStart has finished building the planes.
        if (AIS.InputX.enabled && !IsInvoking("PostStart"))
        {
            MenuInteraction();
        }


    }

    /// <summary>
    /// Turns the sun plane about its own up axis by SpeedOfAnimation degrees per second.
    /// Multiplying by deltaTime keeps the speed independent of frame rate. Mesh_Sun must be
    /// assigned first.
    /// </summary>
    void AnimatedSun()
    {
        Mesh_Sun.TheAssignedPlane.transform.Rotate(Vector3.up * SpeedOfAnimation * Time.deltaTime);
    }
    /// <summary>
    /// Clears texture fields that are no longer read after setup, so Resources.UnloadUnusedAssets
    /// can free any of them nothing else references. Tex_LockButton, the level-button textures and
    /// the weapon textures stay referenced, and OnGUI keeps drawing the lock every frame.
    /// </summary>
    void UnloadTextures()
    {
        Achievement = null;
        Story = null;
        More = null;
        StartGame = null;
        Setting = null;
        Shop = null;
        HelpBtn = null;

        MainBg = null;
        Sun = null;
        PlayerIcon = null;
        GameNameText = null;
        HelpBtn = null;

        LevelScreen_Tex_BG = null;
        LevelScreen_Tex_Back = null;
        Tex_ShopScreen = null;

        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Calls the input handler for the current MenuIndex. A handler that changes MenuIndex takes
    /// effect from the next frame.
    /// </summary>
    void MenuInteraction()
    {

        if (MenuIndex == MenuType.MainMenu)
        {
            MainMenu();
        }
        else if (MenuIndex == MenuType.LevelScreen)
        {
            LevelScreenMenu();
        }
        else if (MenuIndex == MenuType.Weapons)
        {
            WeaponSelectionOperation();
        }
        else if (MenuIndex == MenuType.Shop)
        {
            Operation_ShopScreen();
        }
    }

    /// <summary>
    /// Handles a click on the main menu. The click sound plays for any click, even one that hits no
    /// button. The first button whose rect holds the point wins.
    /// </summary>
    void MainMenu()
    {
        if (AIS.InputX.GetMouseButtonDown(0))
        {
            Vector2 mousePos = AIS.InputX.mousePosition;
            // Mouse positions count y from the bottom, while the rects count from the top. For
            // example, on a 600-pixel screen, mouse y 100 becomes 500.
            mousePos.y = Screen.height - mousePos.y;
            GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
            if (Mesh_StartGame.rect.Contains(mousePos))
            {
                MenuIndex = MenuType.LevelScreen;
                GUIPlanes.GetGUIGroup("MainMenu").SetActive(false);
                PRIDALINExitPopupInteraction.HomeViewEnded();
                GUIPlanes.GetGUIGroup("LevelScreen").SetActive(true);
                isDayNightSelectionScreen = false;
            }
            else if (Mesh_HelpBtn.rect.Contains(mousePos))
            {


                // A disabled MonoBehaviour gets neither Update nor OnGUI, so this menu stays idle
                // until something enables it again.
                this.enabled = false;
                htlScren.enabled = true;
                return;
            }
            else if (Mesh_Story.rect.Contains(mousePos))
            {
                // The loading scene is told which scene to open next, then an interstitial ad is
                // requested before the switch.
                LoadingScreen.SceneName = "Story";
                PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowInterstitial();
                Application.LoadLevel("LoadingScene");
            }
            else if (Mesh_Setting.rect.Contains(mousePos))
            {
                optionScrn.enabled = true;
                this.enabled = false;

                return;
            }

        }
    }

    /// <summary>
    /// Builds the level picker group: background, Back, Settings, six level buttons and the hidden
    /// mode-selection widgets. It also builds the dollar label, parented to the group so it hides
    /// with it. The group is left hidden.
    /// </summary>
    void SetupLevelScreenMenu()
    {
        isDayNightSelectionScreen = false;
        GUIPlanes.MaxSizeOfSpriteSheet = 1024;
        GUIPlanes.Set(GameObject.Find("Camera_LevelScreen").GetComponent<Camera>(), "LevelScreen");

        LevelScreen_Mesh_BG = new GUIPlanes("LevelScreen_BG", new Rect(0, 0, 1024, 768), LevelScreen_Tex_BG, 100, true);
        LevelScreen_Mesh_Back = new GUIPlanes("BackBtn", new Rect(20, 5, 76, 72), LevelScreen_Tex_Back, 30, true);
        Mesh_SettingsShopMore[0] = new GUIPlanes("Settings", new Rect(717, 6, 79, 72), Settings_Shop_More[0], 40, true);

        int count = 0;
        // Left column, indices 0, 2 and 4. Row top = 236 + (56 + height of texture 0) × row. For
        // example, a 91-pixel texture gives 236, 383 and 530. The odd indices use the same rows at
        // x = 578.
        for (int i = 0; i < 6; i += 2)
        {
            LevelScreen_Mesh_LvlText[i] = new GUIPlanes("LevelText_" + i, new Rect(177, 236 + (56 + (LevelScreen_Tex_LvlText[0].height)) * count, 268, 91), LevelScreen_Tex_LvlText[i], 50, true);
            count++;
        }

        count = 0;
        for (int i = 1; i < 6; i += 2)
        {
            LevelScreen_Mesh_LvlText[i] = new GUIPlanes("LevelText_" + i, new Rect(578, 236 + (56 + (LevelScreen_Tex_LvlText[0].height)) * count, 268, 91), LevelScreen_Tex_LvlText[i], 50, true);
            count++;
        }

        // Centred horizontally: with a 375-wide title, x = (1024 − 375) / 2 = 324.5.
        LevelScreen_Mesh_ModeTitle = new GUIPlanes("ModeTitle", new Rect((1024 - LevelScreen_Tex_ModeTitle.width) / 2f, 293, 375, 54), LevelScreen_Tex_ModeTitle, 40, true);
        LevelScreen_Mesh_Day = new GUIPlanes("Day", new Rect(182, 420, 268, 105), LevelScreen_Tex_Day, 30, true);
        LevelScreen_Mesh_Night = new GUIPlanes("Night", new Rect(543, 420, 268, 105), LevelScreen_Tex_Night, 30, true);

        GUIPlanes.PackAndCompress();

        GUIPlanes.GetGUIGroup("LevelScreen").SetActive(false);


        ShowModeSelection(false);

        // Text scale grows with the screen size and is divided by the height ratio, while the font
        // size is multiplied by it. For example, at 800x600 with font 40, vRatio is 0.78125, the
        // font becomes 31 and the scale is about 2.46 on both axes.
        Vector3 tScale = new Vector3(Screen.width / 542.0f, Screen.height / 407.0f, 1) * 1.3f;
        int ftSize = TextPrefab.GetComponent<TextMesh>().fontSize;

        float vRatio = Screen.height / 768f;
        ftSize = (int)(ftSize * vRatio);
        tScale = tScale / vRatio;

        // Reference point (390, 744) mapped to screen pixels at depth 50. Screen y counts from the
        // bottom, so this lies near the top edge.
        Vector3 pos = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3(390 * Screen.width / 1024f, 744 * Screen.height / 768f, 50f));

        Mesh_Dollar = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        Mesh_Dollar.transform.position = pos;
        Mesh_Dollar.text = "" + Constants.Dollars;
        Mesh_Dollar.transform.localScale = tScale;
        Mesh_Dollar.fontSize = ftSize;
        // Anchored on the right, so a longer amount grows to the left of the fixed point.
        Mesh_Dollar.anchor = TextAnchor.MiddleRight;
        Mesh_Dollar.alignment = TextAlignment.Right;
        Mesh_Dollar.transform.parent = GUIPlanes.GetGUIGroup("LevelScreen").transform;
    }

    /// <summary>
    /// Swaps between the six level buttons and the mode title with Day and Night. It updates
    /// isDayNightSelectionScreen so LevelScreenMenu and OnGUI read the same state.
    /// </summary>
    void ShowModeSelection(bool show)
    {
        LevelScreen_Mesh_ModeTitle.TheAssignedPlane.SetActive(show);
        LevelScreen_Mesh_Night.TheAssignedPlane.SetActive(show);
        LevelScreen_Mesh_Day.TheAssignedPlane.SetActive(show);

        for (int i = 0; i < 6; i++)
        {
            LevelScreen_Mesh_LvlText[i].TheAssignedPlane.SetActive(!show);
        }

        isDayNightSelectionScreen = show;
    }

    /// <summary>
    /// Back goes one step: from mode selection to the level buttons, otherwise from the level
    /// screen to the main menu.
    /// </summary>
    public void OnBackButtonClickedLevel()
    {
        if (isDayNightSelectionScreen)
        {
            GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
            isDayNightSelectionScreen = false;
            ShowModeSelection(false);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
            MenuIndex = MenuType.MainMenu;
            GUIPlanes.GetGUIGroup("MainMenu").SetActive(true);
            PRIDALINExitPopupInteraction.HomeViewStarted();
            GUIPlanes.GetGUIGroup("LevelScreen").SetActive(false);
        }
    }
    /// <summary>
    /// Handles a level-screen click in priority order: Settings, Back, then either the level
    /// buttons or Day/Night, depending on isDayNightSelectionScreen. The Day and Night checks sit
    /// behind the else, so they are reached only during mode selection.
    /// </summary>
    void LevelScreenMenu()
    {
        if (AIS.InputX.GetMouseButtonDown(0))
        {
            Vector2 mousePos = AIS.InputX.mousePosition;


            mousePos.y = Screen.height - mousePos.y;

            if (Mesh_SettingsShopMore[0].rect.Contains(mousePos))//Setting
            {
                GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                optionScrn.enabled = true;
                this.enabled = false;
                return;
            }
            else if (LevelScreen_Mesh_Back.rect.Contains(mousePos))
            {
                OnBackButtonClickedLevel();
                return;

            }
            else if (!isDayNightSelectionScreen)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (LevelScreen_Mesh_LvlText[i].rect.Contains(mousePos))
                    {
                        // A locked level swallows the click without any sound.
                        if (!isLevelOpen[i])
                            return;
                        GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                        // Same index-to-level table as AssignLevelLocksUnlocks. For example, index
                        // 4 stores 2.2 in LevelManager.level.
                        float Level = 0;
                        if (i == 0)
                            Level = 1.1f;
                        if (i == 1)
                            Level = 1.2f;
                        if (i == 2)
                            Level = 1.3f;
                        if (i == 3)
                            Level = 2.1f;
                        if (i == 4)
                            Level = 2.2f;
                        if (i == 5)
                            Level = 3f;

                        LevelManager.level = Level;

                        isDayNightSelectionScreen = true;

                        ShowModeSelection(true);

                        return;

                    }
                }
            }
            else if (LevelScreen_Mesh_Day.rect.Contains(mousePos))
            {
                GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                // Day and Night differ only in the stored state. Both open the weapon screen at
                // its first page.
                DayNight.DayNightState = DayNight.STATE.DAY;
                ShowWeaponSelectionScreen(true);
                MenuIndex = MenuType.Weapons;
                ShowWeaponGUIGroup(0);
                return;
            }
            else if (LevelScreen_Mesh_Night.rect.Contains(mousePos))
            {
                GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                DayNight.DayNightState = DayNight.STATE.NIGHT;
                ShowWeaponSelectionScreen(true);
                MenuIndex = MenuType.Weapons;
                ShowWeaponGUIGroup(0);
                return;
            }
        }
    }
    /// <summary>
    /// Fills the popup labels for the weapon with this lower-case key and shows the matching action
    /// buttons. A missing key throws from the dictionary lookup.
    /// </summary>
    void SetAndShowGUIDataOfSelectedWeapon(string _name)
    {


        WeaponData weaponData = WeaponsDataDictionary[_name];
        // Drops "ref" from the shown name. For example, "grenaderef" is shown as "grenade".
        WeaponDetailsTextMesh[0].text = _name.Replace("ref", string.Empty);
        WeaponDetailsTextMesh[1].text = "" + weaponData.ReloadLimit;
        // Seconds are shown as milliseconds. For example, 0.1 is shown as "100 ms".
        WeaponDetailsTextMesh[2].text = (weaponData.DelayBtwnFire * 1000) + " ms";
        WeaponDetailsTextMesh[3].text = "" + weaponData.Power;
        // The three melee names are compared case-insensitively and show " - " for reload limit
        // and ammo.
        if (_name.ToLower() == "Royal Knife".ToLower() || _name.ToLower() == "Cleaver".ToLower() || _name.ToLower() == "Knife".ToLower())
        {
            WeaponDetailsTextMesh[1].text = WeaponDetailsTextMesh[4].text = " - ";

        }
        else
        {
            WeaponDetailsTextMesh[4].text = "" + weaponData.Ammo;
        }

        // The key is built from the upper-cased name, the same form BuyWeapon and
        // SetDefaultWeaponsData write.
        if (PlayerPrefs.GetInt("WEAPON_BOUGHT_" + _name.ToUpper()) == 1)//Already Bought
        {
            // Buy, Equip and UnEquip share one rect, so at most one of them is active. The click
            // handlers test isActive to tell them apart.
            Mesh_Buy.SetActive(false);
            Mesh_AddAmmo.SetActive(true);

            if (isWeaponEquiped(_name))
            {
                Mesh_UnEquip.SetActive(true);
                Mesh_Equip.SetActive(false);
            }
            else
            {
                Mesh_Equip.SetActive(true);
                Mesh_UnEquip.SetActive(false);
            }
        }
        else
        {
            Mesh_Buy.SetActive(true);
            Mesh_AddAmmo.SetActive(false);
            Mesh_Equip.SetActive(false);
            Mesh_UnEquip.SetActive(false);
        }
    }
    /// <summary>
    /// Updates only the ammo value label after AddRound or BuyWeapon.
    /// </summary>
    void Refresh_Mesh_Ammo(string val)
    {
        WeaponDetailsTextMesh[4].text = val;
    }



    /// <summary>
    /// Builds the popup under WeaponPopUpParent inside the weapon screen group. It has five caption
    /// labels at x = 70 and five value labels at x = 400, on rows at reference y 371, 304, 232, 163
    /// and 94, plus the four action buttons. PreLoadEquippedWeapons runs first, so the equipped
    /// list is ready before any popup is shown.
    /// </summary>
    void SetWeaponDetailsPopUpGUI()
    {
        PreLoadEquippedWeapons();


        // Labels are raised by 50 world units, because p − up × (−50) adds 50 to y. Buttons are
        // raised by 50 reference pixels: 650 + (−50) = 600.
        float yOffset = -50.0f;
        SelectedWeaponPosition = Mesh_AllWeapons[1].TheAssignedPlane.transform.position;




        WeaponPopUpParent = new GameObject("WeaponPopUpParent");
        WeaponPopUpParent.transform.parent = GUIPlanes.GetGUIGroup("WeaponScreen").transform;
        Vector3 tScale = new Vector3(Screen.width / 542.0f, Screen.height / 407.0f, 1);

        int ftSize = TextPrefab.GetComponent<TextMesh>().fontSize;


        float vRatio = Screen.height / 768f;
        ftSize = (int)(ftSize * vRatio);
        tScale = tScale / vRatio;


        // p is a Vector2, so the world z from ScreenToWorldPoint is dropped and each label is
        // placed at z = 0.
        Vector2 p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((70) * Screen.width / 1024.0f, (371) * Screen.height / 768.0f, 40f));
        TextMesh t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Weapon Name";
        t.transform.localScale = tScale;
        t.fontSize = (ftSize);

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((400) * Screen.width / 1024.0f, (371) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Weapon Name";
        t.transform.localScale = tScale;
        t.fontSize = ftSize;
        WeaponDetailsTextMesh[0] = t;

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((70) * Screen.width / 1024.0f, (304) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Cartridge Limit";
        t.transform.localScale = tScale;
        t.fontSize = (ftSize);

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((400) * Screen.width / 1024.0f, (304) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Weapon Name";
        t.transform.localScale = tScale;
        t.fontSize = ftSize;
        WeaponDetailsTextMesh[1] = t;

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((70) * Screen.width / 1024.0f, (232) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Fire Delay";
        t.transform.localScale = tScale;
        t.fontSize = (ftSize);

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((400) * Screen.width / 1024.0f, (232) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Weapon Name";
        t.transform.localScale = tScale;
        t.fontSize = ftSize;
        WeaponDetailsTextMesh[2] = t;

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((70) * Screen.width / 1024.0f, (163) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Power";
        t.transform.localScale = tScale;
        t.fontSize = (ftSize);

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((400) * Screen.width / 1024.0f, (163) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Weapon Name";
        t.transform.localScale = tScale;
        t.fontSize = ftSize;
        WeaponDetailsTextMesh[3] = t;

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((70) * Screen.width / 1024.0f, (94) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Ammo";
        t.transform.localScale = tScale;
        t.fontSize = (ftSize);

        p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((400) * Screen.width / 1024.0f, (94) * Screen.height / 768.0f, 40f));
        t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        t.transform.position = (p) - Vector2.up * yOffset;
        t.transform.parent = WeaponPopUpParent.transform;
        t.text = "Weapon Name";
        t.transform.localScale = tScale;
        t.fontSize = ftSize;
        WeaponDetailsTextMesh[4] = t;

        // All four buttons take their size from Tex_Buy. Buy, Equip and UnEquip share one spot,
        // and AddAmmo sits higher, at 317.
        Mesh_Buy = new GUIPlanes("Buy", new Rect(802, 650 + yOffset, Tex_Buy.width, Tex_Buy.height), Tex_Buy, 40, true);
        Mesh_Buy.TheAssignedPlane.transform.parent = WeaponPopUpParent.transform;

        Mesh_Equip = new GUIPlanes("Equip", new Rect(802, 650 + yOffset, Tex_Buy.width, Tex_Buy.height), Tex_Equip, 40, true);
        Mesh_Equip.TheAssignedPlane.transform.parent = WeaponPopUpParent.transform;

        Mesh_UnEquip = new GUIPlanes("UnEquip", new Rect(802, 650 + yOffset, Tex_Buy.width, Tex_Buy.height), Tex_UnEquip, 40, true);
        Mesh_UnEquip.TheAssignedPlane.transform.parent = WeaponPopUpParent.transform;

        Mesh_AddAmmo = new GUIPlanes("AddAmmo", new Rect(802, 367 + yOffset, Tex_Buy.width, Tex_Buy.height), Tex_AddAmmo, 40, true);
        Mesh_AddAmmo.TheAssignedPlane.transform.parent = WeaponPopUpParent.transform;

    }

    /// <summary>
    /// Reads the saved flag. If the flag is set but the name is missing from the list, it adds the
    /// name through DoEquipOrUnEquip before returning true. Any weapon without the flag counts as
    /// not equipped.
    /// </summary>
    bool isWeaponEquiped(string nameOfWpn)
    {
        if (PlayerPrefs.GetInt("IS_EQUIPED_" + nameOfWpn.ToLower()) == 1)
        {
            if (ListOfNameOfEquipedWeapons.Contains(nameOfWpn.ToLower()))
                return true;
            else
            {
                DoEquipOrUnEquip(nameOfWpn.ToLower(), true);
                return true;
            }
        }
        else
            return false;
    }


    //*************** EQUIP WEAPONS ***************//
    public static void DoEquipOrUnEquip(string _nameOfWeapon, bool doEquip)
    {
        // An empty name, or AK 47 (always written first below), with doEquip true falls into the
        // removal branch. PostStart uses that call to rebuild the EQUIPED string and re-flag AK 47
        // without adding anything to the list.
        if (doEquip && _nameOfWeapon != string.Empty && _nameOfWeapon.ToLower() != "ak 47")
        {
            // Names are stored lower-case in both the list and the flag key.
            ListOfNameOfEquipedWeapons.Add(_nameOfWeapon.ToLower());
            PlayerPrefs.SetInt("IS_EQUIPED_" + _nameOfWeapon.ToLower(), 1);
            PlayerPrefs.Save();
        }
        else
        {
            ListOfNameOfEquipedWeapons.Remove(_nameOfWeapon.ToLower());
            PlayerPrefs.DeleteKey("IS_EQUIPED_" + _nameOfWeapon.ToLower());
            PlayerPrefs.Save();
        }



        // The saved string always starts with AK 47's stored name. For example, a list of
        // ["machinegun", "grenaderef"] gives "<AK 47 name>#MachineGun#GrenadeRef". An empty list
        // leaves a trailing "#".
        string equipedWeaponString = GetPerfectNameOfWeapon("AK 47".ToLower()) + "#";
        PlayerPrefs.SetInt("IS_EQUIPED_" + "AK 47".ToLower(), 1);
        PlayerPrefs.Save();
        int count = 0;
        foreach (string weapon in ListOfNameOfEquipedWeapons)
        {
            // Only the last list entry gets no "#" after it.
            if (count == ListOfNameOfEquipedWeapons.Count - 1)
            {
                equipedWeaponString += GetPerfectNameOfWeapon(weapon);
            }
            else
                equipedWeaponString += GetPerfectNameOfWeapon(weapon) + "#";
            count++;
        }
        PlayerPrefs.SetString("EQUIPED", equipedWeaponString);
        PlayerPrefs.Save();
        CustomDebug.Log("equipedGun :: " + equipedWeaponString);
    }
    /// <summary>
    /// Linear search returning the name with the casing from the weapon data. It returns null when
    /// no record matches, and string concatenation then adds nothing.
    /// </summary>
    static string GetPerfectNameOfWeapon(string _name)
    {
        foreach (KeyValuePair<string, WeaponData> d in WeaponsDataDictionary)
        {
            string realName = d.Value.Name;
            if (realName.ToLower() == _name.ToLower())
                return realName;

        }
        return null;
    }
    /// <summary>
    /// Adds every weapon whose flag is set to the static list. It must run after BuildWeaponsData
    /// has filled the dictionary.
    /// </summary>
    void PreLoadEquippedWeapons()
    {

        foreach (KeyValuePair<string, WeaponData> d in WeaponsDataDictionary)
        {
            string realName = d.Value.Name;
            if (PlayerPrefs.GetInt("IS_EQUIPED_" + realName.ToLower()) == 1)
            {
                DoEquipOrUnEquip(realName.ToLower(), true);
            }


        }
    }
    /// <summary>
    /// Static, so the list and the dictionary below outlive this component and persist across loads
    /// of the scene.
    /// </summary>
    public static bool IsAlreadyLoaded = false;
    public static List<string> ListOfNameOfEquipedWeapons = new List<string>();

    /// <summary>
    /// Keyed by lower-case weapon name. BuildWeaponsData clears it and refills it each time the
    /// weapon screen is built.
    /// </summary>
    static Dictionary<string, WeaponData> WeaponsDataDictionary = new Dictionary<string, WeaponData>();

    /// <summary>
    /// Shows the popup and hides every page, or the reverse. The clicked gun stays visible because
    /// it is moved off its page first.
    /// </summary>
    void ShowWeaponPopUp(bool show)
    {
        WeaponPopUpParent.SetActive(show);
        foreach (GameObject g in WeaponsGUIGroup)
        {
            g.SetActive(!show);
        }
    }

    /// <summary>
    /// The weapon and level screens replace each other. The main-menu group is not touched here.
    /// </summary>
    void ShowWeaponSelectionScreen(bool show)
    {
        isWeaponSelectionScreenVisible = show;
        GUIPlanes.GetGUIGroup("WeaponScreen").SetActive(show);
        GUIPlanes.GetGUIGroup("LevelScreen").SetActive(!show);
    }
    /// <summary>
    /// Marks AK 47 as owned every time, so it can always be equipped.
    /// </summary>
    void SetDefaultWeaponsData()
    {
        PlayerPrefs.SetInt("WEAPON_BOUGHT_" + "AK 47".ToUpper(), 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Parses GunsData into WeaponData entries, then adds the machine gun and the grenade from
    /// fixed values. Every record needs at least five fields; an empty record, such as one after a
    /// trailing '$', makes Fields[1] throw. A repeated name throws on Add.
    /// </summary>
    void BuildWeaponsData()
    {
        string[] WeaponRecords = GunsData.text.Split(new char[] { '$' });

        WeaponsDataDictionary.Clear();
        foreach (string Record in WeaponRecords)
        {
            string[] Fields = Record.Split(new char[] { '#' });
            CustomDebug.Log("GUN :: " + Fields[0]);
            string Name = Fields[0];
            // The invariant culture makes '.' the decimal separator whatever the device's
            // settings.
            float DelayBtwnFire = float.Parse(Fields[1], System.Globalization.CultureInfo.InvariantCulture);
            float Power = float.Parse(Fields[2], System.Globalization.CultureInfo.InvariantCulture);
            float ReloadLimit = float.Parse(Fields[3], System.Globalization.CultureInfo.InvariantCulture);


            WeaponData data = new WeaponData();
            data.Name = Name;
            data.DelayBtwnFire = DelayBtwnFire;
            data.Power = Power;
            data.ReloadLimit = ReloadLimit;
            data.CostOfGun = int.Parse(Fields[4]);
            // Round price = reload limit × power, truncated. For example, 30 × 25 gives 750.
            data.CostOfEachRound = (int)((ReloadLimit * Power));
            // Ammo for each record is read from PlayerPrefs, or reset to 100 if the weapon is not
            // owned.
            data.LoadPreviousAmmo(100);

            WeaponsDataDictionary.Add(Name.ToLower(), data);
        }
        //Adding Machnine Gun
        WeaponData MGdata = new WeaponData();
        MGdata.Name = "MachineGun";
        MGdata.DelayBtwnFire = 0.1f;
        MGdata.Power = 10.0f;
        MGdata.ReloadLimit = 100.0f;
        MGdata.CostOfGun = 20000;
        // CostOfEachRound is set after LoadPreviousAmmo, which does not read it.
        MGdata.LoadPreviousAmmo(100);
        MGdata.CostOfEachRound = 1000;


        WeaponsDataDictionary.Add(MGdata.Name.ToLower(), MGdata);
        //Adding Grenade Data
        WeaponData GrData = new WeaponData();
        GrData.Name = "GrenadeRef";
        GrData.DelayBtwnFire = 4f;
        GrData.Power = 100.0f;
        // A reload limit of 0 means AddRound gives the grenade only its extra 1 per purchase.
        GrData.ReloadLimit = 0.0f;
        GrData.CostOfGun = 1000;
        GrData.CostOfEachRound = 1000;
        GrData.LoadPreviousAmmo(5);
        WeaponsDataDictionary.Add(GrData.Name.ToLower(), GrData);
    }

    /// <summary>
    /// Activates only the page at index and hides the others. An index past the last page hides all
    /// of them; for example, index 1 with a single page shows nothing.
    /// </summary>
    void ShowWeaponGUIGroup(int index)
    {
        CurrentWeaponGUIGroup = index;
        for (int i = 0; i < WeaponsGUIGroup.Count; i++)
        {
            if (i != index)
                WeaponsGUIGroup[i].SetActive(false);
            else
                WeaponsGUIGroup[i].SetActive(true);
        }
    }
    /// <summary>
    /// Writes the same text to both dollar labels, abbreviating large amounts. For example, 25,300
    /// shows "25K+", 12,345,678 shows "12M+", and exactly 10,000 shows "10000".
    /// </summary>
    public void RefreshDollarMesh()
    {
        if (Constants.hasUnlimitedCoins)
        {
            Mesh_Dollar.text = Mesh_Dollar2.text = "Unlimited";
        }
        else
        {
            string Str_Val = "" + Constants.Dollars;
            int val = Constants.Dollars;
            if (val > 10000) { Str_Val = "" + (int)(Constants.Dollars / 1000f) + "K+"; }
            if (val > 10000000) { Str_Val = "" + (int)(Constants.Dollars / 1000000f) + "M+"; }
            if (val > 10000000000) { Str_Val = "" + (int)(Constants.Dollars / 1000000000f) + "T+"; }
            Mesh_Dollar.text = Mesh_Dollar2.text = Str_Val;
        }

    }
    /// <summary>
    /// Builds the weapon screen group: top buttons, back, paging arrows, pages of six guns with
    /// price labels, the Play button, the popup and the dollar label. It then packs the group and
    /// hides it. BuildWeaponsData runs first because each price label reads the dictionary.
    /// </summary>
    void SetWeaponSelection()
    {
        BuildWeaponsData();
        GUIPlanes.MaxSizeOfSpriteSheet = 2048;
        Mesh_AllWeapons = new GUIPlanes[AllWeapons.Length];
        GUIPlanes.Set(GameObject.Find("Camera_WeaponSelection").GetComponent<Camera>(), "WeaponScreen");

        Mesh_SettingsShopMore[0] = new GUIPlanes("Settings", new Rect(717, 6, 79, 72), Settings_Shop_More[0], 40, true);
        Mesh_SettingsShopMore[1] = new GUIPlanes("Shop", new Rect(822, 6, 79, 72), Settings_Shop_More[1], 40, true);
        Mesh_SettingsShopMore[2] = new GUIPlanes("More", new Rect(927, 6, 79, 72), Settings_Shop_More[2], 40, true);
        WeaponsGUIGroup.Clear();
        LevelScreen_Mesh_BG = new GUIPlanes("LevelScreen_BG", new Rect(0, 0, 1024, 768), WeaponSelectionBG, 100, true);
        LevelScreen_Mesh_Back = new GUIPlanes("BackBtn", new Rect(20, 5, 76, 72), LevelScreen_Tex_Back, 30, true);
        //Add Previous Next button
        float offsetY = 100;
        // Both arrows are raised by offsetY. The Next arrow's right edge sits at 990.
        Mesh_PreviousNext[0] = new GUIPlanes("Previous", new Rect(34, (631 - offsetY), 97, 91), PreviousNext[0], 30, true);
        Mesh_PreviousNext[1] = new GUIPlanes("Next", new Rect(990 - PreviousNext[1].width, (631 - offsetY), 97, 91), PreviousNext[1], 30, true);

        int i = 0;
        float width = 0;
        float height = 0;
        int AssignedCounter = 0;
        int GroupCount = 0;
        GameObject WeaponGroup = new GameObject("WP-Grop" + GroupCount);
        WeaponGroup.transform.parent = GUIPlanes.GetGUIGroup("WeaponScreen").transform;
        WeaponsGUIGroup.Add(WeaponGroup);

        foreach (Texture2D tex in AllWeapons)
        {

            // The first three guns of a page go in a row at y = 167, the next three at y = 358. x
            // = 40 + (width + 60) × column; for example, 250-wide textures sit at 40, 350 and 660.
            if (AssignedCounter < 3)
            {
                Mesh_AllWeapons[i] = new GUIPlanes(tex.name, new Rect(40 + (tex.width + 60) * AssignedCounter, 167, tex.width, tex.height), tex, 40, true);
                Mesh_AllWeapons[i].TheAssignedPlane.transform.parent = WeaponGroup.transform;

                #region --- Setting Up Wepon Name Text on Top of Guns ---
                Vector3 tScale = new Vector3(Screen.width / 542.0f, Screen.height / 407.0f, 1) * 1.3f;
                int ftSize = TextPrefab.GetComponent<TextMesh>().fontSize;


                float vRatio = Screen.height / 768f;
                // Price labels use 80 percent of the scaled font size.
                ftSize = (int)(ftSize * vRatio * 0.8f);
                tScale = tScale / vRatio;


                // The price is centred 95 pixels right of its gun's left edge, at reference y 482
                // (bottom-up), above the top row.
                Vector2 p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((135 + (tex.width + 60) * AssignedCounter) * Screen.width / 1024.0f, (482) * Screen.height / 768.0f, 50f));
                TextMesh t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
                t.transform.position = p;
                t.text = "$ " + WeaponsDataDictionary[tex.name.ToLower()].CostOfGun;

                t.transform.localScale = tScale;
                t.fontSize = (ftSize);
                // Parented to the gun plane, so the price moves and hides with it.
                t.transform.parent = Mesh_AllWeapons[i].TheAssignedPlane.transform;
                #endregion
            }
            else
            {

                Mesh_AllWeapons[i] = new GUIPlanes(tex.name, new Rect(40 + (tex.width + 60) * (AssignedCounter - 3), 358, tex.width, tex.height), tex, 40, true);
                Mesh_AllWeapons[i].TheAssignedPlane.transform.parent = WeaponGroup.transform;

                #region --- Setting Up Wepon Name Text on Top of Guns ---
                Vector3 tScale = new Vector3(Screen.width / 542.0f, Screen.height / 407.0f, 1) * 1.3f;
                int ftSize = TextPrefab.GetComponent<TextMesh>().fontSize;


                float vRatio = Screen.height / 768f;
                ftSize = (int)(ftSize * vRatio * 0.8f);
                tScale = tScale / vRatio;


                Vector2 p = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((135 + (tex.width + 60) * (AssignedCounter - 3)) * Screen.width / 1024.0f, (290) * Screen.height / 768.0f, 50f));
                TextMesh t = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
                t.transform.position = p;
                t.text = "$ " + WeaponsDataDictionary[tex.name.ToLower()].CostOfGun;

                t.transform.localScale = tScale;
                t.fontSize = (ftSize);
                t.transform.parent = Mesh_AllWeapons[i].TheAssignedPlane.transform;
                #endregion
            }
            AssignedCounter++;
            // A new page starts after six guns, but only if more textures remain, so no empty page
            // is added at the end.
            if (AssignedCounter == 6 && i < AllWeapons.Length - 1)
            {
                AssignedCounter = 0;
                GroupCount++;

                WeaponGroup = new GameObject("WP-Grop" + GroupCount);
                WeaponGroup.transform.parent = GUIPlanes.GetGUIGroup("WeaponScreen").transform;
                WeaponsGUIGroup.Add(WeaponGroup);

            }
            i++;
        }
        // Centred horizontally, with its bottom edge raised by offsetY to 606.
        Mesh_Play = new GUIPlanes("Play", new Rect((1024 - Tex_Play.width) / 2f, 706 - (Tex_Play.height) - offsetY, Tex_Play.width, Tex_Play.height), Tex_Play, 50, true);

        SetWeaponDetailsPopUpGUI();
        Vector3 dollarScale = new Vector3(Screen.width / 542.0f, Screen.height / 407.0f, 1) * 1.3f;
        int dollarFontSize = TextPrefab.GetComponent<TextMesh>().fontSize;


        float dollarRatio = Screen.height / 768f;
        dollarFontSize = (int)(dollarFontSize * dollarRatio);
        dollarScale = dollarScale / dollarRatio;


        Vector2 dollarPoint = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3((370) * Screen.width / 1024.0f, (744) * Screen.height / 768.0f, 50f));
        TextMesh dollarText = (Instantiate(TextPrefab) as GameObject).GetComponent<TextMesh>();
        dollarText.transform.position = (dollarPoint);
        dollarText.text = "" + Constants.Dollars;
        dollarText.transform.localScale = dollarScale;
        dollarText.fontSize = (dollarFontSize);
        dollarText.anchor = TextAnchor.MiddleRight;
        dollarText.alignment = TextAlignment.Right;
        dollarText.transform.parent = GUIPlanes.GetGUIGroup("WeaponScreen").transform;
        Mesh_Dollar2 = dollarText;

        GUIPlanes.PackAndCompress();

        ShowWeaponPopUp(false);
        // Page 1 is shown here, but every way onto this screen calls ShowWeaponGUIGroup(0) before
        // it is visible.
        ShowWeaponGUIGroup(1);
        GUIPlanes.GetGUIGroup("WeaponScreen").SetActive(false);




    }

    /// <summary>
    /// Handles a weapon-screen click. The top buttons and Back are checked first. With no popup
    /// open it checks Play, the arrows and the guns. With the popup open it checks the popup's
    /// action buttons instead.
    /// </summary>
    void WeaponSelectionOperation()
    {

        if (AIS.InputX.GetMouseButtonDown(0))
        {
            Vector2 mousePos = AIS.InputX.mousePosition;

            mousePos.y = Screen.height - mousePos.y;

            if (Mesh_SettingsShopMore[0].rect.Contains(mousePos))//Setting
            {
                GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                optionScrn.enabled = true;
                this.enabled = false;
            }
            else if (Mesh_SettingsShopMore[1].rect.Contains(mousePos))//Shop
            {
                GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                ShowShopScreen(true, "WeaponScreen");
                return;
            }
            if (LevelScreen_Mesh_Back.rect.Contains(mousePos))
            {
                OnBackButtonClickedWeapon();
                return;
            }
            else if (!isWeaponDetailPopUpIsVisible)
            {
                if (Mesh_Play.rect.Contains(mousePos))
                {
                    GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                    LoadingScreen.SceneName = "RevivePart2";
                    PRIDALIN.Ads.PRIDALINAdmanager.Instance.ShowInterstitial();
                    Application.LoadLevel("LoadingScene");

                    return;
                }
                // The arrows change the page and then clamp it. Visibility is decided from the
                // unclamped value. For example, with three pages, Next from page 1 goes to page 2
                // and hides Next; Previous from 0 goes to −1, hides Previous and is clamped to 0.
                if (Mesh_PreviousNext[0].rect.Contains(mousePos))
                {
                    GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                    CurrentWeaponGUIGroup--;
                    if (CurrentWeaponGUIGroup > 0)
                        Mesh_PreviousNext[0].SetActive(true);
                    else
                        Mesh_PreviousNext[0].SetActive(false);
                    if (CurrentWeaponGUIGroup >= WeaponsGUIGroup.Count - 1)
                        Mesh_PreviousNext[1].SetActive(false);
                    else
                        Mesh_PreviousNext[1].SetActive(true);
                    CurrentWeaponGUIGroup = Mathf.Clamp(CurrentWeaponGUIGroup, 0, WeaponsGUIGroup.Count - 1);
                    ShowWeaponGUIGroup(CurrentWeaponGUIGroup);
                    return;

                }
                else if (Mesh_PreviousNext[1].rect.Contains(mousePos))
                {
                    GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                    CurrentWeaponGUIGroup++;
                    if (CurrentWeaponGUIGroup >= WeaponsGUIGroup.Count - 1)
                        Mesh_PreviousNext[1].SetActive(false);
                    else
                        Mesh_PreviousNext[1].SetActive(true);
                    if (CurrentWeaponGUIGroup > 0)
                        Mesh_PreviousNext[0].SetActive(true);
                    else
                        Mesh_PreviousNext[0].SetActive(false);
                    CurrentWeaponGUIGroup = Mathf.Clamp(CurrentWeaponGUIGroup, 0, WeaponsGUIGroup.Count - 1);

                    CustomDebug.Log("WeaponsGUIGroup.Count :: " + WeaponsGUIGroup.Count);
                    ShowWeaponGUIGroup(CurrentWeaponGUIGroup);
                    return;

                }
                else
                {
                    foreach (GUIPlanes G in Mesh_AllWeapons)
                    {
                        // Guns on hidden pages are filtered by isActive, because every page's
                        // planes overlap the same rects.
                        if (G.rect.Contains(mousePos) && G.isActive)
                        {
                            GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                            isWeaponDetailPopUpIsVisible = true;
                            ShowWeaponPopUp(true);
                            ClickedGun = G;
                            LastParent = ClickedGun.TheAssignedPlane.transform.parent;
                            LastPosition = ClickedGun.TheAssignedPlane.transform.position;

                            ClickedGun.TheAssignedPlane.transform.position = SelectedWeaponPosition;
                            // Moved up to the page's parent so that ShowWeaponPopUp hiding the
                            // pages does not hide this gun.
                            ClickedGun.TheAssignedPlane.transform.parent = LastParent.parent;
                            ClickedGun.SetActive(true);
                            Mesh_PreviousNext[0].SetActive(false);
                            Mesh_PreviousNext[1].SetActive(false);
                            print("ClickedGun.TheAssignedPlane.name :: " + ClickedGun.TheAssignedPlane.name);
                            // The plane name is the weapon texture's name, so lower-casing it
                            // gives the dictionary key.
                            SetAndShowGUIDataOfSelectedWeapon(ClickedGun.TheAssignedPlane.name.ToLower());
                            Mesh_Play.SetActive(false);
                            return;
                        }
                    }
                }

            }


            // Reached only when the popup was already open before this click. Opening the popup
            // returns above.
            if (isWeaponDetailPopUpIsVisible)
            {
                if (Mesh_AddAmmo.rect.Contains(mousePos) && Mesh_AddAmmo.isActive)
                {
                    GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                    CustomDebug.Log("ClickedGun.name.ToLower() :: " + ClickedGun.TheAssignedPlane.name.ToLower());
                    WeaponData weaponData = WeaponsDataDictionary[ClickedGun.TheAssignedPlane.name.ToLower()];
                    // On failure no ammo or dollars change, but both labels are still refreshed.
                    if (!weaponData.AddRound())
                    {
                        CustomDebug.Log("Not Enough Dollars");
                    }
                    RefreshDollarMesh();
                    Refresh_Mesh_Ammo("" + weaponData.Ammo);
                }
                else if (Mesh_Buy.rect.Contains(mousePos) && Mesh_Buy.isActive)
                {
                    GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                    WeaponData weaponData = WeaponsDataDictionary[ClickedGun.TheAssignedPlane.name.ToLower()];
                    if (!weaponData.BuyWeapon())
                    {
                        CustomDebug.Log("Not Enough Dollars");
                    }
                    else
                    {
                        // A successful purchase redraws the buttons, so Buy gives way to AddAmmo
                        // and Equip.
                        SetAndShowGUIDataOfSelectedWeapon(weaponData.Name.ToLower());
                    }
                    RefreshDollarMesh();
                    Refresh_Mesh_Ammo("" + weaponData.Ammo);
                }
                else if (Mesh_Equip.rect.Contains(mousePos) && Mesh_Equip.isActive)
                {
                    GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                    // The name is passed as shown. DoEquipOrUnEquip lower-cases it for the list
                    // and the flag key.
                    DoEquipOrUnEquip(ClickedGun.TheAssignedPlane.name, true);
                    SetAndShowGUIDataOfSelectedWeapon(ClickedGun.TheAssignedPlane.name.ToLower());
                }
                else if (Mesh_UnEquip.rect.Contains(mousePos) && Mesh_UnEquip.isActive)
                {
                    GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                    DoEquipOrUnEquip(ClickedGun.TheAssignedPlane.name, false);
                    SetAndShowGUIDataOfSelectedWeapon(ClickedGun.TheAssignedPlane.name.ToLower());
                }
            }
        }
    }

    /// <summary>
    /// Back closes the popup if one is open, putting the gun back on its page. Otherwise it returns
    /// to the level screen, still in mode selection. Both arrows are shown again whatever the
    /// current page.
    /// </summary>
    public void OnBackButtonClickedWeapon()
    {
        if (!isWeaponDetailPopUpIsVisible)
        {
            GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
            ShowWeaponSelectionScreen(false);
            MenuIndex = MenuType.LevelScreen;
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
            ClickedGun.TheAssignedPlane.transform.parent = LastParent;
            ClickedGun.TheAssignedPlane.transform.position = LastPosition;
            ClickedGun = null;
            ShowWeaponPopUp(false);
            ShowWeaponGUIGroup(CurrentWeaponGUIGroup);
            Mesh_PreviousNext[0].SetActive(true);
            Mesh_PreviousNext[1].SetActive(true);
            isWeaponDetailPopUpIsVisible = false;
            Mesh_Play.SetActive(true);
        }
    }

    //AMMO REFILL SYSTEM

    public class WeaponData
    {
        /// <summary>
        /// Per-weapon stats and prices. Ammo is mirrored in PlayerPrefs under "WEAPON_AMMO" plus
        /// the upper-cased name.
        /// </summary>
        public string Name;
        public float DelayBtwnFire;
        public float Power;
        public float ReloadLimit;
        public int CostOfGun;
        public int Ammo;
        public int CostOfEachRound;

        /// <summary>
        /// Loads the previous amount of ammos left..
        /// </summary>
        public void LoadPreviousAmmo(int DefaultAmmoValue)
        {
            // An unowned weapon is reset to DefaultAmmoValue and saved on every build. An owned
            // weapon reads its saved count.
            if (PlayerPrefs.GetInt("WEAPON_BOUGHT_" + this.Name.ToUpper()) == 0)
            {
                this.Ammo = DefaultAmmoValue;
                CustomDebug.Log(this.Name + " :: Ammo =  DefaultAmmoValue");
                PlayerPrefs.SetInt("WEAPON_AMMO" + this.Name.ToUpper(), this.Ammo);
                PlayerPrefs.Save();
            }
            else
                this.Ammo = PlayerPrefs.GetInt("WEAPON_AMMO" + this.Name.ToUpper());
        }

        /// <summary>
        /// Adds the round..
        /// </summary>
        /// <returns><c>true</c>, if round was added, <c>false</c> otherwise.</returns>
        public bool AddRound()
        {
            // A purchase is refused only when the round price exceeds Dollars and coins are not
            // unlimited. For example, 1000 dollars buys a 750 round and leaves 250, while 1200 is
            // refused. The deduction still runs when hasUnlimitedCoins skips the check.
            if ((Constants.Dollars - this.CostOfEachRound) < 0 && !Constants.hasUnlimitedCoins)
            {
                return false;

            }



            // Ammo grows by the reload limit, truncated. The grenade, whose limit is 0, gets 1
            // instead.
            this.Ammo += (int)ReloadLimit;
            if (Name == "GrenadeRef")
                this.Ammo += 1;
            PlayerPrefs.SetInt("WEAPON_AMMO" + this.Name.ToUpper(), this.Ammo);

            Constants.Dollars = (Constants.Dollars - this.CostOfEachRound);
            Constants.SaveDollarData();
            PlayerPrefs.Save();

            return true;
        }
        /// <summary>
        /// Buys the weapon.
        /// </summary>
        /// <returns><c>true</c>, if weapon was bought, <c>false</c> otherwise.</returns>
        public bool BuyWeapon()
        {



            // The same price rule as AddRound, applied to the gun cost. Ammo keeps the value
            // LoadPreviousAmmo gave it.
            if ((Constants.Dollars - this.CostOfGun) < 0 && !Constants.hasUnlimitedCoins)
            {
                return false;

            }

            PlayerPrefs.SetInt("WEAPON_BOUGHT_" + this.Name.ToUpper(), 1);
            PlayerPrefs.Save();

            Constants.Dollars = (Constants.Dollars - this.CostOfGun);
            Constants.SaveDollarData();

            return true;

        }
    }

    #region Setup Shop Screen

    /// <summary>
    /// Found on the "StoreKit" object in PostStart. It handles purchases and restores for the store
    /// rows.
    /// </summary>
    public ShopManager shpMgr;

    /// <summary>
    /// Read once at the end of PostStart to open the level screen directly.
    /// </summary>
    public static MenuType RedirectToScreen;

    /// <summary>
    /// Builds the store group from a full-screen background plus a close button, a restore button
    /// and seven product rows. The buttons and rows have no texture and serve only as rects.
    /// ShopManager.ProductIdentifierList must have at least seven entries.
    /// </summary>
    private void SetShopScreen()
    {
        GUIPlanes.MaxSizeOfSpriteSheet = 1024;
        GUIPlanes.Set(GameObject.Find("Camera_Shop").GetComponent<Camera>(), "Camera_Shop");
        Mesh_ShopScreen = new GUIPlanes("Shop", new Rect(0, 0, 1024, 768), Tex_ShopScreen, 30, true);
        Mesh_ShopClose = new GUIPlanes("ShopClose", new Rect(926, 4, 79, 72), null, 30, true);

        for (int i = 0; i < 7; i++)
        {
            // Row i's top edge is 103 + 95 × i, so the rows run from 103 to 673.
            Mesh_Product_Buttons[i] = new GUIPlanes(ShopManager.ProductIdentifierList[i], new Rect(41, 103 + 95 * (i), 945, 93), null, 40, true);
        }

        Mesh_Restore_Purchases = new GUIPlanes("Restore", new Rect(560, 9, 341, 66), null, 40, true);

        GUIPlanes.PackAndCompress();

        ShowShopScreen(false);
    }
    /// <summary>
    /// Draws the lock texture over each closed level button, indices 1 to 5, only while the six
    /// buttons themselves are shown. Button 0 is never covered.
    /// </summary>
    void OnGUI()
    {
        if (AIS.InputX.enabled && MenuIndex == MenuType.LevelScreen && !isDayNightSelectionScreen)
        {
            if (!isLevelOpen[1])
                GUI.DrawTexture(LevelScreen_Mesh_LvlText[1].rect, Tex_LockButton);
            if (!isLevelOpen[2])
                GUI.DrawTexture(LevelScreen_Mesh_LvlText[2].rect, Tex_LockButton);

            if (!isLevelOpen[3])
                GUI.DrawTexture(LevelScreen_Mesh_LvlText[3].rect, Tex_LockButton);

            if (!isLevelOpen[4])
                GUI.DrawTexture(LevelScreen_Mesh_LvlText[4].rect, Tex_LockButton);

            if (!isLevelOpen[5])
                GUI.DrawTexture(LevelScreen_Mesh_LvlText[5].rect, Tex_LockButton);

        }
    }
    /// <summary>
    /// Hides or shows only the store group, as used once the store is built.
    /// </summary>
    void ShowShopScreen(bool show)
    {
        GUIPlanes.GetGUIGroup("Camera_Shop").SetActive(show);
    }
    /// <summary>
    /// Opening records the origin group and menu and switches to Shop. Closing shows the stored
    /// origin group again and ignores Redirected.
    /// </summary>
    void ShowShopScreen(bool show, string Redirected)
    {

        if (show)
        {
            RedirectedFromScreen = Redirected;
            LastMenuIndex = MenuIndex;
            MenuIndex = MenuType.Shop;
        }
        GUIPlanes.GetGUIGroup(RedirectedFromScreen).SetActive(!show);
        GUIPlanes.GetGUIGroup("Camera_Shop").SetActive(show);
    }

    /// <summary>
    /// Handles a store click in order: close, restore, then the product rows. Close restores the
    /// menu and group that were open before the store.
    /// </summary>
    void Operation_ShopScreen()
    {
        if (AIS.InputX.GetMouseButtonDown(0))
        {
            Vector2 mousePos = AIS.InputX.mousePosition;


            mousePos.y = Screen.height - mousePos.y;

            if (Mesh_ShopClose.rect.Contains(mousePos))
            {
                GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                MenuIndex = LastMenuIndex;
                ShowShopScreen(false, "");
            }
            else if (Mesh_Restore_Purchases.rect.Contains(mousePos))
            {
                // Restore starts without the click sound.
                shpMgr.RestorePurchases();
            }
            else
            {
                for (int i = 0; i < 7; i++)
                {
                    if (Mesh_Product_Buttons[i].rect.Contains(mousePos))
                    {
                        GetComponent<AudioSource>().PlayOneShot(ButtonClickSound);
                        // The row's plane name is its product identifier, set in SetShopScreen.
                        shpMgr.PurchaseProduct(Mesh_Product_Buttons[i].name);
                        return;
                    }
                }
            }
        }
    }


    #endregion
}
