/*
 * Connects the character's gameplay events to its Animator, in both directions. Start subscribes
 * handlers to the controller, hit-point and inventory events, and each handler sets or clears
 * Animator triggers and bools. Every LateUpdate reads curve-driven floats from the Animator back
 * into the controller's speeds and height, the capsule collider height and cameraHeight, then
 * feeds the controller's real speed in as "Speed". Awake must run first, because it fills the
 * component references that Start subscribes through. Pause and Unpause tween the Animator's
 * playback speed rather than stopping it.
 */
using UnityEngine;
using System;

[RequireComponent(typeof (CharacterController))]
[RequireComponent(typeof (Animator))]
[RequireComponent(typeof (CapsuleCollider))]
public class CharacterAnimations : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the most recently awakened instance wins.
	/// </summary>
	public static CharacterAnimations instance;
	public Animator animator;
	/// <summary>
	/// Copied from the "CameraHeight" Animator parameter every LateUpdate; the camera scales its
	/// look-at height by it.
	/// </summary>
	public float cameraHeight;
	
	public Action OnJumpAnim;
	public Action OnSlideAnim;
	
	CharacterController cc;
	CharacterHitPoints cHitPoint;
	CapsuleCollider capsuleCollider;
	float capsuleColliderStartHeight;
	
	GoTween slowDown;

	void Awake() {
		instance = this;
		InitReferences();
	}
	
	void Start() {
		// Recorded once, before any LateUpdate rescales the collider, so the scaling below always
		// starts from the original height rather than compounding frame after frame.
		capsuleColliderStartHeight = capsuleCollider.height;
		SetupCharacterActions();
        // CharacterInventory.instance must already be set by the time Start runs.
        CharacterInventory.instance.OnTonicDrink += SetDrinkTrigger;
	}
	
	void LateUpdate() {
		SetAnimationVariables();
	}
	
	private void InitReferences() {
        cc = GetComponent<CharacterController>();
        cHitPoint = GetComponent<CharacterHitPoints>();
        capsuleCollider = GetComponent<CapsuleCollider>();
		animator = GetComponent<Animator>();
	}
	
	private void SetupCharacterActions() {
        cc.OnJump += SetJumpTrigger;
        cc.OnSlide += SetSlideTrigger;
        cc.OnMoveLeft += SetMoveLeftTrigger;
        cc.OnMoveRight += SetMoveRightTrigger;
        cc.OnRunStart += SetStartRunTrigger;
        cc.OnDeath += SetDeathTrigger;
        cc.OnRevive += SetReviveTrigger;
        cHitPoint.OnHit += SetCollisionTrigger;
	}
	
	private void SetAnimationVariables() {
		// Skips the whole sync if the Animator is missing or destroyed.
		if (animator) {
			cc.backSpeed = animator.GetFloat("BackSpeed");
	        cc.speedMultiplier = animator.GetFloat("SpeedMultiplier");
			cameraHeight = animator.GetFloat("CameraHeight");
			cc.height = cc.startHeight + cc.jumpHeight * animator.GetFloat("Height");
			// If startHeight is 1, jumpHeight is 0.5 and ColliderHeight is 1, the factor is 2 -
			// 1.5 = 0.5 and the collider is halved; with ColliderHeight 0 the factor is 1 and the
			// collider keeps its start height.
			capsuleCollider.height = capsuleColliderStartHeight * ( 2 - (cc.startHeight + cc.jumpHeight * animator.GetFloat("ColliderHeight")));
	        animator.SetFloat("Speed", cc.realSpeed);
		}
	}
	
	private void SetJumpTrigger() { animator.SetTrigger("Jump"); }
	private void SetSlideTrigger() { animator.SetTrigger("Slide"); }
	private void SetStartRunTrigger() { animator.SetTrigger("Start"); }
	private void SetMoveLeftTrigger() { animator.SetTrigger("TurnLeft"); }
	private void SetMoveRightTrigger() { animator.SetTrigger("TurnRight"); }
	private void SetCollisionTrigger() { animator.SetTrigger("Hit"); }
	
	private void SetDeathTrigger() {
        // Clears any pending Hit trigger so it cannot fire after the death transition.
        animator.ResetTrigger("Hit");
        animator.SetTrigger("Die");
        animator.SetBool("IsDead", true);
	}
	
	private void SetReviveTrigger() {
		animator.ResetTrigger("Hit");
 		animator.SetTrigger("Start");
	}
	
	public void SetDrinkTrigger() {
		animator.SetTrigger("Drink");
	}
	
	/// <summary>
	/// Queues Idle, drops any pending Start trigger and clears the death flag.
	/// </summary>
	public void Reset() {
		animator.SetTrigger("Idle");
		animator.ResetTrigger("Start");
		animator.SetBool("IsDead", false);
	}
	
	public void Pause() {
		// Eases Animator.speed to 0 over 0.5 seconds.
		slowDown = Go.to(animator, 0.5f, new GoTweenConfig().floatProp("speed", 0));
	}
	
	public void Unpause() {
		// Kills a Pause tween that may still be running, so it cannot pull the speed back down
		// while this one raises it.
		Go.killAllTweensWithTarget(animator);
		slowDown = Go.to(animator, 0.5f, new GoTweenConfig().floatProp("speed", 1));
	}
	
	private void OnJump() {
		if(OnJumpAnim != null) {
			OnJumpAnim.Invoke();
		}
	}
	
	private void OnSlide() {
		if(OnSlideAnim != null) {
			OnSlideAnim.Invoke();
		}
	}
	
	private void OnReviveEnded() {
		// Clears the IsDead flag that SetDeathTrigger set.
		animator.SetBool("IsDead", false);
	}
}
