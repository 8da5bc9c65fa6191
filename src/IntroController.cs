using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Intro());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            // Escape skips the intro; LoadScene in single mode already replaces the Intro scene.
            SceneManager.LoadScene("BasicLevel");
            SceneManager.UnloadSceneAsync("Intro");
        }
    }

    IEnumerator Intro()
    {
        Animator introAnim = GetComponent<Animator>();
        
        // Waits for the length of the state playing in layer 0 when the coroutine starts, then
        // loads the level.
        yield return new WaitForSeconds(introAnim.GetCurrentAnimatorStateInfo(0).length);
        
        SceneManager.LoadScene("BasicLevel");
    }
}
