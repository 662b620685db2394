/*
 * Checks the MainMenu scene as Program builds it: the panels and music shown at start, the back,
 * quit and store buttons, bus prices, buying and selecting, the reward that adds cash, unlocking,
 * and loading the chosen level. PlayerPrefs survive Program.Start, so values saved before a
 * restart are read by the rebuilt menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void StartShowsTheMenuAndPlayShowsSavedCash()
    {
        Assert.True(Flow.levelMenu.activeSelf);
        Assert.False(Flow.busSelectionMenu.activeSelf);
        // The picker is built active for its first frame and hidden after it.
        Assert.False(Picker.gameObject.activeSelf);
        Assert.True(Flow.bgMusic.GetComponent<AudioSource>().isPlaying);
        Type("PlayButtonClicked");
        // Cleared prefs show 100 cash, written with a trailing space.
        Assert.Equal("100 ", Shop.userCashText.text);
    }

    [Fact]
    public void BackButtonsSwitchPanels()
    {
        Type("PlayButtonClicked");
        Assert.False(Flow.levelMenu.activeSelf);
        Type("backbutton");
        Assert.True(Flow.levelMenu.activeSelf);
        Assert.False(Flow.busSelectionMenu.activeSelf);
        foreach (var back in new[] { "levelBcakButtonCall", "BackButtoClicked" })
        {
            Type("PlayButtonClicked", "SelectButtonClicked", back);
            Assert.True(Flow.busSelectionMenu.activeSelf);
            Assert.False(Picker.gameObject.activeSelf);
        }
        Type("SelectButtonClicked", "backButtonClicked");
        Assert.False(Picker.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsButtonOpensTheClosedSettingsPanel()
    {
        // Find skips inactive objects, so null means the settings panel is hidden.
        Assert.Null(GameObject.Find("Settingmeu"));
        Type("settingButtonClicked");
        Assert.NotNull(GameObject.Find("Settingmeu"));
    }

    [Fact]
    public void QuitButtonsQuitAndTheBackKeyShowsAnAdFirst()
    {
        Type("QuitClicked", "backBauttonClicked", "key Escape");
        // QuitClicked and backBauttonClicked quit at once. Escape prints a Unity ad first, which
        // the stub prints only once ads are initialised, so the menu has initialised them by then.
        Assert.Equal(new[] { "Game quit", "Game quit", "Unity ad shown: video", "Game quit" }, Lines());
    }

    [Fact]
    public void StoreLinksOpen()
    {
        Type("MoreAppsClicked", "rateDialogue");
        Assert.Equal(new[]
        {
            "Opened https://play.google.com/store/apps/dev?id=0000000000000000000",
            "Opened https://play.google.com/store/apps/details?id=com.example.app"
        }, Lines());
    }

    [Fact]
    public void BusStatusShowsOwnedOrThePrice()
    {
        PlayerPrefs.SetInt("Bus4Status", 1);
        Type("PlayButtonClicked");
        // Bus 1 shows as owned with nothing saved, and unowned buses show their price with a
        // trailing space.
        foreach (var (bus, shown) in new[] { (2, "500 "), (4, "Owned"), (6, "5000 "), (1, "Owned") })
        {
            Type("busStatus " + bus);
            Assert.Equal(shown, Shop.busPrice.text);
            Assert.Equal(shown == "Owned", Shop.selectbutton.activeSelf);
            Assert.Equal(shown != "Owned", Shop.buyButton.activeSelf);
        }
    }

    [Fact]
    public void BuyingNeedsEnoughCashAndTakesThePrice()
    {
        Type("PlayButtonClicked", "busStatus 3", "buyButtonClicked");
        Assert.Equal(0, PlayerPrefs.GetInt("Bus3Status"));
        Assert.Equal("1000 ", Shop.busPrice.text);
        // Bus 3 costs 1000, more than the starting 100, so the first buy changes nothing; after
        // "ShowAd 5000" cash is 5100, and buying leaves 4100.
        Type("ShowAd 5000", "buyButtonClicked");
        Assert.Equal(1, PlayerPrefs.GetInt("Bus3Status"));
        Assert.Equal("Owned", Shop.busPrice.text);
        Assert.Equal("4100 ", Shop.userCashText.text);
    }

    [Fact]
    public void SelectingOpensThePickerOnlyForAnOwnedBus()
    {
        Type("PlayButtonClicked", "busStatus 2", "SelectButtonClicked");
        Assert.True(Flow.busSelectionMenu.activeSelf);
        PlayerPrefs.SetInt("Bus2Status", 1);
        Type("SelectButtonClicked");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedBus"));
        Assert.False(Flow.busSelectionMenu.activeSelf);
        Assert.True(Picker.gameObject.activeSelf);
        Assert.Equal(2, Lines().Count(line => line == "Chartboost interstitial shown at MainMenu"));
    }

    [Fact]
    public void ShowAdAddsCash()
    {
        Type("PlayButtonClicked", "ShowAd 250");
        // The starting 100 plus 250.
        Assert.Equal("350 ", Shop.userCashText.text);
        Assert.Equal(350, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void UnlockAllOpensEveryBusAndLevelForGood()
    {
        Type("PlayButtonClicked", "unlockall", "unlockAllLevels");
        Assert.Equal("Owned", Shop.busPrice.text);
        Assert.All(Enumerable.Range(1, 6), bus => Assert.Equal(1, PlayerPrefs.GetInt("Bus" + bus + "Status")));
        Assert.All(Picker.locks, levelLock => Assert.False(levelLock.activeSelf));
        Program.Start();
        // The rebuilt picker reads the saved unlock, so the locks stay hidden.
        Assert.All(Picker.locks, levelLock => Assert.False(levelLock.activeSelf));
    }

    [Fact]
    public void PickerUnlocksSavedLevelsAndLoadsTheChosenOne()
    {
        PlayerPrefs.SetInt("total3Levels", 1);
        // Restarts so the picker is built again after the key is saved.
        Program.Start();
        Assert.Equal(new[] { false, true, false, true }, Picker.locks.Take(4).Select(l => l.activeSelf));
        Type("PlayButtonClicked", "SelectButtonClicked");
        Lines();
        Type("levelButtonClicked 3");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        // The Loading image shows before the scene line, because LoadScene prints its line only
        // after the level is built.
        Assert.Equal(new[] { "Loading shown", "3", "Scene Level1 loaded" }, Lines().Take(3));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void MusicFollowsTheMusicSetting(int music, bool plays)
    {
        PlayerPrefs.SetInt("Music", music);
        Program.Start();
        Assert.Equal(plays, Flow.bgMusic.GetComponent<AudioSource>().isPlaying);
    }
}
