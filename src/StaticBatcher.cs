/*
 * Combines every object tagged Building or Terrain, with all its descendants, into static batches
 * rooted at this object, then unloads unused assets and turns
 * QualityManager.allowBuildingVisibility off. Batching runs once from Start unless
 * disableStartBatch is set, whose value is copied into the static _disableStartBatch for other
 * code. BatchObjects can also be called later through instance, which is set only while this
 * component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticBatcher : MonoBehaviour
{
    List<GameObject> gameObjectsToBatch = new List<GameObject>(10);
    public static StaticBatcher instance;
    public bool disableStartBatch = false;
    public static bool _disableStartBatch = false;
    [System.NonSerialized]
    public bool batchingInProgress = false;

    void OnEnable()
    {
        instance = this;
    }
    void OnDisable()
    {
        instance = null;
    }

    void Start()
    {
        _disableStartBatch = disableStartBatch;
        if (!disableStartBatch)
        {
            BatchObjects();
        }
    }

    public void BatchObjects()
    {
        batchingInProgress = true;
        AddGameObjectsByTag("Building");
        AddGameObjectsByTag("Terrain");
        StaticBatchingUtility.Combine(gameObjectsToBatch.ToArray(), gameObject);
        Resources.UnloadUnusedAssets();
        batchingInProgress = false;
        QualityManager.allowBuildingVisibility = false;
    }

    void AddGameObjectsByTag(string passedTag)
    {
        GameObject[] passedObjects = GameObject.FindGameObjectsWithTag(passedTag);
        if (passedObjects.Length > 0)
        {
            for (int i = 0; i < passedObjects.Length; i++)
            {
                AddChildrenToList(passedObjects[i]);
            }
        }
    }

    /// <summary>
    /// Depth-first: each object is added before its children, and every descendant of a tagged
    /// object is included whether tagged or not.
    /// </summary>
    void AddChildrenToList(GameObject passedGameObject)
    {
        gameObjectsToBatch.Add(passedGameObject);
        if (passedGameObject.transform.childCount > 0)
        {
            for (int i = 0; i < passedGameObject.transform.childCount; i++)
            {
                AddChildrenToList(passedGameObject.transform.GetChild(i).gameObject);
            }
        }
    }
}
