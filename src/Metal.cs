using UnityEngine;

/// <summary>
/// Heavier and less resistant than plastic, with full appearance value.
/// </summary>
public class Metal : Block
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        // Set after base.Start so these values override the base defaults.
        asthetic = 1.0f;
        resistance = 10000;
        weight = 1.5f;
        physics.mass = weight;
    }
}
