/*
 * Gives a parallax backdrop. The background texture scrolls horizontally by ratioX times how far
 * tracking has moved since Start, and this object follows tracking vertically, offset by ratioY
 * times its vertical travel.
 */
using UnityEngine;

public class paralax : MonoBehaviour
{
    public Transform tracking;
    public float ratioX;
    public float ratioY;
    Vector3 startingPosition;
    Material BackgroundRenderer;
    // Start is called before the first frame update
    void Start()
    {
        startingPosition = tracking.transform.position;
        BackgroundRenderer = GetComponent<MeshRenderer>().material;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 difference = startingPosition - tracking.transform.position;
        BackgroundRenderer.mainTextureOffset = new Vector2(-difference.x*ratioX, 0);
        Vector3 newpos = transform.position;
        // With the extra 1.4 below, this object sits 2.4 units above tracking before it has moved
        // vertically.
        newpos.y = tracking.transform.position.y + (difference.y * ratioY+1);
        transform.position = newpos+(Vector3.up*1.4f);
    }
}
