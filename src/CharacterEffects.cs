/*
 * Turns character events into sounds and particle effects, and runs timed power-up effects. Start
 * subscribes to animation events from CharacterAnimations and to lane-change events from
 * CharacterController. Update polls the controller's height every frame to detect a landing. The
 * slide smoke object is shared between the slide and jump coroutines, so a jump detaches the most
 * recent smoke. The public Activate methods start the shield, magnet, slow-motion and stunt
 * effects through the static ParticleEffects instance.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(CharacterAnimations))]
public class CharacterEffects : MonoBehaviour {
    public static CharacterEffects instance;

    /// <summary>
    /// Set once height reaches the jump apex and cleared on return to start height, so the landing
    /// effect fires once per jump and not while simply standing at start height.
    /// </summary>
    private bool waitingForLanding;
    private float assGrinding;

    /// <summary>
    /// Latest slide smoke. RemoveGrindWithDelay unparents it so it stays behind instead of
    /// following the character.
    /// </summary>
    private GameObject smoke;

    private CharacterAnimations ca;
    private CharacterController cc;

    void Awake() {
        instance = this;
    }

    void Start() {
        ca = GetComponent<CharacterAnimations>();
        cc = GetComponent<CharacterController>();

        ca.OnSlideAnim += GrindDatAss;
        ca.OnJumpAnim += Jump;
        ca.OnJumpAnim += RemoveGrindParticle;
        cc.OnMoveLeft += ChangeLine;
        cc.OnMoveRight += ChangeLine;
    }

    void Update() {
        StickTheLanding();
    }

    void ChangeLine() {
        SoundManager.instance.Play("Line", 0.4f);
    }

    void Jump() {
        SoundManager.instance.Play("Jumps.Jump1");
    }

    void GrindDatAss() {
        StartCoroutine(GrindWithDelay());
    }

    private IEnumerator GrindWithDelay() {
        yield return new WaitForSeconds(0.3f);
        SoundManager.instance.Play("Slide");
        // The offset is divided by the x scale because the smoke is parented here. At a uniform
        // scale of 2 it lands at a world offset of (0, -0.5, -0.3).
        smoke = ParticleEffects.instance.Play("AssGrindSmoke", new Vector3(0, -0.5f, -0.3f)/transform.localScale.x, transform);
        smoke.transform.rotation = transform.rotation;
        smoke.transform.Rotate(new Vector3(0, 180, 0));
    }

    void RemoveGrindParticle() {
        StartCoroutine(RemoveGrindWithDelay());
    }

    private IEnumerator RemoveGrindWithDelay() {
        yield return new WaitForSeconds(0.05f);
        if (smoke != null) {
            smoke.transform.SetParent(null);
        }
    }

    void StickTheLanding() {
        if (Mathf.Abs(cc.height - cc.jumpHeight) < 0.05f) {
            waitingForLanding = true;
        }
        if (waitingForLanding && Mathf.Abs(cc.height - cc.startHeight) < 0.05f) {
            SoundManager.instance.Play("Land", 0.45f);
            ParticleEffects.instance.Play("LandingSmoke", new Vector3(0, -1, -0.3f)/transform.localScale.x, transform);
            waitingForLanding = false;
        }
    }

    public void ActivateShield(float duration, int charges) {
        StartCoroutine(ShieldCoroutine(duration, charges));
    }

    private IEnumerator ShieldCoroutine(float duration, int charges) {
        var shield = ParticleEffects.instance.Play("ReviveShield", new Vector3(0, 0, -10), transform.FindChild("Feet"));

	    var chargeCounter = new System.Action(() => { charges--; });
	    var absorbEffect = new System.Action(() => {
	        ParticleEffects.instance.Play("ShieldAbsorb", new Vector3(0, 0, 0), transform);
	    });
	    
        CharacterHitPoints.Instance.OnHitAbsorbed += absorbEffect;
        // A charges value of -1 means unlimited. The counter is not subscribed and charges becomes
        // 1, so only the duration ends the shield.
        if(charges != -1) {
            CharacterHitPoints.Instance.OnHitAbsorbed += chargeCounter;
        } else {
            charges = 1;
        }

	    cc.isCollidable = false;
	    float timer = 0;
		// Checked once per frame, the loop ends when the duration elapses or when absorbed hits
		// use up the charges.
		while (timer < duration) {
			timer += Time.deltaTime;
			if (charges <= 0) break;
			yield return null;
		}
        Destroy(shield);
        cc.isCollidable = true;

        // Removing chargeCounter when it was never added has no effect.
        CharacterHitPoints.Instance.OnHitAbsorbed -= chargeCounter;
        CharacterHitPoints.Instance.OnHitAbsorbed -= absorbEffect;
    }

    public void ActivateMagnet(float duration) {
        StartCoroutine(MagnetCoroutine(duration));
    }

    private IEnumerator MagnetCoroutine(float duration) {
        var magnetEffect = ParticleEffects.instance.Play("Magnet", new Vector3(0, 0, -10), transform);
        magnetEffect.transform.rotation = transform.rotation;

        // A separate object with a Rigidbody and a radius-5 sphere collider. Its Magnet component
        // keeps it at the character's position.
        var magnet = new GameObject("Magnet");
        magnet.tag = "Player";
        magnet.layer = LayerMask.NameToLayer("Magnet");
        magnet.AddComponent<Magnet>();
        magnet.AddComponent<Rigidbody>();
        var magnetCollider = magnet.AddComponent<SphereCollider>();
        magnetCollider.radius = 5;

        yield return new WaitForSeconds(duration);

        Destroy(magnet);
        Destroy(magnetEffect);
    }

    public void ActivateSlowmotion(float duration) {
        var slowmo = ParticleEffects.instance.Play("Slowmotion", Vector3.zero);
        slowmo.GetComponent<Slowmotion>().Fire(duration);
    }

    public void ActivateStuntmanPike() {
        ParticleEffects.instance.Play("StuntmanPike", Vector3.zero);
    }
}
