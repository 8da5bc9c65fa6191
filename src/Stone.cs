using UnityEngine;

public class Stone : Block
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        asthetic = 0.7f;
        maxResistance = 7000;
        // Stone starts at full resistance.
        resistance = maxResistance;
        weight = 2;
        // Mass follows weight, so stone is twice as heavy as wood.
        physics.mass = weight;
    }
}
