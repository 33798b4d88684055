// Stand-in for the ads, billing, rating and analytics SDK (a service: nothing is shown or charged).
// Billing answers unpaid: BillItem calls BuySucceeded only after a test's own call has set paid. A reward
// ad is ready and, when watched, completes at once. Interstitials show nothing and are only counted.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnRewardAdCompleted()
    {
    }
}

public class SDKManager
{
    public enum InterstitialAdsType
    {
        InterstitialHouseAd,
    }

    internal static SDKManager instance;
    internal bool paid;
    internal bool rewardAdReady = true;
    internal int interstitialsShown;
    bool interstitialsClosed;

    public static SDKManager Instance()
    {
        if (instance == null)
            instance = new SDKManager();
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (!interstitialsClosed)
            interstitialsShown++;
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        interstitialsClosed = true;
    }

    public bool IsRewardAdReady()
    {
        return rewardAdReady;
    }

    public void WatchRewardAd(SDKComponent target)
    {
        if (rewardAdReady)
            target.OnRewardAdCompleted();
    }

    public void BillItem(SDKComponent target, string key)
    {
        if (paid)
            target.BuySucceeded();
    }
}

public class RatemeLevelHandler
{
    static RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance()
    {
        return instance;
    }

    /// <summary>No prompt is shown; the callback runs at once.</summary>
    public void CompleteLevel(string level, Action callback)
    {
        callback();
    }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 current;

    public static GoogleAnalyticsV4 instance
    {
        get
        {
            if (!current)
            {
                current = new GameObject("GoogleAnalyticsV4").AddComponent<GoogleAnalyticsV4>();
                DontDestroyOnLoad(current);
            }
            return current;
        }
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
    }
}
