/*
 * Checks the main menu: best times read from saved prefs, each level button opening its level,
 * reset clearing scores and settings, and applied slider values reaching the next level.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void LevelButtonsOpenTheirLevelsAndTheMenuShowsBestTimes()
    {
        PlayerPrefs.SetFloat("Level3", 12.5f);
        PlayerPrefs.SetFloat("Gauntlet", 99);
        // LoadData is called again because the prefs were set after the menu had loaded.
        Get<LevelManager>("LevelManager").LoadData();
        Assert.Equal("12.5", Text("Level3Best"));
        // A level with nothing saved shows 0.
        Assert.Equal("0", Text("Level1Best"));
        Assert.Equal("99", Text("GauntletBest"));

        for (int level = 1; level <= 8; level++)
        {
            Assert.Equal(level, Open(level).levelCount);
            Assert.Equal(level, Scene);
            Press(KeyCode.Escape);
            Wait();
        }
    }

    [Fact]
    public void ResetClearsScoresAndSettings()
    {
        PlayerPrefs.SetFloat("Level1", 5);
        PlayerPrefs.SetFloat("FOV", 60);
        Get<LevelManager>("LevelManager").ResetScore();
        Assert.Equal("0", Text("Level1Best"));
        // ResetScore clears the FOV setting as well as the level times.
        Assert.Equal(0, PlayerPrefs.GetFloat("FOV"));
    }

    [Fact]
    public void AppliedSettingsAreUsedByTheNextLevel()
    {
        Wait(10);
        Get<Slider>("FovSlider").value = 60.4f;
        Get<Slider>("FpsSlider").value = 30;
        Get<Slider>("CharacterSlider").value = 2;
        // The label rounds the slider to a whole number (60.4 shows "60"), but the camera later
        // gets the unrounded 60.4.
        Assert.Equal("60", Text("FovValue"));
        Assert.Equal("30", Text("FpsValue"));
        Assert.Equal("Character2", Get<Image>("Character").sprite.name);
        // However long the menu has been open, a change runs its handler once.
        var handlers = typeof(UnityEvent<float>).GetField("calls", BindingFlags.NonPublic | BindingFlags.Instance);
        // The delegate in the event's nonpublic calls field must hold exactly one handler.
        Assert.Single(((Delegate)handlers.GetValue(Get<Slider>("FovSlider").onValueChanged)).GetInvocationList());

        var menu = Get<MenuController>("MenuController");
        menu.ApplyFov();
        menu.ApplyFPS();
        menu.ApplySprite();
        Open(1);
        Assert.Equal(60.4f, Camera.main.fieldOfView);
        // The base constructor set targetFrameRate to 0, so a value of 30 here can only come from
        // the applied setting.
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal("Character2", Get<SpriteRenderer>("Player").sprite.name);
    }
}
