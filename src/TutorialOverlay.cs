/*
 * Tutorial hint overlays that add themselves to a shared static list for their lifetime. When
 * their panel is shown, they fade in if the tutorial is active and they have not been shown yet.
 * Otherwise they stay fully hidden and click-through. Clicking an overlay fades it out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(CanvasGroup))]
[RequireComponent(typeof(Button))]
public class TutorialOverlay : MonoBehaviour
{
    /// <summary>
    /// Created lazily on first access, so the first overlay's Awake can add to it.
    /// </summary>
    private static List<TutorialOverlay> _list;
    public static List<TutorialOverlay> list
    {
        get
        {
            if (_list == null)
            {
                _list = new List<TutorialOverlay>();
            }

            return _list;
        }
    }

    [HideInInspector]
    public bool shown = false;

    private CanvasGroup canvasGroup;
    private Button button;

    private void Awake()
    {
        list.Add(this);
    }

    private void OnDestroy()
    {
        list.Remove(this);
    }

    public void OnPanelShow()
    {
        if (TutorialController.instance != null)
        {
            // Components and the click handler are set up on the first call, so Hide is added as a
            // listener once.
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
                button = GetComponent<Button>();

                button.onClick.AddListener(Hide);
            }

            if (TutorialController.instance.showTutorial)
            {
                // shown stays true after hiding, so the overlay does not reappear on later panel
                // shows unless the flag is cleared.
                if (!shown)
                    Show();
            }
            else
            {
                // Hidden instantly, without a fade, and made click-through.
                canvasGroup.alpha = 0f;
                canvasGroup.interactable = false;
                canvasGroup.blocksRaycasts = false;
            }
        }
    }

    public void Show()
    {
        shown = true;
        AnimationsHelper.FadeAlpha(canvasGroup, 1f, 0.5f);
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    void Hide()
    {
        AnimationsHelper.FadeAlpha(canvasGroup, 0f, 0.5f);
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }
}
