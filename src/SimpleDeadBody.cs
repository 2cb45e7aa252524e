/*
 * Hands the object to Spawner.Destroy ten seconds after each time it is enabled.
 */
using UnityEngine;

public class SimpleDeadBody : MonoBehaviour
{
    float spawnTime;
    float lifeTime = 10f;
    void OnEnable()
    {
        spawnTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > spawnTime + lifeTime)
        {
            Spawner.Destroy(gameObject);
        }
    }
}
