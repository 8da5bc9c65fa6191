/*
 * Once started, applies its encounter's effects: it spawns copies of a block, or moves the health
 * of the scene's VulnerableToAcidRain object down or up by 200. StartEncounter shows its text
 * through the EncounterManager.
 */
using UnityEngine;

public class EncounterObject : MonoBehaviour
{
    public int eNumber;
    public EncounterManager EM;
    public VulnerableToAcidRain health;
    
    public string eText;

    public bool isBlockEncounter;
    public Object encounterBlock;

    public bool isDamageEncounter;
    public bool isHealingEncounter;
    
    // Start is called before the first frame update
    void Start()
    {
        health = FindObjectOfType<VulnerableToAcidRain>();
        
        if (isBlockEncounter)
        {
            // The bound is drawn again at each check, yet it always allows a first pass and never
            // a fourth, so one to three blocks spawn.
            for (int i = 0; i < Random.Range(1,4); i++)
            {
                Instantiate(encounterBlock);
            }
        }

        if (isDamageEncounter)
        {
            health.health -= 200;
        }

        if (isHealingEncounter)
        {
            health.health += 200;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartEncounter()
    {
        EM.ShowText(eText);
    }
}
