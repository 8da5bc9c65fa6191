/*
 * Each frame, loads the "Win" scene once this object is at or above SatelliteHeight and its
 * JoinManager reports it touching Floor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Satellite : MonoBehaviour
{
    public float SatelliteHeight;
    public Collider2D Floor;

    private void Start ()
    {
    }

    private void Update ()
    {
        if (HasWon())
        {
            SceneManager.LoadScene("Win");
        }
    }

    private bool HasWon ()
    {
        if (transform.position.y < SatelliteHeight)
        {
            return false;
        }

        // An object with no JoinManager cannot win.
        JoinManager myJoinManager = JoinManager.GetJoinManagerFor(gameObject);
        if (myJoinManager == null)
        {
            return false;
        }

        if (!myJoinManager.Touching(Floor))
        {
            return false;
        }

        return true;
    }
}
