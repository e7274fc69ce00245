// Stand-ins for the ad and sharing plug-ins (the AdsManager ads plug-in, Leadbolt's AdController and
// SocialNetworks): plain, no ad is served and nothing is shared. They keep and log what the game asks for.
using UnityEngine;

public static class AdsManager
{
    public static bool bannerVisible;
    public static int interstitials;
    public static void ShowBanner() { bannerVisible = true; }
    public static void HideBanner() { bannerVisible = false; }
    public static void ShowAdmobInterstitial() { interstitials++; }
    public static void ShowHeyzapInterstitial() { interstitials++; }
}

public static class AdController
{
    public const int TYPE_DISPLAY = 0;
    public static void initAdWithSectionId(string sectionId, int type) { Debug.Log("AdController: section " + sectionId + ", type " + type); }
    public static void loadAdToCache() { Debug.Log("AdController: ad cached"); }
    public static void loadAd() { Debug.Log("AdController: ad loaded"); }
}

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) { Debug.Log("Share: " + title + " " + url); }
}
