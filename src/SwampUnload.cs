using UnityEngine;
using UnityEngine.SceneManagement;

public class SwampUnload : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
             // Only Swamp is swapped for Map. Both use additive loading, so any other open scenes
             // stay loaded.
             SceneManager.UnloadSceneAsync("Swamp");
             SceneManager.LoadScene("Map",LoadSceneMode.Additive); 
        }
        
    }
}
