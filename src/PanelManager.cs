/*
 * Opens and closes the panels below it: one current panel, the home panel (the main menu) that back
 * leads to, as the pages' back buttons do, and one overlay (the tutorial text) shown over whatever
 * is current. At Awake every panel below gets the manager, is initialized, hooked to its
 * TutorialOverlays and hidden at once.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    public IPanel currentPanel;
    public IPanel homePanel;

    IPanel overlayPanel;

    void Awake()
    {
        foreach (Panel panel in GetComponentsInChildren<Panel>(true))
        {
            panel.SetManager(this);
            panel.Init();
            foreach (TutorialOverlay overlay in panel.GetComponentsInChildren<TutorialOverlay>(true))
            {
                panel.OnShow += overlay.OnPanelShow;
            }
            panel.SetState(false);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && currentPanel != null)
        {
            ClosePanel(currentPanel);
        }
    }

    public void ShowPanel(IPanel panel)
    {
        if (panel == currentPanel)
        {
            return;
        }
        if (currentPanel != null)
        {
            currentPanel.Hide();
        }
        currentPanel = panel;
        panel.Show();
    }

    public void ShowOverlay(IPanel panel)
    {
        overlayPanel = panel;
        panel.Show();
    }

    public void ClosePanel(IPanel panel)
    {
        if (panel == overlayPanel)
        {
            overlayPanel = null;
            panel.Hide();
        }
        else if (panel == currentPanel && panel.IsBackButton())
        {
            ShowPanel(homePanel);
        }
    }

    public void CloseCurrentPanel()
    {
        ClosePanel(overlayPanel != null ? overlayPanel : currentPanel);
    }
}
