/*
 * Each frame shows the health value as text, tints it between red and green, and sets the player's
 * Movement speed in three health bands.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthText : MonoBehaviour
{
    public VulnerableToAcidRain healthDriver;
    Text text;
    byte green;
    byte red;

    Movement player;

    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        green = 255;
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>();
    }

    // Update is called once per frame
    void Update()
    {
        if (healthDriver.health <= 500)
        {
            // Health 300 gives green 150; above 500, red is set instead and falls as health rises,
            // so 800 gives 100.
            green = (byte)(healthDriver.health / 2);
        }
        else if (healthDriver.health > 500)
        {
            red = (byte)((1000 - healthDriver.health) / 2);
        }
        
        // The checks run lowest band first, so health 80 gets speed 400, not 450.
        if (healthDriver.health <= 100)
        {
            player.Speed = 400;
        }
        else if (healthDriver.health <= 500)
        {
            player.Speed = 450;
        }
        else if (healthDriver.health > 500)
        {
            player.Speed = 500;
        }
        
        Color32 c = new Color32(red, green, 0, 255);
        text.color = c;
        text.text = healthDriver.health.ToString();
    }
}
