/*
 * Switches an object between a detailed and a simpler model by distance from
 * VehicleManager.currentFPSPlayer, re-checking at most once a second from FixedUpdate and only
 * while useLOD is set; currentLodGameObject tells which model is shown, or is null when both are
 * hidden.
 */
using UnityEngine;

public class QuickLODController2 : MonoBehaviour
{
    private Transform target;
    [System.NonSerialized]
    public GameObject currentLodGameObject;
    int lod0SeeDistanceOrigin = 30;
    int lod0SeeDistance;
    public GameObject lod0;
    public GameObject weaponLod0;
    public GameObject lod1;
    public GameObject weaponLod1;
    float dist;
    public bool useLOD = false;
    float lastTime = -1;

    // Use this for initialization
    void Start()
    {
        // Stays lod1 for as long as useLOD is false, since no check then runs.
        currentLodGameObject = lod1;
    }

    void FixedUpdate()
    {
        if (useLOD)
        {
            if (Time.time > lastTime)
            {
                // The near-detail range is 30 units and grows by 3 units for each game quality step.
                lod0SeeDistance = lod0SeeDistanceOrigin + (GameManager.cachedGameQuality * 3);
                dist = Vector3.Distance(VehicleManager.currentFPSPlayer.transform.position, transform.position);
                // The see-distance test comes first, so anything beyond
                // GameManager.playerSeeDistance is hidden even if it is within the near range;
                // e.g. with quality 2 (36 units) and see distance 100, distance 50 shows lod1 and
                // 30 shows lod0.
                if (dist > GameManager.playerSeeDistance)
                {
                    lod0.SetActive(false);
                    lod1.SetActive(false);
                    currentLodGameObject = null;
                }
                else if (dist > lod0SeeDistance)
                {
                    currentLodGameObject = lod1;
                    lod0.SetActive(false);
                    lod1.SetActive(true);
                }
                else
                {
                    currentLodGameObject = lod0;
                    lod0.SetActive(true);
                    lod1.SetActive(false);
                }
                // Schedules the next check one second later; lastTime starting at -1 makes the
                // first FixedUpdate check at once.
                lastTime = Time.time + 1;
            }
        }
    }
}
