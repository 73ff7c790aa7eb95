/*
 * Drives the main menu end to end through the Game and Engine test harness. Each test starts or
 * restarts the game, sometimes with seeded key and value pairs such as Rated. It then fires panel
 * click handlers directly or through Game.Open and checks visible state, saved values and the
 * lines collected in Game.log. Game.Count tallies exact log lines, so the checks on sound,
 * vibration, ads, analytics and opened URLs are counts of those lines. Game.Restart keeps what was
 * saved, so a test can change data in one run and check how the next start reads it. Engine.Step
 * and Engine.Run advance frames and seconds so coroutines and scene loads can finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// On a first start the three toggles default to on and music plays once. The splash shows 1000
    /// coins and mission 1 is current, with no claim marker. The top banner is hidden once, and the
    /// rate-us panel appears because nothing is stored under Rated.
    /// </summary>
    [Fact]
    public void FirstStartSetsTheDefaultsAndShowsTheMenu()
    {
        Game.Start();
        // Icons lists texture names in the fixed order sound, vibrate, dollar; the restart test
        // below relies on the same order.
        Assert.Equal(new[] { "SoundOnTexture", "VaibrateOnTexture", "DollarOnTexture" }, Game.Icons);
        Assert.Equal(1, Game.Count("Sound menuMusic: play"));
        Assert.Equal("1000", Game.Splash.coinText.text);
        Assert.Equal(1, Game.Data.missionID);
        Assert.False(Game.Splash.claimDetectionRawImage.gameObject.activeSelf);
        Assert.Equal(1, Game.Count("AdMob: banner Top hidden"));
        Assert.True(Game.Shown(Game.UI.rateUsPanel));
    }

    [Fact]
    public void SavedChoicesAreShownAtStartAndARatedPlayerIsNotAskedAgain()
    {
        // Seeding Rated with 123, the value the online rate handler stores, keeps the rate-us
        // prompt away. The two toggles made before Restart must still be off after it.
        Game.Start(("Rated", 123));
        Game.Splash.OnSoundClick();
        Game.Splash.OnVaibrateClick();
        Game.Restart();
        Assert.Equal(new[] { "SoundOffTexture", "VaibrateOffTexture", "DollarOnTexture" }, Game.Icons);
        Assert.Equal(1, Game.Count("Sound menuMusic: stop"));
        Assert.False(Game.Shown(Game.UI.rateUsPanel));
    }

    [Fact]
    public void AnUnclaimedDoneMissionShowsTheClaimMarker()
    {
        Game.Start();
        // Mission 3 is rewritten with its target and progress both 2, which is enough for the next
        // start to show the claim marker.
        Game.DB.Update_Daily_Mission_Info(3, "Use the magnet 2 times", 2, 2, 2, 70, 0, 1, 4);
        Game.Restart();
        Assert.True(Game.Splash.claimDetectionRawImage.gameObject.activeSelf);
    }

    [Fact]
    public void TheComboCarOfferShowsInsteadOfTheMenuOnce()
    {
        // A combo-car flag of 1 at start puts the offer in place of the splash and shows one
        // interstitial. The flag is reset to 0, so the offer appears only once.
        Game.Start(("GetPlayerComboCar", 1));
        GetComboCar combo = Game.UI.getComboCarPanel;
        Assert.True(Game.Shown(combo));
        Assert.False(Game.Shown(Game.Splash));
        Assert.Equal(0, PlayerPrefs.GetInt("GetPlayerComboCar"));
        Assert.Equal(1, Game.Count("AdMob: showing interstitial"));
        Game.Offline();
        // Buying offline opens the no-internet panel instead; going back closes the offer and
        // brings the splash back.
        Game.Open(combo.OnBuyClick);
        Assert.True(Game.Shown(Game.UI.noInternetPanel));
        Game.Open(combo.OnBackClick);
        Assert.False(Game.Shown(combo));
        Assert.True(Game.Shown(Game.Splash));
    }

    [Fact]
    public void SettingsOpenCloseAndToggleSoundVibrateAndDollar()
    {
        Game.Start(("Rated", 123));
        SplashPanel splash = Game.Splash;
        // Every settings click toggles the sound menu and logs the analytics line, so two clicks
        // give a count of 2.
        Game.Open(splash.OnSettingClick);
        Assert.True(splash.soundMenuObject.activeSelf);
        Game.Open(splash.OnSettingClick);
        Assert.False(splash.soundMenuObject.activeSelf);
        Assert.Equal(2, Game.Count("Analytics: Clicked Button Clicked = Setting_Button_Click"));

        // A round trip off and on logs one stop and brings the play count to 2, since the first
        // start already played once.
        splash.OnSoundClick();
        Assert.Equal(("SoundOffTexture", 1), (splash.SoundImage.texture.name, Game.Count("Sound menuMusic: stop")));
        splash.OnSoundClick();
        Assert.Equal(("SoundOnTexture", 2), (splash.SoundImage.texture.name, Game.Count("Sound menuMusic: play")));
        // btVibratePlay logs Vibrate only while vibration is enabled, so of the two calls around
        // the toggle only the first counts.
        Game.UI.btVibratePlay();
        splash.OnVaibrateClick();
        Game.UI.btVibratePlay();
        Assert.Equal(("VaibrateOffTexture", 1), (splash.VaibrateImage.texture.name, Game.Count("Vibrate")));
        splash.OnDollarClick();
        Assert.Equal("DollarOffTexture", splash.DollarImage.texture.name);
    }

    [Fact]
    public void AMenuButtonClosesOpenSettingsFirst()
    {
        // Pressing a menu button while settings are open collapses settings first, to an x scale
        // of 0, and then opens the challenge panel.
        Game.Start(("Rated", 123));
        Game.Open(Game.Splash.OnSettingClick);
        Game.Open(Game.Splash.OnChallengeClick);
        Assert.False(Game.Splash.soundMenuObject.activeSelf);
        Assert.Equal(0, Game.Splash.SettingBackground.rectTransform.localScale.x);
        Assert.True(Game.Shown(Game.UI.challengePanel));
    }

    [Fact]
    public void RateUsOnlineOpensTheStoreAndIsRemembered()
    {
        Game.Start();
        // Rating while online opens the store URL once, stores 123 under Rated and closes the
        // panel.
        Game.Open(Game.UI.rateUsPanel.OnRateUsClick);
        Assert.Equal(1, Game.Count("Open URL: " + GoogleMobileAdsDemoScript.appURL));
        Assert.Equal(123, PlayerPrefs.GetInt("Rated"));
        Assert.False(Game.Shown(Game.UI.rateUsPanel));
        GoogleMobileAdsDemoScript.Instance.MoreGames();
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer", Game.log.ToString());
    }

    [Fact]
    public void RateUsOfflineShowsNoInternetAndNotNowCloses()
    {
        Game.Start();
        Game.Offline();
        // Offline, the rate button swaps its panel for the no-internet panel and leaves Rated at
        // 0.
        Game.Open(Game.UI.rateUsPanel.OnRateUsClick);
        Assert.False(Game.Shown(Game.UI.rateUsPanel));
        Assert.True(Game.Shown(Game.UI.noInternetPanel));
        Assert.Equal(0, PlayerPrefs.GetInt("Rated"));
        Game.Open(Game.UI.noInternetPanel.OnCloseClick);
        Assert.False(Game.Shown(Game.UI.noInternetPanel));

        // The rate panel is reactivated by hand so that Not Now can be checked on its own.
        Game.UI.rateUsPanel.gameObject.SetActive(true);
        Game.Open(Game.UI.rateUsPanel.OnNotNowClick);
        Assert.False(Game.Shown(Game.UI.rateUsPanel));
    }

    [Fact]
    public void StartSwapsTheBannersAndLoadsTheLoadingScreenWhichGoesOnToPlay()
    {
        Game.Start();
        // The start click hides the bottom banner and shows the top one, one log line each.
        Game.Splash.OnStartClick();
        Assert.Equal(new[] { 1, 1 }, new[] { Game.Count("AdMob: banner Bottom hidden"), Game.Count("AdMob: banner Top shown") });
        Engine.Step();
        Assert.Equal("LoadingScreen", Engine.sceneName);
        Loading loading = Engine.objects.Select(o => o.GetComponent<Loading>()).Single(l => l != null);
        // At 0.6 s the loading text shows two dots; by 3.1 s in total the loading scene has moved
        // on to Playground.
        Engine.Run(0.6f);
        Assert.Equal("LOADING..", loading.loadingText.text);
        Engine.Run(2.5f);
        Assert.Equal("Playground", Engine.sceneName);
    }

    [Fact]
    public void TheLoadingScreenReturnsToTheMenuForAComboCar()
    {
        Game.Start();
        Game.Splash.OnStartClick();
        // Setting the combo flag to 2 while loading routes back to Splash at 3.1 s, and the combo
        // panel shows 0.1 s later.
        PlayerPrefs.SetInt("GetPlayerComboCar", 2);
        Engine.Run(3.1f);
        Assert.Equal("Splash", Engine.sceneName);
        Engine.Run(0.1f);
        Assert.True(Game.Shown(Game.UI.getComboCarPanel));
    }

    [Fact]
    public void StartDoesNothingWithoutACurrentMission()
    {
        Game.Start();
        // Rewriting mission 1 this way leaves no current mission. The start click then loads
        // nothing and logs no Start analytics.
        Game.DB.Update_Daily_Mission_Info(1, "Collect 100 coins", 100, 100, 2, 50, 1, 0, 1);
        Game.Restart();
        Game.Splash.OnStartClick();
        Engine.Step();
        Assert.Equal("Splash", Engine.sceneName);
        Assert.Equal(0, Game.Count("Analytics: Clicked Button Clicked = Start_Button_Click"));
    }

    [Fact]
    public void InterstitialsRotateBetweenTheNetworksWithAVideoAfterEach()
    {
        Game.Start();
        // Three Show_I calls, one second apart, must rotate through the interstitial networks with
        // a video after each. That gives six showing lines, and the first network comes round
        // again on the third call.
        for (int i = 0; i < 3; i++)
        {
            GoogleMobileAdsDemoScript.Instance.Show_I();
            Engine.Run(1);
        }
        string[] shown = Game.log.ToString().Split(Environment.NewLine).Where(l => l.Contains(": showing")).ToArray();
        Assert.Equal(new[] { "AdMob: showing interstitial", "Unity Ads: showing video", "Chartboost: showing interstitial",
            "Unity Ads: showing video", "AdMob: showing interstitial", "Unity Ads: showing video" }, shown);
    }

    [Fact]
    public void PurchasesAreCreditedOnlyThroughTheGamesHandler()
    {
        Game.Start();
        GoogleMobileAdsDemoScript ads = GoogleMobileAdsDemoScript.Instance;
        Game.UI.coinShopPanel.gameObject.SetActive(true);
        // A coin-shop click alone credits nothing: saved coins are still 1000 a second later.
        Game.UI.coinShopPanel.On500CoinsClick();
        Engine.Run(1);
        Assert.Equal(1000, Game.SavedCoins);

        // Only OnPurchaseSuccessfull credits. The four products raise saved coins from 1000 to
        // 3000 and set general-info (2, 1) and (3, 1) to 130 and 55. They also mark cars 4, 6, 10,
        // 16, 22 and 26 owned, and HeartLife ends at 4.
        foreach (string id in new[] { GoogleMobileAdsDemoScript.Purchash500Coin, GoogleMobileAdsDemoScript.Purchash125Bomb,
            GoogleMobileAdsDemoScript.Purchash50Missile, GoogleMobileAdsDemoScript.GetComboCar })
            ads.OnPurchaseSuccessfull(new Product { definition = new ProductDefinition { id = id } });
        Assert.Equal((3000, "130", "55"), (Game.SavedCoins, Game.DB.Get_General_Info(2, 1), Game.DB.Get_General_Info(3, 1)));
        Assert.All(new[] { 4, 6, 10, 16, 22, 26 }, car => Assert.Equal("1", Game.DB.Get_Car_Info(4, car)));
        Assert.Equal(4, PlayerPrefs.GetInt("HeartLife"));
    }

    [Fact]
    public void NoAdsAreShownOnceAdsAreRemoved()
    {
        Game.Start();
        GoogleMobileAdsDemoScript ads = GoogleMobileAdsDemoScript.Instance;
        // After Remove_Ads and a restart, the ad calls must leave no network line except
        // initialization, and no showing line at all.
        ads.OnPurchaseSuccessfull(new Product { definition = new ProductDefinition { id = GoogleMobileAdsDemoScript.Remove_Ads } });
        Game.Restart();
        GoogleMobileAdsDemoScript.Instance.Show_I();
        GoogleMobileAdsDemoScript.Instance.ShowBanner();
        Game.Splash.OnStartClick();
        Engine.Run(1);
        Assert.DoesNotContain("AdMob:", Game.log.ToString().Replace("AdMob: initialized", ""));
        Assert.DoesNotContain(": showing", Game.log.ToString());
    }

    [Fact]
    public void TheDrifterGetsANewPushFromItsSixteenEverySecond()
    {
        Game.Start();
        // The CForce object's force is sampled once a second for 20 seconds. It is never zero and
        // each axis is 0 or ±5. relativeForce matches force or is zero, and more than two distinct
        // pushes must occur.
        ConstantForce2D force = Engine.objects.Single(o => o.name == "CForce").GetComponent<ConstantForce2D>();
        HashSet<Vector2> pushes = new HashSet<Vector2>();
        for (int i = 0; i < 20; i++)
        {
            Engine.Run(1);
            pushes.Add(force.force);
            Assert.True(force.relativeForce == force.force || force.relativeForce == new Vector2(0, 0));
        }
        Assert.True(pushes.Count > 2);
        Assert.All(pushes, p => Assert.True(p != new Vector2(0, 0) && Math.Abs(p.x) is 0 or 5 && Math.Abs(p.y) is 0 or 5));
    }
}
