// Stand-in for the mobile ads SDK (GoogleMobileAds.Api), an ad service that is not rebuilt: banners
// and interstitials load at once, a shown interstitial is used up until the next load, and what they
// are asked to do is reported on the output.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public abstract class Ad
    {
        readonly string kind;
        protected bool loaded;
        protected Ad(string kind) { this.kind = kind; }

        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        protected void Report(string what) => UnityEngine.Engine.Log("ad " + kind + " " + what);

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Report("loaded");
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
            Report("destroyed");
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base("banner " + position) { }
        public void Show() => Report("shown");
        public void Hide() => Report("hidden");
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base("interstitial") { }
        public bool IsLoaded() => loaded;
        public void Show() { loaded = false; Report("shown"); }
    }
}
