// Stand-in for the ad plugin, GoogleMobileAd. No ad is drawn and nothing is fetched: like an ad
// network's test ads, a requested video is announced as loaded on the next frame, and a shown video
// is watched to its end, its reward and then its close arriving on the next frame, unless the user
// closes it early (closeNextEarly): then only the close arrives.
using System;
using UnityEngine;

public static class GoogleMobileAd
{
    public static bool IsInited { get; private set; }
    public static AdController controller { get; } = new AdController();

    public static void Init()
    {
        IsInited = true;
    }

    public static void LoadRewardedVideo()
    {
        controller.VideosRequested++;
        Engine.NextFrame(controller.Loaded);
    }

    public static void StartInterstitialAd()
    {
        controller.InterstitialsShown++;
    }
}

public class AdController
{
    public event Action<string, int> OnRewarded;
    public event Action OnRewardedVideoLoaded;
    public event Action OnRewardedVideoAdClosed;
    public int InterstitialsShown, VideosRequested;
    public bool closeNextEarly;

    internal void Loaded()
    {
        OnRewardedVideoLoaded?.Invoke();
    }

    public void ShowRewardedVideo()
    {
        bool early = closeNextEarly;
        closeNextEarly = false;
        Engine.NextFrame(() =>
        {
            if (!early) OnRewarded?.Invoke("Reward", 1);
            OnRewardedVideoAdClosed?.Invoke();
        });
    }
}
