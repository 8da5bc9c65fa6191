/*
 * Follows the acid-rain cycle over simulated time. A timer counts down from a minute, and the
 * storm that follows turns the timer red, starts rain emission, fades clouds from happy to sad and
 * crossfades two music tracks. When the storm ends, the timer restarts at whole minutes and
 * everything fades back. Other tests check the health cost of rain, cloud spacing, drift and
 * removal, and background scrolling tied to time and to the player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class WeatherTests : Playing
{
    static Text Timer => Named("RainTimer").GetComponent<Text>();

    static CloudController[] Clouds => Object.FindObjectsOfType<CloudController>();

    [Fact]
    public void TheTimerCountsDownToTheFirstStorm()
    {
        NewGame();
        Run("wait 1");
        // One second into the countdown the timer shows 00:59; 50 more seconds leave 00:09.
        Assert.Equal("00:59", Timer.text);
        Assert.Equal((Color)new Color32(127, 191, 0, 255), Timer.color);
        Run("wait 50");
        Assert.Equal("00:09", Timer.text);
    }

    [Fact]
    public void AStormRainsDarkensTheCloudsAndSwapsTheMusicUntilItEnds()
    {
        NewGame();
        // Very large health keeps the player alive through a whole storm.
        Find<VulnerableToAcidRain>().health = 1000000;
        AudioSource[] music = Find<MusicManager>().gameObject.GetComponents<AudioSource>();
        // The countdown from 60 ends before 61 seconds, so rain has started.
        Run("wait 61");
        Assert.Equal("RAIN", Timer.text);
        Assert.Equal(Color.red, Timer.color);
        Assert.True(Find<Rain>().GetComponent<ParticleSystem>().enableEmission);

        Run("wait 6");
        // Six seconds into the storm the fades are complete: sad sprites are opaque, happy ones
        // transparent, the first track is near silent and the second near full.
        Assert.All(Clouds, cloud => Assert.Equal(1, cloud.SadClouds.color.a, 1));
        Assert.All(Clouds, cloud => Assert.Equal(0, cloud.HappyClouds.color.a, 1));
        Assert.InRange(music[0].volume, 0, 0.1f);
        Assert.InRange(music[1].volume, 0.9f, 1);

        int count = Clouds.Length;
        // Steps frame by frame until the cloud count changes, plus one frame, then expects the
        // last cloud found to start out already sad.
        while (Clouds.Length == count)
        {
            Run("wait 0.0167");
        }
        Run("wait 0.0167");
        CloudController newest = Clouds.Last();
        Assert.Equal(0, newest.HappyClouds.color.a);
        Assert.Equal(1, newest.SadClouds.color.a);

        // Polls once a second, for at most a minute, until the timer leaves RAIN.
        for (int second = 0; second < 60 && Timer.text == "RAIN"; second++)
        {
            Run("wait 1");
        }
        // The next countdown starts at three to nine whole minutes.
        Assert.Matches("^0[3-9]:00$", Timer.text);
        Assert.False(Find<Rain>().GetComponent<ParticleSystem>().enableEmission);
        Run("wait 6");
        Assert.All(Clouds, cloud => Assert.Equal(1, cloud.HappyClouds.color.a, 1));
        Assert.InRange(music[0].volume, 0.9f, 1);
        Assert.InRange(music[1].volume, 0, 0.1f);
    }

    [Fact]
    public void EachRainHitCostsOneHealthUntilTheGameIsOver()
    {
        NewGame();
        VulnerableToAcidRain player = Find<VulnerableToAcidRain>();
        Run("wait 61");
        int health = player.health;
        Run("wait 1");
        // Each rain hit costs one health, which comes to 60 in this second.
        Assert.Equal(health - 60, player.health);

        // At that rate, 17 more seconds take about 1020 health, enough to reach GameOver.
        Run("wait 17");
        Assert.Equal(new[] { "GameOver" }, Loaded);
    }

    [Fact]
    public void CloudsStandApartDriftRightKeepComingAndGoAtTheKillBox()
    {
        NewGame();
        CloudManager manager = Find<CloudManager>();
        float[] xs = Clouds.Select(cloud => cloud.transform.position.x).OrderBy(x => x).ToArray();
        // Takes gaps between sorted neighbours and drops near-zero gaps from clouds sharing a
        // position; one gap fewer than NumClouds must remain, each within Gap ± Variation.
        float[] gaps = xs.Skip(1).Zip(xs, (next, x) => next - x).Where(gap => gap > 0.01f).ToArray();
        Assert.Equal(manager.NumClouds - 1, gaps.Length);
        Assert.All(gaps, gap => Assert.InRange(gap, manager.Gap - manager.Variation, manager.Gap + manager.Variation));

        CloudController last = Clouds.OrderBy(cloud => cloud.transform.position.x).Last();
        float x = last.transform.position.x;
        int count = Clouds.Length;
        Run("wait 1");
        // The rightmost cloud drifts one unit per second.
        Assert.Equal(x + 1, last.transform.position.x, 2);

        Run("wait 10");
        Assert.True(Clouds.Length > count);
        // Total waiting is 1 + 10 + (59 − x) = 70 − x seconds, so at one unit per second the cloud
        // reaches x = 70 and must be destroyed there; Unity's == null then holds.
        Run($"wait {59 - x}");
        Assert.True(last == null);
    }

    [Fact]
    public void BackgroundsScrollFollowThePlayerAndTurn()
    {
        NewGame();
        Transform turning = Named("BackgroundRotation").transform;
        float angle = turning.rotation.eulerAngles.z;
        Run("hold d 0.5");
        Background background = Find<Background>();
        // The background offset tracks elapsed time times its speed, whatever the player does.
        Assert.Equal(Time.time * background.speed, background.GetComponent<Renderer>().material.mainTextureOffset.x, 4);

        paralax parallax = Find<paralax>();
        Vector3 player = Player.transform.position;
        // The parallax texture offset follows the player's x scaled by ratioX, and its height sits
        // 2.4 above the player.
        Assert.Equal(player.x * parallax.ratioX, parallax.GetComponent<MeshRenderer>().material.mainTextureOffset.x, 4);
        Assert.Equal(player.y + 1 + 1.4f, parallax.transform.position.y, 4);

        // The rotation grows by 30 times BackgroundRotation.speed over the half-second hold.
        Assert.Equal(angle + 30 * Find<BackgroundRotation>().speed, turning.rotation.eulerAngles.z, 3);
    }
}
