/*
 * Tags a camera with the id that CutsceneCamerasManager selects by.
 */
using UnityEngine;

public class CutsceneCamera : MonoBehaviour {
    public int id;
}
