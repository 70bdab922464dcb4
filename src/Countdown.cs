/*
 * Runs a countdown on the attached Text. StartCountdown sets the value and starts a coroutine that
 * pulses the scale each second and decrements the value until it reaches zero. The coroutine then
 * hides the text and invokes the callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class Countdown : MonoBehaviour
{
	int _currentVal;
	Coroutine coroutine;
	Text text;
	Vector3 backupScale;
	
	int currentVal
	{
		get
		{
			return _currentVal;
		}
		set
		{
			_currentVal = value;
			// Every assignment refreshes the displayed number.
			text.text = value.ToString();
		}
	}
	
	
	#region MonoBehaviour
	
	void Awake()
	{
		text = GetComponent<Text>();
	}

	public void StartCountdown( int seconds, System.Action onComplete = null )
	{
		currentVal = seconds;
		backupScale = transform.localScale;
		text.enabled = true;

		coroutine = StartCoroutine( CountdownCoroutine( onComplete ) );
	}

	public void StopCountdown()
	{
		if( coroutine != null )
			StopCoroutine( coroutine );
	}

	#endregion


	IEnumerator CountdownCoroutine( System.Action onComplete )
	{
		while( currentVal > 0 )
		{
			// Scales up 25% at once, then tweens back to backupScale over one second.
			transform.localScale *= 1.25f;
			transform.scaleTo( 1f, backupScale, false );
			yield return GameManager.instance.DelayedAction( 1f, null );

			currentVal--;
		}


		// Runs only when the loop finishes, so stopping early leaves the text visible.
		text.enabled = false;
		if( onComplete != null )
			onComplete();
	}

}
