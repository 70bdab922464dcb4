/*
 * Helpers for placing prefabs in the hierarchy.
 */
using UnityEngine;

public static class ListExtensions
{
    // Instantiates the prefab under parent; resetLocalTransform puts it at the parent's origin
    // with no rotation and unit scale.
    public static GameObject PlacePrefabAsChild(this Transform parent, GameObject prefab, bool resetLocalTransform)
    {
        GameObject child = (GameObject)Object.Instantiate(prefab);
        child.transform.parent = parent;
        if (resetLocalTransform)
        {
            child.transform.localPosition = Vector3.zero;
            child.transform.localRotation = Quaternion.identity;
            child.transform.localScale = Vector3.one;
        }
        return child;
    }
}
