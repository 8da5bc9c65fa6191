using UnityEngine;

public class Wood : Block
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        asthetic = 2.0f;
        // Only resistance is set here; maxResistance is left as it was.
        resistance = 2000;        
        weight = 1;
        // Mass 1 is half of Stone.
        physics.mass = weight;

    }
}
