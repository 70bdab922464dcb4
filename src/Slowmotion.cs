/*
 * Runs one slow-motion episode. Fire tweens the time scale to 0.5, the screen tint to full and the
 * music pitch to 0.6 over one second. DestroyDelay then waits, tweens the three values back and
 * destroys this object. The tweens drive the timeScale, tintProp and musicPitch properties. Their
 * setters push values to Time.timeScale and to the game music, and Update copies tintProp to the
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slowmotion : MonoBehaviour {
    public Color tint;
    public Image screenImage;

    public Color tintProp { get; set; }

    private float _timeScale;

    public float timeScale {
        get { return _timeScale; }
        set {
            _timeScale = value;
            Time.timeScale = value;
        }
    }

    private float baseMusicVolume;
    private float _musicPitch;

    public float musicPitch {
        get { return _musicPitch; }
        set {
            _musicPitch = value;
            SoundManager.instance.gameMusic.pitch = value;
            // sound of slow music is splitted
            float volumeFix = 2f - SoundManager.instance.gameMusic.pitch;
            // At pitch 0.6 the factor is 1.4, so the music plays at 1.4 times the volume saved in
            // Fire.
            SoundManager.instance.gameMusic.volume = baseMusicVolume*volumeFix;
        }
    }

    void Awake() {
        tintProp = new Color(tint.r, tint.g, tint.b, 0);
        screenImage.color = tintProp;
    }

    void Update() {
        screenImage.color = tintProp;
    }

    public void Fire(float duration) {
        timeScale = 1;
        tintProp = new Color(tint.r, tint.g, tint.b, 0);

        SoundManager.instance.slowMotion = true;
        // Captured before the pitch tween starts, because musicPitch scales from it.
        baseMusicVolume = SoundManager.instance.gameMusic.volume;

        Go.to(this, 1, new GoTweenConfig().floatProp("timeScale", 0.5f).colorProp("tintProp", tint).floatProp("musicPitch", 0.6f).onComplete(x => {
            StartCoroutine(DestroyDelay(duration));
        }));
    }

    private System.Collections.IEnumerator DestroyDelay(float duration) {
        // Scaled by the current time scale. A duration of 4 at scale 0.5 waits 2 scaled seconds,
        // which is 4 real seconds.
        yield return new WaitForSeconds(duration*Time.timeScale);

        SoundManager.instance.slowMotion = false;

        Color targetColor = new Color(tint.r, tint.g, tint.b, 0);
        Go.to(this, 1, new GoTweenConfig().floatProp("timeScale", 1).colorProp("tintProp", targetColor).floatProp("musicPitch", 1).onComplete(x => {
            Destroy(gameObject);
        }));
    }
}
