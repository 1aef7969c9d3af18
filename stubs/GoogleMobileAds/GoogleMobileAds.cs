// Stand-in for the Google Mobile Ads API: nothing is shown, and a load fails unless a test lets it succeed.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
        public static readonly AdSize SmartBanner = new AdSize();

        AdSize() { }
    }

    public class AdRequest
    {
        AdRequest() { }

        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    /// <summary>Loading shared by banners and interstitials. Test hook: TestLoadSucceeds (default false).</summary>
    public abstract class AdBase
    {
        public static bool TestLoadSucceeds;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected bool loaded;

        public void LoadAd(AdRequest request)
        {
            loaded = TestLoadSucceeds;
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        public void Destroy() => loaded = false;
    }

    /// <summary>Test record: every banner made (All), its position and whether the game last asked to show it (IsShown).</summary>
    public class BannerView : AdBase
    {
        public static readonly List<BannerView> All = new List<BannerView>();
        public readonly AdPosition Position;
        public bool IsShown { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { Position = position; All.Add(this); }

        public void Show() => IsShown = true;
        public void Hide() => IsShown = false;
    }

    public class InterstitialAd : AdBase
    {
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public bool IsLoaded() => loaded;

        /// <summary>Only a loaded ad "shows": it is used up and closes at once.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
