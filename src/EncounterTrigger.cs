/*
 * On start, picks a random entry from the EncounterManager's list. If that entry is inactive, it
 * activates it, which lets that encounter's own Start effects run, and shows its text.
 */
using UnityEngine;

public class EncounterTrigger : MonoBehaviour
{
    private EncounterManager EM;
    
    public int encounterNumber;
    
    public int lastEncounter;

    // Start is called before the first frame update
    void Start()
    {
        lastEncounter = -1;
        
        EM = FindObjectOfType<EncounterManager>();
        
        GetRandomEncounter();

        if (lastEncounter != encounterNumber)
        {
            // An encounter that is already active is left alone, so its effects are not applied
            // twice.
            if (!EM.encounters[encounterNumber].gameObject.activeSelf)
            {
                EM.encounters[encounterNumber].gameObject.SetActive(true);
                EM.encounters[encounterNumber].StartEncounter();
                lastEncounter = encounterNumber;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void GetRandomEncounter()
    {
        encounterNumber = Random.Range(0, EM.encounters.Length);
    }
}
