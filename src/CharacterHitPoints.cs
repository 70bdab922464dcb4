/*
 * Tracks the runner's hit points and turns collisions into damage or death. OnCollisionEnter
 * chooses between instant death, a normal hit through Hit, and raising OnHitAbsorbed when the
 * controller is not collidable. Hit lets CharacterStats try an avoid, counts statistics, plays
 * effects, removes a point, and starts a 0.35-second microShield during which further collisions
 * are ignored. Hit points reset from CharacterStats at start, on revive and at each run start, and
 * Regenerate adds points back up to that starting value.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(Collider))]
public class CharacterHitPoints : MonoBehaviour
{
	public static CharacterHitPoints Instance
	{ 
		get
		{
			// If Awake has not yet set the instance, the property finds the component in the
			// scene.
			if(instance != null)
				return instance;
			
			instance = GameObject.FindObjectOfType<CharacterHitPoints>();
			return instance;
		} 
		set
		{
			instance = value;
		}
	}
				   static CharacterHitPoints instance;
			public int hitPoints            {get; private set;}
					   int startingHitPoints                ;
				  	   CharacterController cc  		    	;
					   bool microShield                     ;
			public event Action OnHit;
			public event Action OnHitAbsorbed;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		cc = GetComponent<CharacterController>();
		// Refilling hit points on revive and at each run start means every run begins at full hit
		// points.
		cc.OnRevive += RefreshHitPoints;
		cc.OnRunStart += RefreshHitPoints;
		startingHitPoints = CharacterStats.instance.GetStartingHitPoints();
		hitPoints = startingHitPoints;
	}

	void OnCollisionEnter(Collision col)
	{//start hitting
		if(col.gameObject.tag != "Player")
		{
			var tc = col.gameObject.GetComponent<TrackCollider>();
			// Instant-death colliders kill even during microShield, and they skip Hit, avoidance
			// and the stumble count.
			if(tc != null && tc.instadDeath)
			{//instant death
				PlayHitEffects("HitGeneric");
				KillCharacter();
			}
			else if(!microShield)
			{//normal scenario
				if(cc.isCollidable)
				{
					StatisticsTracker.instance.stumbles++;
					if(Hit(col, tc))
					{
						KillCharacter();
					}
					else
					{
						InterfaceManager.instance.ShowRemainingHP(hitPoints);
					}
				}
				else if(OnHitAbsorbed != null)
				{
					OnHitAbsorbed();
				}
			}
		}
	}

	public bool Hit(Collision col, TrackCollider tc)
	{//if died, return true
		if(CharacterStats.instance.TryAvoiding(col.gameObject))
		{
			// A successful avoid ends the hit unharmed, unless the collider is instant death, in
			// which case damage still goes ahead.
			if(tc == null || !tc.instadDeath)
			{
				ParticleEffects.instance.Play("HitAbsorb", transform.FindChild("ParticleAnchor").position);
				UnityEngine.Debug.Log("Avoided trap");
				return false;
			}//continue if should die
		}

		if(col.gameObject.tag == "PhysicalTrap")
		{
			StatisticsTracker.instance.physicalTrapStumbles++;
		}
		else if(col.gameObject.tag == "NonphysicalTrap")
		{
			StatisticsTracker.instance.nonphysicalTrapStumbles++;
		}
		PlayHitEffects(tc != null ? tc.hitSoundCollection : "HitGeneric");

		hitPoints--;
		if(OnHit != null)
		{
			OnHit();
		}
		// Reaching zero returns true without setting isHit or microShield, and the caller then
		// kills the character. Example: with 1 point left, a hit leaves 0 and returns true.
		if(hitPoints <= 0)
		{
			hitPoints = 0;
			return true;
		}
		cc.isHit = true;
		microShield = true;
		StartCoroutine(MicroShieldTimer());
		return false;
	}

	public void RefreshHitPoints()
	{
		startingHitPoints = CharacterStats.instance.GetStartingHitPoints();
		hitPoints = startingHitPoints;
	}

	void PlayHitEffects(string hitSoundCollection = "HitGeneric")
	{
		SoundManager.instance.Play("Gasp", 1);
		SoundManager.instance.Play(hitSoundCollection, 1);
		ParticleEffects.instance.Play("HitSmoke", transform.FindChild("ParticleAnchor").position);
	}

	void KillCharacter()
	{
		SoundManager.instance.Play("Dying", 1); 
		cc.IsDead = true;
		cc.speed = 0;
	}
	
	System.Collections.IEnumerator MicroShieldTimer()
	{
		yield return new WaitForSeconds(0.35f);
		microShield = false;
	}

	public void Regenerate(int regenerationAmount)
	{
		hitPoints += regenerationAmount;
		// The result is clamped to the starting value, so with 2 of 3 points, Regenerate(3) gives
		// 3.
		hitPoints = Mathf.Clamp(hitPoints, 0, startingHitPoints);
		InterfaceManager.instance.ShowInitHP(hitPoints);
	}
}
