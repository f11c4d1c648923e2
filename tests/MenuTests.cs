/*
 * Walks the StartingMenuScreen menus with taps at design-space points: main menu, help, options,
 * level slots with day and night, the weapon screen with buying, ammo and equipping, the shop and
 * its billing, Escape handling, the cross-promotion popup and the packed texture sheet, plus the
 * LoadingScene and Story scenes. Menu loads the scene with optional int prefs, runs 1.1 s and
 * answers the popup, and WeaponScreen goes on to the weapons. Tap and Press scale points by S into
 * the 800x600 screen. xUnit builds a new instance per test, so the constructor resets the statics
 * the menus read, and Dispose restores the console that Log redirects to catch printed messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Same Engine collection, so these run one after another with the gameplay and enemy tests.
/// </summary>
[Collection("Engine")]
public class MenuTests : IDisposable
{
    /// <summary>
    /// Saved at construction so Dispose can restore the console after Log has redirected it.
    /// </summary>
    readonly TextWriter stdout = Console.Out;
    /// <summary>
    /// For example StartGame's design point (904, 382) is tapped at (706.25, 298.4375).
    /// </summary>
    const float S = 800f / 1024f; // SetupMenu shrinks the screen to 800x600; rects are in 1024x768 design space

    /// <summary>
    /// Each test starts from the same statics: input on, music and sound on, the main menu as
    /// redirect target, payment off and no paid products.
    /// </summary>
    public MenuTests()
    {
        AIS.InputX.enabled = true;
        OptionScreen.isMusicOn = OptionScreen.isSoundOn = true;
        SetupMenu.RedirectToScreen = SetupMenu.MenuType.MainMenu;
        Billing.TestPaid = false;
        Billing.PaidProducts.Clear();
    }

    /// <summary>
    /// Runs after every test, even a failing one, so a redirect made by Log never leaks into the
    /// next test.
    /// </summary>
    public void Dispose() { Console.SetOut(stdout); }

    /// <summary>Starts the menu and, unless told not to, answers the cross-promotion popup with No.</summary>
    static SetupMenu Menu(string prefs = "", bool answerPopup = true)
    {
        // Prefs are written after the scene loads but before its first frame, in the form
        // KEY=value,KEY=value; an empty string adds none, and a value that is not an integer
        // throws.
        Drive.Load("StartingMenuScreen");
        foreach (string kv in prefs.Split(',', StringSplitOptions.RemoveEmptyEntries))
            PlayerPrefs.SetInt(kv.Split('=')[0], int.Parse(kv.Split('=')[1]));
        // After 1.1 s the popup is up and waiting for an answer.
        Drive.Frames(1.1f);
        if (answerPopup)
        {
            // Drive.Click takes screen coordinates, not design ones: y 558 from the top of the
            // 600-high screen is 42 from the bottom, the point the popup theory presses for No.
            Drive.Click(220, 558);
            // 0.6 s lets the popup close before the caller taps anything.
            Drive.Frames(0.6f);
        }
        return GameObject.Find("Main Camera").GetComponent<SetupMenu>();
    }

    /// <summary>
    /// Scales a design-space point by S and clicks it, y from the top.
    /// </summary>
    static void Tap(float x, float y) { Drive.Click(x * S, y * S); }
    /// <summary>
    /// Presses without releasing and runs one frame; the story and play buttons are expected to act
    /// on the press, and y is flipped here because Host.PressMouse counts from the bottom.
    /// </summary>
    static void Press(float x, float y) { Host.PressMouse(0, new Vector2(x * S, Screen.height - y * S)); Host.Step(1f / 30f); }
    static bool Shown(string group) { return GUIPlanes.GetGUIGroup(group).activeSelf; }

    /// <summary>
    /// Collects the text of every TextMesh among the host's objects, so prices, stats and dollar
    /// amounts can be checked as strings.
    /// </summary>
    static List<string> Texts()
    {
        List<string> texts = new List<string>();
        foreach (GameObject g in Host.AllGameObjects())
            if (g.GetComponent<TextMesh>() != null) texts.Add(g.GetComponent<TextMesh>().text);
        return texts;
    }

    /// <summary>
    /// Sends Console output into the returned writer until Dispose, catching lines such as
    /// interstitial asked.
    /// </summary>
    static StringWriter Log()
    {
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        return log;
    }

    // Design-space points: main menu, level screen, weapon screen, shop.
    static void StartGame() { Tap(904, 382); }
    static void Back() { Tap(58, 41); }
    /// <summary>
    /// Slots sit in two columns at x 311 and 712, rows 147 apart from y 281: Slot(3) taps (712,
    /// 428).
    /// </summary>
    static void Slot(int i) { Tap(i % 2 == 0 ? 311 : 712, 281 + 147 * (i / 2)); }
    static void Night() { Tap(677, 472); }
    /// <summary>
    /// Three columns 320 apart from x 170, top row y 232 when i % 6 is below 3, else 423: Weapon(4)
    /// taps (490, 423), and i of 6 and above reuse the same six spots.
    /// </summary>
    static void Weapon(int i) { Tap(170 + 320 * (i % 3), i % 6 < 3 ? 232 : 423); }
    static void BuyOrEquip() { Tap(892, 635); }
    static void AddAmmo() { Tap(892, 352); }
    /// <summary>
    /// Rows 95 apart from y 149: Product(6) taps (900, 719).
    /// </summary>
    static void Product(int i) { Tap(900, 149 + 95 * i); }
    /// <summary>
    /// Main menu, first level slot and Night lead to the weapon screen; returns the menu's
    /// SetupMenu.
    /// </summary>
    static SetupMenu WeaponScreen(string prefs = "") { SetupMenu menu = Menu(prefs); StartGame(); Slot(0); Night(); return menu; }

    [Fact]
    public void MainMenuOpensLevelScreenAndStory()
    {
        SetupMenu menu = Menu();
        // Start Game switches MenuIndex and the visible groups to the level screen; Back returns
        // to the main menu.
        StartGame();
        Assert.Equal(SetupMenu.MenuType.LevelScreen, menu.MenuIndex);
        Assert.True(Shown("LevelScreen") && !Shown("MainMenu"));
        Back();
        Assert.True(Shown("MainMenu"));

        StringWriter log = Log();
        // Pressing the story button loads LoadingScene at once and logs the interstitial request;
        // a further 0.1 s lands on Story.
        Press(914, 165);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Contains("interstitial asked", log.ToString());
        Drive.Frames(0.1f);
        Assert.Equal("Story", Application.loadedLevelName);
    }

    [Fact]
    public void HelpClosesOnClickAfterTwoSeconds()
    {
        SetupMenu menu = Menu();
        // Help takes over from the menu and draws its texture; a click right away does nothing,
        // and only after 2 s does a click close it and hand back to the menu.
        Tap(969, 603);
        HelpScreen help = menu.GetComponent<HelpScreen>();
        Assert.True(help.enabled && !menu.enabled);
        Assert.Contains(Host.GUIRecords, r => r.Texture == "HelpScreen");
        Tap(400, 300);
        Assert.True(help.enabled);
        Drive.Frames(2f);
        Tap(400, 300);
        Assert.True(!help.enabled && menu.enabled);
    }

    [Fact]
    public void OptionsToggleMusicAndSoundThenClose()
    {
        SetupMenu menu = Menu();
        OptionScreen options = GameObject.Find("OptionScreen").GetComponent<OptionScreen>();
        // Options at (969, 503) replace the menu; the toggles at (519, 289) and (519, 379) turn
        // music and sound off, music by muting the menu camera's AudioSource and drawing the Off
        // texture, and (727, 510) closes.
        Tap(969, 503);
        Assert.True(options.enabled && !menu.enabled);
        Tap(519, 289);
        Assert.False(OptionScreen.isMusicOn);
        Assert.Equal(0, menu.GetComponent<AudioSource>().volume);
        Assert.Contains(Host.GUIRecords, r => r.Texture == "Off");
        Tap(519, 379);
        Assert.False(OptionScreen.isSoundOn);
        Tap(727, 510);
        Assert.True(!options.enabled && menu.enabled);
    }

    [Fact]
    public void LevelSlotLeadsThroughDayNightToWeaponsAndBackTwice()
    {
        SetupMenu menu = Menu();
        StartGame();
        // Slot 0 picks level 1.1 and swaps its caption for the day/night choice; Night sets the
        // night state and opens the weapon screen.
        Slot(0);
        Assert.Equal(1.1f, LevelManager.level);
        Assert.True(Drive.Find("Night").activeSelf && !Drive.Find("LevelText_0").activeSelf);
        Night();
        Assert.Equal(DayNight.STATE.NIGHT, DayNight.DayNightState);
        Assert.True(Shown("WeaponScreen") && !Shown("LevelScreen"));
        // Back steps out one layer at a time: weapons to the level screen with the choice still
        // up, then the choice back to the caption, then the main menu.
        Back();
        Assert.Equal(SetupMenu.MenuType.LevelScreen, menu.MenuIndex);
        Back();
        Assert.True(!Drive.Find("Night").activeSelf && Drive.Find("LevelText_0").activeSelf);
        Back();
        Assert.Equal(SetupMenu.MenuType.MainMenu, menu.MenuIndex);
    }

    [Fact]
    public void LevelLocksFollowLevelKeys()
    {
        // LEVEL_1.1 = 1 opens the second slot too; the other four draw LockButton.
        SetupMenu menu = Menu("LEVEL_1.1=1");
        StartGame();
        Assert.Equal(new[] { true, true, false, false, false, false }, menu.isLevelOpen);
        Assert.Equal(4, Host.GUIRecords.FindAll(r => r.Texture == "LockButton").Count);
        // A locked slot shows its caption instead of the day/night choice, while open slot 1 picks
        // level 1.2.
        Slot(2);
        Assert.True(Drive.Find("LevelText_2").activeSelf && !Drive.Find("Night").activeSelf);
        Slot(1);
        Assert.Equal(1.2f, LevelManager.level);
        Assert.True(Drive.Find("Night").activeSelf);
    }

    [Fact]
    public void WeaponScreenPagesPopupBuyAmmoAndPlay()
    {
        // With 5000 dollars the first page shows the 2500 price; (941, 576) and (82, 576) flip
        // between the two page groups.
        WeaponScreen("DOLLARS=5000");
        Assert.True(Drive.Find("WP-Grop0").activeSelf && !Drive.Find("WP-Grop1").activeSelf);
        Assert.Contains("$ 2500", Texts());
        Tap(941, 576);
        Assert.True(Drive.Find("WP-Grop1").activeSelf && !Drive.Find("WP-Grop0").activeSelf);
        Tap(82, 576);
        Assert.True(Drive.Find("WP-Grop0").activeSelf);

        // Weapon 1's popup lists the M4's stats and offers Buy; buying takes 2500, stores the
        // bought key and swaps in Equip and AddAmmo.
        Weapon(1);
        Assert.True(Drive.Find("WeaponPopUpParent").activeSelf && Drive.Find("Buy").activeSelf);
        List<string> texts = Texts();
        foreach (string stat in new[] { "m4", "30", "80 ms", "12", "100" }) Assert.Contains(stat, texts);
        BuyOrEquip();
        Assert.Equal(2500, Constants.Dollars);
        Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_BOUGHT_M4"));
        Assert.True(Drive.Find("Equip").activeSelf && Drive.Find("AddAmmo").activeSelf);
        // A refill costs 360, leaving 2140 both in Constants.Dollars and in the DOLLARS pref, and
        // the ammo text shows 130.
        AddAmmo();
        Assert.Equal(2500 - 360, Constants.Dollars);
        Assert.Equal(2140, PlayerPrefs.GetInt("DOLLARS"));
        Assert.Contains("130", Texts());
        Back();
        Assert.False(Drive.Find("WeaponPopUpParent").activeSelf);

        StringWriter log = Log();
        // Play at (512, 551) acts on the press: it opens LoadingScene aimed at RevivePart2 and
        // logs the interstitial request.
        Press(512, 551);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal("RevivePart2", LoadingScreen.SceneName);
        Assert.Contains("interstitial asked", log.ToString());
    }

    [Fact]
    public void TooFewDollarsRefusesBuyAndAmmo()
    {
        // 299 dollars fall short of the 2500 price and the 300 refill, so neither buy nor ammo
        // changes dollars, keys or the ammo count of 100.
        WeaponScreen("DOLLARS=299");
        Weapon(1);
        BuyOrEquip();
        Assert.Equal(299, Constants.Dollars);
        Assert.Equal(0, PlayerPrefs.GetInt("WEAPON_BOUGHT_M4"));
        Assert.True(Drive.Find("Buy").activeSelf);
        Back();
        Weapon(0); // AK 47, owned from the start; a refill costs 300
        AddAmmo();
        Assert.Equal(299, Constants.Dollars);
        Assert.Contains("100", Texts());
    }

    [Fact]
    public void WeaponStatsReadTheSameWhereCommasMarkDecimals()
    {
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // Under German formatting, where commas mark decimals, the stat must still read 80 ms; the
        // culture is put back in finally so a failure cannot change formatting for later tests.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            WeaponScreen();
            Weapon(1);
            Assert.Contains("80 ms", Texts());
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void EquipAndUnequipWriteTheEquipedString()
    {
        // The EQUIPED string joins weapon names after a #: the starting AK 47 gives AK 47#,
        // equipping the owned M4 appends M4, and the same button, now UnEquip, removes it and
        // stores 0 under IS_EQUIPED_m4.
        WeaponScreen("WEAPON_BOUGHT_M4=1");
        Assert.Equal("AK 47#", PlayerPrefs.GetString("EQUIPED"));
        Weapon(1);
        BuyOrEquip();
        Assert.Equal("AK 47#M4", PlayerPrefs.GetString("EQUIPED"));
        Assert.True(Drive.Find("UnEquip").activeSelf);
        BuyOrEquip();
        Assert.Equal("AK 47#", PlayerPrefs.GetString("EQUIPED"));
        Assert.Equal(0, PlayerPrefs.GetInt("IS_EQUIPED_m4"));
        Assert.True(Drive.Find("Equip").activeSelf);
    }

    [Theory]
    [InlineData(9999, "9999")]
    [InlineData(12345, "12K+")]
    [InlineData(23456789, "23M+")]
    public void DollarTextShortensLargeSums(int dollars, string text)
    {
        // Sums up to 9999 show whole; larger ones drop to whole thousands or millions with K+ or
        // M+, so 12345 gives 12K+ and 23456789 gives 23M+; two text meshes carry the amount.
        Menu("DOLLARS=" + dollars);
        Assert.Equal(2, Texts().FindAll(t => t == text).Count);
    }

    [Fact]
    public void ShopOpensFromWeaponScreenAndClosesBackToIt()
    {
        SetupMenu menu = WeaponScreen("DOLLARS=100");
        // (861, 42) opens the shop from the weapon screen; with payment off, Product(0) and then
        // (730, 42), the restore button, leave the 100 dollars alone, and (965, 40) goes back to
        // the weapons.
        Tap(861, 42);
        Assert.Equal(SetupMenu.MenuType.Shop, menu.MenuIndex);
        Assert.True(Shown("Camera_Shop") && !Shown("WeaponScreen"));
        Product(0);
        Tap(730, 42);
        Assert.Equal(100, Constants.Dollars);
        Tap(965, 40);
        Assert.Equal(SetupMenu.MenuType.Weapons, menu.MenuIndex);
        Assert.True(Shown("WeaponScreen") && !Shown("Camera_Shop"));
    }

    [Fact]
    public void UnpaidPurchaseGrantsNothing()
    {
        WeaponScreen();
        Tap(861, 42);
        // All seven products, then restore, with Billing.TestPaid false: nothing reaches dollars,
        // the unlimited flag or either pref.
        for (int i = 0; i < 7; i++) Product(i);
        Tap(730, 42);
        Assert.Equal(0, Constants.Dollars);
        Assert.False(Constants.hasUnlimitedCoins);
        Assert.Equal(0, PlayerPrefs.GetInt("DOLLARS") + PlayerPrefs.GetInt("UNLIMITED_COINS"));
    }

    [Fact]
    public void PaidPurchasesGrantAndRestoreGivesUnlimitedCoinsBack()
    {
        WeaponScreen();
        Tap(861, 42);
        // With payment on, product 1 adds 15000 dollars, shown shortened as 15K+, and product 6 is
        // bought; with payment then off and the flag cleared, restore alone brings unlimited coins
        // back, to the pref and the text.
        Billing.TestPaid = true;
        Product(1);
        Assert.Equal(15000, PlayerPrefs.GetInt("DOLLARS"));
        Assert.Contains("15K+", Texts());
        Product(6);
        Billing.TestPaid = false;
        Constants.hasUnlimitedCoins = false;
        Tap(730, 42);
        Assert.True(Constants.hasUnlimitedCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("UNLIMITED_COINS"));
        Assert.Contains("Unlimited", Texts());
    }

    [Fact]
    public void EscapeGoesBackOnLevelAndWeaponScreens()
    {
        SetupMenu menu = WeaponScreen();
        // Escape acts like Back: one press from weapons reaches the level screen, and two more, as
        // with the three Back steps, reach the main menu.
        Drive.Key(KeyCode.Escape);
        Assert.Equal(SetupMenu.MenuType.LevelScreen, menu.MenuIndex);
        Drive.Key(KeyCode.Escape);
        Drive.Key(KeyCode.Escape);
        Assert.Equal(SetupMenu.MenuType.MainMenu, menu.MenuIndex);
    }

    [Fact]
    public void EscapeOnMainMenuTogglesExitScreen()
    {
        SetupMenu menu = Menu();
        Tap(969, 503); // options open: Escape does nothing
        Drive.Key(KeyCode.Escape);
        Assert.False(Drive.Find("ExitScreen").activeSelf);
        // Once options are closed, Escape opens the exit screen and a second press closes it;
        // Start Game then works again.
        Tap(727, 510);
        Drive.Key(KeyCode.Escape);
        Assert.True(Drive.Find("ExitScreen").activeSelf);
        Drive.Key(KeyCode.Escape);
        Assert.False(Drive.Find("ExitScreen").activeSelf);
        StartGame();
        Assert.Equal(SetupMenu.MenuType.LevelScreen, menu.MenuIndex);
    }

    [Theory]
    [InlineData("NoToPopUp", 220, false)]
    [InlineData("YesToPopUp", 460, true)]
    public void PopupHoldsMenuInputUntilAButtonClosesIt(string button, float x, bool opensStore)
    {
        // Left unanswered, the popup swallows Start Game and Escape.
        SetupMenu menu = Menu(answerPopup: false);
        StartGame();
        Drive.Key(KeyCode.Escape);
        Assert.Equal(SetupMenu.MenuType.MainMenu, menu.MenuIndex);
        Assert.False(Drive.Find("ExitScreen").activeSelf);
        StringWriter log = Log();
        // Host.PressMouse takes y from the bottom: 42 is the point Menu clicks as 558 from the top
        // of the 600-high screen, at x 220 for No or 460 for Yes.
        Host.PressMouse(0, new Vector2(x, 42));
        Host.Step(1f / 30f);
        GameObject pressed = GameObject.Find(button);
        // While held, the button squashes to (1, 0.3, 0.5) and greys to half brightness.
        Assert.Equal(new Vector3(1, 0.3f, 0.5f), pressed.transform.localScale);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), pressed.GetComponent<Renderer>().material.color);
        Host.ReleaseMouse(0, new Vector2(x, 42));
        Drive.Frames(0.7f);
        Assert.Null(GameObject.Find("CrossPromotionPopup"));
        Assert.Equal(opensStore, log.ToString().Contains("OpenURL market://"));
        StartGame();
        Assert.Equal(SetupMenu.MenuType.LevelScreen, menu.MenuIndex);
    }

    [Fact]
    public void ScreenPlanesShareOnePackedSheetUntilTheNextMenu()
    {
        Menu();
        // Main_BG and StartGame share one material whose texture is a sheet at most 2048 on each
        // side.
        Renderer bg = Drive.Find("Main_BG").GetComponent<Renderer>(), start = Drive.Find("StartGame").GetComponent<Renderer>();
        Texture2D sheet = (Texture2D)bg.sharedMaterial.mainTexture;
        Assert.Same(bg.sharedMaterial, start.sharedMaterial);
        Assert.True(sheet.width <= 2048 && sheet.height <= 2048);
        Vector2[] uv = start.GetComponent<MeshFilter>().mesh.uv;
        // uv[0] and uv[3] differ in both axes, so the UV span times the sheet size gives
        // StartGame's 239 by 110 texel area, checked to two decimals.
        Assert.Equal(239f, (uv[3].x - uv[0].x) * sheet.width, 2);
        Assert.Equal(110f, (uv[3].y - uv[0].y) * sheet.height, 2);
        // ShopClose's material has no texture, so it is not on this sheet.
        Assert.Null(Drive.Find("ShopClose").GetComponent<Renderer>().sharedMaterial.mainTexture);
        // Loading the menu again releases the old sheet: the held reference then equals null under
        // UnityEngine.Object's comparison.
        Menu();
        Assert.True(sheet == null);
    }

    [Fact]
    public void LoadingSceneLoadsSceneName()
    {
        // SceneName is static and set before the load; LoadingScene loads it after a single frame.
        LoadingScreen.SceneName = "Story";
        Drive.Load("LoadingScene");
        Host.Step(1f / 30f);
        Assert.Equal("Story", Application.loadedLevelName);
    }

    [Fact]
    public void StoryShowsFramesThenReturnsToMenu()
    {
        Drive.Load("Story");
        Renderer screen = GameObject.Find("StoryScreen").GetComponent<Renderer>();
        // 0.1 s in, the screen shows a texture named Story_; by 0.4 s the story has ended and the
        // menu is loaded.
        Drive.Frames(0.1f);
        Assert.StartsWith("Story_", screen.sharedMaterial.mainTexture.name);
        Drive.Frames(0.3f);
        Assert.Equal("StartingMenuScreen", Application.loadedLevelName);
    }
}
