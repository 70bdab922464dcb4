/*
 * Shows scaled and unscaled game time in a Text element every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutsceneTimeDisplayer : MonoBehaviour {
    public Text time;

    void Update() {
        time.text = Time.time.ToString("0:00") + " | " + Time.unscaledTime.ToString("0:00");
    }
}
