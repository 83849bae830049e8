/*
 * Test screen whose buttons ask Ads.instance to prepare an ad, wait five seconds and then show it,
 * writing status to a text field. Invoke looks up methods by string name, so renaming ShowAdmob,
 * ShowUnityAds, ShowChartBoost, ShowVungle, ShowAds or ShowMoreApps makes the delayed call fail
 * without any compile error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class TestAds : MonoBehaviour
{
    [SerializeField]
    private Text txtInfo;
    // Use this for initialization
    void Start()
    {
        // Inits resets the interstitial counters, reloads the daily reward counter and requests a
        // fresh Admob interstitial. Unity Ads returns early if it is already initialized.
        Ads.instance.Inits();
    }

    public void bt_ShowAds_clicked()
    {
        // This only picks the ad type at random, Admob in four of six outcomes. ShowRandomAds
        // later shows whichever type was picked.
        Ads.instance.RequestRadomAds();
        SetInfo("Wait for 5s");
        Invoke("ShowAds", 5.0f);
    }
    public void ShowAds()
    {
        Ads.instance.ShowRandomAds();
    }
    public void bt_ShowAdmob_clicked()
    {
        Ads.instance.RequestAds(Ads.AdsType.Admob);
        SetInfo("Wait for 5s");
        Invoke("ShowAdmob", 5.0f);
    }
    public void bt_UnityAds_clicked()
    {
        Ads.instance.RequestAds(Ads.AdsType.Unity);
        SetInfo("Wait for 5s");
        Invoke("ShowUnityAds", 5.0f);
    }
    public void bt_ChartBoostAds_clicked()
    {
        Ads.instance.RequestAds(Ads.AdsType.Chartboost);
        SetInfo("Wait for 5s");
        Invoke("ShowChartBoost", 5.0f);
    }
    public void bt_ShowVungleAds_clicked()
    {
        Ads.instance.RequestAds(Ads.AdsType.Vungle);
        SetInfo("Wait for 5s");
        Invoke("ShowVungle", 5.0f);
    }


    public void ShowAdmob()
    {
        Ads.instance.ShowAds(Ads.AdsType.Admob);
    }
    public void ShowUnityAds()
    {
        Ads.instance.ShowAds(Ads.AdsType.Unity);
    }
    public void ShowChartBoost()
    {
        Ads.instance.ShowAds(Ads.AdsType.Chartboost);
    }
    public void ShowVungle()
    {
        Ads.instance.ShowAds(Ads.AdsType.Vungle);
    }

    public void bt_TestChartBoost_clicked()
    {
        SceneManager.LoadScene("ChartboostExample");
    }

    public void bt_MoreApps_clicked()
    {
        Ads.instance.CacheMoreApps();
        SetInfo("Wait for 5s");
        Invoke("ShowMoreApps", 5.0f);
    }

    public void btGetReward_clicked()
    {
        // The callback is not called when the rewarded zone is not ready or the daily reward
        // counter is used up, so the text keeps showing its previous message.
        Ads.instance.ShowRewardedAd(HandleShowResult);

    }

    public void ShowMoreApps()
    {
        Ads.instance.ShowMoreApps();
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                SetInfo("The ad was successfully shown."+result);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                SetInfo("The ad was skipped before reaching the end." + result);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                SetInfo("The ad failed to be shown." + result);
                break;
        }
    }

    void SetInfo(string info)
    {
        // txtInfo must be assigned in the inspector, since every button writes through here.
        txtInfo.text = info;
    }
}
