/*
 * Checks level 1's gadgets by holding and releasing arrow keys and running frames, through the
 * Open, Wait, WaitUntil, Press, Find, Position, Get and Win helpers inherited from Game. Each
 * WaitUntil passes when its condition holds within the given number of frames, which the
 * Assert.True calls check.
 */
using UnityEngine;
using Xunit;

public class GadgetTests : Game
{
    [Fact]
    public void TheDoorStopsThePlayerUntilTheButtonIsTouched()
    {
        Open(1);
        Engine.Down(KeyCode.RightArrow);
        // Jumps over the button, so the door is still there.
        Assert.True(WaitUntil(() => Position("Player").x > 10.5f, 100));
        Press(KeyCode.Space);
        Wait(120);
        Assert.NotNull(Find("Door"));
        // Door centre 20 less its half width 0.5 and the player's radius 0.5 leaves the player's
        // centre at 19.
        Assert.InRange(Position("Player").x, 18.5f, 19.5f);

        Engine.Up(KeyCode.RightArrow);
        Engine.Down(KeyCode.LeftArrow);
        Assert.True(WaitUntil(() => Find("Door") == null, 100));
        Engine.Up(KeyCode.LeftArrow);
        Engine.Down(KeyCode.RightArrow);
        // Past 21, the player's left edge has cleared the door's right edge at 20.5.
        Assert.True(WaitUntil(() => Position("Player").x > 21, 200));
    }

    [Fact]
    public void TheSpeedBoostRaisesTheCapForFourSeconds()
    {
        Open(1);
        var controls = Get<PlayerControls>("Player");
        Engine.Down(KeyCode.RightArrow);
        Assert.True(WaitUntil(() => Find("SpeedBoost") == null, 100));
        // The boost doubles the cap from 10 to 20.
        Assert.Equal(20, controls.maxSpeed);
        Assert.True(WaitUntil(() => Get<Rigidbody2D>("Player").velocity.x > 15, 30));
        Wait(220);
        Assert.Equal(20, controls.maxSpeed);
        Wait(20);
        Assert.Equal(10, controls.maxSpeed);
    }

    [Fact]
    public void ThePlatformGoesToAndFro()
    {
        Open(1);
        Assert.True(WaitUntil(() => Position("Platform").x > 44.9f, 250));
        Assert.True(WaitUntil(() => Position("Platform").x < 35.1f, 250));
        Wait(10);
        Assert.True(Position("Platform").x > 35.1f);
    }

    [Fact]
    public void TheThreatRisesToThePlayerAndReloadsUntilTheLevelIsWon()
    {
        var controller = Open(1);
        // A reload builds a new LevelController, so the old one still holds the time at which the
        // threat reached the player.
        Assert.True(WaitUntil(() => Get<LevelController>("LevelController") != controller, 1300));
        Assert.InRange(controller.timer, 19.9f, 20.1f);

        controller = Get<LevelController>("LevelController");
        Wait();
        // After the win, the threat stops rising and touching it no longer reloads the level.
        Win(controller);
        var threat = Find("Threat").transform;
        var stopped = threat.position.y;
        Wait(10);
        Assert.Equal(stopped, threat.position.y);
        threat.position = Position("Player");
        Wait(10);
        Assert.Same(controller, Get<LevelController>("LevelController"));
    }

    [Fact]
    public void AColliderNotTaggedPlayerSetsOffNoGadget()
    {
        var controller = Open(1);
        // Crates on the boost, the pickup, the button and, below the ground, in the threat.
        foreach (var (x, y) in new[] { (5f, 0.5f), (10f, 0.5f), (15f, 0.5f), (40f, -15f) })
        {
            var crate = new GameObject("Crate");
            crate.transform.position = new Vector3(x, y, 0);
            // Kinematic, so the crates stay in place; each has a body, so the trigger step sends
            // them OnTriggerEnter2D.
            crate.AddComponent<Rigidbody2D>().isKinematic = true;
            crate.AddComponent<BoxCollider2D>();
        }
        Wait(10);
        Assert.NotNull(Find("SpeedBoost"));
        Assert.NotNull(Find("Pickup1"));
        Assert.NotNull(Find("Door"));
        Assert.Equal(0, controller.winAmount);
        Assert.Same(controller, Get<LevelController>("LevelController"));
    }
}
