// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), which no registry serves. There is no ad
// network: LoadAd loads the ad at once; Show and Destroy print a line each.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize MediumRectangle = new AdSize(), SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, TopRight }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { }
        public void Show() { Console.WriteLine("Banner shown: " + adUnitId); }
        public void Destroy() { Console.WriteLine("Banner destroyed: " + adUnitId); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show() { Console.WriteLine("Interstitial shown: " + adUnitId); }
    }
}
