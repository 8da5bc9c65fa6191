/*
 * Drives a new game with typed play commands and checks how the player responds. Walking sets
 * horizontal velocity, facing and the moving animation. A jump rises about a block and gives no
 * extra lift in the air. The ladder lifts the player and lets them climb, and health drives both
 * the on-screen text and the movement speed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Playing
{
    static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

    static bool Animated(string name) => Player.GetComponent<Animator>().GetBool(name);

    [Fact]
    public void WalkingFollowsTheKeysAtMovementsSpeed()
    {
        NewGame();
        Run("hold d 0.5");
        // 500/60 ≈ 8.333 units per second; the x position after the half-second hold is 29 steps
        // of that velocity times Time.deltaTime.
        Assert.Equal(500 / 60f, Body.velocity.x, 3);
        Assert.Equal(29 * 500 / 60f * Time.deltaTime, Player.transform.position.x, 3);
        Assert.False(Player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(Animated("moving"));

        Run("hold a 0.2");
        Assert.Equal(-500 / 60f, Body.velocity.x, 3);
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX);

        Run("wait 0.1");
        // With no key held, velocity drops straight to zero and the moving flag clears.
        Assert.Equal(0, Body.velocity.x);
        Assert.False(Animated("moving"));
    }

    [Fact]
    public void JumpingLiftsAboutABlockOnceUntilLanding()
    {
        NewGame();
        Run("press w", "wait 0.2");
        Assert.True(Animated("jump"));
        float rising = Body.velocity.y;
        Run("press w");
        // A second press while rising must add no lift, so vertical velocity only falls.
        Assert.True(Body.velocity.y < rising);

        float top = 0;
        // Sixty single frames, about one second, cover both the peak and the landing.
        for (int i = 0; i < 60; i++)
        {
            Run("wait 0.0167");
            top = System.Math.Max(top, Player.transform.position.y);
        }
        // The player starts at y = 0.5, so the peak must sit 0.9 to 1.3 above that.
        Assert.InRange(top - 0.5f, 0.9f, 1.3f);
        Assert.Equal(0.5f, Player.transform.position.y, 3);
        Assert.False(Find<Movement>().jump);

        Run("press w", "wait 0.2");
        // After landing the jump flag is clear, so another press lifts again.
        Assert.True(Player.transform.position.y > 1);
    }

    [Fact]
    public void OnTheLadderThePlayerDriftsUpAndClimbs()
    {
        NewGame();
        // A one-second walk left reaches the ladder.
        Run("hold a 1");
        float y = Player.transform.position.y;
        Run("wait 0.5");
        Assert.True(Player.transform.position.y > y);

        y = Player.transform.position.y;
        Run("hold w 1");
        // Holding up for one second climbs about 3 units; holding down for half a second then
        // descends 1.35 to 1.5.
        Assert.InRange(Player.transform.position.y - y, 2.9f, 3.1f);

        y = Player.transform.position.y;
        Run("hold s 0.5");
        Assert.InRange(Player.transform.position.y - y, -1.5f, -1.35f);
    }

    [Fact]
    public void HealthTextShowsHealthAndSetsTheSpeed()
    {
        NewGame();
        VulnerableToAcidRain health = Find<VulnerableToAcidRain>();
        Text text = Named("HealthText").GetComponent<Text>();
        // Each row pairs a health value with its expected speed and text colour: 600 gives 500,
        // 300 gives 450 and 50 gives 400.
        var expected = new[] { (600, 500, new Color32(200, 255, 0, 255)), (300, 450, new Color32(200, 150, 0, 255)), (50, 400, new Color32(200, 25, 0, 255)) };
        foreach ((int points, int speed, Color32 color) in expected)
        {
            health.health = points;
            // One frame lets the text and speed catch up with the new health.
            Run("wait 0.0167");
            Assert.Equal(points.ToString(), text.text);
            Assert.Equal(speed, Find<Movement>().Speed);
            Assert.Equal((Color)color, text.color);
        }
    }
}
