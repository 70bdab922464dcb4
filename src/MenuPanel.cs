/*
 * Shows the panel by activating it, with or without a slide, hides it by sliding out and then
 * deactivating, and quits on Escape while active.
 */
using UnityEngine;

public class MenuPanel : Panel {
    public void ShowNoAnim()
    {
        base.Show();
        gameObject.SetActive(true);
    }

    public override void Show()
    {
        base.Show();
        // Activating before the slide starts means the animation runs on an active object.
        gameObject.SetActive(true);
        RectTransform rect = GetComponent<RectTransform>();
        AnimationsHelper.SlideInAnimation(rect, HorizontalScreenPosition.Right, VerticalScreenPosition.Center, 0, null);
    }

    public override void Hide()
    {
        base.Hide();
        RectTransform rect = GetComponent<RectTransform>();

        // Deactivation is passed to SlideOutAnimation as a delegate, not called here directly.
        AnimationsHelper.SlideOutAnimation(rect, HorizontalScreenPosition.Left, VerticalScreenPosition.Center, 0, delegate
        {
            gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Unity only calls Update while the object is active, so Escape stops quitting once the panel
    /// is deactivated.
    /// </summary>
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
