/*
 * Shows a banner ad at the top of the screen for as long as this object lives. Start creates the
 * banner, attaches handlers that only log each ad event, requests an ad and shows the banner;
 * OnDestroy destroys it. The handlers are attached before LoadAd, so the result of this first
 * request reaches them.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{

/// <summary>
/// Created only in Start, so every other method here needs Start to have run.
/// </summary>
private BannerView bannerView;

    private void Start()
    {
        string adUnitId = "ca-app-pub-0000000000000000/0000000000";
        
        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        
        // Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;
        
        RequestBanner();
        ShowBanner();
    }
    
    private void RequestBanner()
    {
        // The request adds test devices, a keyword, targeting values and a colour extra; the
        // outcome arrives later through AdLoaded or AdFailedToLoad.
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)       // Simulator.
            .AddTestDevice("2017570fd0c0f95dadc09cd42fb7da04")  // My test device.
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1989, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }
    private void OnDestroy()
    {
        // Tied to this object's lifetime, so the banner goes away when the object is destroyed or
        // its scene unloads.
        bannerView.Destroy();
    }

    private void ShowBanner()
    {
        bannerView.Show();
    }
    
    /// <summary>
    /// Never called; the banner stays shown for the life of this object, which
    /// destroys it.
    /// </summary>
    private void HideBanner()
    {
        bannerView.Hide();
    }
    
    #region Banner callback handlers
    
    public void HandleAdLoaded()
    {
        print("HandleAdLoaded event received.");
    }
    
    public void HandleAdFailedToLoad(string message)
    {
        // The message carries the reason the request failed.
        print("HandleFailedToReceiveAd event received with message: " + message);
    }
    
    public void HandleAdOpened()
    {
        print("HandleAdOpened event received");
    }
    
    void HandleAdClosing()
    {
        print("HandleAdClosing event received");
    }
    
    public void HandleAdClosed()
    {
        print("HandleAdClosed event received");
    }
    
    public void HandleAdLeftApplication()
    {
        print("HandleAdLeftApplication event received");
    }
    
    #endregion
}
