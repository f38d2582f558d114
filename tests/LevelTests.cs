/*
 * Checks level timers: level 1 counts up, stops at the win and keeps only a faster time, and level
 * 2 counts down and reloads.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
    [Fact]
    public void BothPickupsStopTheTimerAndSaveTheBestTime()
    {
        var controller = Open(1);
        Assert.Equal(45, Camera.main.fieldOfView);
        Wait(30);
        Assert.InRange(controller.timer, 0.5f, 0.55f);

        Win(controller);
        var time = controller.timer;
        Wait(10);
        // Ten more frames leave the timer unchanged, because it stopped at the win.
        Assert.Equal(time, controller.timer);
        Assert.Equal(time, PlayerPrefs.GetFloat("Level1"));

        Press(KeyCode.Escape);
        Wait();
        Assert.Equal(0, Scene);
        Assert.Equal(time.ToString(), Text("Level1Best"));
    }

    [Fact]
    public void ASlowerFinishKeepsTheSavedBest()
    {
        PlayerPrefs.SetFloat("Level1", 1);
        Win(Open(1));
        Assert.Equal(1, PlayerPrefs.GetFloat("Level1"));
    }

    [Fact]
    public void ACountdownLevelCountsDownAndReloadsWhenRestartedOrRunOut()
    {
        var controller = Open(2);
        Wait(60);
        // Thirty frames gave about 0.5 s in level 1, so sixty frames bringing this timer to about
        // 29 means it started near 30.
        Assert.InRange(controller.timer, 28.9f, 29.1f);

        Press(KeyCode.R);
        Wait();
        var reloaded = Get<LevelController>("LevelController");
        // R reloads the scene, so the controller is a new object while the build index stays 2.
        Assert.NotSame(controller, reloaded);
        Assert.Equal(2, Scene);

        // A timer just above zero runs out within two frames, which also reloads the level.
        reloaded.timer = 0.01f;
        Wait(2);
        Assert.NotSame(reloaded, Get<LevelController>("LevelController"));
        Assert.Equal(2, Scene);
    }
}
