/*
 * Runs xUnit checks of the game's scripts on the stub engine, with one scene per test. The
 * constructor drains frames left over from an earlier test, resets the static Ads and Unity Ads
 * state and redirects the console into a StringWriter, and Dispose restores it. A test adds any
 * extra components to the inactive game object and then calls Start, which adds the shared scripts
 * with their settings, activates the object so that Awake and Start run, and plays 0.1 s. Played
 * then advances game time and returns only what was printed since its previous call, so each
 * assertion sees what that span produced.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test builds its own scene, and the tests run one at a time.
public class JobsTests : IDisposable
{
    /// <summary>
    /// The real console, kept so that Dispose can restore it.
    /// </summary>
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();
    private readonly GameObject game = new GameObject("Game");
    private readonly Text info = new GameObject("Info").AddComponent<Text>();
    private ElriDexMenu menu;
    private TestAds testAds;

    public JobsTests()
    {
        // Frames are static, so routines that an earlier test left waiting up to 10 s ahead run
        // now; they print before the console is redirected and never reach this test's output.
        Frames.Play(10); // what an earlier test left running ends first
        // Cleared so that the Ads from an earlier scene does not stand in for this one's.
        Ads.instance = null;
        // The stub's setter is private, so it is reached by reflection to make Unity Ads
        // uninitialized again.
        typeof(Advertisement).GetProperty("isInitialized").SetValue(null, false);
        // Scripts are added while game is inactive, so their Awake waits for Start's
        // SetActive(true), as when a scene loads.
        game.SetActive(false);
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    private T Add<T>(params (string field, object value)[] fields) where T : Component, new()
    {
        T component = game.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }

    // Adds the scripts as the game's scenes hold them (the given Ads settings win), wakes them
    // and plays their first frames.
    private string Start(params (string field, object value)[] ads)
    {
        var settings = new (string, object)[] { ("UnityID_Android", "1234567"), ("AdmobID_Android", "admob-interstitial"), ("AdmobID_Banner_Android", "admob-banner"), ("useBanner", true), ("adsEvery", 3) };
        // Components a test adds before Start, such as ElriDexGUIManager, come earlier in the
        // list, so they wake and start before these.
        Add<Ads>(settings.Concat(ads).ToArray());
        Add<ElriDexHelper>(("rateUrl", "store-page"), ("likeUrl", "social-page"), ("moreGamesUrl", "games-page"));
        menu = Add<ElriDexMenu>();
        testAds = Add<TestAds>(("txtInfo", info));
        game.SetActive(true);
        return Played(0.1f);
    }

    // What was printed since the last call, after playing the given span of frames.
    private string Played(float seconds)
    {
        Frames.Play(seconds);
        string text = output.ToString();
        // Clearing the builder makes the next call return only newer text.
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>
    /// PlayerPrefs are static and the constructor leaves them alone, so a test that depends on the
    /// counter saves it first.
    /// </summary>
    private static void SaveRewardCounter(DateTime day, int counter)
    {
        PlayerPrefs.SetInt("YEAR", day.Year);
        PlayerPrefs.SetInt("MONTH", day.Month);
        PlayerPrefs.SetInt("DAY", day.Day);
        PlayerPrefs.SetInt("REWARD_COUNTER", counter);
    }

    private void Click(string button)
    {
        // Looks in menu, then in testAds, including inherited public methods; First throws if
        // neither one has the name.
        MonoBehaviour target = new MonoBehaviour[] { menu, testAds }.First(script => script.GetType().GetMethod(button) != null);
        target.GetType().GetMethod(button).Invoke(target, null);
    }

    [Fact]
    public void SplashStaysOpaqueThenFadesHidesAndLoadsTheScene()
    {
        CanvasGroup splash = new GameObject("Splash").AddComponent<CanvasGroup>();
        Add<ElriDexGUIManager>(("splashWin", splash));
        Add<ElriDexWinMain>(("loadSceneName", "Menu"));
        Start();
        // Start played 0.1 s, so the splash is still fully opaque at 2.9 s, half faded between 0.3
        // and 0.7 at 3.5 s, and hidden with the scene loaded by 4.1 s.
        Assert.DoesNotContain("Menu", Played(2.8f));
        Assert.Equal(1, splash.alpha);
        Assert.True(splash.gameObject.activeSelf);
        Assert.DoesNotContain("Menu", Played(0.6f));
        Assert.InRange(splash.alpha, 0.3f, 0.7f);
        Assert.Contains("Scene 'Menu' loaded", Played(0.6f));
        Assert.False(splash.gameObject.activeSelf);
    }

    [Fact]
    public void LoadingWindowIsHiddenAtFirstThenShownAndHidden()
    {
        // Created active, so the first assertion checks that the manager hid it when it started.
        GameObject loading = new GameObject("Loading");
        ElriDexGUIManager gui = Add<ElriDexGUIManager>(("loadingWin", loading));
        Start();
        Assert.False(loading.activeSelf);
        gui.ShowLoadingWin(true);
        Assert.True(loading.activeSelf);
        gui.ShowLoadingWin(false);
        Assert.False(loading.activeSelf);
    }

    [Fact]
    public void WithoutWindowsTheSplashStillLoadsTheSceneAndLoadingIsSkipped()
    {
        // Both window fields stay null: the scene must still load, and the two ShowLoadingWin
        // calls must not throw.
        ElriDexGUIManager gui = Add<ElriDexGUIManager>();
        Add<ElriDexWinMain>(("loadSceneName", "Menu"));
        Assert.Contains("Scene 'Menu' loaded", Start());
        gui.ShowLoadingWin(true);
        gui.ShowLoadingWin(false);
    }

    [Theory]
    [InlineData("btRate_clicked", "Page opened: store-page")]
    [InlineData("btLike_clicked", "Page opened: social-page")]
    [InlineData("btMoreGames_clicked", "Page opened: games-page")]
    [InlineData("bt_MoreApps_clicked", "Page opened: games-page")]
    [InlineData("bt_TestChartBoost_clicked", "Scene 'ChartboostExample' loaded")]
    [InlineData("bt_ShowAds_clicked", " ad shown")]
    public void ButtonDoesItsJob(string button, string shown)
    {
        Start();
        Click(button);
        Assert.Contains(shown, Played(6));
    }

    [Fact]
    public void CrossPromotionShowsTheGamesPageOnEveryNthCheck()
    {
        // With every second check, the first call opens nothing and the second opens the games
        // page.
        Start(("adsCrossPromotionEvery", 2));
        ElriDexHelper.instance.CrossPromotion();
        Assert.DoesNotContain("games-page", Played(0.1f));
        ElriDexHelper.instance.CrossPromotion();
        Assert.Contains("Page opened: games-page", Played(0.1f));
    }

    [Theory]
    [InlineData(-1, 5)]
    [InlineData(0, 2)]
    public void StartUpResetsTheRewardCounterOnANewDayOnly(int savedDay, int counter)
    {
        // Day -1 saves yesterday, so start-up resets the counter to 5, which is the expectation
        // with no limitRewardVideo set; day 0 saves today, and the saved 2 is kept.
        SaveRewardCounter(DateTime.Today.AddDays(savedDay), 2);
        Start();
        Assert.Equal(counter, Ads.instance.rewardVideoCounter);
        Assert.Equal(counter, PlayerPrefs.GetInt("REWARD_COUNTER", 0));
    }

    [Theory]
    [InlineData("bt_UnityAds_clicked", "1234567", "Unity Ads: 'video' ad shown")]
    [InlineData("bt_UnityAds_clicked", "", "AdMob: interstitial ad shown")]
    [InlineData("bt_ShowAdmob_clicked", "1234567", "AdMob: interstitial ad shown")]
    [InlineData("bt_ChartBoostAds_clicked", "1234567", "AdMob: interstitial ad shown")]
    public void InterstitialOfANetworkShowsFiveSecondsAfterTheClick(string button, string unityGameId, string shown)
    {
        Start(("UnityID_Android", unityGameId));
        Click(button);
        // Nothing may show within 4.9 s of the click, and the ad must show by 5.1 s.
        Assert.DoesNotContain(" ad shown", Played(4.9f));
        Assert.Contains(shown, Played(0.2f));
    }

    [Fact]
    public void CheckForAdsSkipsTheDelayThenShowsEveryNthCallASecondLater()
    {
        // Four calls inside the 2 s delay show nothing; the fifth, made after it, shows between
        // 0.9 and 1.1 s later, and CheckForAds(true) shows within 1.1 s.
        Start(("adsDelay", 2), ("adsEvery", 3));
        for (int call = 1; call <= 4; call++)
        {
            Ads.instance.CheckForAds();
        }
        Assert.DoesNotContain(" ad shown", Played(2));
        Ads.instance.CheckForAds();
        Assert.DoesNotContain(" ad shown", Played(0.9f));
        Assert.Contains(" ad shown", Played(0.2f));
        Ads.instance.CheckForAds(true);
        Assert.Contains(" ad shown", Played(1.1f));
    }

    [Fact]
    public void RewardedVideoCountsDownTheDayAndStopsAtZero()
    {
        // One reward is left today: the click uses it, the saved counter drops to 0, and a second
        // click shows nothing.
        SaveRewardCounter(DateTime.Today, 1);
        Start();
        Click("btGetReward_clicked");
        Assert.Contains("'rewardedVideo' ad shown", Played(0.1f));
        // The result follows the message with no space between them.
        Assert.Equal("The ad was successfully shown.Finished", info.text);
        Assert.Equal(0, PlayerPrefs.GetInt("REWARD_COUNTER", -1));
        Assert.False(Ads.instance.CanShowRewardAds());
        Click("btGetReward_clicked");
        Assert.DoesNotContain(" ad shown", Played(0.1f));
    }

    [Fact]
    public void LoadedBannerIsShownAndHidden()
    {
        // The stub raises the load event inside LoadAd, so the banner is loaded within Start's
        // frames.
        Assert.Contains("HandleAdLoaded event received.", Start());
        Ads.instance.ShowBanner(true);
        Assert.Contains("AdMob: banner ad shown", Played(0.1f));
        Ads.instance.ShowBanner(false);
        Assert.Contains("AdMob: banner ad hidden", Played(0.1f));
    }

    [Theory]
    [InlineData(true, "")]
    [InlineData(false, "admob-banner")]
    public void BannerNotLoadedIsRequestedAgainAndNothingWithoutUseBanner(bool useBanner, string bannerId)
    {
        // With useBanner and an empty id, the load fails and ShowBanner asks for a request first;
        // without useBanner, neither message appears.
        Start(("useBanner", useBanner), ("AdmobID_Banner_Android", bannerId));
        Ads.instance.ShowBanner(true);
        string shown = Played(0.1f);
        Assert.DoesNotContain("banner ad shown", shown);
        Assert.Equal(useBanner, shown.Contains("Call RequestBanner first!"));
        Assert.Equal(useBanner, shown.Contains("HandleFailedToReceiveAd event received with message: no ad unit id"));
    }

    [Fact]
    public void DebugInfoTellsTheRewardLimitAndCounter()
    {
        SaveRewardCounter(DateTime.Today, 3);
        Start(("limitRewardVideo", 4));
        // Lines are joined with "\n", and the limit comes before the counter.
        Assert.EndsWith("IsLimitRewardVideo : True\nlimitRewardVideo : 4\nrewardVideoCounter : 3", Ads.instance.GetDebugInfoString());
    }
}
