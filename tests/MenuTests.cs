// Menus, options, music and scene loading.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Build index of the active scene. A load made while no frame runs happens at once, so this
    /// can be read straight after a LoadScene call.
    /// </summary>
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void MainMenuButtons()
    {
        bool quit = false;
        // In this engine Quit only raises quitting, so the flag records that QuitGame reached
        // Application.Quit.
        Application.quitting += () => quit = true;
        MainMenuController menu = Of<MainMenuController>("Menu");
        menu.OptionsMenuOpen();
        menu.OptionsButtonGUIOff();
        Assert.True(O("OptionsMenu").activeSelf);
        Assert.False(O("OptionsButton").activeSelf);
        menu.OptionsMenuClose();
        menu.OptionsButtonGUIOn();
        Assert.False(O("OptionsMenu").activeSelf);
        Assert.True(O("OptionsButton").activeSelf);
        menu.PlayMouseOverSound();
        Assert.True(Of<AudioSource>("Menu").isPlaying);
        // The mouse-over sound must be shorter than 0.12 seconds: the stub's isPlaying turns false
        // once a clip's length has passed.
        Engine.Run(0.12f);
        Assert.False(Of<AudioSource>("Menu").isPlaying);
        menu.PlayMouseClickSound();
        Assert.True(Of<AudioSource>("Menu").isPlaying);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        menu.QuitGame();
        Assert.True(quit);
        // Quitting is expected to drop the saved level as well.
        Assert.False(PlayerPrefs.HasKey("CurrentLevel"));
        Of<MainMenuController>("Menu").LoadScene(1);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void ContinueShowsOnlyForASavedLevelAboveOne()
    {
        // The shared setup deleted CurrentLevel before loading the menu, so Continue starts
        // hidden.
        Assert.False(O("ContinueButton").activeSelf);
        PlayerPrefs.SetInt("CurrentLevel", 1);
        // Reloading the menu and running a frame lets it read the saved level again; level 1
        // counts as no progress, while level 2 shows Continue and loads scene 2.
        Scenes.Load(0);
        Engine.Run(0.02f);
        Assert.False(O("ContinueButton").activeSelf);
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Scenes.Load(0);
        Engine.Run(0.02f);
        Assert.True(O("ContinueButton").activeSelf);
        Of<MainMenuController>("Menu").LoadContinue();
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void HudOptionsFreezeThePlayer()
    {
        Scenes.Load(1);
        HUDMenuController hud = Of<HUDMenuController>("HUD");
        // The first call opens the options; the frame run before the check is needed before the
        // player is reported as frozen.
        hud.OptionsMenuOpenClose();
        Engine.Run(0.02f);
        Assert.False(Of<PlayerController>("Player").Controllable);
        hud.OptionsMenuOpenClose();
        Assert.False(O("OptionsMenu").activeSelf);
        Assert.True(Of<PlayerController>("Player").Controllable);
        hud.OptionsMenuOpenClose();
        Assert.True(O("OptionsMenu").activeSelf);
        // The second run of frames lets the player settle at x 0 first, so a half-second hold of d
        // that leaves x at 0, to two decimals, shows the keys are ignored while the options are
        // open.
        Engine.Run(1);
        Hold("d", 0.5f);
        Assert.Equal(0, Player.transform.position.x, 2);
        hud.OptionsMenuOpenClose();
        Hold("d", 0.5f);
        Assert.True(Player.transform.position.x > 1);
        hud.LoadScene(0);
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void VolumeOptionsShowAndSetTheMixer()
    {
        Scenes.Mixer.SetFloat("MasterVolume", 0);
        Scenes.Mixer.SetFloat("MusicVolume", -10);
        Scenes.Mixer.SetFloat("SFXVolume", -20);
        Of<MainMenuController>("Menu").OptionsMenuOpen();
        Engine.Run(0.02f);
        // Each text shows the mixer level plus 80: 0, -10 and -20 read 80, 70 and 60. The slider
        // holds the raw level, so -10 here, and setting it to -30 shows 50 and writes -30 to the
        // mixer.
        Assert.Equal(new[] { "80", "70", "60" }, new[] { "MasterText", "MusicText", "SFXText" }.Select(name => Of<Text>(name).text));
        Assert.Equal(-10, Of<Slider>("MusicSlider").value);
        Of<Slider>("MasterSlider").value = -30;
        Assert.Equal("50", Of<Text>("MasterText").text);
        Scenes.Mixer.GetFloat("MasterVolume", out float master);
        Assert.Equal(-30, master);
        // A reset puts every one of the three levels back to 0, which each text shows as 80.
        Of<OptionsMenu>("OptionsMenu").ResetDefaultValues();
        foreach (string part in new[] { "Master", "Music", "SFX" })
        {
            Assert.Equal("80", Of<Text>(part + "Text").text);
            Scenes.Mixer.GetFloat(part + "Volume", out float level);
            Assert.Equal(0, level);
        }
    }

    [Fact]
    public void LevelMusicLivesOnUntilTheMainMenu()
    {
        Scenes.Load(1);
        Engine.Run(0.02f);
        LevelMusicController music = LevelMusicController.Instance;
        Assert.True(music != null);
        // Loading Level1 again builds a second Music object; after a frame that duplicate is gone
        // and the first controller is still the instance.
        Scenes.Load(1);
        GameObject copy = O("Music");
        Engine.Run(0.02f);
        Assert.True(copy == null);
        Assert.Same(music, LevelMusicController.Instance);
        // The music survives a move to Level2 and is only destroyed, with Instance cleared, on the
        // main menu.
        Scenes.Load(2);
        Engine.Run(0.02f);
        Assert.True(music != null);
        Scenes.Load(0);
        Engine.Run(0.02f);
        Assert.True(music == null);
        Assert.True(LevelMusicController.Instance == null);
    }

    [Fact]
    public void LoadLevelByIndexOrNameOnlyFromTheBuildList()
    {
        Utilities.LoadLevel(2);
        Assert.Equal(2, Scene);
        Utilities.LoadLevel("Level1");
        Assert.Equal(1, Scene);
        // Indexes 3 and -1 and the name Level9 are all outside the build list; the frame run
        // afterwards shows none of them was loaded late either, so Level1 stays active.
        Utilities.LoadLevel(3);
        Utilities.LoadLevel(-1);
        Utilities.LoadLevel("Level9");
        Engine.Run(0.02f);
        Assert.Equal(1, Scene);
    }
}
