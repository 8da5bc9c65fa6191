/*
 * Exercises the opening dialogue, the map reached from a sign, travel between areas and the random
 * encounters an area starts. The map loads as a second scene beside BasicLevel. The tests compare
 * the loaded scene list and the enabled state of movement and rain to see what opening the map
 * paused. Encounters are sampled over repeated visits because each visit picks one at random after
 * "seed 1".
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MapTests : Playing
{
    static string Timer => Named("RainTimer").GetComponent<Text>().text;

    /// <summary>
    /// Holding right for one second walks into the map sign.
    /// </summary>
    static void OpenMap() => Run("hold d 1");

    /// <summary>Blocks dropped by encounters, which fall from their prefab's place above x = 0.</summary>
    static int Dropped() => Object.FindObjectsOfType<Block>().Count(block => block.transform.position.x == 0);

    [Fact]
    public void SpaceStepsThroughTheOpeningDialogueAndClosesIt()
    {
        NewGame();
        DialogueManager dialogue = Find<DialogueManager>();
        string[] lines = Find<DialogueHolder>().dLines;
        Assert.True(dialogue.dBox.activeSelf);
        Assert.Equal(lines[0], dialogue.dText.text);

        // Each space press shows the next line; the press after the third line closes the box.
        Run("press space");
        Assert.Equal(lines[1], dialogue.dText.text);
        Run("press space");
        Assert.Equal(lines[2], dialogue.dText.text);
        Run("press space");
        Assert.False(dialogue.dBox.activeSelf);
        Assert.False(dialogue.dActive);
    }

    [Fact]
    public void TheMapSignOpensTheMapAndPausesThePlayerAndTheRainUntilHome()
    {
        NewGame();
        OpenMap();
        Assert.Equal(new[] { "BasicLevel", "Map" }, Loaded);
        Assert.False(Find<Movement>().enabled);
        Assert.False(Find<Rain>().enabled);
        Assert.True(Find<Rain>().GetComponent<ParticleSystem>().isPaused);
        // The timer text is captured while paused and must stay identical through five seconds.
        string paused = Timer;
        Run("wait 5");
        Assert.Equal(paused, Timer);

        Run("click Home Button", "wait 1");
        Assert.Equal(new[] { "BasicLevel" }, Loaded);
        Assert.True(Find<Movement>().enabled);
        Assert.False(Find<Rain>().GetComponent<ParticleSystem>().isPaused);
        // Takes the seconds field after the colon, so a paused "00:45" must read "00:44" after the
        // one-second wait.
        Assert.Equal(int.Parse(paused.Split(':')[1]) - 1, int.Parse(Timer.Split(':')[1]));
    }

    [Fact]
    public void TheMapTravelsToEachAreaAndSpaceComesBack()
    {
        NewGame();
        OpenMap();
        // Each area button replaces Map with that area, and space from the area brings Map back.
        foreach (string area in new[] { "Swamp", "Lake", "Forest", "Cave" })
        {
            Run($"click {area} Button");
            Assert.Equal(new[] { "BasicLevel", area }, Loaded);
            Run("wait 0.1", "press space", "wait 0.1");
            Assert.Equal(new[] { "BasicLevel", "Map" }, Loaded);
        }
    }

    [Fact]
    public void AnAreaStartsARandomEncounterWithItsTextAndEffect()
    {
        NewGame();
        OpenMap();
        VulnerableToAcidRain player = Find<VulnerableToAcidRain>();
        var seen = new System.Collections.Generic.HashSet<int>();
        // Makes up to 40 Lake visits, stopping as soon as all four encounter numbers have
        // appeared.
        for (int visit = 0; visit < 40 && seen.Count < 4; visit++)
        {
            int health = player.health;
            int blocks = Dropped();
            Run("click Lake Button", "wait 0.1");
            // Exactly one encounter object exists per visit, and its text is shown in the open
            // dialogue box.
            EncounterObject encounter = Assert.Single(Object.FindObjectsOfType<EncounterObject>());
            Assert.Equal(encounter.eText, encounter.EM.DM.dText.text);
            Assert.True(encounter.EM.DM.dBox.activeSelf);
            // Damage takes 200 health, healing adds 200 and other encounters leave it unchanged;
            // for example, 600 becomes 400 or 800.
            int expected = encounter.isDamageEncounter ? health - 200 : encounter.isHealingEncounter ? health + 200 : health;
            Assert.Equal(expected, player.health);
            // A block encounter drops one to three blocks at x = 0; any other encounter drops
            // none.
            Assert.InRange(Dropped() - blocks, encounter.isBlockEncounter ? 1 : 0, encounter.isBlockEncounter ? 3 : 0);
            seen.Add(encounter.eNumber);
            // Space closes the encounter dialogue before the next visit.
            Run("press space", "wait 0.1");
        }
        Assert.Equal(4, seen.Count);
    }
}
