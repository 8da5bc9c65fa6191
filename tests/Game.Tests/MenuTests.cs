/*
 * Checks the main menu's three buttons, the intro's timing and its escape skip, and the game-over
 * screen's return to the menu. Program.Start resets to a fresh menu between steps.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Playing
{
    [Fact]
    public void MenuStartsIntroAlonePreparedOrQuits()
    {
        Run("click New Game");
        Assert.Equal(new[] { "Intro" }, Loaded);

        Program.Start();
        Run("click Prepared");
        Assert.Equal(new[] { "Prepared" }, Loaded);

        Program.Start();
        Run("click Quit");
        Assert.True(Application.HasQuit);
    }

    [Fact]
    public void IntroLoadsLevelAfterItsAnimationOrOnEscape()
    {
        // The intro is still loaded at 2.9 seconds and gone by 3.1.
        Run("click New Game", "wait 2.9");
        Assert.Equal(new[] { "Intro" }, Loaded);
        Run("wait 0.2");
        Assert.Equal(new[] { "BasicLevel" }, Loaded);

        Program.Start();
        Run("click New Game", "press escape");
        Assert.Equal(new[] { "BasicLevel" }, Loaded);
    }

    [Fact]
    public void NoHealthEndsTheGameAndRestartGoesBackToTheMenu()
    {
        NewGame();
        // Negative health ends the game within 0.1 seconds.
        Find<VulnerableToAcidRain>().health = -5;
        Run("wait 0.1");
        Assert.Equal(new[] { "GameOver" }, Loaded);

        Run("click Restart");
        Assert.Equal(new[] { "Main Menu" }, Loaded);
    }
}
