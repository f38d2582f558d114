/*
 * Plays gauntlet mode from the menu: one test runs all eight levels in order and checks the
 * results scene, and the other ends a run with Escape.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GauntletTests : Game
{
    [Fact]
    public void AWholeRunWithASkipShowsTheSplitsAndSavesTheTotal()
    {
        // CreateGauntlet starts the run, and two frames let level 1 load.
        var gauntlet = Get<GauntletManager>("GauntletManager");
        gauntlet.CreateGauntlet();
        Wait(2);
        for (int level = 1; level <= 8; level++)
        {
            Assert.Equal(level, Scene);
            // Level 3 is left by pressing T instead of being won, yet its split must still be
            // positive.
            if (level == 3) Press(KeyCode.T);
            else Engine.Down(KeyCode.RightArrow);
            // 300 frames is only a cap; the wait stops as soon as the build index changes.
            Assert.True(WaitUntil(() => Scene != level, 300));
            Engine.Up(KeyCode.RightArrow);
            Wait();
        }

        Assert.Equal(9, Scene);
        Assert.Equal("Level 3: " + gauntlet.level3Time, Text("Level3Split"));
        Assert.Equal("Total: " + gauntlet.gauntletTimer, Text("TotalTime"));
        var splits = new[] { gauntlet.level1Time, gauntlet.level2Time, gauntlet.level3Time, gauntlet.level4Time, gauntlet.level5Time, gauntlet.level6Time, gauntlet.level7Time, gauntlet.level8Time };
        Assert.All(splits, split => Assert.True(split > 0));
        // The splits must add up to the total to three decimal places, which allows for float
        // rounding.
        Assert.Equal(gauntlet.gauntletTimer, splits.Sum(), 3);
        Assert.Equal(gauntlet.gauntletTimer, PlayerPrefs.GetFloat("Gauntlet"));

        Get<GauntletMenu>("GauntletMenu").LoadMenu();
        Wait(2);
        Assert.Equal(0, Scene);
        Assert.Equal(gauntlet.gauntletTimer.ToString(), Text("GauntletBest"));
    }

    [Fact]
    public void EscapeEndsTheRun()
    {
        // On the menu, with no run going, Escape leaves the manager there to start one.
        Press(KeyCode.Escape);
        Wait();
        Get<GauntletManager>("GauntletManager").CreateGauntlet();
        Wait(2);
        Press(KeyCode.Escape);
        Wait();
        Assert.Equal(0, Scene);

        // A level opened from the menu after the run has ended stays loaded once won, and no
        // manager is left.
        Win(Open(1));
        Wait(2);
        Assert.Equal(1, Scene);
        Assert.Null(Find("GauntletManager"));
    }
}
