/*
 * Runs the game's ads, analytics and in-app purchase rewards from one component that persists
 * across scenes and is reached through the static Instance. Awake enforces the single instance and
 * picks a graphics quality level, then Start initializes Unity Ads and Google Mobile Ads and,
 * unless the player has removed ads, loads two banners, an AdMob interstitial and a Chartboost
 * interstitial. Show_I alternates between AdMob and Chartboost interstitials using counter and
 * falls back to Unity Ads. After either network's interstitial closes, ShowUnityAd runs once more
 * as a follow-up ad, gated by secondAds. Purchase and rewarded-video callbacks add coins, bombs or
 * missiles to UpdateSQLData and save them.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Purchasing;
using ChartboostSDK;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
    private bool rewarded;
    /// <summary>
    /// Holds which network Show_I tries first on the next call: 0 tries AdMob first, 1 tries
    /// Chartboost first, and each show updates it so the two networks take turns.
    /// </summary>
    private int counter = 0;
    BannerView bannerView, bannerViewBottom;
    InterstitialAd interstitial;
    /// <summary>
    /// Set to true by every Show_I attempt and cleared by ShowUnityAd, so only one follow-up ad
    /// runs per interstitial even if several close callbacks arrive.
    /// </summary>
    private bool secondAds = true;
    /// <summary>
    /// The first instance created; Awake destroys any later copy, so Instance always returns the
    /// one that survives scene loads.
    /// </summary>
    private static GoogleMobileAdsDemoScript instance = null;
    private int rewardcounter = 0;
    /// <summary>
    /// Store product ids that OnPurchaseSuccessfull matches exactly against product.definition.id;
    /// a purchase whose id matches none of them grants nothing.
    /// </summary>
    public const string Remove_Ads = "com.christmascarcops.carandcopsremoveads";
    public const string Purchash200Coin = "com.christmascarcops.carandcopsget200coin";
    public const string Purchash500Coin = "com.christmascarcops.carandcopsget500coin";
    public const string Purchash1000Coin = "com.christmascarcops.carandcopsget1000coin";
    public const string Purchash2000Coin = "com.christmascarcops.carandcopsget2000coin";
    public const string GetComboCar = "com.christmascarcops.carandcopsgetcarcombo";
    public const string Purchash50Bomb = "com.christmascarcops.carandcopsgetfiftybomb";
    public const string Purchash50Missile = "com.christmascarcops.carandcopsgetfiftymissile";
    public const string Purchash125Bomb = "com.christmascarcops.carandcopsgethundredbomb";
    public const string Purchash125Missile = "com.christmascarcops.carandcopsgethundredmissile";
    public const string appURL = "https://play.google.com/store/apps/details?id=com.solnovex.christmascarcops";
    /// <summary>
    /// Chosen by the caller before Show_R to pick the reward in HandleShowResult: 1 gives 100
    /// coins, 2 gives 30 coins, and any other value gives nothing.
    /// </summary>
    public int rewardInt;
    /// <summary>
    /// Only read when rewardInt is 1; a value of 1 also refreshes the coin label on the splash
    /// select-car panel.
    /// </summary>
    public int rewardIntForUpdate;



    public static GoogleMobileAdsDemoScript Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// Destroy is deferred until the end of the frame, so the early return is what keeps a
    /// duplicate from overwriting instance or changing settings.
    /// </summary>
    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);

        // systemMemorySize is reported in megabytes, so a 1024 MB device gets quality level 0 and
        // a 2048 MB device gets level 4.
        if (SystemInfo.systemMemorySize <= 1500)
        {
            QualitySettings.SetQualityLevel(0);
        }
        else
        {
            QualitySettings.SetQualityLevel(4);
        }
        LogScreen("Home_Screen");
    }
    public void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

        #region admob
        string appId = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appId);
        // When ads were already removed, no banner or interstitial objects are ever created; the
        // same PlayerPrefs check in ShowBanner, HideBanner and Show_I keeps them from being used
        // while null.
        if (PlayerPrefs.GetInt("ChristmasCarCopsRemoveAds") == 0)
        {
            RequestBannerBottom();
            RequestBanner();
            RequestInterstitial();
            Request_ChartBoostInt();
        }
        #endregion

    }
    void OnApplicationQuit()
    {
    }

    #region Ads LogicPart
    /// <summary>
    /// Sends one custom event whose only parameter maps eventAction to eventLabel; for example
    /// ("Purchased", "InApp of 200 Coins", ...) is recorded under the event name "Purchased".
    /// </summary>
    public void LogEvent(string eventname, string eventAction, string eventLabel, long value)
    {
        Dictionary<string, object> segments = new Dictionary<string, object>();
        segments.Add(eventAction, eventLabel);
        Analytics.CustomEvent(eventname, segments);
    }
    public void LogScreen(string eventname)
    {
        AnalyticsEvent.ScreenVisit(eventname);
    }
    public void RateUs()
    {
        Application.OpenURL(appURL);
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    /// <summary>
    /// The remove-ads flag is read from PlayerPrefs on every call, so after a remove-ads purchase
    /// these calls stop touching the banners for the rest of the session.
    /// </summary>
    public void ShowBanner()
    {
        if (PlayerPrefs.GetInt("ChristmasCarCopsRemoveAds") == 0)
        {
            this.bannerView.Show();
        }
    }
    public void HideBanner()
    {
        if (PlayerPrefs.GetInt("ChristmasCarCopsRemoveAds") == 0)
        {
            this.bannerView.Hide();
        }
    }
    /// <summary>
    /// Each case logs the purchase and then changes the counters on UpdateSQLData. Calling
    /// UpdateGeneralInfoSplash afterwards saves the new totals.
    /// </summary>
    public void OnPurchaseSuccessfull(Product product)
    {
        switch (product.definition.id)
        {
            case Remove_Ads:
                // This has to run before the flag is set to 1, because HideBannerBottom does
                // nothing once the flag is set.
                HideBannerBottom();
                PlayerPrefs.SetInt("ChristmasCarCopsRemoveAds", 1);
                this.LogEvent("Purchased", "InApp of RemoveAds", "Purchase Remove Ads Inapp", 1);

                break;
            case Purchash200Coin:
                this.LogEvent("Purchased", "InApp of 200 Coins", "Purchase 200 Coins Inapp", 1);
                UpdateSQLData.Instance.T_Coin += 200;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                break;
            case Purchash500Coin:
                this.LogEvent("Purchased", "InApp of 500 Coins", "Purchase 500 Coins Inapp", 1);
                UpdateSQLData.Instance.T_Coin += 500;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                break;
            case Purchash1000Coin:
                this.LogEvent("Purchased", "InApp of 1000 Coins", "Purchase 1000 Coins Inapp", 1);
                UpdateSQLData.Instance.T_Coin += 1000;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                break;
            case Purchash2000Coin:
                this.LogEvent("Purchased", "InApp of 2000 Coins", "Purchase 2000 Coins Inapp", 1);
                UpdateSQLData.Instance.T_Coin += 2000;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                break;
            // Besides changing coins, this grant calls Update_Car_Info for car ids 4, 6, 10, 16,
            // 22 and 26 and sets HeartLife to 4.
            case GetComboCar:
                this.LogEvent("Purchased", "Get Car Combo", "Get Car Combo Inapp", 1);
                UpdateSQLData.Instance.T_Coin += UpdateSQLData.Instance.T_Coin;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                ExistingDBScript.Instance.Update_Car_Info(4, "Car_4", 0, 0, 1);
                ExistingDBScript.Instance.Update_Car_Info(6, "Car_6", 0, 0, 1);
                ExistingDBScript.Instance.Update_Car_Info(10, "Car_10", 0, 0, 1);
                ExistingDBScript.Instance.Update_Car_Info(16, "Car_16", 0, 0, 1);
                ExistingDBScript.Instance.Update_Car_Info(22, "Car_22", 0, 0, 1);
                ExistingDBScript.Instance.Update_Car_Info(26, "Car_26", 0, 0, 1);
                PlayerPrefs.SetInt("HeartLife", 4);
                break;
            case Purchash50Bomb:
                this.LogEvent("Purchased", "Get Bomb", "Get 50 Bomb Inapp", 1);
                UpdateSQLData.Instance.T_Bomb += 50;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                break;
            case Purchash125Bomb:
                this.LogEvent("Purchased", "Get Bomb", "Get 125 Bomb Inapp", 1);
                UpdateSQLData.Instance.T_Bomb += 125;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                break;
            case Purchash50Missile:
                this.LogEvent("Purchased", "Get Missile", "Get 50 Missile Inapp", 1);
                UpdateSQLData.Instance.T_Missile += 50;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                break;
            case Purchash125Missile:
                this.LogEvent("Purchased", "Get Missile", "Get 125 Missile Inapp", 1);
                UpdateSQLData.Instance.T_Missile += 125;
                UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                break;
        }
    }

    public void OnPurchaseFailed(Product product, UnityEngine.Purchasing.PurchaseFailureReason purchaseFailureReason)
    {
    }

    public void ShowBannerBottom()
    {
        if (PlayerPrefs.GetInt("ChristmasCarCopsRemoveAds") == 0)
        {
            this.bannerViewBottom.Show();
        }
    }
    public void HideBannerBottom()
    {
        if (PlayerPrefs.GetInt("ChristmasCarCopsRemoveAds") == 0)
        {
            this.bannerViewBottom.Hide();
        }
    }
    public void Show_I()
    {
        if (PlayerPrefs.GetInt("ChristmasCarCopsRemoveAds") == 0)
        {
            ShowInter();
        }
    }
    void ShowInter()
    {
        StartCoroutine(addInterstitial());
    }
    /// <summary>
    /// The short delay lets the calling frame finish before an ad covers the screen.
    /// </summary>
    IEnumerator addInterstitial()
    {
        yield return new WaitForSeconds(0.1f);
        // Worked trace: with counter 0 and AdMob loaded, AdMob shows and counter becomes 1, so the
        // next call checks Chartboost first. If AdMob is not loaded but Chartboost is, counter
        // goes back to 0 and AdMob is tried first again next time.
        if (counter == 0)
        {
            counter = 1;
            secondAds = true;
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
           else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
            {
                counter = 0;
                Chartboost.showInterstitial(CBLocation.HomeScreen);
            }
            else
            {
                // Neither network has an ad ready, so Unity Ads is shown instead and both networks
                // are asked to load again. Counter stays at 1, which makes the next call prefer
                // Chartboost.
                Advertisement.Show();
                print("Interstitial is not ready yet.");
                RequestInterstitial();
                Request_ChartBoostInt();
            }
        }
        else
        {
            // This is the mirror of the branch above. Showing Chartboost leaves counter at 0, so
            // AdMob is tried next. Showing AdMob sets counter to 1, so Chartboost is tried next.
            // The fallback leaves counter at 0.
            counter = 0;
            secondAds = true;
            if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
            {
                Chartboost.showInterstitial(CBLocation.HomeScreen);
            }
            else if (interstitial.IsLoaded())
            {
                counter = 1;
                interstitial.Show();
            }
            else
            {
                Advertisement.Show();
                RequestInterstitial();
                Request_ChartBoostInt();
            }
        }
    }
    /// <summary>
    /// Invoked by name, 0.5 s after an AdMob or Chartboost interstitial closes, so renaming this
    /// method silently breaks the follow-up ad.
    /// </summary>
    void ShowUnityAd()
    {
        if (secondAds == true)
        {
            secondAds = false;
            // Unity Ads is preferred. Otherwise counter picks the network that was not just shown:
            // after an AdMob show counter is 1, so Chartboost is tried, and after a Chartboost
            // show counter is 0, so AdMob is tried.
            if (Advertisement.IsReady("video"))
            {
                Advertisement.Show();
            }
            else if (counter == 1)
            {
                if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
            }
            else if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            // Both networks are asked to load again whichever branch ran, so the next Show_I has
            // fresh interstitials to choose from.
            RequestInterstitial();
            Request_ChartBoostInt();
        }
    }
    /// <summary>
    /// Nothing happens and no callback fires if the rewarded placement is not ready, so the caller
    /// receives no result in that case.
    /// </summary>
    public void Show_R()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    /// <summary>
    /// Only a Finished result grants a reward. Skipped and Failed results just log a message.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (rewardInt == 1)
                {
                    UpdateSQLData.Instance.T_Coin += 100;
                    UpdateSQLData.Instance.UpdateGeneralInfoSplash();
                    // Example: with rewardInt 1 and rewardIntForUpdate 1, a balance of 250 becomes
                    // 350 and the splash coin label is updated to show 350.
                    if (rewardIntForUpdate == 1)
                    {
                        UIManagerSplash.Instance.selectCarPanel.coinText.text = UpdateSQLData.Instance.T_Coin.ToString();
                    }
                }
                else if (rewardInt == 2)
                {
                    // This path saves through UpdateGeneralInfo rather than
                    // UpdateGeneralInfoSplash, and it does not update any label.
                    UpdateSQLData.Instance.T_Coin += 30;
                    UpdateSQLData.Instance.UpdateGeneralInfo();
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    // Returns an ad request with custom ad targeting.
    private AdRequest CreateAdRequest()
    {
        // Each call builds a new request, and the same settings are used for both banners and the
        // interstitial.
        return new AdRequest.Builder().
                AddTestDevice("SIMULATOR").
                AddTestDevice("0123456789ABCDEF0123456789ABCDEF").
                AddKeyword("game").
                SetGender(Gender.Male).
                SetBirthday(new DateTime(1985, 1, 1)).
                TagForChildDirectedTreatment(false).
                AddExtra("color_bg", "9B30FF").
                Build();
    }
    void RequestBanner()
    {

        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
        // Destroying the old view first keeps a repeated call from leaving two top banners on
        // screen.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        // Called when an ad request has successfully loaded.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Load a banner ad.
        this.bannerView.LoadAd(this.CreateAdRequest());
    }
    /// <summary>
    /// This is the same as RequestBanner but anchored at the bottom, and both banners share the
    /// same handlers. It is public, so other code can reload the bottom banner.
    /// </summary>
    public void RequestBannerBottom()
    {

        string adUnitId = "YOUR_ADMOB_BANNER_UNIT_ID";
        if (this.bannerViewBottom != null)
        {
            this.bannerViewBottom.Destroy();
        }
        this.bannerViewBottom = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        this.bannerViewBottom.OnAdLoaded += this.HandleAdLoaded;
        // Called when an ad request failed to load.
        this.bannerViewBottom.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerViewBottom.OnAdOpening += this.HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        this.bannerViewBottom.OnAdClosed += this.HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerViewBottom.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Load a banner ad.
        this.bannerViewBottom.LoadAd(this.CreateAdRequest());
    }
    private void RequestInterstitial()
    {
        // AdMob interstitials are single-use, so this runs again from HandleInterstitialClosed
        // after every show.
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        // Clean up the old ad before loading a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);
        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        // Called when an ad is clicked.
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        // Called when the user returned from the app after an ad click.
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }


    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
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
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);

    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
        // Game audio is muted while the interstitial is open. The closed and left-application
        // handlers turn it back on.
        AudioListener.pause = true;
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Restores normal time scale in case the game was paused for the ad.
        Time.timeScale = 1;
        // Schedules the one-time follow-up ad. The same call appears in Chartboost's
        // didCloseInterstitial, so both networks lead to ShowUnityAd.
        Invoke("ShowUnityAd", 0.5f);
        MonoBehaviour.print("HandleInterstitialClosed event received");
        AudioListener.pause = false;
        // Loads the next interstitial right away, because a shown one cannot be shown again.
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
        AudioListener.pause = false;
    }


    public void HandleNativeExpressAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdLoaded event received");
    }

    public void HandleNativeExpresseAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleNativeExpressAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdOpened event received");
    }

    public void HandleNativeExpressAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdClosed event received");
    }

    public void HandleNativeExpressAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleNativeExpressAdAdLeftApplication event received");
    }
    #endregion
    #endregion
    #region Chart-Boost Part


    /// <summary>
    /// Chartboost events are static, so subscribing here and unsubscribing the same handlers in
    /// OnDisable keeps a destroyed duplicate from staying subscribed.
    /// </summary>
    void OnEnable()
    {
        SetupDelegates();
    }

    void SetupDelegates()
    {
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;
        Chartboost.didDisplayInterstitial += didDisplayInterstitial;
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
        Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo += didDisplayRewardedVideo;
    }

    void OnDisable()
    {
        Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial -= didDismissInterstitial;
        Chartboost.didCloseInterstitial -= didCloseInterstitial;
        Chartboost.didClickInterstitial -= didClickInterstitial;
        Chartboost.didCacheInterstitial -= didCacheInterstitial;
        Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
        Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
        Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
        Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
        Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        Chartboost.didDisplayRewardedVideo -= didDisplayRewardedVideo;
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        print(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
        // Asks Chartboost to cache again immediately after every load failure.
        Request_ChartBoostInt();
    }

    void didDismissInterstitial(CBLocation location)
    {
        print("didDismissInterstitial: " + location);
        // Turns game audio back on after a dismiss; didDisplayInterstitial muted it.
        AudioListener.pause = false;
    }

    void didCloseInterstitial(CBLocation location)
    {
        // Same steps as HandleInterstitialClosed: restore time scale, schedule the follow-up ad,
        // load the next interstitial and turn audio back on.
        Time.timeScale = 1;
        Invoke("ShowUnityAd", 0.5f);
        print("didCloseInterstitial: " + location);
        Request_ChartBoostInt();
        AudioListener.pause = false;
    }

    void didClickInterstitial(CBLocation location)
    {
        print("didClickInterstitial: " + location);
    }

    void didCacheInterstitial(CBLocation location)
    {
        print("didCacheInterstitial: " + location);
    }

    void didDisplayInterstitial(CBLocation location)
    {
        print("didDisplayInterstitial: " + location);
        AudioListener.pause = true;
    }

    // Rewarded Video

    void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        UnityEngine.Debug.Log(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
        // Asks Chartboost to cache the rewarded video again after every load failure.
        Request_ChartBoostVideo();
    }

    void didDismissRewardedVideo(CBLocation location)
    {
        UnityEngine.Debug.Log("didDismissRewardedVideo: " + location);
    }

    void didCloseRewardedVideo(CBLocation location)
    {
        UnityEngine.Debug.Log("didCloseRewardedVideo: " + location);
    }

    void didClickRewardedVideo(CBLocation location)
    {
        UnityEngine.Debug.Log("didClickRewardedVideo: " + location);
    }

    void didCacheRewardedVideo(CBLocation location)
    {
        UnityEngine.Debug.Log("didCacheRewardedVideo: " + location);
    }

    bool shouldDisplayRewardedVideo(CBLocation location)
    {
        UnityEngine.Debug.Log("shouldDisplayRewardedVideo: " + location);
        // Always allows Chartboost to show a rewarded video when it asks.
        return true;
    }

    /// <summary>
    /// No reward is granted here; rewarded coins come only from Unity Ads through HandleShowResult.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
    }

    void didDisplayRewardedVideo(CBLocation location)
    {
        UnityEngine.Debug.Log("didDisplayRewardedVideo: " + location);
    }
    /// <summary>
    /// Requests a HomeScreen interstitial to be cached. Show_I checks hasInterstitial at that same
    /// location.
    /// </summary>
    public void Request_ChartBoostInt()
    {
        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
    }
    public void Request_ChartBoostVideo()
    {
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
    }
    public void Request_ChartBoostInt_Chek_Conn()
    {
        // The coroutine is started by its name as a string, so renaming
        // checkInternetConnectionChart breaks this call without any compile error.
        StartCoroutine("checkInternetConnectionChart");
    }
    IEnumerator checkInternetConnectionChart()
    {
        using WWW www = new WWW("http://google.com");
        // Waits until the web request finishes. A non-null error is taken to mean there is no
        // connection, and in that case nothing is cached.
        yield return www;
        if (www.error != null)
        {
            Debug.Log("NO Internet Connection...");
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }
    }
    public void Request_ChartBoostVideo_Chek_Conn()
    {
        // Same as Request_ChartBoostInt_Chek_Conn, but on success it caches a rewarded video
        // instead of an interstitial.
        StartCoroutine("checkInternetConnectionChartVideo");
    }
    IEnumerator checkInternetConnectionChartVideo()
    {
        using WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            Debug.Log("NO Internet Connection...");
        }
        else
        {
            Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
        }
    }
    #endregion
}
