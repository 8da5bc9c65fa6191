/*
 * Pauses play while the map is open: when the assigned Player collider hits this object, player
 * movement and the rain script are disabled, and the Map scene loads additively. CloseMap unloads
 * it and re-enables both, relying on PauseRain having run first so that the rain countdown is
 * shifted by the paused time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(Collider2D))]
public class MapManager : MonoBehaviour
{

    public Collider2D Player;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider == Player)
        {
            Movement movement = collision.collider.gameObject.GetComponent<Movement>();
            movement.enabled = false;
            Rain weather = FindObjectOfType<Rain>();
            weather.PauseRain();
            weather.enabled = false;
            SceneManager.LoadScene("Map", LoadSceneMode.Additive);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {

    }

    void Start()
    {
        
    }

    public void CloseMap()
    {
        SceneManager.UnloadSceneAsync("Map");
        Movement movement = Player.GetComponent<Movement>();
        movement.enabled = true;
        Rain weather = FindObjectOfType<Rain>();
        weather.UnPauseRain();
        weather.enabled = true;
    }
}
