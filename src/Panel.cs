/*
 * Base of the menu and HUD panels. Subclasses do the showing and hiding (AnimatorPanel, MenuPanel);
 * Show raises OnShow, which the panel's parts and TutorialOverlays listen to. The PanelManager
 * hands itself over, and Close goes back through it.
 */
using System;
using UnityEngine;

public class Panel : MonoBehaviour, IPanel
{
    // Back (Escape) or Close leaves this panel for the manager's home panel.
    public bool backButton;

    public event Action OnShow;

    protected PanelManager manager;

    public virtual void Init()
    {
    }

    public virtual void Show()
    {
        if (OnShow != null)
        {
            OnShow();
        }
    }

    public virtual void Hide()
    {
    }

    public void Close()
    {
        manager.ClosePanel(this);
    }

    public void SetState(bool state)
    {
        gameObject.SetActive(state);
    }

    public void SetManager(PanelManager panelManager)
    {
        manager = panelManager;
    }

    public bool IsBackButton()
    {
        return backButton;
    }
}
