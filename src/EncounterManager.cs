using UnityEngine;

public class EncounterManager : MonoBehaviour
{
    public EncounterObject[] encounters;
    public DialogueManager DM;
    
    public int lastEncounter;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ShowText(string encounterText)
    {
        // Wraps one text as a single-line dialogue starting at its first line.
        DM.dLines = new string[1];
        DM.dLines[0] = encounterText;
        DM.currentLine = 0;
        DM.ShowDialogue();
    }

}
