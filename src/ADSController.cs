using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation.Vungle;
using GoogleMobileAds.Common;

/// <summary>
/// This owns the banner, interstitial, rewarded and native ads. It tracks a per-kind cooldown in
/// seconds and routes each ad's callbacks according to the type and coin values stored by the last
/// show call.
/// </summary>
public class ADSController : MonoBehaviour
{
    /// <summary>
    /// These type codes are stored by the show methods and switched on in the open, close and
    /// reward handlers.
    /// </summary>
    public const int TYPE_GIFTBOX_SINGLE = 1;
    public const int TYPE_GIFTBOX_DOUBLE = 2;
    public const int TYPE_GIFTBOX_DOUBLE_FORCE = 3;
    public const int TYPE_TASK_REWARD      = 4;
    public const int TYPE_GAMING_FREEVEDIO = 5;
    public const int TYPE_BACK_MAIN  = 6;
    public const int TYPE_PAUSE      = 7;
    public const int TYPE_WIN_FORCE  = 8;
    public const int TYPE_WIN_STATIC = 9;
    /// <summary>
    /// TYPE_WIN_STATIC and TYPE_LOSE_1 share the value 9. A switch case for one also matches the
    /// other, and a single switch cannot list both.
    /// </summary>
    public const int TYPE_LOSE_1     = 9;
    public const int TYPE_LOSE_2_3   = 10;
    public const int TYPE_LOSE_MORE  = 11;
    public const int TYPE_REWARD_GUIDE = 12;
    public const int TYPE_REWARD_GUIDE_FORCE = 13;
    public const int TYPE_FREE_VIDEO   = 14;
    public const int TYPE_WAKE_UP    = 15;
    public const int TYPE_MARQUEE    = 16;
    public enum SUCCESS_TYPE { PAUSE_QUIT_NONE_CLOSE = TYPE_BACK_MAIN, CLICK_BTN_CLOSE = TYPE_WIN_FORCE, CLOSED = 9, LOST2_3_TIMES = TYPE_LOSE_2_3, AFTER_LOST3_TIMES = TYPE_LOSE_MORE, WAKEUP_CLOSE = TYPE_WAKE_UP }
    public enum AdType { WHEEL_OF_FRAGUNE = TYPE_MARQUEE }

    //首次用户不弹广告
    private const long DEFAULT_LEVEL = 5;

    // 激励视频播放倒计时
    private const long DEFAULT_REWARD_ALL = 5;

    // 插屏视频播放倒计时
    private const long DEFAULT_INSTERTITIAL_ALL = 60;

    // 强制视频播放倒计时
    private const long DEFAULT_FORCEDVIDEO_ALL = 300;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    private float deltaTime = 0.0f;

    private string ADS_ID_ANDROID = "YOUR_ADMOB_APP_ID_ANDROID";
    private string ADS_ID_IOS = "YOUR_ADMOB_APP_ID_IOS";
    private string ADS_ADUNIT_BANNER_ANDROID = "YOUR_ADMOB_BANNER_UNIT_ID_ANDROID";
    private string ADS_ADUNIT_BANNER_IOS = "YOUR_ADMOB_BANNER_UNIT_ID_IOS";
    private string ADS_ADUNIT_INSTERSTITIAL_VIDEO_ANDROID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_ANDROID";
    private string ADS_ADUNIT_INSTERSTITIAL_VIDEO_IOS = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID_IOS";
    private string ADS_ADUNIT_REWARDED_ANDROID = "YOUR_ADMOB_REWARDED_UNIT_ID_ANDROID";
    private string ADS_ADUNIT_REWARDED_IOS = "YOUR_ADMOB_REWARDED_UNIT_ID_IOS";
    private string ADS_ADUNIT_NATIVE_ANDROID = "YOUR_ADMOB_NATIVE_UNIT_ID_ANDROID";
    private string ADS_ADUNIT_NATIVE_IOS = "YOUR_ADMOB_NATIVE_UNIT_ID_IOS";
    private string ADS_VUNGLE_EXTRA_INTERSTITIAL_ANDROID = "YOUR_VUNGLE_INTERSTITIAL_PLACEMENT_ANDROID";
    private string ADS_VUNGLE_EXTRA_INTERCENT_ANDROID = "YOUR_VUNGLE_REWARDED_PLACEMENT_ANDROID";
    private string ADS_VUNGLE_EXTRA_INTERSTITIAL_IOS = "YOUR_VUNGLE_INTERSTITIAL_PLACEMENT_IOS";
    private string ADS_VUNGLE_EXTRA_INTERCENT_IOS = "YOUR_VUNGLE_REWARDED_PLACEMENT_IOS";

    [Header("taptap广告ID")]
    private string TAPTAP_ADS_ID_ANDROID = "YOUR_TAPTAP_ADMOB_APP_ID_ANDROID";
    private string TAPTAP_ADS_ID_IOS = "YOUR_TAPTAP_ADMOB_APP_ID_IOS";
    private string TAPTAP_ADS_ADUNIT_BANNER_ANDROID = "YOUR_TAPTAP_ADMOB_BANNER_UNIT_ID_ANDROID";
    private string TAPTAP_ADS_ADUNIT_BANNER_IOS = "YOUR_TAPTAP_ADMOB_BANNER_UNIT_ID_IOS";
    private string TAPTAP_ADS_ADUNIT_INSTERSTITIAL_VIDEO_ANDROID = "YOUR_TAPTAP_ADMOB_INTERSTITIAL_UNIT_ID_ANDROID";
    private string TAPTAP_ADS_ADUNIT_INSTERSTITIAL_VIDEO_IOS = "YOUR_TAPTAP_ADMOB_INTERSTITIAL_UNIT_ID_IOS";
    private string TAPTAP_ADS_ADUNIT_REWARDED_ANDROID = "YOUR_TAPTAP_ADMOB_REWARDED_UNIT_ID_ANDROID";
    private string TAPTAP_ADS_ADUNIT_REWARDED_IOS = "YOUR_TAPTAP_ADMOB_REWARDED_UNIT_ID_IOS";
    private string TAPTAP_ADS_ADUNIT_NATIVE_ANDROID;
    private string TAPTAP_ADS_ADUNIT_NATIVE_IOS;
    private string TAPTAP_ADS_VUNGLE_EXTRA_INTERSTITIAL_ANDROID = "YOUR_TAPTAP_VUNGLE_INTERSTITIAL_PLACEMENT_ANDROID";
    private string TAPTAP_ADS_VUNGLE_EXTRA_INTERCENT_ANDROID = "YOUR_TAPTAP_VUNGLE_REWARDED_PLACEMENT_ANDROID";
    private string TAPTAP_ADS_VUNGLE_EXTRA_INTERSTITIAL_IOS = "YOUR_TAPTAP_VUNGLE_INTERSTITIAL_PLACEMENT_IOS";
    private string TAPTAP_ADS_VUNGLE_EXTRA_INTERCENT_IOS = "YOUR_TAPTAP_VUNGLE_REWARDED_PLACEMENT_IOS";

    public string MOPUB_NATIVE_IDS_ANDROID = "YOUR_MOPUB_NATIVE_AD_UNIT_ID_ANDROID";

    /// <summary>
    /// The readiness checks compare these against remote-config values, not against the DEFAULT_*
    /// constants. Start also overwrites them with 1.
    /// </summary>
    public float timeout_rewarded_all = DEFAULT_REWARD_ALL;
    public float timeout_interstitial_all = DEFAULT_INSTERTITIAL_ALL;
    public float timeout_forcedvideo_all = DEFAULT_FORCEDVIDEO_ALL;

    public bool didGetBanner = false;

    private int localWhichType    = 0;
    private string localLogName;
    private int localCoin;
    private Vector3 localGoldPos  = Vector3.zero;

    private UnifiedNativeAd nativeAd;
    private bool unifiedNativeAdLoaded = false;
    public static ADSController s_instance;

    private GameObject icon;

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }
    private static string outputMessage = string.Empty;

    public bool bIsTaptap;

    public static ADSController Instance
    {
        get
        {
            // The instance is found lazily in the loaded scene and cached. If no ADSController
            // exists, this returns null.
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(ADSController)) as ADSController;
            }

            return s_instance;
        }
    }

    public void Start()
    {
        didGetBanner = false;
        // The cooldowns start at 1 second rather than at the DEFAULT_* values. Each one must then
        // count past its remote threshold before the first ad of that kind is ready.
        timeout_rewarded_all = 1;
        timeout_interstitial_all = 1;
        timeout_forcedvideo_all = 1;

        // The swap has to come before Initialize and before any request, because every request and
        // show method reads the ADS_* fields, not the TAPTAP_* ones.
        if ( bIsTaptap )
        {
            ADS_ID_ANDROID   = TAPTAP_ADS_ID_ANDROID;
            ADS_ID_IOS       = TAPTAP_ADS_ID_IOS;
            ADS_ADUNIT_BANNER_ANDROID          = TAPTAP_ADS_ADUNIT_BANNER_ANDROID;
            ADS_ADUNIT_BANNER_IOS              = TAPTAP_ADS_ADUNIT_BANNER_IOS;
            ADS_ADUNIT_INSTERSTITIAL_VIDEO_ANDROID = TAPTAP_ADS_ADUNIT_INSTERSTITIAL_VIDEO_ANDROID;
            ADS_ADUNIT_INSTERSTITIAL_VIDEO_IOS     = TAPTAP_ADS_ADUNIT_INSTERSTITIAL_VIDEO_IOS;
            ADS_ADUNIT_REWARDED_ANDROID        = TAPTAP_ADS_ADUNIT_REWARDED_ANDROID;
            ADS_ADUNIT_REWARDED_IOS            = TAPTAP_ADS_ADUNIT_REWARDED_IOS;
            ADS_ADUNIT_NATIVE_ANDROID      = TAPTAP_ADS_ADUNIT_NATIVE_ANDROID;
            ADS_ADUNIT_NATIVE_IOS      = TAPTAP_ADS_ADUNIT_NATIVE_IOS;
            ADS_VUNGLE_EXTRA_INTERSTITIAL_ANDROID = TAPTAP_ADS_VUNGLE_EXTRA_INTERSTITIAL_ANDROID;
            ADS_VUNGLE_EXTRA_INTERCENT_ANDROID     = TAPTAP_ADS_VUNGLE_EXTRA_INTERCENT_ANDROID;
            ADS_VUNGLE_EXTRA_INTERSTITIAL_IOS     = TAPTAP_ADS_VUNGLE_EXTRA_INTERSTITIAL_IOS;
            ADS_VUNGLE_EXTRA_INTERCENT_IOS     = TAPTAP_ADS_VUNGLE_EXTRA_INTERCENT_IOS;
        }
        // Initialize the Google Mobile Ads SDK.
#if UNITY_IOS
        string appId = ADS_ID_IOS;
#else
        string appId = ADS_ID_ANDROID;
#endif

        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(appId);

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
    }
    /// <summary>
    /// This starts the first interstitial and rewarded loads and the banner. It needs Start to have
    /// run first, because RequestRewardBasedVideo uses rewardBasedVideo.
    /// </summary>
    public void InitAdsControllerData()
    {
        // Load the first interstitial.
        this.RequestInterstitial();

        this.RequestRewardBasedVideo();

        ShowBannerAds();
    }

    private IEnumerator StartAdmobAd()
    {
        yield return 1;
        // Initialize the Google Mobile Ads SDK.
#if UNITY_IOS
        string appId = ADS_ID_IOS;
#else
        string appId = ADS_ID_ANDROID;
#endif

        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(appId);

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // These are the same handlers that Start subscribes on the same shared instance. If both
        // run, each handler is attached twice and fires twice per event, which includes granting
        // rewards twice.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        // Load the first interstitial.
        this.RequestInterstitial();

        this.RequestRewardBasedVideo();

        ShowBannerAds();
    }


    public void DestoryAllAds()
    {
        this.bannerView.Destroy();
    }

    public void Update()
    {
        // This is a smoothed frame time. Each frame moves the value 10% of the way toward the
        // current frame's duration; for example, 0.016 followed by a 0.026 frame gives 0.017.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        // These count the seconds since the last ad of each kind. Closing or rewarding an ad sets
        // the matching counter back to 0.
        timeout_interstitial_all += Time.deltaTime;
        timeout_rewarded_all += Time.deltaTime;
        timeout_forcedvideo_all += Time.deltaTime;
    }

    // Returns an ad request.
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    // Returns an ad request.
    private AdRequest CreateInterstitialAdRequest()
    {
        VungleInterstitialMediationExtras extras = new VungleInterstitialMediationExtras();

#if UNITY_IOS
        extras.SetAllPlacements(new string[] { ADS_VUNGLE_EXTRA_INTERSTITIAL_IOS });
#else
        extras.SetAllPlacements(new string[] { ADS_VUNGLE_EXTRA_INTERSTITIAL_ANDROID });
#endif

        return new AdRequest.Builder()
            .AddMediationExtras(extras)
            .Build();
    }

    private AdRequest CreateRewardedAdRequest()
    {
        // the mediationExtra object must be created every time an ad is required
        VungleRewardedVideoMediationExtras extras = new VungleRewardedVideoMediationExtras();

#if UNITY_IOS
        extras.SetAllPlacements(new string[] { ADS_VUNGLE_EXTRA_INTERCENT_IOS });
#else
        extras.SetAllPlacements(new string[] { ADS_VUNGLE_EXTRA_INTERCENT_ANDROID });
#endif

        return new AdRequest.Builder()
            .AddMediationExtras(extras)
            .Build();
    }

    private void ShowBannerAds()
    {
        // The banner is created only while no banner has been recorded and no-ads hasn't been
        // bought. The purchase check itself also sets didGetBanner.
        if (!didGetBanner && !IsNoAdsInAppPurchased())
        {
#if UNITY_IOS
            string adUnitId = ADS_ADUNIT_BANNER_IOS;
#else
            string adUnitId = ADS_ADUNIT_BANNER_ANDROID;
#endif

            // Clean up banner before reusing
            if (this.bannerView != null)
            {
                this.bannerView.Destroy();
            }

            // Create a smart banner at the bottom of the screen.
            this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
            // Register for ad events.
            this.bannerView.OnAdLoaded += this.HandleAdLoaded;
            this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
            this.bannerView.OnAdOpening += this.HandleAdOpened;
            this.bannerView.OnAdClosed += this.HandleAdClosed;
            this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

            this.bannerView.LoadAd(this.CreateAdRequest());
         }
    }

    private void RequestNativeAd()
    {
#if UNITY_IOS
        string adUnitId = ADS_ADUNIT_NATIVE_IOS;
#else
        string adUnitId = ADS_ADUNIT_NATIVE_ANDROID;
#endif

        AdLoader adLoader = new AdLoader.Builder(adUnitId)
            .ForUnifiedNativeAd()
            .Build();
        adLoader.OnUnifiedNativeAdLoaded += this.HandleUnifiedNativeAdLoaded;
        adLoader.OnAdFailedToLoad += this.HandleNativeAdFailedToLoad;
        // Send the request to load the ad.
        adLoader.LoadAd(new AdRequest.Builder().Build());
    }

    private void HandleUnifiedNativeAdLoaded(object sender, UnifiedNativeAdEventArgs args)
    {
        MonoBehaviour.print("Unified Native ad loaded.");
        this.nativeAd = args.nativeAd;
        this.unifiedNativeAdLoaded = true;
    }

    private void HandleNativeAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "Native ad failed to load: " + args.Message);
    }

    private void RequestInterstitial()
    {
        if (!IsNoAdsInAppPurchased())
        {
#if UNITY_IOS
            string adUnitId = ADS_ADUNIT_INSTERSTITIAL_VIDEO_IOS;
#else
            string adUnitId = ADS_ADUNIT_INSTERSTITIAL_VIDEO_ANDROID;
#endif
            // Clean up interstitial ad before creating a new one.
            if (this.interstitial != null)
            {
                this.interstitial.Destroy();
            }

            // Create an interstitial.
            this.interstitial = new InterstitialAd(adUnitId);

            // Register for ad events.
            this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
            this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
            this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
            this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
            this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

            // Load an interstitial ad.
            this.interstitial.LoadAd(this.CreateInterstitialAdRequest());

        }
    }

    private void RequestRewardBasedVideo()
    {
        if (!IsNoAdsInAppPurchased())
        {
            // Get Ad Unit ID
#if UNITY_IOS
            string adUnitId = ADS_ADUNIT_REWARDED_IOS;
#else
            string adUnitId = ADS_ADUNIT_REWARDED_ANDROID;
#endif

            // Load the rewarded video ad with the request.
            this.rewardBasedVideo.LoadAd(this.CreateRewardedAdRequest(), adUnitId);
        }
    }

    public void ShowInterstitialAD(int iWhichType, string logName, int coin = -1, Vector3 goldPos = new Vector3())
    {
        if (!IsNoAdsInAppPurchased())
        {
            // A single set of fields serves both the interstitial and the rewarded callbacks. They
            // must be stored before Show, because the opened, closed and rewarded handlers read
            // whatever the most recent show call left here.
            this.localWhichType = iWhichType;
            this.localLogName = logName;
            this.localCoin = coin;
            this.localGoldPos = goldPos;
            // If the ad isn't loaded, nothing is shown and a new request is started instead. The
            // caller gets no result, so it has to check readiness beforehand.
            if (this.interstitial.IsLoaded())
            {
                GameManager.Instance.waitForAds = true;
                this.interstitial.Show();
            }
            else
            {
                MonoBehaviour.print("Interstitial is not ready yet");
                this.RequestInterstitial();
            }
        }
    }

    // Shows the rewarded video ad if it is loaded.
    private void ShowRewardBasedVideo()
    {
        if (!IsNoAdsInAppPurchased())
        {
            // This overload leaves the stored type and log name as they are, so the callbacks act
            // on the values from the last public show call.
            if (this.rewardBasedVideo.IsLoaded())
            {
                GameManager.Instance.waitForAds = true;
                this.rewardBasedVideo.Show();
            }
            else
            {
                MonoBehaviour.print("Reward based video ad is not ready yet");
            }
        }
    }

    public void ShowRewardBasedVideo(int paraWhichType)
    {
        // Only the type is replaced here. The log name, coin and gold position keep the values
        // from the previous show call, and the callbacks will read those values.
        this.localWhichType = paraWhichType;
        if (!IsNoAdsInAppPurchased())
        {
            if (this.rewardBasedVideo.IsLoaded())
            {
                this.rewardBasedVideo.Show();
            }
            else
            {
                MonoBehaviour.print("Reward based video ad is not ready yet");
                this.RequestRewardBasedVideo();
            }
        }
    }

    // Shows the video ad if it is loaded.
    public void ShowVideoAds(int iWhichType, string logName, int coin = -1, Vector3 goldPos = new Vector3())
    {
        if (!IsNoAdsInAppPurchased())
        {
            this.localWhichType = iWhichType;
            this.localLogName = logName;
            this.localCoin = coin;
            this.localGoldPos = goldPos;
            if (this.rewardBasedVideo.IsLoaded())
            {
                GameManager.Instance.waitForAds = true;
                this.rewardBasedVideo.Show();
            }
            else
            {
                MonoBehaviour.print("Reward based video ad is not ready yet");
                this.RequestRewardBasedVideo();
            }
        }
    }

    public bool isADSNativeReady()
    {
        if (unifiedNativeAdLoaded)
        {
            Debug.Log("dbg  isADSNativeReady 3== chenggong");
            return true;
        }
        else
        {
            // Each call made while the flag is false starts another native request. The result
            // arrives later through HandleUnifiedNativeAdLoaded.
            RequestNativeAd();
            return false;
        }

    }

    public void ShowNativeAdsContent(bool bIsWinPanel)
    {
        if (unifiedNativeAdLoaded)
        {
            // The flag is cleared first so that each loaded native ad is handed to a panel only
            // once. The next isADSNativeReady call then requests a new one.
            unifiedNativeAdLoaded = false;
            Debug.Log("dbg === nativeads ==GetStore == " + nativeAd.GetStore());
            Debug.Log("dbg === nativeads ==GetPrice == " + nativeAd.GetPrice());
            Debug.Log("dbg === nativeads ==GetAdvertiserText == " + nativeAd.GetAdvertiserText());
            Debug.Log("dbg === nativeads ==GetHeadlineText == " + nativeAd.GetHeadlineText());
            Debug.Log("dbg === nativeads ==GetBodyText == " + nativeAd.GetBodyText());
            Debug.Log("dbg === nativeads ==GetCallToActionText == " + nativeAd.GetCallToActionText());
            Debug.Log("dbg === nativeads ==GetImageTextures  Count == " + nativeAd.GetImageTextures().Count);
            if (bIsWinPanel)
            {
                WinPanelController.Instance.RefreshNativeAds(nativeAd);
            } else
            {
                LosePanelController.Instance.RefreshNativeAds(nativeAd);
            }
        }
    }

    public bool isADSForceVideoReady()
    {
        // The first entry of s_aLastLevel, minus one, is compared with the remote
        // "ad_enable_level". For example, 6 gives curLevel 5, which passes when ad_enable_level is
        // 5 or lower.
        int curLevel = GameManager.Instance.s_aLastLevel[0] - 1;
        long cur_ad_enable_level = TSAppEventTrackerController.Instance.GetLongRemoteConfigValueByKey("ad_enable_level");
        long cur_timeout_forcedvideo_all = TSAppEventTrackerController.Instance.GetLongRemoteConfigValueByKey("timeout_forcedvideo_all");


        // The float counter is truncated to whole seconds before the strict comparison with the
        // remote threshold. With a threshold of 60, 60.9 seconds truncates to 60 and fails; the
        // check first passes once 61.0 seconds have gone by since the reset.
        if (rewardBasedVideo.IsLoaded() && (long)timeout_forcedvideo_all > cur_timeout_forcedvideo_all && curLevel >= cur_ad_enable_level )
        {
            Debug.Log("dbg  isADSVideoReady 3== chenggong");
            return true;
        }
        else
        {
            // A reload is requested only once the cooldown has run out. While the cooldown is
            // running, an ad that isn't loaded is not re-requested here.
            if ((long)timeout_forcedvideo_all > cur_timeout_forcedvideo_all)
            {
                RequestRewardBasedVideo();
            }
            return false;
        }

    }

    public bool isADSRewardVideoReady()
    {
        int curLevel = GameManager.Instance.s_aLastLevel[0] - 1;
        long cur_timeout_rewarded_all = TSAppEventTrackerController.Instance.GetLongRemoteConfigValueByKey("timeout_rewarded_all");

        // Rewarded readiness depends only on the load state and the cooldown. There is no level
        // gate, unlike the forced-video and interstitial checks.
        if (rewardBasedVideo.IsLoaded() && (long)timeout_rewarded_all > cur_timeout_rewarded_all )
        {
            Debug.Log("dbg  isADSRewardVideoReady 3== chenggong");
            return true;
        }
        else
        {
            if ((long)timeout_rewarded_all > cur_timeout_rewarded_all)
            {
                RequestRewardBasedVideo();
            }
            return false;
        }
    }

    public bool isADSStaticReady()
    {
        int curLevel = GameManager.Instance.s_aLastLevel[0] - 1;
        long cur_ad_enable_level = TSAppEventTrackerController.Instance.GetLongRemoteConfigValueByKey("ad_enable_level");
        long cur_timeout_interstitial_all = TSAppEventTrackerController.Instance.GetLongRemoteConfigValueByKey("timeout_interstitial_all");

        if (interstitial != null && interstitial.IsLoaded() && (long)timeout_interstitial_all > cur_timeout_interstitial_all  && curLevel >= cur_ad_enable_level )
        {
            Debug.Log("dbg  isADSStaticReady 3== chenggong");
            return true;
        }
        else
        {
            if ((long)timeout_interstitial_all > cur_timeout_interstitial_all)
            {
                RequestInterstitial();
            }
            return false;
        }
    }

    public void SetNoAds()
    {
        // The key "NoAdsInAppBought" must match the one that IsNoAdsInAppPurchased reads. Any
        // nonzero value counts as purchased, and an absent key defaults to 0 (not purchased).
        PlayerPrefs.SetInt("NoAdsInAppBought", 1);
        this.didGetBanner = true;
        // The banner is destroyed right away because the didGetBanner flag only stops future
        // banners from being created.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }
    }

    public bool IsNoAdsInAppPurchased()
    {
        if (PlayerPrefs.GetInt("NoAdsInAppBought", 0) == 0)
        {
            return false;
        }
        // Reading the purchase flag also sets didGetBanner. After that, ShowBannerAds never
        // creates a banner, even when it is called directly.
        this.didGetBanner = true;
        return true;
    }
#region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

#endregion

#region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_SHOW, this.localLogName);
        // On open, only the single gift box with a coin value logs its gain. The empty cases have
        // no effect.
        switch (this.localWhichType)
        {
            case TYPE_GIFTBOX_SINGLE:
                {
                    if (this.localCoin != -1)
                    {
                        TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_GIFTBOX_GAIN_SINGLE, string.Empty, string.Empty, string.Empty);
                    }
                }
                break;
            case TYPE_BACK_MAIN:
                {
                    
                }
                break;
            case TYPE_PAUSE:
                {
                    
                }
                break;
            case TYPE_WAKE_UP:
                {
                    
                }
                break;
        }
        StartCoroutine(MuteAudioCoroutine());
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        TSAppEventTrackerController.Instance.LogEventStaticAds(TSAppEventTrackerController.LOG_STATICADS_CLOSE, this.localLogName);
        // The interstitial cooldown restarts when the ad closes, not when it opens.
        timeout_interstitial_all = 0;
        StartCoroutine(PlayAudioCoroutine());
        
        // The closing tip is shown only for types that were stored by a show call before this
        // interstitial. TYPE_LOSE_1 (9) also matches TYPE_WIN_STATIC.
        switch (this.localWhichType)
        {
            case TYPE_LOSE_1:
                {
                    RandTipResult();
                }
                break;
            case TYPE_LOSE_2_3:
            case TYPE_LOSE_MORE:
            case TYPE_BACK_MAIN:
            case TYPE_PAUSE:
            case TYPE_WAKE_UP:
            case TYPE_GIFTBOX_SINGLE:
                {
                    RandTipResult();
                }
                break;
        }
        GameManager.Instance.waitForAds = true;
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }
#endregion
#region native express callback handler

    public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdLoaded event received");
    }

    public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleNativeExpressAdFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleNativeExpressAdOpened(object sender, EventArgs args)
    {
        StartCoroutine(MuteAudioCoroutine());
        MonoBehaviour.print("HandleNativeExpressAdAdOpened event received");
    }

    public void HandleNativeExpressAdClosed(object sender, EventArgs args)
    {
        StartCoroutine(PlayAudioCoroutine());
        GameManager.Instance.waitForAds = true;
        MonoBehaviour.print("HandleNativeExpressAdAdClosed event received");
    }

    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdLeftApplication event received");
    }
#endregion
#region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        TSAppEventTrackerController.Instance.LogEventVideoAds(TSAppEventTrackerController.LOG_VIDEOADS_POPUP, this.localLogName);
        StartCoroutine(MuteAudioCoroutine());
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        StartCoroutine(PlayAudioCoroutine());

        // Both types notify the game panel on close, whether or not the reward event fired.
        switch (this.localWhichType)
        {
            case TYPE_GAMING_FREEVEDIO:
                {
                    TSUIController.Instance.gamePanel.SendMessage("AfterWatchVideo");
                }
                break;
            case TYPE_WIN_FORCE:
                {
                    TSUIController.Instance.gamePanel.SendMessage("AfterWatchVideo");
                }
                break;
        }
        GameManager.Instance.waitForAds = true;
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;

        // Rewards for the listed types restart the rewarded cooldown. Every other type restarts
        // the forced-video cooldown, so a reward from one group leaves the other group's counter
        // running.
        switch (this.localWhichType)
        {
            //刷新广告cd
            case TYPE_GAMING_FREEVEDIO:
            case TYPE_FREE_VIDEO:
            case TYPE_REWARD_GUIDE:
            case TYPE_GIFTBOX_DOUBLE:
            case TYPE_MARQUEE:
                timeout_rewarded_all = 0;
                break;
            default:
                timeout_forcedvideo_all = 0;
                break;
        }

        TSAppEventTrackerController.Instance.LogEvent(this.localLogName);
        TSAppEventTrackerController.Instance.LogEventVideoAds(TSAppEventTrackerController.LOG_VIDEOADS_GAINREWARD, this.localLogName);

        // Gold is granted only in the reward callback, so closing a video early grants nothing.
        switch (this.localWhichType)
        {
            case TYPE_GIFTBOX_DOUBLE:
                {
                    // A coin value of -1 means no coins were passed to the show call. In that case
                    // no gold is added and the double-gift event isn't logged.
                    if (this.localCoin != -1)
                    {
                        GameManager.Instance.AddGoldCollectIPositionType(this.localGoldPos, this.localCoin);
                        TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_GIFTBOX_GAIN_DOUBLE, string.Empty, string.Empty, string.Empty);
                    }
                }
                break;
            case TYPE_GIFTBOX_DOUBLE_FORCE:
                {
                    if (this.localCoin != -1)
                    {
                        GameManager.Instance.AddGoldCollectIPositionType(this.localGoldPos, this.localCoin);
                    }
                }
                break;
            case TYPE_GAMING_FREEVEDIO:
                {
                    TSUIController.Instance.gamePanel.SendMessage("DoWatchFreeVideoAction");
                }
                break;
            case TYPE_WIN_FORCE:
                {
                    RandTipResult();
                }
                break;
            case TYPE_REWARD_GUIDE:
                {
                    if (this.localCoin != -1)
                    {
                        GameManager.Instance.AddGoldCollectIPositionType(this.localGoldPos, this.localCoin);
                    }
                }
                break;
            case TYPE_FREE_VIDEO:
                {
                    if (this.localCoin != -1)
                    {
                        GameManager.Instance.AddGoldCollectIPositionType(this.localGoldPos, this.localCoin);
                        // The free-video count is reduced only when coins are granted, so a show
                        // call with coin -1 leaves the count unchanged.
                        GameManager.Instance.SubFreeVideoCount();
                        TSUIController.Instance.shopPanel.SendMessage("AfterWatchVideo");
                    }
                }
                break;
             case TYPE_MARQUEE:
                {
                    TSUIController.Instance.winPanel.SendMessage("GainReward");
                    TSAppEventTrackerController.Instance.LogEventBehavior(TSAppEventTrackerController.LOG_WATCH_MARQUEE, string.Empty, string.Empty, string.Empty);
                }
                break;
        }
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    private IEnumerator PlayAudioCoroutine()
    {
        // This waits one frame so that the mute change runs after the SDK callback has returned,
        // on the main loop.
        yield return null;
        // A missing "UseSound" preference counts as 1 (sound on). Any other value keeps everything
        // muted after the ad.
        int soundStatus = PlayerPrefs.GetInt("UseSound", 1);
        if (soundStatus == 1)
        {
            TSSoundController.Instance.MuteAllSound(false);
        }
        else
        {
            TSSoundController.Instance.MuteAllSound(true);
        }
    }

    private IEnumerator MuteAudioCoroutine()
    {
        // This waits one frame, the same as PlayAudioCoroutine. If an open and a close arrive
        // within one frame, they keep their order.
        yield return null;
        TSSoundController.Instance.MuteAllSound(true);
    }

    #endregion


    public void InitNativeAds(float adsRate)
    {
        NorvaZoUtils.Instance.InitNativeAds(adsRate);
    }

    public void FetchNativeAds(float adsRate)
    {
        NorvaZoUtils.Instance.FetchNativeAds(adsRate);
    }

    public void ShowNativeAds(float adsRate)
    {
        NorvaZoUtils.Instance.ShowNativeAds(adsRate);
    }

    public void HidehNativeAds()
    {
        NorvaZoUtils.Instance.HidehNativeAds();
    }


    //广告展示翻牌
    private void RandTipResult()
    {
        // This opens the gold tip panel with the ADD_GOLD action after an interstitial closes or a
        // forced video is rewarded.
        TSUIController.Instance.ShowTipWithKey("TipGold", true, TipPanelController.ADD_GOLD);
    }


}
