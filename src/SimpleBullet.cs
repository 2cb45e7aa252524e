/*
 * Moves the object forward at 200 units per second each frame and hands it to Spawner.Destroy once
 * one second has passed since it was enabled.
 */
using UnityEngine;

public class SimpleBullet : MonoBehaviour
{
    float spawnTime;
    Transform transformCache;
    float speed = 200f;
    float lifeTime = 1f;
    float dist = 1000f;
    float totalTime = 1f;
    void OnEnable()
    {
        transformCache = transform;
        // Set in OnEnable, so each activation restarts the one-second life.
        totalTime = Time.time + lifeTime;
    }

    // Update is called once per frame
    void Update()
    {
        transformCache.position += transformCache.forward * speed * Time.deltaTime;
        if (Time.time > totalTime)
        {
            Spawner.Destroy(gameObject);
        }
    }
}
