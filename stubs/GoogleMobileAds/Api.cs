// Stand-in for Google's mobile ads plug-in (GoogleMobileAds.Api): no network. LoadAd makes an ad ready,
// and Show prints one line on standard output saying which kind of ad showed.
using System;

namespace GoogleMobileAds.Api
{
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

    public enum AdPosition { Top }

    public class BannerView
    {
        bool loaded;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public void Show()
        {
            if (loaded) Console.WriteLine("ad: banner shown");
        }
    }

    /// <summary>An interstitial that has been shown is no longer loaded.</summary>
    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: interstitial shown");
        }
    }
}
