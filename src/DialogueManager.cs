using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public GameObject dBox;
    public Text dText;

    public bool dActive;

    public string[] dLines;
    public int currentLine;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Space moves an open box on to the next line.
        if (dActive && Input.GetKeyDown(KeyCode.Space))
        {
            currentLine++;
        }

        // Past the last line the box closes and the index resets to 0, so the next read is in
        // range.
        if (currentLine >= dLines.Length)
        {
            dBox.SetActive(false);
            dActive = false;
            currentLine = 0;
        }

        // Runs every frame, even with the box hidden, so dLines must never be empty.
        dText.text = dLines[currentLine];
    }


    public void ShowBox(string dialogue)
    {
        dActive = true;
        dBox.SetActive(true);
        dText.text = dialogue;
    }

    public void ShowDialogue()
    {
        dActive = true;
        dBox.SetActive(true);
    }
}
