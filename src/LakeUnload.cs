using UnityEngine;
using UnityEngine.SceneManagement;

public class LakeUnload : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Space swaps the Lake scene for the Map scene, loaded additively on top of whatever else
        // is open.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.UnloadSceneAsync("Lake");
            SceneManager.LoadScene("Map", LoadSceneMode.Additive);
        }
    }
}
