/*
 * Holds a labeled list of particle prefabs. Empty labels take the prefab's name at Start.
 * FindParticle returns the first prefab whose label matches, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticlesCollection : MonoBehaviour {
    public List<LabeledParticle> effects;

    void Start() {
        for (int i = 0; i < effects.Count; i++) {
            if (effects[i].label == string.Empty) {
                effects[i].label = effects[i].particle.name;
            }
        }
    }

    void Update() {
    }

    public GameObject FindParticle(string name) {
        for (int i = 0; i < effects.Count; i++) {
            if (effects[i].label == name) {
                return effects[i].particle;
            }
        }
        return null;
    }
}
