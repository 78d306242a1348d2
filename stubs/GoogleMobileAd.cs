// Stand-in for the ad plugin, GoogleMobileAd. No ad is drawn and nothing is fetched: like an ad
// network's test ads, a requested video is announced as loaded on the next frame, and a shown video
// is watched to its end, its reward and then its close arriving on the next frame.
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
    public int InterstitialsShown;

    internal void Loaded()
    {
        Raise(OnRewardedVideoLoaded);
    }

    public void ShowRewardedVideo()
    {
        Engine.NextFrame(() =>
        {
            Raise(OnRewarded, "Reward", 1);
            Raise(OnRewardedVideoAdClosed);
        });
    }

    // Handlers of a scene that has since been unloaded are passed over, so that the plugin keeps
    // working for the scene loaded after it.
    static void Raise(Delegate handlers, params object[] args)
    {
        if (handlers == null) return;
        foreach (var handler in handlers.GetInvocationList())
            if (!(handler.Target is Component c) || !c.gameObject.destroyed) handler.DynamicInvoke(args);
    }
}
