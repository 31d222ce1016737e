// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad network is reached; it
// prints what it is asked to show and to remove.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine($"Mobile Ads initialised for {appId}");
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public enum AdSize { Banner }

    public enum AdPosition { Bottom }

    public class BannerView
    {
        readonly string unit;
        readonly AdSize size;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            unit = adUnitId;
            this.size = size;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine($"{size} ad {unit} at the {position}");

        public void Destroy() => Console.WriteLine($"{size} ad {unit} removed");
    }

    public class InterstitialAd
    {
        readonly string unit;
        bool loaded;

        public InterstitialAd(string adUnitId) => unit = adUnitId;

        /// <summary>
        /// This stub marks the ad as loaded at once. In the plug-in, LoadAd fetches the ad over the
        /// network, and IsLoaded stays false until that finishes.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show() => Console.WriteLine($"Interstitial ad {unit}");
    }
}
