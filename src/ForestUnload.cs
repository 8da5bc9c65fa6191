using UnityEngine;
using UnityEngine.SceneManagement;

public class ForestUnload : MonoBehaviour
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
            // Same swap as the cave: Forest is unloaded and Map is loaded additively.
            SceneManager.UnloadSceneAsync("Forest");
            SceneManager.LoadScene("Map", LoadSceneMode.Additive);
        }
    }
}
