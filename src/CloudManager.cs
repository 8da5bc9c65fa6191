/*
 * Lays a row of clouds along +x at start, then keeps spawning new ones at its own position on a
 * timer. Each cloud gets the shared kill collider and the current rain state from the Rain object.
 * ChangeOfWeather forwards a weather switch to every cloud in the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class CloudManager : MonoBehaviour
{
    public CloudController CloudPrefab;

    public Collider2D killCollider;
    
    public int NumClouds = 100;
    public float Gap = 8f;
    public float Variation = 2;

    // Start is called before the first frame update
    void Start()
    {
        Vector3 spawnPos = transform.position;
        for (int i = 0; i < NumClouds; i++)
        {
            SpawnCloud(spawnPos);
            spawnPos.x += Gap + RandomVariation();
        }

        StartCoroutine(SpawnClouds());
    }

    private float RandomVariation()
    {
        return Random.Range(-Variation, Variation);
    }

    void SpawnCloud(Vector3 pos)
    {
        var cloud = Instantiate(CloudPrefab, pos, Quaternion.identity);
        cloud.StartRaining = IsRaining();
        cloud.killCollider = killCollider;
    }
    
    private bool IsRaining()
    {
        return FindObjectOfType<Rain>().Raining;
    }

    public void ChangeOfWeather(bool startRaining)
    {
        CloudController[] clouds = FindObjectsOfType<CloudController>();
        foreach (var cloud in clouds)
        {
            cloud.ChangeOfWeather(startRaining);
        }
    }

    IEnumerator SpawnClouds()
    {
        while(true)
        {
            SpawnCloud(transform.position);
            // Dividing spacing by cloud speed turns distance into time: with Gap 8, Variation 2
            // and speed 1, the next cloud comes 6 to 10 seconds later, matching the starting
            // spacing.
            yield return new WaitForSeconds((Gap + RandomVariation()) / CloudPrefab.velocity.x);
        }
    }
}
