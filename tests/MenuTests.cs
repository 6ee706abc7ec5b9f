/*
 * Drives the menu scenes through the Scenes helper, clicking buttons by name and reading back the
 * current scene, the GameData switches and the sprites. The constructor clears PlayerPrefs before
 * every test, so saved switches and grades do not carry over from one test to the next. The grade
 * saved under the key Level1 decides whether level 2 opens and how many of level 1's stars light.
 * The last test runs the example program and reads its console output.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The main menu, settings, level select and loading screens, from a first run of the game.
/// </summary>
public class MenuTests
{
    public MenuTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void MainMenuReadsTheSwitchesAndItsButtonsOpenTheirScreens()
    {
        Scenes.Load("StartSurface");
        Assert.True(GameData.isOnSound && GameData.isOnBgm);
        Scenes.Click("MoreGame");
        Assert.Equal("market://search?q=bus", Application.openedURL);
        Scenes.Click("Help");
        Assert.Equal("Help", Scenes.current);
        Scenes.Load("StartSurface");
        Scenes.Click("Setting");
        Assert.Equal("Setting", Scenes.current);
        Scenes.Load("StartSurface");
        // With StartSurfaceControl switched off, the StartGame click leaves the menu where it is.
        // With it on, the click plays the button's sound and opens ChooseLevel.
        GameObject.Find("StartSurfaceControl").SetActive(false);
        Scenes.Click("StartGame");
        Assert.Equal("StartSurface", Scenes.current);
        Scenes.Load("StartSurface");
        tk2dUIItem start = Scenes.Find<tk2dUIItem>("StartGame");
        Scenes.Click("StartGame");
        Assert.True(start.audio.isPlaying);
        Assert.Equal("ChooseLevel", Scenes.current);
    }

    [Fact]
    public void SettingsSaveTheSwitchesThatTheMainMenuReadsBack()
    {
        Scenes.Load("StartSurface");
        Scenes.Click("Setting");
        Scenes.Click("Sound");
        Scenes.Click("Music");
        // After one click on each switch from the cleared defaults, the sound knob sits at x 0.27
        // and the main camera's audio is muted.
        Assert.Equal(0.27f, Scenes.Find<tk2dSprite>("SoundKnob").transform.localPosition.x);
        Assert.True(Camera.main.audio.mute);
        Scenes.Click("Back");
        // A new run of the game starts from GameData's defaults and reads the saved switches.
        GameData.isOnSound = GameData.isOnBgm = true;
        Scenes.Load("StartSurface");
        Assert.False(GameData.isOnSound || GameData.isOnBgm);
        Assert.True(Camera.main.audio.mute);

        Scenes.Click("Setting");
        Scenes.Click("Sound");
        // Escape, released for one frame, leaves settings and still saves the switch: the main
        // menu reads sound as on again, although GameData was set off before loading.
        Input.keyUp = KeyCode.Escape;
        Scenes.Frames(1);
        GameData.isOnSound = false;
        Scenes.Load("StartSurface");
        Assert.True(GameData.isOnSound);
    }

    [Fact]
    public void AnOpenLevelLoadsThroughTheLoadingScreen()
    {
        Scenes.Load("StartSurface");
        Scenes.Click("StartGame");
        // Before Settle, the Loading scene and its Loading(Clone) object are up. After it, level 1
        // is the current scene.
        Scenes.Find<tk2dUIItem>("Button_1").Click();
        Assert.NotNull(GameObject.Find("Loading(Clone)"));
        Assert.Equal("Loading", Application.loadedLevelName);
        Scenes.Settle();
        Assert.Equal(1, GameData.currentLevel);
        Assert.Equal("Level1", Scenes.current);
    }

    [Fact]
    public void ALevelOpensOnlyAfterAGradeAboveZeroOnThePreviousOne()
    {
        // At grade 0, level 2 stays closed: One2 is hidden, its lock is at full scale and a click
        // on its button stays in ChooseLevel. Grade 1 opens it.
        PlayerPrefs.SetInt("Level1", 0);
        Scenes.Load("ChooseLevel");
        Assert.False(Scenes.Find<tk2dSprite>("One2").renderer.enabled);
        Assert.Equal(1, Scenes.Find<tk2dSprite>("Lock2").transform.localScale.x);
        Scenes.Click("Button_2");
        Assert.Equal("ChooseLevel", Scenes.current);

        PlayerPrefs.SetInt("Level1", 1);
        Scenes.Load("ChooseLevel");
        Assert.True(Scenes.Find<tk2dUIItem>("Button_2").enabled);
        Assert.Equal(0, Scenes.Find<tk2dSprite>("Lock2").transform.localScale.x);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void AGradeLightsThatManyStars(int grade)
    {
        PlayerPrefs.SetInt("Level1", grade);
        Scenes.Load("ChooseLevel");
        string[] stars = { "Star1_1", "Star2_1", "Star3_1" };
        // A star counts as lit when its spriteId is 1.
        Assert.Equal(grade, stars.Count(star => Scenes.Find<tk2dSprite>(star).spriteId == 1));
    }

    [Fact]
    public void TheDebugBuildOpensEveryLevel()
    {
        // The flag is reset right after loading, so the opened buttons must be set while the scene
        // loads.
        GameData.isDebugVersion = true;
        Scenes.Load("ChooseLevel");
        GameData.isDebugVersion = false;
        Assert.True(Scenes.Find<tk2dUIItem>("Button_2").enabled);
        Assert.True(Scenes.Find<tk2dSprite>("One2").renderer.enabled);
    }

    [Fact]
    public void TheExamplePlaysEveryScreen()
    {
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        Program.Main();
        System.Console.SetOut(console);
        Assert.Contains("win True", output.ToString());
        Assert.Contains("game over True", output.ToString());
    }
}
