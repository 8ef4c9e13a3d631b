// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): an ad service with no
// network. Every load succeeds at once; a shown ad prints a line through Engine.Out and is closed
// at once by the simulated viewer (a rewarded video first grants its reward).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        bool shown;

        /// <summary>
        /// Size and position are ignored here.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        // A loaded banner shows itself.
        public void LoadAd(AdRequest request)
        {
            if (shown) return;
            shown = true;
            Engine.Out("ad: banner shown");
        }

        public void Destroy()
        {
            if (shown) Engine.Out("ad: banner removed");
            shown = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        /// <summary>
        /// Loading succeeds at once without a network, so OnAdFailedToLoad is never raised here,
        /// while real loads can fail.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Out("ad: interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Out("ad: rewarded video shown");
            // Reward type and amount are fixed here; the real plugin takes them from the ad unit's
            // settings.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
