/*
 * Holds terrain option labels and selected indices as statics; UpdateTerrain turns the tree and
 * detail indices into settings on Terrain.activeTerrain and enables treeLight only when the tree
 * index is above 0. Awake applies the current indices once, before Start sets thisInstance, so
 * later changes take effect when UpdateTerrain is called again, e.g. through thisInstance.
 */
using UnityEngine;

public class TerrainQualityController : MonoBehaviour
{
    public static bool allowTerrainSettings = false;
    public static string[] terrainQuality = new string[4]
    {
        "LOW",
        "MEDIUM",
        "HIGH",
        "ULTRA"
    };
    public static int terrainQualitySelectedID = 0;

    public static string[] treeDistance = new string[6]
    {
        "VERY LOW",
        "LOW",
        "MEDIUM",
        "HIGH",
        "VERY HIGH",
        "ULTRA"
    };
    public static int treeDistanceSelectedID = 0;

    public static string[] detailObjectDistance = new string[6]
    {
        "OFF",
        "LOW",
        "MEDIUM",
        "HIGH",
        "VERY HIGH",
        "ULTRA"
    };
    public static int detailObjectDistanceSelectedID = 0;

    public Light treeLight;
    public static TerrainQualityController thisInstance;
    public void Start()
    {
        thisInstance = this;
    }

    // Use this for initialization
    public void Awake()
    {
        UpdateTerrain();
    }

    public void UpdateTerrain()
    {
        // Detail index 0 gives density 0 and distance 0, so OFF shows no detail objects; index 3
        // gives 1.2 and 60.
        Terrain.activeTerrain.detailObjectDensity = 0.2f * (detailObjectDistanceSelectedID * 2);
        Terrain.activeTerrain.detailObjectDistance = 10 * (detailObjectDistanceSelectedID * 2);
        // Tree index 2 gives billboards from 40, trees drawn to 650, up to 4 full-detail trees and
        // the base map from 768; index 0 gives 0, 250, 0 and 256.
        Terrain.activeTerrain.treeBillboardDistance = treeDistanceSelectedID * 20;
        Terrain.activeTerrain.treeDistance = 250 + (treeDistanceSelectedID * 200);
        Terrain.activeTerrain.treeMaximumFullLODCount = treeDistanceSelectedID * treeDistanceSelectedID;
        Terrain.activeTerrain.basemapDistance = 256 + (treeDistanceSelectedID * 256);

        if (treeLight != null)
        {
            if (treeDistanceSelectedID > 0)
            {
                if (!treeLight.enabled)
                {
                    treeLight.enabled = true;
                }
            }
            else
            {
                if (treeLight.enabled)
                {
                    treeLight.enabled = false;
                }
            }
        }
    }
}
