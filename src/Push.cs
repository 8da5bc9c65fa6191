using UnityEngine;

/// <summary>
/// A trigger beside the player; isPushing is true while it touches a block, and Movement reads it.
/// </summary>
public class Push : MonoBehaviour
{
    public bool isPushing;

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Block")
        {
            isPushing = true;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.tag == "Block")
        {
            isPushing = false;
        }
    }
}
