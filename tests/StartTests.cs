using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starting the game, driven as the example does.</summary>
public class StartTests
{
    [Fact]
    public void StartTheGame()
    {
        Scenes.Boot(Play.Prefs);
        var loading = Play.Get<UILoadingPanel>();
        // Runs partway, so the loading bar has started filling before the panel closes.
        Host.Run(0.7f);
        Assert.True(loading.fillImage.fillAmount > 0);
        Host.Run(3);
        // Unity's == treats a destroyed object as null, so this checks the loading panel was
        // destroyed.
        Assert.True(loading == null);
        var intro = Play.Get<Spineshijian>();
        Assert.True(intro.Play.activeSelf && intro.Facebook.activeSelf);
        // The current word must be the entry at the play level's index.
        Assert.Equal(LevelManager.instance.listAllLevelChars[GameData.playLevel], LevelManager.instance.CurWord);
        Assert.Contains("Wheel: ", Play.Do("show"));
    }
}
