/*
 * Checks the blocks through scripted play from the Playing base: the generator's laying, each
 * kind's mass, dragging by force and by spring, gluing with space and breaking with e, the push
 * sensors, the standing assist and the win. Most tests start from Prepared, which they expect to
 * lay one clone of each kind 2 apart from x 9 to 17. They then add blocks with Drop, drive input
 * through Run and read results through FindObjectsOfType, so they see only live objects in loaded
 * scenes.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class BlockTests : Playing
{
    /// <summary>
    /// In alphabetical order, which is also the order of the prepared row along x and of the masses
    /// in EachKindHasItsMass.
    /// </summary>
    static readonly string[] Kinds = { "Metal", "Plastic", "RustyMetal", "Stone", "Wood" };

    /// <summary>
    /// Instantiate names each copy after its root with (Clone) added, so this keeps the laid blocks
    /// and leaves out the ones that were not cloned.
    /// </summary>
    static Block[] Copies => Object.FindObjectsOfType<Block>().Where(block => block.name.EndsWith("(Clone)")).ToArray();

    static Block Copy(string kind) => Copies.First(block => block.name == kind + "(Clone)");

    [Fact]
    public void GeneratorLaysBlocksOutsideTheClearZoneAndMoreAsThePlayerGoes()
    {
        NewGame();
        ObjectGenerator generator = Find<ObjectGenerator>();
        Bounds zone = generator.SpaceshipClearZone.bounds;
        Assert.Equal(generator.StartingNumber, Copies.Length);
        Assert.All(Copies, block => Assert.Contains(block.name.Replace("(Clone)", ""), Kinds));
        // The comparisons are strict, so a block exactly on an edge of the clear zone counts as
        // outside.
        Assert.All(Copies, block => Assert.False(block.transform.position.x > zone.min.x && block.transform.position.x < zone.max.x));
        Assert.Single(Object.FindObjectsOfType<Satellite>());

        Block[] laid = Copies;
        Run("hold a 0.8");
        Assert.True(generator.MinX < -10);
        Block[] added = Copies.Except(laid).ToArray();
        Assert.NotEmpty(added);
        Assert.All(added, block => Assert.True(block.transform.position.x < -10));
    }

    [Fact]
    public void PreparedLaysOneBlockOfEachKindInARow()
    {
        Prepared();
        Assert.Equal(Kinds.Select(kind => kind + "(Clone)"), Copies.OrderBy(block => block.transform.position.x).Select(block => block.name));
        Assert.Equal(new[] { 9f, 11, 13, 15, 17 }, Copies.Select(block => block.transform.position.x).OrderBy(x => x));
    }

    [Fact]
    public void EachKindHasItsMass()
    {
        Prepared();
        float[] masses = { 1.5f, 0.75f, 2.5f, 2, 1 };
        Assert.Equal(masses, Kinds.Select(kind => Copy(kind).GetComponent<Rigidbody2D>().mass));
    }

    [Fact]
    public void DraggingByForcePullsAtMostMaxDistanceTimesStrengthUntilLetGoOrThePlayer()
    {
        Prepared();
        Rigidbody2D metal = Copy("Metal").GetComponent<Rigidbody2D>();
        Run("mouse 9 0.5", "down", "mouse 9 10.5", "wait 0.0167");
        float before = metal.velocity.y;
        Run("wait 0.0167");
        // The expected force is 10 times 2, divided by the mass to get the acceleration. For
        // Metal, at 1.5, that is about 13.33 up against 9.81 down. The next line repeats the
        // stub's velocity step with this force, so the block must get the whole force in that
        // frame.
        float pull = 10 * 2 / metal.mass;
        Assert.Equal((before + (pull - 9.81f) * Time.deltaTime) / (1 + metal.drag * Time.deltaTime), metal.velocity.y, 4);

        Run("wait 2");
        Assert.True(metal.transform.position.y > 2);
        Run("up", "wait 2");
        Assert.Equal(0.5f, metal.transform.position.y, 3);

        // When the block is dragged toward x 0 and then upward, it must end left of 1 and still
        // rest at 0.5; by the test name, reaching the player ends the pull.
        Run("mouse 9 0.5", "down", "mouse 0 0.5", "wait 4", "mouse 0 10", "wait 1");
        Assert.True(metal.transform.position.x < 1);
        Assert.Equal(0.5f, metal.transform.position.y, 3);
    }

    [Fact]
    public void DraggingBySpringHangsTheBlockOnASpringAtTheCursor()
    {
        Prepared();
        Rigidbody2D plastic = Copy("Plastic").GetComponent<Rigidbody2D>();
        Run("mouse 11 0.5", "down", "mouse 11 4", "wait 2");
        SpringJoint2D spring = Find<SpringJoint2D>();
        // The joint sits at the cursor and holds the plastic block, whose gravity is halved while
        // it hangs.
        Assert.Equal(new Vector3(11, 4), spring.transform.position);
        Assert.Equal(plastic, spring.connectedBody);
        Assert.Equal(0.5f, plastic.gravityScale);
        Assert.True(plastic.transform.position.y > 2);

        Run("up");
        Assert.Null(Find<SpringJoint2D>());
        Assert.Equal(1, plastic.gravityScale);
    }

    [Fact]
    public void SpaceGluesTouchingBlocksIntoOneGroupAndBridgesGroups()
    {
        Prepared();
        Assert.Contains("Nothing to glue to", Printed("mouse 9 0.5", "press space"));

        Block a = Drop<Wood>(2, 0.5f), b = Drop<Wood>(2, 1.5f), c = Drop<Wood>(2, 2.5f);
        Block e = Drop<Stone>(4, 0.5f), h = Drop<Stone>(5, 0.5f);
        // Three woods stand stacked at x 2 with centres 1 apart, and two stones stand side by side
        // at 4 and 5. With the cursor on the top wood, space glues it to the one below.
        Run("wait 0.2", "mouse 2 2.5", "press space");
        JoinManager group = JoinManager.GetJoinManagerFor(c.gameObject);
        Assert.Equal(2, group.GroupSize);
        Assert.Equal(c.GetComponent<Rigidbody2D>(), b.GetComponent<FixedJoint2D>().connectedBody);
        // b's centre lies 1 below c, so seen from c the anchor's y is -1.
        Assert.Equal(-1, b.GetComponent<FixedJoint2D>().connectedAnchor.y, 3);

        Run("press space", "wait 0.0167");
        Assert.Equal(3, group.GroupSize);
        Assert.Equal(3, group.GetComponent<LineRenderer>().positions.Length);

        Run("mouse 4 0.5", "press space");
        Assert.Equal(2, JoinManager.GetJoinManagerFor(e.gameObject).GroupSize);

        // A wood at x 3 touches both the stack and the stone pair, so gluing it merges the two
        // groups into one of 6 blocks with a single JoinManager.
        Block bridge = Drop<Wood>(3, 0.5f);
        Run("wait 0.2", "mouse 3 0.5", "press space");
        Assert.Equal(6, group.GroupSize);
        Assert.All(new[] { a, b, c, e, h, bridge }, block => Assert.Equal(group, JoinManager.GetJoinManagerFor(block.gameObject)));
        Assert.Single(Object.FindObjectsOfType<JoinManager>());
    }

    [Fact]
    public void EBreaksABlockOutAndRegluesTheRest()
    {
        Prepared();
        Block a = Drop<Wood>(2, 0.5f), b = Drop<Wood>(2, 1.5f), c = Drop<Wood>(2, 2.5f);
        Run("wait 0.2", "mouse 2 2.5", "press space", "press space");

        // Breaking out the middle block leaves a and c, and the group rejoins them by connecting a
        // straight to c.
        Run("mouse 2 1.5", "press e");
        JoinManager group = JoinManager.GetJoinManagerFor(c.gameObject);
        Assert.Equal(2, group.GroupSize);
        Assert.Null(JoinManager.GetJoinManagerFor(b.gameObject));
        Assert.Equal(c.GetComponent<Rigidbody2D>(), a.GetComponent<FixedJoint2D>().connectedBody);

        Run("mouse 2 0.5", "press e");
        Assert.Null(JoinManager.GetJoinManagerFor(c.gameObject));
        Assert.Null(Find<JoinManager>());
    }

    [Fact]
    public void PushSensorsFollowTouchingBlocks()
    {
        Prepared();
        Drop<Wood>(2, 0.5f);
        Push right = Named("Right").GetComponent<Push>();
        Run("wait 0.2", "hold d 0.15");
        Assert.True(right.isPushing);
        Assert.True(Player.GetComponent<Animator>().GetBool("pushing"));

        Run("hold a 0.15");
        Assert.False(right.isPushing);
        Assert.False(Player.GetComponent<Animator>().GetBool("pushing"));
    }

    [Fact]
    public void StandingAssistBlendsAngularDragNearUpright()
    {
        Prepared();
        Rigidbody2D stone = Copy("Stone").GetComponent<Rigidbody2D>();
        // Read from the prefab, since the assist rewrites the clone's angularDrag.
        float own = Resources.LoadAll<Stone>("Prefabs")[0].GetComponent<Rigidbody2D>().angularDrag;
        stone.transform.Rotate(new Vector3(0, 0, 2));
        Run("wait 0.0167");
        // At 2 degrees, t is 1 - 2/5 = 0.6, so the drag lies 60 percent of the way from own to 50.
        Assert.Equal(Mathf.Lerp(own, 50, 1 - 2 / 5f), stone.angularDrag, 3);

        // The tilt is now 20 degrees; a blend of the same form would clamp t = 1 - 20/5 = -3 to 0,
        // which leaves the plain drag.
        stone.transform.Rotate(new Vector3(0, 0, 18));
        Run("wait 0.0167");
        Assert.Equal(own, stone.angularDrag);
    }

    [Fact]
    public void TheSatelliteHighAndGluedToTheFloorWins()
    {
        Prepared();
        Drop<Wood>(2, 0.5f);
        Drop<Wood>(2, 1.5f);
        Drop<Wood>(2, 2.5f);
        // The satellite is lifted to 7, carried over the stack at x 2 and let go; it must rest
        // with its centre at 3.5, just above the top wood, whose centre is at 2.5.
        Run("wait 0.2", "mouse -2 0.5", "down", "mouse -2 7", "wait 2", "mouse 2 7", "wait 4", "up", "wait 2");
        Assert.Equal(3.5f, Named("Satellite").transform.position.y, 3);
        Run("mouse 2 3.5", "press space", "press space");
        // After two presses only Prepared is loaded; the third press replaces it with Win.
        Assert.Equal(new[] { "Prepared" }, Loaded);

        Run("press space");
        Assert.Equal(new[] { "Win" }, Loaded);
    }
}
