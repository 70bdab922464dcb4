/*
 * Switches between child cutscene cameras by id. All cameras are disabled in Awake, and each time
 * the rounded cameraId changes, every camera is disabled and only the matching one is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CutsceneCamerasManager : MonoBehaviour {
    public float cameraId;

    private int prevCameraId = -1;
    private List<CutsceneCamera> cameras;

    void Awake() {
        cameras = new List<CutsceneCamera>(GetComponentsInChildren<CutsceneCamera>());

        TurnOffAllCameras();
    }

    void Update() {
        // Rounded to the nearest id, so 1.4 selects camera 1 and 1.6 selects camera 2. Cameras
        // switch only when the rounded id changes.
        int id = Mathf.RoundToInt(cameraId);
        if (id != prevCameraId) {
            prevCameraId = id;
            TurnOffAllCameras();
            EnableCamera(id);
        }
    }

    private void TurnOffAllCameras() {
        foreach (var cut in cameras) {
            cut.camera.enabled = false;
        }
    }

    private void EnableCamera(int id) {
        var camera = cameras.Find(x => x.id == id);
        if (camera != null) {
            camera.camera.enabled = true;
        } else {
            Debug.Log("Camera not found. ID: " + id);
        }
    }
}
