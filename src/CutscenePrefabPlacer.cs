/*
 * Copies the assigned nextDummy into the inherited nextSlotDummy at Start.
 */
using UnityEngine;

public class CutscenePrefabPlacer : PrefabPlacer {
    public GameObject nextDummy;

    void Start() {
        nextSlotDummy = nextDummy;
    }

    void Update() {
    }
}
