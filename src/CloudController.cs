/*
 * Moves a cloud sideways at a fixed velocity and destroys it once its position falls inside the
 * kill collider. It blends two sprite layers by alpha. Start shows only the sad layer if the cloud
 * spawns during rain, and ChangeOfWeather runs two Fade coroutines side by side to swap which
 * layer is visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CloudController : MonoBehaviour
{
    public SpriteRenderer HappyClouds;
    public SpriteRenderer SadClouds;

    public Collider2D killCollider;
    public bool StartRaining;

    public Vector3 velocity = new Vector3(1, 0, 0);

    // Start is called before the first frame update
    void Start()
    {
        if (StartRaining)
        {
            SetAlpha(HappyClouds, 0);
            SetAlpha(SadClouds, 1);
        }
    }

    void Update()
    {
        transform.Translate(velocity * Time.deltaTime);
        
        if (killCollider.OverlapPoint(transform.position))
        {
            Destroy(gameObject);
        }
    }
    
    private IEnumerator Fade(SpriteRenderer renderer, float targetAlpha, float time)
    {
        float elapsedTime = 0;
        float startingAlpha = renderer.color.a;
        
        while (elapsedTime <= time)
        {
            // With the 5.5 s fade, at 2.75 s the alpha sits halfway between its start and its
            // target.
            SetAlpha(renderer, Mathf.Lerp(startingAlpha, targetAlpha, elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }
    
    private static void SetAlpha(SpriteRenderer renderer, float alpha)
    {
        var newColor = renderer.color;
        newColor.a = alpha;
        renderer.color = newColor;
    }

    public void ChangeOfWeather(bool toSad)
    {
        StartCoroutine(Fade(toSad ? HappyClouds : SadClouds, 0, 5.5f));
        StartCoroutine(Fade(toSad ? SadClouds  : HappyClouds, 1, 5.5f));
    }
}
