using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Loads Intro alone, replacing all open scenes.
    /// </summary>
    public void NewGame()
    {
        SceneManager.LoadScene("Intro");
    }

    public void Prepared()
    {
        SceneManager.LoadScene("Prepared");

    }

    public void Quit()
    {
        Application.Quit();
    }
}
