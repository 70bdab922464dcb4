/*
 * Keeps hallwaysCount hallway pieces placed ahead of the runner: each new piece goes at the
 * previous piece's child "NextSlotDummy" and gets a collectible on each child "CollectibleSlot";
 * every emptyHallwaysInterval-th piece comes from the pieces without obstacles. A piece is removed
 * once the runner is removeDistance past its end. No piece turns the track back against the
 * start's heading, so the track never comes back over the start or a piece still placed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabPlacer : MonoBehaviour
{
    public static PrefabPlacer instance;

    public List<GameObject> hallwayPrefabs;
    public List<GameObject> emptyHallwayPrefabs;
    public int emptyHallwaysInterval = 3;
    public int hallwaysCount = 8;
    public float removeDistance = 10f;
    public GameObject nextSlotDummy;

    private GameObject startSlotDummy;
    private Vector3 startHeading;
    private List<GameObject> hallways = new List<GameObject>();
    private int placedCount;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        startSlotDummy = nextSlotDummy;
        startHeading = startSlotDummy.transform.parent.forward;
    }

    void Update()
    {
        while (hallways.Count < hallwaysCount)
        {
            PlaceHallway();
        }
        Transform runner = CharacterController.instance.transform;
        if (Vector3.Dot(runner.position - hallways[0].transform.FindChild("NextSlotDummy").position, runner.forward) > removeDistance)
        {
            Destroy(hallways[0]);
            hallways.RemoveAt(0);
        }
    }

    void PlaceHallway()
    {
        placedCount++;
        List<GameObject> prefabs = placedCount % emptyHallwaysInterval == 0 ? emptyHallwayPrefabs : hallwayPrefabs;
        GameObject prefab;
        do
        {
            prefab = prefabs[Random.Range(0, prefabs.Count)];
        }
        while (Vector3.Dot(nextSlotDummy.transform.rotation * prefab.transform.FindChild("NextSlotDummy").localRotation * Vector3.forward, startHeading) < -0.5f);
        GameObject hallway = (GameObject)Instantiate(prefab, nextSlotDummy.transform.position, nextSlotDummy.transform.rotation);
        foreach (Transform slot in hallway.GetComponentsInChildren<Transform>())
        {
            if (slot.name == "CollectibleSlot")
            {
                GameObject collectible = CollectiblePlacer.instance.GetRandomCollectible();
                collectible.transform.parent = slot;
                collectible.transform.localPosition = Vector3.zero;
            }
        }
        nextSlotDummy = hallway.transform.FindChild("NextSlotDummy").gameObject;
        hallways.Add(hallway);
    }

    public void ClearWholeMap()
    {
        foreach (GameObject hallway in hallways)
        {
            Destroy(hallway);
        }
        hallways.Clear();
        placedCount = 0;
        nextSlotDummy = startSlotDummy;
    }
}
