/*
 * Plays the RevivePart2 level's screens by hand: pausing with the BG button, the options and
 * resume buttons, the mission-completed screen with its scores, dollars and replay, and the
 * mission-failed screen after enough hits. Clicks go through Drive.Click at fixed points, y from
 * the top, and each test then reads Time.timeScale, PlayerPrefs, the active GUI groups, the loaded
 * level name or static fields such as Constants.Dollars. Load and Get are internal so EnemyTests
 * starts from the same scene and finds components the same way. LevelManager.level and
 * InnerScreen_MissionDone.CurrentLevelScore are set before a screen is shown, since the score keys
 * and amounts follow them.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Same Engine collection as the other engine tests, so none run in parallel with them.
/// </summary>
[Collection("Engine")]
public class GameplayTests
{
    // Button centres, y from the top, at 1024x768: BG, the pause screen's, the options' and the
    // post-mission screen's.
    const float BGX = 90, BGY = 77;

    /// <summary>
    /// Each call resets the host and empties PlayerPrefs through Drive.Load before loading the
    /// level.
    /// </summary>
    internal static void Load()
    {
        Drive.Load("RevivePart2");
    }

    /// <summary>
    /// Looks the object up with GameObject.Find and returns its component.
    /// </summary>
    internal static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    [Fact]
    public void TapOnBGPausesSavesAmmoAndLevelOpensTheLevelScreen()
    {
        Load();
        // Set before the first frame, so the AK 47's ammo is read as 50 at start; the key joins
        // WEAPON_AMMO and the weapon name.
        PlayerPrefs.SetInt("WEAPON_AMMOAK 47", 50);
        Drive.Frames(1);
        WeaponID ak = Get<WeaponID>("AK 47");
        Assert.Equal(50, ak.NumberOfAmmo);
        // Pausing writes the live ammo back: 42 for the AK 47, and 20 for the sniper, whose key
        // was never set here.
        ak.NumberOfAmmo = 42;
        Drive.Click(BGX, BGY);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Get<CustomJoyStick>("CameraFollowPoint").enabled);
        Assert.Equal(42, PlayerPrefs.GetInt("WEAPON_AMMOAK 47"));
        Assert.Equal(20, PlayerPrefs.GetInt("WEAPON_AMMOSNIPER"));
        // The pause screen's button at (486, 284) restores normal time and loads the menu scene,
        // which 1.2 s later shows the level screen.
        Drive.Click(486, 284);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("StartingMenuScreen", Application.loadedLevelName);
        Drive.Frames(1.2f);
        Assert.Equal(SetupMenu.MenuType.LevelScreen, Camera.main.GetComponent<SetupMenu>().MenuIndex);
    }

    [Fact]
    public void PauseOptionsThenCloseRestoreTimeAndInput()
    {
        Load();
        Drive.Frames(1);
        Drive.Click(BGX, BGY);
        // Opens the options from the pause screen.
        Drive.Click(394, 487);
        OptionScreen options = Get<OptionScreen>("OptionScreen");
        Assert.True(options.enabled);
        AudioSource music = Get<AudioSource>("Sound_Ambience");
        // The music toggle at (419, 204) is clicked twice from whatever state it starts in, so the
        // check holds with music on or off, and the second click undoes the first.
        bool on = OptionScreen.isMusicOn;
        Drive.Click(419, 204);
        Assert.Equal(on ? 0 : 1, music.volume);
        Drive.Click(419, 204);
        Assert.Equal(on ? 1 : 0, music.volume);
        on = OptionScreen.isSoundOn;
        // The sound toggle at (419, 294) drives the global AudioListener volume rather than one
        // source; the second click restores it.
        Drive.Click(419, 294);
        Assert.Equal(on ? 0 : 1, AudioListener.volume);
        Drive.Click(419, 294);
        // Closing the options leaves the game paused; only the resume button at (728, 254) brings
        // time back, re-enables the joystick and switches the pause screen off.
        Drive.Click(650, 420);
        Assert.False(options.enabled);
        Assert.Equal(0f, Time.timeScale);
        Drive.Click(728, 254);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<CustomJoyStick>("CameraFollowPoint").enabled);
        Assert.False(Camera.main.GetComponent<PauseScreen>().enabled);
        // BG pauses again afterwards, so the pause can be entered more than once.
        Drive.Click(BGX, BGY);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void MissionCompletedScoresAndPlayAgainReloads()
    {
        Load();
        // Level 1.1 with 100 dollars and 250 points in: the stored score comes out at 1350, the
        // dollars rise by that same 1350 to 1450, and the latest total key holds 1350 because no
        // other level has a score.
        LevelManager.level = 1.1f;
        Constants.Dollars = 100;
        Drive.Frames(1);
        InnerScreen_MissionDone.CurrentLevelScore = 250;
        InnerScreen_MissionDone done = Constants.innrMsnCmptFld;
        // The screen is shown directly rather than by finishing the mission; it marks the level
        // done with LEVEL_1.1 = 1.
        done.ShowMissionCompletedScreen();
        Assert.True(GUIPlanes.GetGUIGroup("Camera_PostMission").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_1.1"));
        Assert.Equal(1350, PlayerPrefs.GetInt("Score_1.1"));
        Assert.Equal(1450, Constants.Dollars);
        Assert.Equal(1350, PlayerPrefs.GetInt(GameCenterController.LatestScoreKey));
        // No earlier Score_1.1 existed, so the dollar text opens with the high-score line.
        Assert.StartsWith("New High Score!!", done.Mesh_Dollar.text);
        // Play again at (839, 431) reloads RevivePart2; the old screen then tests false as a
        // UnityEngine.Object, gone with the previous scene.
        Drive.Click(839, 431);
        Assert.Equal("RevivePart2", Application.loadedLevelName);
        Assert.False(done);
    }

    [Fact]
    public void ALowerScoreKeepsTheHighScoreButStillPays()
    {
        Load();
        // Level 1.2 from 0 dollars earns 1200 on both calls below, whether or not it beats the
        // stored best.
        LevelManager.level = 1.2f;
        Constants.Dollars = 0;
        // A best of 5000 stays, and the text then lacks any high-score line.
        PlayerPrefs.SetInt("Score_1.2", 5000);
        Drive.Frames(0.1f);
        Constants.innrMsnCmptFld.ShowMissionCompletedScreen();
        Assert.Equal(5000, PlayerPrefs.GetInt("Score_1.2"));
        Assert.Equal(1200, Constants.Dollars);
        Assert.DoesNotContain("High Score", Constants.innrMsnCmptFld.Mesh_Dollar.text);
        // A lower best of 1000 is replaced with the new 1200, and the second payout brings the
        // dollars to 2400.
        PlayerPrefs.SetInt("Score_1.2", 1000);
        Constants.innrMsnCmptFld.ShowMissionCompletedScreen();
        Assert.Equal(1200, PlayerPrefs.GetInt("Score_1.2"));
        Assert.Equal(2400, Constants.Dollars);
    }

    [Fact]
    public void TheTotalAddsTheSixLevelKeys()
    {
        Load();
        // At level 3 the six keys hold 10000 to 60000 and sum to 210000; Score_4 is set to 7 and
        // must not be added.
        LevelManager.level = 3;
        string[] levels = { "1.1", "1.2", "1.3", "2.1", "2.2", "3" };
        for (int i = 0; i < 6; i++)
            PlayerPrefs.SetInt("Score_" + levels[i], 10000 * (i + 1));
        PlayerPrefs.SetInt("Score_4", 7);
        Drive.Frames(0.1f);
        Constants.innrMsnCmptFld.ShowMissionCompletedScreen();
        Assert.Equal(210000, PlayerPrefs.GetInt(GameCenterController.LatestScoreKey));
    }

    [Fact]
    public void EnemyHitsEndInTheMissionFailedScreen()
    {
        Load();
        Drive.Frames(0.1f);
        PlayerController player = Get<PlayerController>("TheShooter");
        // The health lost on each hit is that hit's damage; the sniper hit must cost more than the
        // rifle hit, so a rifle loss of 10 needs a sniper loss over 10.
        float health = player.Health;
        player.DamageAquired(new BulletClass { BulletTag = BulletClass.BULLETTAG.RIFLE });
        float rifle = health - player.Health;
        player.DamageAquired(new BulletClass { BulletTag = BulletClass.BULLETTAG.SNIPER });
        Assert.True(health - player.Health - rifle > rifle);
        // Still alive after two hits, so the post-mission group stays hidden.
        Assert.False(GUIPlanes.GetGUIGroup("Camera_PostMission").activeSelf);
        // Default bullets are sent until health reaches 0 or less; the loop ends only if each one
        // takes some health.
        while (player.Health > 0)
            player.SendMessage("DamageAquired", new BulletClass(), SendMessageOptions.DontRequireReceiver);
        Assert.True(GUIPlanes.GetGUIGroup("Camera_PostMission").activeSelf);
        // Death shows the mission-failed background and turns the camera joystick off.
        Assert.True(GameObject.Find("BG_MF").activeSelf);
        Assert.False(Get<CustomJoyStick>("CameraFollowPoint").enabled);
        // RedirectToScreen is preset to LevelScreen so the button at (896, 654) can be seen
        // setting it back to MainMenu as it loads the menu scene.
        SetupMenu.RedirectToScreen = SetupMenu.MenuType.LevelScreen;
        Drive.Click(896, 654);
        Assert.Equal(SetupMenu.MenuType.MainMenu, SetupMenu.RedirectToScreen);
        Assert.Equal("StartingMenuScreen", Application.loadedLevelName);
    }
}
