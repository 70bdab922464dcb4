/*
 * Fades the screen by setting the Animator's "Fade" bool: true fades in and false fades out. One
 * pending callback is kept for each direction, and each new fade replaces the callback for its own
 * direction (FadeInOut also drops the fade-out one). Callbacks run only when FadeInEnded or
 * FadeOutEnded is called, and nothing in this class calls them.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class FadeManager : MonoBehaviour {

	Animator animator;
	System.Action onFadeIn;
	System.Action onFadeOut;

	void Awake () {
		animator = GetComponent<Animator>();
	}

	public void FadeInOut (System.Action onFadeInCompleted, float middleDelay) {
		onFadeIn = onFadeInCompleted;
		onFadeOut = null;
		// This chains the fade-out onto the caller's callback. When the fade-in ends, the caller's
		// action runs first, and after middleDelay seconds the bool goes back to false.
		onFadeIn += delegate {
			StartCoroutine(SetAnimationFadeBoolDelayed(false, middleDelay));
		};
		SetAnimationFadeBool(true);
	}

	public void FadeIn (float startDelay, System.Action onFadeInCompleted) {
		StartCoroutine(FadeInDelayed(startDelay, onFadeInCompleted));
	}

	public void FadeOut (float startDelay, System.Action onFadeOutCompleted) {
		StartCoroutine(FadeOutDelayed(startDelay, onFadeOutCompleted));
	}

	System.Collections.IEnumerator FadeInDelayed (float startDelay, System.Action onComplete) {
		yield return new WaitForSeconds(startDelay);
		onFadeIn = onComplete;
		SetAnimationFadeBool(true);
	}

	System.Collections.IEnumerator FadeOutDelayed (float startDelay, System.Action onComplete) {
		yield return new WaitForSeconds(startDelay);
		onFadeOut = onComplete;
		SetAnimationFadeBool(false);
	}

	void SetAnimationFadeBool (bool state) {
		animator.SetBool("Fade", state);
	}

	System.Collections.IEnumerator SetAnimationFadeBoolDelayed(bool state, float delay) {
		yield return new WaitForSeconds(delay);
		SetAnimationFadeBool(state);
	}

	public void FadeInEnded () {
		if (onFadeIn != null) onFadeIn();
	}

	public void FadeOutEnded () {
		if (onFadeOut != null) onFadeOut();
	}

}
