/*
 * Opens a dialog through the Animator's "Open" bool and fills the headline, text and buttons from
 * localization keys. The shorter Show overloads pass down to the six-argument one. The two-key
 * form gives a single "common.close" button that hides the dialog, and a null action hides its
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalManager : MonoBehaviour {

	public LocalizedText headline;
	public LocalizedText text;
	public Button confirmButton;
	public Button cancelButton;

	Animator animator;
	string openId = "Open";

	void Awake () {
		animator = GetComponent<Animator>();
	}

	public void Show (string headlineKey, string textKey) {
		Show(headlineKey, textKey, "common.close", Hide);
	}

	public void Show (string headlineKey, string textKey, string buttonKey, UnityEngine.Events.UnityAction buttonAction) {
		Show(headlineKey, textKey, buttonKey, buttonAction, string.Empty, null);
	}

	public void Show (string headlineKey, string textKey,
					  string confirmKey, UnityEngine.Events.UnityAction confirmAction,
					  string cancelKey, UnityEngine.Events.UnityAction cancelAction) {

		animator.SetBool(openId, true);
		headline.LocalizationKeyChange(headlineKey);
		text.LocalizationKeyChange(textKey);

		SetupButton(confirmButton, confirmKey, confirmAction);
		SetupButton(cancelButton, cancelKey, cancelAction);
	}

	void SetupButton (Button btn, string key, UnityEngine.Events.UnityAction action) {
		if (action != null) {
			btn.GetComponentInChildren<LocalizedText>().LocalizationKeyChange(key);
			btn.gameObject.SetActive(true);
			// Clearing first keeps actions from earlier Show calls from staying on a reused
			// button.
			btn.onClick.RemoveAllListeners();
			btn.onClick.AddListener(action);
		} else {
			btn.gameObject.SetActive(false);
		}
	}

	public void Hide () {
		animator.SetBool(openId, false);
	}

}
