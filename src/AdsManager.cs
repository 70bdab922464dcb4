/*
 * Shows one advertisement per ShowAd call and reports the ad's end to callers through the onAdEnd
 * delegate, so onAdEnd must be set before ShowAd is called. On Android and iOS it uses Unity Ads,
 * and on WP8 it uses AdEvents interstitials. With no network, in the editor, or when no network ad
 * is ready, it falls back to a local picture-ad prefab loaded from Resources. On devices reporting
 * less than 600 MB of memory, interstitials are neither preloaded nor shown.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(OrientationSwitcher))]
public class AdsManager : MonoBehaviour
{
    private static AdsManager _instance;

    /// <summary>
    /// Lazy singleton: it returns the cached instance, else the first AdsManager found in the
    /// scene, else a new GameObject with the component added and Init called.
    /// </summary>
    public static AdsManager instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }

            _instance = FindObjectOfType<AdsManager>();

            if (_instance != null)
            {
                return _instance;
            }

            var singletonGO = new GameObject("AdsManager");
            _instance = singletonGO.AddComponent<AdsManager>();
            _instance.Init();

            return _instance;
        }
    }

    public int localAdsCount;
    public int localAdDuration = 10;
    public Action onAdEnd;

    /// <summary>
    /// Decided in Start from the reported system memory; it blocks both preloading and showing of
    /// WP8 interstitials.
    /// </summary>
    private bool isLowMemory;

    private OrientationSwitcher orientationSwitcher;

    void Awake()
    {
        Init();

        isLowMemory = false;
        orientationSwitcher = GetComponent<OrientationSwitcher>();
    }

    void Start()
    {
        // systemMemorySize is in megabytes, and 0 means unknown, so it counts as not low. For
        // example, 512 marks the device as low, and the preload handlers are never subscribed.
        if (SystemInfo.systemMemorySize > 0 && SystemInfo.systemMemorySize < 600)
        {
            isLowMemory = true;
        }
        else
        {
            CharacterController.instance.OnRevive += AdEvents.PreloadInterstitialAd;
            CharacterController.instance.OnRunStart += AdEvents.PreloadInterstitialAd;
        }
    }

    public void ShowAd()
    {
        // The offline and editor check comes before the platform checks, so these cases always get
        // a local ad.
        if (Application.internetReachability == NetworkReachability.NotReachable || Application.isEditor)
        {
            ShowRandomLocalAd();
        }
        else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (UnityEngine.Advertisements.Advertisement.IsReady())
            {
                // The result callback ignores the result, so a finished, skipped or failed ad all
                // end the same way.
                UnityEngine.Advertisements.Advertisement.Show(null, new UnityEngine.Advertisements.ShowOptions { resultCallback = result => FireOnAdEnd() });
            }
            else
            {
                ShowRandomLocalAd();
            }
        }
        else if (Application.platform == RuntimePlatform.WP8Player)
        {
            if (AdEvents.IsAdReady && !isLowMemory)
            {
                AdEvents.ShowInterstitialAd();
                // onAdEnd fires after one unscaled second through GameManager.DelayedAction, not
                // when the interstitial closes, and it still fires while the game is paused.
                GameManager.instance.DelayedAction(1f, () => FireOnAdEnd());
            }
            else
            {
                ShowRandomLocalAd();
            }
        }
    }

    /// <summary>
    /// Switches orientation for the picture ad, places a random prefab under this object, and lets
    /// LocalAd call back to fire onAdEnd and restore orientation.
    /// </summary>
    void ShowRandomLocalAd()
    {
        orientationSwitcher.Activate();

        // The integer Range excludes its upper bound, so a localAdsCount of 3 picks PictureAd0,
        // PictureAd1 or PictureAd2.
        GameObject adPrefab = Resources.Load<GameObject>("Prefabs/Ads/PictureAd" + UnityEngine.Random.Range(0, localAdsCount));
        
        GameObject adObject = ListExtensions.PlacePrefabAsChild(transform, adPrefab, true);
        
		LocalAd localAd = adObject.GetComponent<LocalAd>();
        localAd.Init(localAdDuration, () => { FireOnAdEnd(); orientationSwitcher.Deactivate();});
    }

    void FireOnAdEnd()
    {
        if (onAdEnd != null)
        {
            onAdEnd();
        }
    }

    void Init()
    {
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
    }
}
