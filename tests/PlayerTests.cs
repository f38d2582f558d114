/*
 * Moves the player in level 1 through a capped run into a wall, a jump, a wall slide and a wall
 * jump.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Game
{
    [Fact]
    public void ThePlayerRunsCappedJumpsSlidesAndWallJumps()
    {
        Open(1);
        var body = Get<Rigidbody2D>("Player");
        Engine.Down(KeyCode.LeftArrow);
        Wait(20);
        // Twenty frames of LeftArrow reach the speed cap of 10.
        Assert.Equal(-10, body.velocity.x);
        Assert.True(WaitUntil(() => Get<PlayerControls>("Player").onWallLeft, 60));
        Wait(60);
        Assert.InRange(Position("Main Camera").x, -4.6f, -4f);

        Engine.Down(KeyCode.Space);
        Wait(3);
        Engine.Up(KeyCode.Space);
        Assert.True(body.velocity.y > 0);
        Assert.True(WaitUntil(() => body.velocity.y < 0, 60));
        Wait();
        // Falling against the wall sets gravityScale to 2.
        Assert.Equal(2, body.gravityScale);

        Press(KeyCode.Space);
        // The wall jump pushes the player both right and up.
        Assert.True(body.velocity.x > 5 && body.velocity.y > 5);
    }
}
