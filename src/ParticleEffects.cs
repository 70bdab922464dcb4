/*
 * Looks up particle prefabs by label and instantiates them. Each instance can go under a parent at
 * a local position. The static instance is set in Start. Labels left empty default to the prefab's
 * name. A dotted name such as "Group.Label" is resolved through a child named Group that holds a
 * ParticlesCollection.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class LabeledParticle {
    public string label;
    public GameObject particle;
}

public class ParticleEffects : MonoBehaviour {
    public static ParticleEffects instance;

    public List<LabeledParticle> effects;

    void Start() {
        instance = this;
        for (var i = 0; i < effects.Count; i++) {
            if (effects[i].label == string.Empty) {
                effects[i].label = effects[i].particle.name;
            }
        }
    }

    void Update() {
    }

    public GameObject Play(string name, Vector3 position, Transform parent = null) {
        var effect = (GameObject)Instantiate(FindParticle(name));
        // The parent is set before localPosition, so the position is relative to the parent, or is
        // in world space when parent is null.
        effect.transform.parent = parent;
        effect.transform.localPosition = position;
        return effect;
    }

    private GameObject FindParticle(string name) {
        if (name.Contains(".")) {
            // Only the first two dot-separated parts are used.
            string[] parts = name.Split('.');
            return transform.FindChild(parts[0]).gameObject.GetComponent<ParticlesCollection>().FindParticle(parts[1]);
        }
        for (int i = 0; i < effects.Count; i++) {
            if (effects[i].label == name) {
                return effects[i].particle;
            }
        }
        return null;
    }
}
