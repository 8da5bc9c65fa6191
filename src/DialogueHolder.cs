using UnityEngine;

public class DialogueHolder : MonoBehaviour
{
    public string dialogue;
    DialogueManager dMan;
    
    // Start is called before the first frame update
    void Start()
    {
        dMan = FindObjectOfType<DialogueManager>();
        
        // Lines are only handed over when no dialogue is showing, so an open dialogue is not
        // replaced.
        if (!dMan.dActive)
        {
            dMan.dLines = dLines;
            dMan.currentLine = 0;
            dMan.ShowDialogue();
        }

    }

    public string[] dLines;

    // Update is called once per frame
    void Update()
    {

    }
}
