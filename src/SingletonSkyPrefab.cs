/*
 * The first instance to start becomes the shared sky object; any later one deactivates itself.
 */
using UnityEngine;

public class SingletonSkyPrefab : MonoBehaviour
{
    public static GameObject singletonGameObject;
    void Start()
    {
        if (singletonGameObject == null)
        {
            singletonGameObject = gameObject;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
