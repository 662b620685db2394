/*
 * Reaches the Level1 scene through the menu's play, select and level buttons. It checks the
 * level's HUD, the chosen gun and level object, pause, death, completion and ads against the
 * console, the scene's objects and saved ints. Play drops the lines printed along the way, so
 * Lines shows only what each test caused.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class LevelTests : GameTest
{
    static PlayerHUD Hud => Object.FindObjectOfType<PlayerHUD>();
    static ScoreManager Score => Object.FindObjectOfType<ScoreManager>();
    /// <summary>
    /// Index i holds Gun i+1, so selecting bus 3 should show index 2.
    /// </summary>
    static GameObject[] Guns => new[] { Hud.gun1, Hud.gun2, Hud.gun3, Hud.gun4, Hud.gun5, Hud.gun6 };

    void Play(int level)
    {
        Type("PlayButtonClicked", "SelectButtonClicked", "levelButtonClicked " + level);
        Lines();
    }

    [Fact]
    public void LevelStartShowsTheChosenGunTheLevelAndThePlayer()
    {
        PlayerPrefs.SetInt("Bus3Status", 1);
        Type("PlayButtonClicked", "busStatus 3", "SelectButtonClicked", "levelButtonClicked 4");
        Assert.Equal(new[] { false, false, true, false, false, false }, Guns.Select(g => g.activeSelf));
        // Level 4 picks spawner child 3, named Level4, and no other level object is shown.
        Assert.Equal(3, Enumerable.Range(0, 31).Single(i => Hud.levelSpwaner.GetChild(i).gameObject.activeSelf));
        Assert.Contains("Chartboost interstitial cached at Default", Lines());
        Hud.Player.GetComponent<DamageManager>().hp = 40;
        Hud.Player.GetComponent<GunHanddle>().CurrentGun.Clip = 12;
        Frame();
        // Text prints only on a change, so one frame after setting HP and clip gives exactly these
        // two lines.
        Assert.Equal(new[] { "HP: 40", "Ammo: 12 / 30" }, Lines());
        Assert.False(Hud.GameOver.activeSelf);
    }

    [Fact]
    public void GunIsOneWhenNoneIsSavedAndNoneOutsideOneToSix()
    {
        Type("PlayButtonClicked", "SelectButtonClicked");
        // Clearing the saved bus after selecting it starts the level with nothing saved, which
        // falls back to Gun1; bus 7 later matches no gun at all.
        PlayerPrefs.DeleteAll();
        Type("levelButtonClicked 1");
        Assert.Equal(new[] { true, false, false, false, false, false }, Guns.Select(g => g.activeSelf));
        PlayerPrefs.SetInt("SelectedBus", 7);
        Type("Tryagain");
        Assert.DoesNotContain(Guns, g => g.activeSelf);
    }

    [Fact]
    public void DeathShowsGameOverAndOneUnityAd()
    {
        Play(1);
        Object.Destroy(Hud.Player);
        Frame();
        Frame();
        Assert.False(MouseLock.MouseLocked);
        Assert.Equal(new[] { "GameOver shown", "Unity ad shown: video" }, Lines());
    }

    [Fact]
    public void WithNoUnityAdReadyPauseDeathAndHomeShowTheGoogleInterstitial()
    {
        Play(1);
        // With ads not initialised, IsReady is false and Show prints nothing, so pause, death and
        // home fall back to the Google interstitial, three times in all.
        Advertisement.isInitialized = false;
        Type("ButtonsMenu pause", "ButtonsMenu resume");
        Object.Destroy(Hud.Player);
        Frame();
        Type("ButtonsMenu home");
        Assert.Equal(3, Lines().Count(line => line == "Google interstitial shown"));
    }

    [Fact]
    public void PauseMenuButtons()
    {
        Play(2);
        Type("ButtonsMenu pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "Unity ad shown: video", "PauseMenu shown" }, Lines());
        Type("ButtonsMenu resume", "ButtonsMenu unknown");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { "PauseMenu hidden" }, Lines());
        Type("ButtonsMenu pause", "ButtonsMenu restart");
        Assert.Equal(1, Time.timeScale);
        Type("ButtonsMenu pause", "Tryagain");
        Assert.Equal(1, Time.timeScale);
        // Quitting doesn't stop later calls, because tests call Program.Type directly rather than
        // Main's loop. The restart and Tryagain above each reload Level1, which gives the two
        // loads counted.
        Type("ButtonsMenu Exit", "Quit");
        var lines = Lines();
        Assert.Equal(2, lines.Count(line => line == "Scene Level1 loaded"));
        Assert.Equal(2, lines.Count(line => line == "Game quit"));
    }

    [Fact]
    public void CompletingALevelPaysUnlocksAndNextLoadsIt()
    {
        Play(3);
        Type("wait 1");
        Assert.Equal("5", Score.totalEnemies.text);
        Type("hitCount", "hitCount", "hitCount", "hitCount", "hitCount");
        Assert.Equal("5", Score.hittedEnemies.text);
        Assert.False(Score.gameCompleteMenu.activeSelf);
        Type("wait 2");
        Assert.True(Score.gameCompleteMenu.activeSelf);
        Assert.Contains("Chartboost interstitial shown at LevelComplete", Lines());
        // Cash starts at 100, so completing level 3 paid 2000.
        Assert.Equal(2100, PlayerPrefs.GetInt("UserCash"));
        Type("ButtonsMenu next", "wait 1");
        // In these tests a level has level + 2 targets: 5 at level 3, 6 at level 4, 17 at 15 and
        // 33 at 31.
        Assert.Equal("6", Score.totalEnemies.text);
        Type("ButtonsMenu home");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Unity ad shown: rewardedVideo", Lines());
        Type("PlayButtonClicked");
        Assert.Equal("2100 ", Shop.userCashText.text);
        Assert.False(Picker.locks[3].activeSelf);
    }

    [Fact]
    public void CompletionWaitsWhilePausedAndLevelStopsAt31()
    {
        Play(1);
        PlayerPrefs.SetInt("CurrentLevel", 31);
        Type("ButtonsMenu restart", "wait 1");
        for (int i = 0; i < 33; i++) Type("hitCount");
        // With timeScale 0 each paused frame adds nothing to Time.time, so "wait 3" moves game
        // time by 0.
        Type("ButtonsMenu pause", "wait 3");
        Assert.False(Score.gameCompleteMenu.activeSelf);
        Type("ButtonsMenu resume", "wait 2");
        Assert.True(Score.gameCompleteMenu.activeSelf);
        Assert.Equal(31, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void NextAfterLevelFifteenPicksARandomEarlierLevel()
    {
        Play(15);
        Type("wait 1");
        for (int i = 0; i < 17; i++) Type("hitCount");
        Type("wait 2", "ButtonsMenu next");
        int level = PlayerPrefs.GetInt("CurrentLevel");
        Assert.InRange(level, 1, 14);
        Assert.True(Hud.levelSpwaner.GetChild(level - 1).gameObject.activeSelf);
    }

    [Fact]
    public void MinimapLooksDownAndFollowsThePlayersYaw()
    {
        Play(1);
        Hud.Player.transform.eulerAngles = new Vector3(10, 135, 5);
        Frame();
        var angles = Object.FindObjectOfType<RotationManager>().transform.eulerAngles;
        // Pitch is fixed at 90 and roll at 0, and only the player's yaw of 135 carries over.
        Assert.Equal((90f, 135f, 0f), (angles.x, angles.y, angles.z));
    }
}
