using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour
{
    //Unity ads
    [SerializeField]
    private string UnityID_Android;
    [SerializeField]
    private string UnityID_IOS;

    //Admob ads
    [SerializeField]
    private string AdmobID_Android;
    [SerializeField]
    private string AdmobID_IOS;

    //Admob Banner ads
    [SerializeField]
    private bool useBanner = false;
    [SerializeField]
    private string AdmobID_Banner_Android;
    [SerializeField]
    private string AdmobID_Banner_iOS;
    [SerializeField]
    private AdPosition bannerPos = AdPosition.Bottom;

    //Vungle Ads
    [SerializeField]
    private string vungleID;

    public static Ads instance = null;

    private BannerView bannerView;
    private InterstitialAd[] interstitials = new InterstitialAd[2];
    private InterstitialAd interstitial;
    private int admobIntersCount;
    private bool bannerAdLoaded;
    private bool firstTime = true;

    [SerializeField]
    private bool enableTestMode = false;
    public enum AdsType
    {
        Unity,
        Admob,
        Chartboost,
        Vungle,
        Other,
    }

    public enum BannerPos
    {
        Top,
        Bottom,
    }
    //Ads
    private AdsType adsType;
    [SerializeField]
    private int adsEvery;
    private int adsCount = 0;
    [SerializeField]
    private int adsCrossPromotionEvery;
    private int adsCPCount = 0;

    [SerializeField]
    private int adsDelay;
    private int countTryCrossPromotion = 0;
    [SerializeField]
    private bool useRandomShow;

    //
    //Reward AD Stuffs
    //
    private const string RewardedZoneId = "rewardedVideo";
    [SerializeField]
    private int randomShowFrom = 1;
    [SerializeField]
    private int randomShowTo = 2;

    [SerializeField]
    private bool IsLimitRewardVideo = true;
    [SerializeField]
    private int limitRewardVideo = 5;
    public int rewardVideoCounter = 5;
    public string info = "";
    //Initialize the Ads listener and service:

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            Inits();
        }
    }

    void SaveTodayTime()
    {
        PlayerPrefs.SetInt("YEAR", System.DateTime.Today.Year);
        PlayerPrefs.SetInt("MONTH", System.DateTime.Today.Month);
        PlayerPrefs.SetInt("DAY", System.DateTime.Today.Day);
    }

    void Start()
    {

    }
    IEnumerator _InitRewardAds()
    {
        yield return new WaitForSeconds(1f);
        rewardVideoCounter = limitRewardVideo;
        instance.info += "rewardVideoCounter : " + rewardVideoCounter + "\n";
    }
    public string GetDebugInfoString()
    {
        string debugInfo = instance.info;
        debugInfo += "IsLimitRewardVideo : " + IsLimitRewardVideo + "\n";
        debugInfo += "limitRewardVideo : " + limitRewardVideo + "\n";
        debugInfo += "rewardVideoCounter : " + rewardVideoCounter;
        return debugInfo;
    }
    public void Inits()
    {
        //Ads
        adsCount = 0;
        adsCPCount = 0;
        countTryCrossPromotion = 0;

        if (useRandomShow)
        {
            if (randomShowFrom < 1)
            {
                randomShowFrom = 1;
            }

            if (randomShowTo < randomShowFrom)
            {
                randomShowTo = randomShowFrom;
            }

            adsEvery = UnityEngine.Random.Range(randomShowFrom, randomShowTo + 1);
        }

        if (adsEvery < 1)
        {
            adsEvery = 1;
        }

        //Unity Reward Video Ads
        if (IsLimitRewardVideo && limitRewardVideo > 0)
        {
            rewardVideoCounter = PlayerPrefs.GetInt("REWARD_COUNTER", limitRewardVideo);
            int _year = PlayerPrefs.GetInt("YEAR", 1900);
            int _month = PlayerPrefs.GetInt("MONTH", 1);
            int _day = PlayerPrefs.GetInt("DAY", 1);

            DateTime _time = new DateTime(_year, _month, _day);
            if ((System.DateTime.Today - _time).Days > 0)
            {
                SaveTodayTime();
                rewardVideoCounter = limitRewardVideo;
                PlayerPrefs.SetInt("REWARD_COUNTER", rewardVideoCounter);
            }
        }

        InitUnityAds();
        InitAdmobAds();
    }

    //
    //Unity Ads - This function will initialize Unity Ads
    //
    void InitUnityAds()
    {
        string gameId = null;
        
        #if UNITY_EDITOR || UNITY_STANDALONE_WIN || UNITY_STANDALONE_OSX
        
         gameId=UnityID_Android;  
        #elif UNITY_IOS
        gameId=UnityID_IOS;  
        #elif UNITY_ANDROID
        gameId=UnityID_Android;  
        #endif
                  
          
        if (string.IsNullOrEmpty(gameId)){
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
            return;
        }

         if (!Advertisement.isSupported)
         {
                Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
                return;
         }

         if (Advertisement.isInitialized)
		{
                Debug.Log("Unity Ads is already initialized.");
				return;
		}

		Debug.Log(String.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.",
			gameId, (enableTestMode ? "enabled" : "disabled")));
		Advertisement.Initialize (gameId, enableTestMode);    
    }

    void InitAdmobAds()
    {
        Debug.Log("Init Admob ...");

#if UNITY_ANDROID
        string appId = AdmobID_Android;

#elif UNITY_IPHONE
		string appId = AdmobID_IOS;
#else
		string appId = "unexpected_platform";
#endif
        Debug.Log (appId);
        admobIntersCount = -1;
        RequestAdmobInterstitial();

        if (useBanner)
        {
            RequestBanner();
        }
    }
    void InitVungleAds()
    {
    }

    //
    //Admob Ads - This function send a request to get ads from Admob service
    //
    void RequestAdmobInterstitial()
    {
        Debug.Log("Request Admob");
#if UNITY_ANDROID
        string adUnitId = AdmobID_Android;
#elif UNITY_IPHONE
		string adUnitId = AdmobID_IOS;
#else
		string adUnitId = "unexpected_platform";
#endif

        Debug.Log(adUnitId);

        if (admobIntersCount > 0)
        {
            admobIntersCount = -1;
        }
        admobIntersCount++;

        if (interstitials[admobIntersCount] != null)
        {
            interstitials[admobIntersCount].Destroy();
        }

        interstitials[admobIntersCount] = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitials[admobIntersCount].LoadAd(request);
        interstitial = interstitials[admobIntersCount];
        Debug.Log("AdmobIntersCount : " + admobIntersCount);
    }



    public void RequestAds(AdsType type = AdsType.Unity)
    {
        Debug.Log("Request ads ...");
        Debug.Log(adsType);
        adsType = type;
        if (adsType == AdsType.Admob)
        {
            RequestAdmobInterstitial();
        }
        else if (adsType == AdsType.Chartboost)
        {
        }

    }
    //
    //Admob Ads - This function will show the Admob ad if it was loaded, then request the next one.
    //
    void ShowAdMob()
    {
        Debug.Log("Show Admob");
        if (interstitial != null && interstitial.IsLoaded())
        {
            Debug.Log("Showing ...AdMob");
            interstitial.Show();
        }
        RequestAdmobInterstitial();
    }

    //Unity Ads - This function will request show ads from Unity service provided it's ads was loaded.
    void ShowUnityAds()
    {
        Debug.Log("Show Unity Ads");
        if (Advertisement.IsReady())
        {
            Debug.Log("Showing ...Unity Ads");
            Advertisement.Show("video");
        }
        else
        {
            ShowAdMob();
        }
    }

    void ShowVungleAds()
    {
        Debug.Log("Show Vungle Ads");
    }

    public void ShowAds(AdsType type = AdsType.Unity)
    {

        adsType = type;
        switch (adsType)
        {
            case AdsType.Unity:
                ShowUnityAds();
                break;
            case AdsType.Admob:
                ShowAdMob();
                break;
            case AdsType.Chartboost:
                ShowAdMob();
                break;
            case AdsType.Vungle:
                ShowAdMob();
                break;
            case AdsType.Other:
                break;
            default:
                break;
        }
    }
    public void RequestRadomAds()
    {
        int num;
        #region radomnum
        num = UnityEngine.Random.Range(1, 7);
        switch (num)
        {
            case 1:
                adsType = AdsType.Admob;
                break;
            case 2:
                adsType = AdsType.Unity;
                break;
            case 3:
                adsType = AdsType.Admob;
                break;
            case 4:
                adsType = AdsType.Unity;
                break;
            case 5:
                adsType = AdsType.Admob;
                break;
            case 6:
                adsType = AdsType.Admob;
                break;
            default:
                adsType = AdsType.Admob;
                break;

        }
        #endregion

        Debug.Log("Ads num : " + num);
        Debug.Log(adsType);
    }


    public void ShowRandomAds()
    {
        switch (adsType)
        {
            case AdsType.Unity:
                ShowUnityAds();
                break;
            case AdsType.Admob:
                ShowAdMob();
                break;
            case AdsType.Chartboost:
                ShowAdMob();
                break;
            case AdsType.Vungle:
                ShowAdMob();
                break;
            case AdsType.Other:
                break;
            default:
                break;
        }
    }
    public void CacheMoreApps()
    {
    }
    public void ShowMoreApps()
    {
        ElriDexHelper.instance.MoreGames();
    }

    public void CheckForAds(bool now = false)
    {
        if (adsDelay > 0)
        {
            Debug.Log("Ads delay : " + adsDelay);
            adsDelay--;
            return;
        }

        if (now)
        {
            Debug.Log("Show ads Now!!!");
            Invoke("DelayShow", 1.0f);
            RequestRadomAds();
        }
        else
        {
            Debug.Log("adsCount : " + adsCount);
            if (useRandomShow)
            {
                if (adsEvery == 1)
                {
                    Invoke("DelayShow", 1.0f);
                    RequestRadomAds();
                    adsEvery = UnityEngine.Random.Range(randomShowFrom, randomShowTo + 1);
                }
                else
                {
                    adsCount++;
                    if (adsCount == adsEvery - 1)
                    {
                        RequestRadomAds();
                        Debug.Log ("Check for ads -Request ads ...");
                    }
                    else if (adsCount == adsEvery)
                    {
                        Invoke("DelayShow", 1.0f);
                        Debug.Log ("Check for ads -Show ads ...");
                        adsCount = 0;
                        adsEvery = UnityEngine.Random.Range(randomShowFrom, randomShowTo + 1);
                    }
                }
            }
            else
            {
                if (adsEvery == 1)
                {
                    Invoke("DelayShow", 1.0f);
                    RequestRadomAds();
                }
                else
                {
                    adsCount++;
                    if (adsCount == adsEvery - 1)
                    {
                        RequestRadomAds();
                        Debug.Log ("Check for ads -Request ads ...");
                    }
                    else if (adsCount == adsEvery)
                    {
                        Invoke("DelayShow", 1.0f);
                        Debug.Log ("Check for ads -Show ads ...");
                        adsCount = 0;
                    }
                }
            }
        }
    }

    void DelayShow()
    {
        ShowRandomAds();
    }

    //
    //Rewarded Ads
    //

    public bool CanShowRewardAds()
    {
        if (IsLimitRewardVideo)
        {
            if (limitRewardVideo > 0 && rewardVideoCounter > 0 && Advertisement.IsReady(RewardedZoneId))
            {
                return true;
            }
        }
        else
        {
            return true;
        }
        return false;
    }

    void SaveRewardAdsInfo()
    {
        if (IsLimitRewardVideo)
        {
            rewardVideoCounter--;
            PlayerPrefs.SetInt("REWARD_COUNTER", rewardVideoCounter);
        }
    }


    public void ShowRewardedAd(Action<ShowResult> showRewardCallback = null)
    {
        if (!Advertisement.IsReady(RewardedZoneId))
        {
            Debug.Log(String.Format("Ads not ready for zone '{0}'", RewardedZoneId));
            return;
        }

        if (IsLimitRewardVideo && limitRewardVideo > 0)
        {
            if (rewardVideoCounter > 0)
            {
                if (showRewardCallback == null)
                {
                    var options = new ShowOptions { resultCallback = HandleShowResult };
                    Advertisement.Show(RewardedZoneId, options);
                }
                else
                {
                    var options = new ShowOptions { resultCallback = showRewardCallback };
                    Advertisement.Show(RewardedZoneId, options);
                }
                SaveRewardAdsInfo();
            }
        }
        else
        {
            if (showRewardCallback == null)
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(RewardedZoneId, options);
            }
            else
            {
                var options = new ShowOptions { resultCallback = showRewardCallback };
                Advertisement.Show(RewardedZoneId, options);
            }
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

    }

    public void ShowCrossPromotionAds()
    {
        ShowMoreApps();
    }

    public void CacheCrossPromotionAds()
    {
    }

    public void CheckForCrossPromotionAds()
    {
        Debug.Log("Check For Cross Promotion ...");
        adsCPCount++;
        if (adsCPCount == adsCrossPromotionEvery)
        {
            adsCPCount = 0;
            StartCoroutine(_DelayShowCrossPromotionAds());
        }
    }

    IEnumerator _DelayShowCrossPromotionAds()
    {
        yield return null;
        ShowCrossPromotionAds();
    }
    //
    // Admob  Ads - This function will request a banner from Admob service
    //
    public void RequestBanner()
    {
#if UNITY_ANDROID
        string adUnitId = AdmobID_Banner_Android;
#elif UNITY_IPHONE
		string adUnitId = AdmobID_Banner_iOS;
#else
		string adUnitId = "unexpected_platform";
#endif

        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, bannerPos);
        bannerView.OnAdLoaded += HandleAdLoaded;
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        
        bannerView.Hide();
    }
    //
    // Admob banner ads event handle
    //

    void HandleAdLoaded(object sender, EventArgs args)
    {
        bannerAdLoaded = true;
        print("HandleAdLoaded event received.");


    }

    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        bannerAdLoaded = false;
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
    //
    // Admob banner ads show/hide 
    //
    public void ShowBanner(bool show)
    {
        Debug.Log("Show Admob Banner : " + show);
        if (!useBanner)
        {
            return;
        }
        if (bannerView == null || !bannerAdLoaded)
        {
            Debug.Log("Call RequestBanner first!");
            RequestBanner();
            return;
        }
        if (show)
        {
            bannerView.Show();
        }
        else
        {
            bannerView.Hide();
        }
    }
}
