/*
 * Keeps groups of touching Block colliders glued together with FixedJoint2D components, with one
 * manager instance per group and every live manager listed in a static registry. CreateJoin is the
 * entry point. It finds blocks overlapping the given block and merges any groups that the block or
 * its neighbours already belong to. It then glues on neighbours that are still outside the group,
 * or clones the template manager to start a new group rooted at the given block. BreakAllJoints
 * dissolves whole groups, while BreakJoint removes one block and re-glues the rest. Update draws a
 * line through the members with the LineRenderer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class JoinManager : MonoBehaviour
{
    /// <summary>
    /// Fetched in Start from the same object, so the manager prefab needs a LineRenderer for Update
    /// to run.
    /// </summary>
    private LineRenderer Joins;

    /// <summary>
    /// Cloned by CreateJoin for each new group, so it must be assigned before the first new group
    /// is started.
    /// </summary>
    public static JoinManager ManagerTemplate;

    public int GroupSize => JoinedBlocks.Count;

    /// <summary>
    /// Counts Update calls; BreakJoin refuses to act while it is still zero, so a group created and
    /// broken within the same frame survives.
    /// </summary>
    private int framesAlive = 0;

    // only used for testing, since breaking joins when there's nothing to join is annoying.
    public bool BreakIfNoJoin = false;

    /// <summary>
    /// Shared by all groups; managers are added when a group is created and removed when they are
    /// broken or merged away.
    /// </summary>
    private static List<JoinManager> ActiveJoins = new List<JoinManager>();

    /// <summary>
    /// Each entry pairs a member collider with the joint added when it was glued in; the first
    /// entry is the root and carries a null joint. Example: root A with B and C glued gives
    /// [(A,null),(B,jB),(C,jC)].
    /// </summary>
    private List<KeyValuePair<Collider2D, FixedJoint2D>> JoinedBlocks = new List<KeyValuePair<Collider2D, FixedJoint2D>>();

    // Start is called before the first frame update
    void Start()
    {
        Joins = GetComponent<LineRenderer>();
        Joins.positionCount = JoinedBlocks.Count;
    }

    // Update is called once per frame
    void Update()
    {
        // positionCount follows the group, so blocks glued since Start are drawn too.
        Joins.positionCount = JoinedBlocks.Count;
        Joins.SetPositions(JoinedBlocks.Select(block => block.Key.transform.position).ToArray());
        framesAlive++;
    }

    private void BreakJoin()
    {
        // A manager that has not had an Update yet is left untouched and stays registered.
        if (framesAlive == 0)
        {
            return;
        }
        Debug.Log("Break join " + ActiveJoins.IndexOf(this));
        // Only the joints are destroyed; the blocks themselves stay in the scene, and the root's
        // null entry is skipped.
        foreach (KeyValuePair<Collider2D, FixedJoint2D> joint in JoinedBlocks)
        {
            if (joint.Value != null)
                Destroy(joint.Value);
        }
        ActiveJoins.Remove(this);
        Destroy(gameObject);
    }

    private bool Involves (Collider2D block)
    {
        // Membership is by collider reference, so a block is found only through the exact
        // Collider2D stored in the entry.
        return JoinedBlocks.Any(entry => entry.Key == block);
    }

    public bool Touching(Collider2D collider)
    {
        return JoinedBlocks.Any(element => element.Key.IsTouching(collider));
    }

    /// <summary>
    /// <para>Deal with overriding join</para>
    /// </summary>
    public static JoinManager CreateJoin(Block joinRoot)
    {
        // If the root overlaps no other Block, nothing is created or changed and the caller gets
        // null.
        IEnumerable<Collider2D> touchingColliders = TouchingColliders(joinRoot.GetComponent<Collider2D>());

        if (!touchingColliders.Any()) {
            
            Debug.Log("Nothing to glue to");
            return null;
        }

        // Collects groups holding the root plus groups holding any neighbour; Union keeps each
        // manager once even if both searches find it.
        var interactedJoins =
                ActiveJoins.FindAll(join => join.Involves(joinRoot.GetComponent<Collider2D>()))
            .Union(ActiveJoins.FindAll(join => touchingColliders.Any(collider => join.Involves(collider))));

        if (interactedJoins.Any())
        {
            // With two or more groups, the merge itself counts as a change, so the group is never
            // dissolved below in that case.
            bool multiple = interactedJoins.Count() > 1;

            JoinManager activeJoin = CombineActiveJoins(interactedJoins);

            // Neighbours of every member that are not yet in the group, deduplicated so a block
            // touching two members is glued once. Example: group [A,B], where A touches C and B
            // touches C and D, gives [C,D].
            Collider2D[] unjoinedNewBlocks = activeJoin.JoinedBlocks
                .SelectMany(block => TouchingColliders(block.Key))
                .Where(block => !activeJoin.Involves(block))
                .Distinct()
                .ToArray();

            if (unjoinedNewBlocks.Count() > 0)
            {
                Debug.Log("Adding new blocks to the group");
                foreach (Collider2D newBlock in unjoinedNewBlocks)
                {
                    Debug.Log("Adding: " + newBlock);
                    activeJoin.GlueToGroup(newBlock);
                }
            }
            else if (!multiple && activeJoin.BreakIfNoJoin)
            {
                // A lone group with nothing new to add is dissolved, so with the flag set a
                // repeated CreateJoin acts as a toggle.
                activeJoin.BreakJoin();
            }

            return activeJoin;
        }

        IEnumerable<Collider2D> newColliders = TouchingColliders(joinRoot.GetComponent<Collider2D>());

        JoinManager existingJoin = ActiveJoins.Find(join => newColliders.Any(collider => join.Involves(collider)));

        if (existingJoin != null)
        {
            var blocksToAdd = newColliders.Where(block => !existingJoin.Involves(block));
            Debug.Log("Adding new blocks to the group " + ActiveJoins.IndexOf(existingJoin));
            foreach (Collider2D block in blocksToAdd)
            {
                existingJoin.GlueToGroup(block);
            }
            return existingJoin;
        }

        Debug.Log("Creating new join group " + ActiveJoins.Count);

        // The root goes in first with a null joint because GlueToGroup anchors every new block to
        // entry zero.
        JoinManager newJoin = Instantiate(ManagerTemplate);
        newJoin.JoinedBlocks.Add(new KeyValuePair<Collider2D, FixedJoint2D>(joinRoot.GetComponent<Collider2D>(), null));
        foreach (Collider2D foundCollider in newColliders)
        {
            newJoin.GlueToGroup(foundCollider);
        }
        // Registered only after gluing, so the new group is not searched while it is being built.
        ActiveJoins.Add(newJoin);
        return newJoin;
    }

    public static void BreakAllJoints(Block block)
    {
        // Every group containing the block is dissolved whole, not just the block's own joint.
        var breakJoins = ActiveJoins.FindAll(join => join.Involves(block.GetComponent<Collider2D>()));
        foreach (JoinManager joinToBreak in breakJoins)
        {
            joinToBreak.BreakJoin();
        }
    }

    public static void BreakJoint(Block block)
    {
        // Destroys every joint in each group, drops the block, then rebuilds the remaining members
        // around the first survivor. Example: breaking B in [A,B,C] leaves A as root with C
        // re-glued to it. Breaking A leaves B as root with C glued to B. Survivors stay joined
        // even if they only touched through the removed block.
        var breakJoins = ActiveJoins.FindAll(join => join.Involves(block.GetComponent<Collider2D>()));
        foreach (JoinManager joinToBreak in breakJoins)
        {
            foreach (KeyValuePair<Collider2D, FixedJoint2D> joint in joinToBreak.JoinedBlocks)
            {
                Destroy(joint.Value);
            }
            joinToBreak.JoinedBlocks.RemoveAll(entry => entry.Key == block.GetComponent<Collider2D>());
            var blocksInBreakingGroup = joinToBreak.JoinedBlocks;
            // A single survivor has nothing to be glued to, so the group is unregistered and its
            // manager destroyed.
            if (blocksInBreakingGroup.Count == 1)
            {
                ActiveJoins.Remove(joinToBreak);
                Destroy(joinToBreak.gameObject);
                continue;
            }
            // The list is replaced first because GlueToGroup appends to it and anchors to its
            // entry zero.
            joinToBreak.JoinedBlocks = new List<KeyValuePair<Collider2D, FixedJoint2D>>(new[] { blocksInBreakingGroup.First() });
            foreach (var leftover in blocksInBreakingGroup.Skip(1))
            {
                joinToBreak.GlueToGroup(leftover.Key);
            }
        }
    }

    private static JoinManager CombineActiveJoins(IEnumerable<JoinManager> activeJoins)
    {
        // The first group keeps its root. Each other group's root is glued to that root with a new
        // joint, and its remaining entries are copied with their existing joints, still tied to
        // their old root. Example: merging [A,B] with [C,D] gives [A,B,C,D], with C joined to A
        // and D still joined to C.
        JoinManager firstJoin = activeJoins.First();
        foreach (JoinManager joinToMerge in activeJoins.Skip(1)) // clever linq to unify all joins to one
        {
            firstJoin.GlueToGroup(joinToMerge.JoinedBlocks.First().Key);
            foreach (var additionalBlock in joinToMerge.JoinedBlocks.Skip(1))
            {
                firstJoin.JoinedBlocks.Add(additionalBlock);
            }
            ActiveJoins.Remove(joinToMerge);
            Destroy(joinToMerge.gameObject);
        }
        return firstJoin;
    }

    public static JoinManager GetJoinManagerFor(GameObject thing)
    {
        var collider = thing.GetComponent<Collider2D>();
        // Returns the first registered group containing the object's collider, or null if it is in
        // none.
        return ActiveJoins.Find(join => join.Involves(collider));
    }

    private static IEnumerable<Collider2D> TouchingColliders(Collider2D collider)
    {
        // OverlapCollider fills at most ten slots, so further overlaps are not reported; unfilled
        // slots stay null and are dropped below.
        Collider2D[] possibleColliders = new Collider2D[10];
        collider.GetComponent<Collider2D>().OverlapCollider(new ContactFilter2D(), possibleColliders);

        // Only overlapping objects that carry a Block component count as neighbours.
        return possibleColliders.Where(block => block != null && block.GetComponent<Block>() != null);
    }

    private void GlueToGroup(Collider2D newCollider)
    {
        // The new block is pinned at its offset in the root's space with auto anchoring off, so it
        // keeps its offset at the time of joining.
        var joint = newCollider.gameObject.AddComponent<FixedJoint2D>();
        // The offset is expressed in the root's local space. Example: with the root unrotated at
        // (2,0) and the new block at (3,1), the connected anchor is (1,1).
        joint.connectedAnchor = JoinedBlocks[0].Key.transform.InverseTransformPoint(newCollider.transform.position);
        joint.connectedBody = JoinedBlocks[0].Key.GetComponent<Rigidbody2D>();
        joint.autoConfigureConnectedAnchor = false;

        // Requires a non-empty list, since entry zero was read above as the anchor body.
        JoinedBlocks.Add(new KeyValuePair<Collider2D, FixedJoint2D>(newCollider, joint));
    }
}
