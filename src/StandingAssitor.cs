using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody2D))]
public class StandingAssitor : MonoBehaviour
{
    public float AssistanceStrength = 50;
    private float CachedAngularDrag;
    private Rigidbody2D rigidBody2d;

    // Use this for initialization
    void Start()
    {
        rigidBody2d = GetComponent<Rigidbody2D>();
        // The original drag is kept so it can be restored outside the 5 degree band.
        CachedAngularDrag = rigidBody2d.angularDrag;
    }

    // Update is called once per frame
    void Update()
    {
        float roll = transform.rotation.eulerAngles.z;
        List<float> snapAngles = new List<float>() { 0, 90, 180, 270, 360 };
        // Distance in degrees to the nearest upright angle. 360 is listed so that a roll of 358
        // gives 2 rather than 88.
        var minDiff = snapAngles.Min(angle => (Mathf.Abs(roll - angle)));
        if(Mathf.Abs(minDiff) < 5)
        {
            // The blend factor is 1 - minDiff/5: full assistance upright, the cached drag at the band's
            // edge. For example, a roll of 92 gives 1 - 2/5 = 0.6 of the way toward AssistanceStrength.
            rigidBody2d.angularDrag = Mathf.Lerp(CachedAngularDrag, AssistanceStrength, 1 - Mathf.Abs(minDiff) / 5);
        }
        else
        {
            rigidBody2d.angularDrag = CachedAngularDrag;
        }

    }
}
