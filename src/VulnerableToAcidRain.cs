using UnityEngine;
using UnityEngine.SceneManagement;

public class VulnerableToAcidRain : MonoBehaviour
{
    public int health = 1000;
    public string GameOverLevel = "GameOver";

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(health < 0)
        {
            health = 0;
        }
        if(health <= 0)
        {
            // A non-additive load replaces every open scene.
            SceneManager.LoadScene(GameOverLevel);
        }
    }
    private void OnParticleCollision(GameObject other)
    {
        // Each particle collision message costs one health point, so the default allows 1000 hits.
        health--;
    }
}
