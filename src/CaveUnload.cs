using UnityEngine;
using UnityEngine.SceneManagement;

public class CaveUnload : MonoBehaviour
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
            // Spacebar swaps the Cave scene for Map, loaded additively so the other open scenes
            // remain.
            SceneManager.UnloadSceneAsync("Cave");
            SceneManager.LoadScene("Map", LoadSceneMode.Additive);
        }
    }
}
