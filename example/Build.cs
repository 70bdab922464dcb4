// Small helpers that the scene builds share: objects, UI objects, blank assets, animator clip tables.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static class Build
    {
        static readonly List<GameObject> asleep = new List<GameObject>();

        // A root object starts inactive and wakes with the rest of its scene (Wake, called after each
        // scene build), so its components' fields are wired before Awake, as in a loaded scene.
        public static GameObject Object(string name, Transform parent, params Type[] components)
        {
            return Place(new GameObject(name), parent, components);
        }

        // A UI object: a rectangle of the given size at (x, y) pixels from its parent's centre.
        public static GameObject Ui(string name, Transform parent, float x, float y, float width, float height, params Type[] components)
        {
            GameObject go = Place(new GameObject(name, typeof(RectTransform)), parent, components);
            RectTransform rect = (RectTransform)go.transform;
            rect.anchoredPosition = new Vector2(x, y);
            rect.sizeDelta = new Vector2(width, height);
            return go;
        }

        // A screen-space canvas: UI world positions are screen pixels, as the pointer's are.
        public static Transform Canvas(string name)
        {
            return Ui(name, null, Screen.width / 2f, Screen.height / 2f, Screen.width, Screen.height).transform;
        }

        public static Text Label(string name, Transform parent, float x, float y, float width = 600f, float height = 60f)
        {
            return Ui(name, parent, x, y, width, height, typeof(Text)).GetComponent<Text>();
        }

        public static Button Button(string name, Transform parent, float x, float y, UnityAction onClick = null)
        {
            Button button = Ui(name, parent, x, y, 160f, 80f, typeof(Image), typeof(Button)).GetComponent<Button>();
            button.targetGraphic = button.GetComponent<Image>();
            if (onClick != null)
            {
                button.onClick.AddListener(onClick);
            }
            return button;
        }

        // Takes a built object out of the scene as a prefab (active, so its copies are).
        public static GameObject Prefab(GameObject go)
        {
            asleep.Remove(go);
            Host.Prefab(go);
            go.SetActive(true);
            return go;
        }

        public static Sprite Sprite(string name)
        {
            return new Sprite { name = name, texture = Texture(name) };
        }

        public static Texture2D Texture(string name)
        {
            return new Texture2D(64, 64) { name = name };
        }

        public static RuntimeAnimatorController Animations(string entryState, params AnimatorClip[] clips)
        {
            return new RuntimeAnimatorController { name = entryState, entryState = entryState, clips = new List<AnimatorClip>(clips) };
        }

        public static AnimatorClip Clip(string state, float length, string trigger = null, string next = null)
        {
            return new AnimatorClip { state = state, length = length, trigger = trigger, next = next };
        }

        // Keys as time, value pairs.
        public static AnimatorCurve Curve(string parameter, params float[] keys)
        {
            AnimatorCurve curve = new AnimatorCurve { parameter = parameter, times = new float[keys.Length / 2], values = new float[keys.Length / 2] };
            for (int i = 0; i < keys.Length / 2; i++)
            {
                curve.times[i] = keys[2 * i];
                curve.values[i] = keys[2 * i + 1];
            }
            return curve;
        }

        public static AnimatorEvent Event(float time, string function)
        {
            return new AnimatorEvent { time = time, function = function };
        }

        public static void Wake()
        {
            GameObject[] roots = asleep.ToArray();
            asleep.Clear();
            foreach (GameObject go in roots)
            {
                if (go != null)
                {
                    go.SetActive(true);
                }
            }
        }

        // A root object of the scene being built, before it wakes (for a scene built on another's objects).
        public static GameObject Root(string name)
        {
            return asleep.Find(go => go.name == name);
        }

        static GameObject Place(GameObject go, Transform parent, Type[] components)
        {
            if (parent == null)
            {
                go.SetActive(false);
                asleep.Add(go);
            }
            else
            {
                go.transform.SetParent(parent, false);
            }
            foreach (Type type in components)
            {
                go.AddComponent(type);
            }
            return go;
        }

        // Sets an object's local position and its turn about the up axis (yaw, degrees).
        public static GameObject At(this GameObject go, float x, float y, float z, float yaw = 0f)
        {
            go.transform.localPosition = new Vector3(x, y, z);
            go.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
            return go;
        }
    }
}
