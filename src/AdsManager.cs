using UnityEngine;
using System.Collections;
using System;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    private BannerView bannerView;
    private BannerView bannerViewBottom;
    private InterstitialAd interstitial;

    public bool inMiniGame;

    public static AdsManager instance = null;

    void Awake()
    {
        if (AdsManager.instance == null)
        {
            AdsManager.instance = this;
        }
        else if (AdsManager.instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        DestroyAllAds();

        if (!GameData.instance.isFirstTime)
        {
            StartInterstitialCoroutine();
        }

        RequestBanner();
        RequestBannerBottom();
    }

    public void StartInterstitialCoroutine()
    {
        StopAllCoroutines();
        StartCoroutine(ShowInterstitialCoroutine());
    }

    public void RequestBanner()
    {
        if (GameData.instance.removeAdsWasPurchased || bannerView != null)
        {
            return;
        }

#if UNITY_ANDROID
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        // Called when an ad request has successfully loaded.
        this.bannerView.AdLoaded += this.HandleAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerView.AdOpened += this.HandleAdOpened;
        // Called when the ad is about to return to the application.
        this.bannerView.AdClosing += this.HandleAdClosing;
        // Called when the user returned from the app after an ad click.
        this.bannerView.AdClosed += this.HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerView.AdLeftApplication += this.HandleAdLeftApplication;
        // Load the banner with the request.
        this.bannerView.LoadAd(createAdRequest());
        this.bannerView.Hide();
    }

    public void RequestBannerBottom()
    {
        if (GameData.instance.removeAdsWasPurchased || bannerViewBottom != null)
        {
            return;
        }

#if UNITY_ANDROID
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        this.bannerViewBottom = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        this.bannerViewBottom.AdLoaded += this.HandleAdLoaded;
        // Called when an ad request failed to load.
        this.bannerViewBottom.AdFailedToLoad += this.HandleAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerViewBottom.AdOpened += this.HandleAdOpened;
        // Called when the ad is about to return to the application.
        this.bannerViewBottom.AdClosing += this.HandleAdClosing;
        // Called when the user returned from the app after an ad click.
        this.bannerViewBottom.AdClosed += this.HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerViewBottom.AdLeftApplication += this.HandleAdLeftApplication;
        // Load the banner with the request.
        this.bannerViewBottom.LoadAd(createAdRequest());
        this.bannerViewBottom.Hide();
    }

    public void RequestInterstitial()
    {
        // Destroys an old view
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        if (GameData.instance.removeAdsWasPurchased)
        {
            return;
        }

        if (inMiniGame)
        {
            return;
        }

#if UNITY_ANDROID
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
#elif UNITY_IPHONE
        string adUnitId = "YOUR_ADMOB_IOS_INTERSTITIAL_AD_UNIT_ID";
#else
        string adUnitId = "unexpected_platform";
#endif

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.interstitial.AdLoaded += this.HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.AdFailedToLoad += this.HandleInterstitialFailedToLoad;
        // Called when an ad is clicked.
        this.interstitial.AdOpened += this.HandleInterstitialOpened;
        //Called when the ad is about to return to the application.
        this.interstitial.AdClosing += this.HandleInterstitialClosing;
        // Called when the user returned from the app after an ad click.
        this.interstitial.AdClosed += this.HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.AdLeftApplication += this.HandleInterstitialLeftApplication;
        // Load the interstitial with the request.
        this.interstitial.LoadAd(createAdRequest());
    }

    private AdRequest createAdRequest()
    {
        AdRequest request = new AdRequest.Builder()
                .Build();
        return request;
    }

    public void ShowInterstitial()
    {
        if (GameData.instance.removeAdsWasPurchased)
        {
            return;
        }

        if (inMiniGame)
        {
            return;
        }

        if (interstitial == null)
        {
            return;
        }

        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
    }

    public void ShowBanner()
    {
        if (GameData.instance.removeAdsWasPurchased)
        {
            return;
        }
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public void ShowBannerBottom()
    {
        if (GameData.instance.removeAdsWasPurchased)
        {
            return;
        }
        if (bannerViewBottom != null)
        {
            bannerViewBottom.Show();
        }
    }

    public void HideBannerBottom()
    {
        if (bannerViewBottom != null)
        {
            bannerViewBottom.Hide();
        }
    }

    public void DestroyAllAds()
    {
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }
        if (this.bannerViewBottom != null)
        {
            this.bannerViewBottom.Destroy();
        }
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
    }

    public IEnumerator ShowInterstitialCoroutine()
    {
        while (true)
        {
            if (GameData.instance.removeAdsWasPurchased)
            {
                break;
            }

            yield return new WaitForSeconds(20);

            RequestInterstitial();

            yield return new WaitForSeconds(20);

            try
            {
                ShowInterstitial();
            }
            catch (System.Exception)
            {
            }

            yield return new WaitForSeconds(55);
        }
    }

    public void CounterToShowInterstitial()
    {
        int currentCounter = PlayerPrefs.GetInt("counterToShowInterstitial", 0);
        Debug.Log("Counter" + currentCounter);

        if (currentCounter >= 3)
        {
            PlayerPrefs.SetInt("counterToShowInterstitial", 0);
            ShowInterstitial();
            return;
        }

        PlayerPrefs.SetInt("counterToShowInterstitial", currentCounter + 1);
    }

    void OnApplicationQuit()
    {
        this.DestroyAllAds();
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender,
                                               AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
}
