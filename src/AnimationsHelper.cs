/*
 * UI tweens through GoKit. Slides move a panel between its place (local position zero) and a
 * screen away on the given side; a new tween on the same target replaces the running one.
 */
using System;
using UnityEngine;

public static class AnimationsHelper
{
    const float slideTime = 0.4f;

    public static void SlideInAnimation(RectTransform rect, HorizontalScreenPosition from, VerticalScreenPosition fromVertical, float delay, Action onComplete)
    {
        rect.localPosition = OffScreen(from, fromVertical);
        Slide(rect, Vector3.zero, delay, onComplete);
    }

    public static void SlideOutAnimation(RectTransform rect, HorizontalScreenPosition to, VerticalScreenPosition toVertical, float delay, Action onComplete)
    {
        Slide(rect, OffScreen(to, toVertical), delay, onComplete);
    }

    public static void FadeAlpha(CanvasGroup canvasGroup, float alpha, float seconds)
    {
        Go.killAllTweensWithTarget(canvasGroup);
        Go.to(canvasGroup, seconds, new GoTweenConfig().floatProp("alpha", alpha));
    }

    static void Slide(RectTransform rect, Vector3 target, float delay, Action onComplete)
    {
        Go.killAllTweensWithTarget(rect);
        Go.to(rect, slideTime, new GoTweenConfig()
            .localPosition(target)
            .setDelay(delay)
            .onComplete(_ =>
            {
                if (onComplete != null)
                {
                    onComplete();
                }
            }));
    }

    static Vector3 OffScreen(HorizontalScreenPosition horizontal, VerticalScreenPosition vertical)
    {
        return new Vector3((int)horizontal * Screen.width, (int)vertical * Screen.height, 0f);
    }
}
