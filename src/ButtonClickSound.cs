/*
 * Plays the named sound through the shared SoundManager whenever the sibling Button is clicked,
 * with the listener added once in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class ButtonClickSound : MonoBehaviour {
    public string soundName;
    public float volume;

    private Button button;

    void Start() {
        button = GetComponent<Button>();
        button.onClick.AddListener(new UnityAction(PlaySound));
    }

    private void PlaySound() {
        SoundManager.instance.Play(soundName, volume);
    }
}
