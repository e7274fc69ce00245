// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), an ad service that is not rebuilt:
// plain, no ad is fetched. LoadAd answers AdLoaded, or AdFailedToLoad for an empty unit id.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
    public enum Gender { Unknown, Male, Female }

    public class AdSize
    {
        public int width, height;
        public static readonly AdSize Banner = new AdSize { width = 320, height = 50 };
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            /// <summary>
            /// Setters ignore their argument and Build returns an empty request; the plug-in's
            /// request carries them.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        public bool visible;
        public event Action AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event Action<string> AdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            // Fires at once inside LoadAd and fetches nothing; the plug-in raises these events
            // after its request.
            if (string.IsNullOrEmpty(adUnitId)) { if (AdFailedToLoad != null) AdFailedToLoad("Invalid ad unit id"); }
            else if (AdLoaded != null) AdLoaded();
        }

        public void Show() { visible = true; Debug.Log("Banner shown"); }
        public void Hide() { visible = false; Debug.Log("Banner hidden"); }
        public void Destroy() { visible = false; Debug.Log("Banner destroyed"); }
    }
}
