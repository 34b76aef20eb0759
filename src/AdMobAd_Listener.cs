/*
 * Keeps one persistent object that initializes the Android AdMob controller with the two unit IDs,
 * preloads interstitials and manages two banner slots. On every scene load it removes the smart
 * banner in the second slot and, for any scene index above 0, creates a new one at the top center.
 * The interstitial loaded and opened events set and clear a readiness flag, and showing an
 * interstitial immediately requests the next one.
 */
using UnityEngine;

public class AdMobAd_Listener : MonoBehaviour
{
    public string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
    public string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private GoogleMobileAdBanner banner1;
    private GoogleMobileAdBanner banner2;
    private bool IsInterstisialsAdReady;
    private static AdMobAd_Listener Instance;

    public void Awake()
    {
        // A second copy, such as one placed in a later scene, destroys its own GameObject, so Init
        // runs only once for the lifetime of the app.
        if (Instance)
        {
            Destroy(gameObject);
        }

        else
        {
            DontDestroyOnLoad(this);
            Instance = this;
            AndroidAdMobController.Instance.Init(MY_BANNERS_AD_UNIT_ID, MY_INTERSTISIALS_AD_UNIT_ID);
        }

    }
    public static AdMobAd_Listener GetInstance()
    {
        return Instance;
    }

    void OnLevelWasLoaded(int level)
    {

        // Scene 0 ends up with no second-slot banner; loading scene 2, for example, destroys any
        // existing one and then creates a fresh top smart banner.
        if (level > 0)
        {
            B2Destrouy();
            SmartTOP();
        }


        else
        {
            B2Destrouy();

        }
    }
    private void Start()
    {
        // Handlers are attached before the first load request so the loaded event sets the flag.
        AndroidAdMobController.Instance.OnInterstitialLoaded += OnInterstisialsLoaded;
        AndroidAdMobController.Instance.OnInterstitialOpened += OnInterstisialsOpen;
        LoadInterstitialAd();
    }

    void StartInterstitialAd() { AndroidAdMobController.Instance.StartInterstitialAd(); }

    public void LoadInterstitialAd() { AndroidAdMobController.Instance.LoadInterstitialAd(); }
    public void ShowInterstitialAd()
    {
        AndroidAdMobController.Instance.ShowInterstitialAd();
        // Requesting a new load right after showing starts fetching the next interstitial.
        AndroidAdMobController.Instance.LoadInterstitialAd();
    }

    // banner 1
    void CreateBannerUpperLeft() { banner1 = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.UpperLeft, GADBannerSize.BANNER); }
    void CreateBannerUpperCenter() { banner1 = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER); }
    void CreateBannerBottomLeft() { banner1 = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.LowerLeft, GADBannerSize.BANNER); }
    void CreateBannerBottomCenter() { banner1 = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER); }
    void CreateBannerBottomRight() { banner1 = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.LowerRight, GADBannerSize.BANNER); }

    /// <summary>
    /// These first-slot methods call through banner1 and expect one of the Create methods above to
    /// have run first.
    /// </summary>
    void B1Hide()
    {
        banner1.Hide();

    }
    void B1Show()
    {
        banner1.Show();
    }
    void B1Refresh()
    {
        banner1.Refresh();
    }
    void B1Destrouy()
    {
        AndroidAdMobController.Instance.DestroyBanner(banner1.id);
        banner1 = null;
    }



    //banner2
    void SmartTOP() { banner2 = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER); }

    void SmartBottom() { banner2 = AndroidAdMobController.Instance.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER); }

    void B2Hide()
    {
        banner2.Hide();
    }
    void B2Show()
    {
        banner2.Show();
    }
    void B2Refresh()
    {
        banner2.Refresh();
    }
    void B2Destrouy()
    {
        // Checking for null lets this run on every scene load, even when no banner exists yet.
        if (banner2 != null)
        {

            AndroidAdMobController.Instance.DestroyBanner(banner2.id);
        }

        banner2 = null;
    }

    private void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }


    private void OnInterstisialsOpen()
    {
        IsInterstisialsAdReady = false;
    }
}
