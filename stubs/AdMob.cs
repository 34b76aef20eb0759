// Stand-in for the AdMob ads plug-in and its Android message dialog: no ad network is reached;
// each ad or dialog prints one line.
using System;
using UnityEngine;

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
    public int id;
    public void Show() => Debug.Log("[ad] banner " + id + " shown");
    public void Hide() => Debug.Log("[ad] banner " + id + " hidden");
    public void Refresh() => Debug.Log("[ad] banner " + id + " refreshed");
}

public class AndroidAdMobController
{
    public static readonly AndroidAdMobController Instance = new AndroidAdMobController();
    public event Action OnInterstitialLoaded, OnInterstitialOpened;
    int lastBanner;

    public void Init(string bannerId, string interstitialId) => Debug.Log("[ad] ads set up");

    /// <summary>
    /// The loaded event is raised at once, before this returns, whereas the plug-in raises it only
    /// after the ad arrives from the network.
    /// </summary>
    public void LoadInterstitialAd() => OnInterstitialLoaded?.Invoke();

    public void ShowInterstitialAd()
    {
        Debug.Log("[ad] interstitial shown");
        OnInterstitialOpened?.Invoke();
    }

    public void StartInterstitialAd()
    {
        LoadInterstitialAd();
        ShowInterstitialAd();
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new GoogleMobileAdBanner { id = ++lastBanner };
        Debug.Log("[ad] banner " + banner.id + " " + size + " at " + anchor);
        return banner;
    }

    public void DestroyBanner(int id) => Debug.Log("[ad] banner " + id + " removed");
}

public static class AndroidMessage
{
    public static void Create(string title, string message) => Debug.Log("[dialog] " + title + ": " + message);
}
