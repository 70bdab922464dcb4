/*
 * Shows a seconds-left countdown for a local video ad, then ends it. Init adds the caller's
 * callback after the self-destroy callback set in Awake, and a coroutine lowers the value once a
 * second, updating the label on every change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LocalAd : MonoBehaviour {
	public Text secondsLeft;
    public string secondsLeftLabel = "Video ends in {0} seconds";

	public System.Action onAdEnd;

    private int _currentVal;
	
    int currentVal {
        get{
			return _currentVal;
		}
		set{
			_currentVal = value;
			
            // The label template gets the remaining seconds in {0}, for example "Video ends in 3
            // seconds".
            secondsLeft.text = string.Format(secondsLeftLabel, value);
		}
    }

    void Awake(){
		onAdEnd += ()=>{ Destroy(gameObject); };
    }

    public void Init(int duration, System.Action onComplete){
		onAdEnd += onComplete;
		
		StartCountdown(duration, onAdEnd);
	}

	/// <summary>
	/// Starts the countdown to 0 from the given number of 'seconds'. Calls 'onComplete' when it reaches 0.
	/// </summary>
	/// <param name="seconds">Seconds. Integer value specifying the time in seconds to count down from.</param>
    public void StartCountdown(int seconds, System.Action onComplete = null){
		currentVal = seconds;
        StartCoroutine(CountdownCoroutine(onComplete));
	}

    IEnumerator CountdownCoroutine(System.Action onComplete){
        // A duration of zero or less completes at once, without waiting a second.
        while (currentVal > 0) {
            yield return new WaitForSeconds(1.0f);
            currentVal--;
        }
        
		//Fire off our onComplete event.
		if(onComplete != null) onComplete();
	}

}
