/*
 * Runs a panel's open and close through the Animator's "Open" bool. Show activates the object
 * before opening. Hide waits until the base layer reaches its Hidden state, then deactivates the
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class AnimatorPanel : Panel {

	protected Animator animator;

	public override void Init () {
		animator = GetComponent<Animator>();
	}

	public override void Show () {
		base.Show();
		gameObject.SetActive(true);
		animator.SetBool("Open", true);
	}

	public override void Hide () {
		base.Hide();
		animator.SetBool("Open", false);
		StartCoroutine(OnHideCompleted());
	}

	System.Collections.IEnumerator OnHideCompleted () {
		// This polls once per frame, and the name must match the controller's base-layer state
		// exactly.
		while (!animator.GetCurrentAnimatorStateInfo(0).IsName("Base.Hidden")) {
			yield return null;
		}
		gameObject.SetActive(false);
	}

}
