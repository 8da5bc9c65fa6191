using UnityEngine;

public class Plastic : Block
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        asthetic = 0.5f;
        resistance = 20000;
        weight = 0.75f;
        physics.mass = weight;
    }
}
