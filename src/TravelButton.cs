/*
 * Turns a map button's click into a scene change, chosen by the name of the GameObject it sits on.
 * The home button closes the map through MapManager. Each named destination is added as an
 * additive scene, and then the "Map" scene is unloaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TravelButton : MonoBehaviour
{
    private Button button;
    private Image image;
    public float AlphaThreshold = 0.1f;
    private int random;
    public MapManager MM;

    // Start is called before the first frame update
    void Start()
    {
        // Clicks only register where the image's pixel alpha reaches AlphaThreshold, so the
        // transparent parts of a shaped button let clicks pass.
        GetComponent<Image>().alphaHitTestMinimumThreshold = AlphaThreshold;
        button = GetComponent<Button> ();
        button.onClick.AddListener (TaskOnClick);
        MM = FindObjectOfType<MapManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void TaskOnClick(){
        
        // Renaming the GameObject in the scene leaves the click doing nothing, because no branch
        // below would match.
        if (gameObject.name == "Home Button")
        {
            FindObjectOfType<MapManager>().CloseMap();
        }
        else if (gameObject.name == "Swamp Button")
        {
            {
            // The destination is added on top of the loaded scenes, and the map is then unloaded
            // asynchronously rather than replaced.
            SceneManager.LoadScene("Swamp",LoadSceneMode.Additive); 
            SceneManager.UnloadSceneAsync("Map");
            }
        }
        else if (gameObject.name == "Lake Button")
        {
            {
            SceneManager.LoadScene("Lake",LoadSceneMode.Additive);
            SceneManager.UnloadSceneAsync("Map");
            }
        }
        else if (gameObject.name == "Forest Button")
        {
            {
            SceneManager.LoadScene("Forest",LoadSceneMode.Additive); 
            SceneManager.UnloadSceneAsync("Map");
            }
        }
        else if (gameObject.name == "Cave Button")
        {
            {
            SceneManager.LoadScene("Cave",LoadSceneMode.Additive); 
            SceneManager.UnloadSceneAsync("Map");
            }
        }
    }
}
