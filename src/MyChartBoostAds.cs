/*
 * Relays the ad SDK's video-dismissed event, with its reward, as the static
 * MyChartboostVideoDismissed event. The SDK subscription lasts only while this component is
 * enabled, so the relay stops when it is disabled or destroyed. The static show and cache methods
 * need no instance, but the relay needs one enabled in the scene.
 */
using UnityEngine;
using AdNetwork;

/// <summary>
/// Full-screen and rewarded video ads, cached at start and again after each show.
/// </summary>
public class MyChartBoostAds : MonoBehaviour {

    public delegate void VideoDismissedDelegate(int reward);
    public static event VideoDismissedDelegate MyChartboostVideoDismissed;

    void OnEnable()
    {
        Ads.VideoDismissed += VideoDismissed;
    }

    void OnDisable()
    {
        Ads.VideoDismissed -= VideoDismissed;
    }

    void Start()
    {
        CacheChartboostAds();
    }

    public static void CacheChartboostAds()
    {
        Ads.CacheFullScreen();
        Ads.CacheVideo();
    }

    public static bool hasChartboostVideoAd()
    {
        return Ads.IsVideoReady();
    }

    public static void ShowChartboostVideoAds()
    {
        Ads.ShowVideo();
        CacheChartboostAds();
    }

    public static void ShowChartboostFullScreenAds()
    {
        Ads.ShowFullScreen();
        CacheChartboostAds();
    }

    void VideoDismissed(int reward)
    {
        if (MyChartboostVideoDismissed != null)
        {
            MyChartboostVideoDismissed(reward);
        }
    }
}
