using UnityEngine;

public class RustyMetal : Block
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        asthetic = 0f;
        maxResistance = 5000.0d;
        weight = 2.5f;
        resistance = maxResistance;
        physics.mass = weight;
    }
}
