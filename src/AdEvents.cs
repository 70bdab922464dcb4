/*
 * Static hooks for interstitial ads: preloading and showing only invoke whatever handlers are
 * assigned, and both default to doing nothing.
 */
using System;

public static class AdEvents
{
    public static bool IsAdReady = false;
    public static Action OnShowInterstitial = () => { };
    public static Action OnPreloadInterstitial = () => { };

    public static void PreloadInterstitialAd()
    {
        OnPreloadInterstitial.Invoke();
    }

    public static void ShowInterstitialAd()
    {
        OnShowInterstitial.Invoke();
    }
}
