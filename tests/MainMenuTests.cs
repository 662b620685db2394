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
        Assert.False(Picker.gameObject.activeSelf);
        Assert.True(Flow.bgMusic.GetComponent<AudioSource>().isPlaying);
        Type("PlayButtonClicked");
        Assert.Equal("100 ", Shop.userCashText.text);
    }
}
