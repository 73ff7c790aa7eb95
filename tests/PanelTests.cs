/*
 * Covers the panels reached from the splash menu and the database behind them, using the same Game
 * and Engine harness as the menu tests. The panels are missions, garage, social, upgrade, shops
 * and daily bonus. Where coins change, they are checked in three places that must agree:
 * Game.Data.T_Coin, Game.SavedCoins and the panel's coin label. Database reads take a field index
 * and then a row, so car field 4 holding "1" marks ownership, and playarea (1, 1) holds the
 * equipped car.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PanelTests
{
    [Fact]
    public void TheMissionsPanelStylesEachRowByItsState()
    {
        // The missions panel lists 80 rows and hides the splash. Row 1 is current, orange, at
        // 0/100 and paying 50. Row 2 is black with its lock shown, and the last row is numbered
        // 80.
        Game.Start();
        Game.Open(Game.Splash.OnChallengeClick);
        ChallengePanel panel = Game.UI.challengePanel;
        Assert.False(Game.Shown(Game.Splash));
        Assert.Equal(80, panel.challengeList.Count);
        Challenge current = panel.challengeList[0], locked = panel.challengeList[1];
        Assert.Equal(("_detailTextureOrange", "Collect 100 coins", "0/100", "50"),
            (current._detailRawImage.texture.name, current._challengeText.text, current._challengeCompleteText.text, current.getErnCoinDetail.text));
        Assert.Equal("_detailTextureBlack", locked._detailRawImage.texture.name);
        Assert.True(locked._lockedChallengeRawImage.activeSelf);
        Assert.Equal("80", panel.challengeList[79]._numberText.text);
        Game.Open(panel.OnBackClick);
        Assert.False(Game.Shown(panel));
        Assert.True(Game.Shown(Game.Splash));
    }

    [Fact]
    public void ClaimingADoneMissionPaysItsCoinsOnce()
    {
        Game.Start();
        // Mission 1 is written with progress 100 of 100, so it shows blue with its claim image and
        // raw is 1.
        Game.DB.Update_Daily_Mission_Info(1, "Collect 100 coins", 100, 100, 2, 50, 0, 0, 1);
        Game.DB.Update_Daily_Mission_Info(2, "Destroy 3 cops with bombs", 3, 0, 1, 60, 0, 2, 2);
        Game.Open(Game.Splash.OnChallengeClick);
        ChallengePanel panel = Game.UI.challengePanel;
        Challenge done = panel.challengeList[0];
        Assert.Equal(("_detailTextureBlue", "100/100", true, 1), (done._detailRawImage.texture.name, done._challengeCompleteText.text, done.claimedImg.activeSelf, done.raw));

        // Claiming twice pays once: 1000 + 50 = 1050 in all three places. Mission field 6 becomes
        // "1", the done image replaces the claim image and mission 2 becomes current.
        done.OnClaimClick();
        done.OnClaimClick();
        Assert.Equal((1050, 1050, "1050"), (Game.Data.T_Coin, Game.SavedCoins, panel.coinText.text));
        Assert.Equal("1", Game.DB.Get_Daily_Mission_Info(6, 1));
        Assert.True(done.doneImg.activeSelf);
        Assert.False(done.claimedImg.activeSelf);
        Assert.Equal(2, Game.Data.missionID);
    }

    [Fact]
    public void TheGarageBuysEquipsAndAsksForAVideoWhenCoinsAreShort()
    {
        Game.Start();
        Game.Open(Game.Splash.OnSelectCarClick);
        SelectCarPanel garage = Game.UI.selectCarPanel;
        // Car 2 costs 500, taking coins from 1000 to 500. It becomes owned and equipped (playarea
        // "2"), its label reads Equiped and its coin icon hides.
        garage.OnCarBuyAndSelectClick(2);
        Assert.Equal((500, 500, "500"), (Game.Data.T_Coin, Game.SavedCoins, garage.coinText.text));
        Assert.Equal(("1", "2", "Equiped"), (Game.DB.Get_Car_Info(4, 2), Game.DB.Get_Playarea_Info(1, 1), garage.SelectedText[1].text));
        Assert.False(garage.Coin[1].gameObject.activeSelf);

        // Selecting car 1, already owned, costs nothing and swaps the two labels.
        garage.OnCarBuyAndSelectClick(1);
        Assert.Equal(("1", "Equiped", "Select", 500), (Game.DB.Get_Playarea_Info(1, 1), garage.SelectedText[0].text, garage.SelectedText[1].text, Game.SavedCoins));

        // With 500 coins car 26 is out of reach, so the video-ad animation plays and nothing is
        // bought.
        garage.OnCarBuyAndSelectClick(26);
        Assert.True(Game.UI.selectCarAnimation.IsPlaying("VideoAdAnimation"));
        Assert.Equal(("0", 500), (Game.DB.Get_Car_Info(4, 26), Game.SavedCoins));
        Game.Open(garage.OnBackClick);
        Assert.True(Game.Shown(Game.Splash));
        Assert.False(Game.Shown(garage));
    }

    [Fact]
    public void ARandomCarFor4000CoinsIsAnUnownedOneAndIsEquipped()
    {
        Game.Start();
        // The random car costs 4000, so 4500 leaves 500. randomCar holds the 25 cars not owned at
        // start (all but car 1), so one purchase leaves 24, and the bought car is gone from the
        // list.
        Game.Data.T_Coin = 4500;
        Game.Open(Game.Splash.OnSelectCarClick);
        SelectCarPanel garage = Game.UI.selectCarPanel;
        garage.randomCarPurchaseClick();
        int car = int.Parse(Game.DB.Get_Playarea_Info(1, 1));
        Assert.NotEqual(1, car);
        Assert.Equal(("1", 500, 24), (Game.DB.Get_Car_Info(4, car), Game.SavedCoins, garage.randomCar.Count));
        Assert.DoesNotContain(car, garage.randomCar);

        // A second try with only 500 coins prompts for a video and changes nothing.
        garage.randomCarPurchaseClick();
        Assert.True(Game.UI.selectCarAnimation.IsPlaying("VideoAdAnimation"));
        Assert.Equal((500, 24), (Game.SavedCoins, garage.randomCar.Count));
    }

    [Fact]
    public void NoRandomCarIsSoldOnceEveryCarIsOwned()
    {
        Game.Start();
        // Once cars 2 to 26 are all owned, a random purchase takes no coins, keeps car 1 equipped
        // and shows no video prompt.
        for (int car = 2; car <= 26; car++)
            Game.DB.Update_Car_Info(car, "Car_" + car, 0, 0, 1);
        Game.Data.T_Coin = 5000;
        Game.Open(Game.Splash.OnSelectCarClick);
        Game.UI.selectCarPanel.randomCarPurchaseClick();
        Assert.Equal((5000, "1"), (Game.Data.T_Coin, Game.DB.Get_Playarea_Info(1, 1)));
        Assert.False(Game.UI.selectCarAnimation.IsPlaying("VideoAdAnimation"));
    }

    [Fact]
    public void TheVideoButtonGives100CoinsAfterTheVideoOnlineOnly()
    {
        Game.Start();
        Game.Open(Game.Splash.OnSelectCarClick);
        SelectCarPanel garage = Game.UI.selectCarPanel;
        // Coins stay at 1000 and the button is disabled until the next step, when 100 is added for
        // 1100.
        garage.On100CoinPlusClick();
        Assert.Equal(1000, Game.Data.T_Coin);
        Assert.False(garage.rewardButton.interactable);
        Engine.Step();
        Assert.Equal((1100, 1100, "1100"), (Game.Data.T_Coin, Game.SavedCoins, garage.coinText.text));

        Game.Offline();
        // Offline, the video button shows the no-internet panel and pays nothing.
        Game.Open(garage.On100CoinPlusClick);
        Assert.True(Game.Shown(Game.UI.noInternetPanel));
        Assert.Equal(1100, Game.SavedCoins);
    }

    [Fact]
    public void EachSocialPageGives100CoinsOnceEver()
    {
        Game.Start(("Rated", 123));
        Game.Open(Game.Splash.OnSocialClick);
        SocialPanel social = Game.UI.socialPanel;
        // Every page is clicked twice. Each pays 100 only once, 1000 + 5 × 100 = 1500, but its
        // link opens on every click.
        Action[] clicks = { social.OnFBClick, social.OnInstaClick, social.OnYouClick, social.OnGooglePlusClick, social.OnTwitterClick };
        foreach (Action click in clicks.Concat(clicks))
            click();
        Assert.Equal((1500, "1500"), (Game.SavedCoins, social.coinText.text));
        Assert.Equal(2, Game.Count("Open URL: https://twitter.com/ExampleGameStudio"));
        Assert.Equal(2, Game.Count("Open URL: https://www.facebook.com/ExampleGameStudio/"));

        Game.Restart();
        Game.Open(Game.Splash.OnSocialClick);
        // After a restart every social button stays disabled, and an offline click still shows the
        // no-internet panel.
        Assert.All(Game.UI.socialPanel.socialButtons, b => Assert.False(b.interactable));
        Game.Offline();
        Game.Open(Game.UI.socialPanel.OnYouClick);
        Assert.True(Game.Shown(Game.UI.noInternetPanel));
        Game.Open(Game.UI.socialPanel.OnBackClick);
        Assert.True(Game.Shown(Game.Splash));
    }

    [Fact]
    public void TheUpgradePanelOpens()
    {
        Game.Start();
        Game.Open(Game.Splash.OnUpgradePowerClick);
        Assert.True(Game.Shown(Game.UI.upgradePowerPanel));
        Assert.False(Game.Shown(Game.Splash));
    }

    [Fact]
    public void TheShopsLogEachPackAndClose()
    {
        Game.Start();
        CoinShopPanel coins = Game.UI.coinShopPanel;
        bombPurchasePanel bombs = Game.UI.bombShopPanel;
        coins.gameObject.SetActive(true);
        bombs.gameObject.SetActive(true);
        // The eight pack clicks each log one click sound and one analytics line. After back, one
        // second closes both shops.
        foreach (Action click in new Action[] { coins.On200CoinsClick, coins.On500CoinsClick, coins.On1000CoinsClick, coins.On2000CoinsClick,
            bombs.On50BombClick, bombs.On125BombClick, bombs.On50MissileClick, bombs.On125MissileClick })
            click();
        Assert.Equal(1, Game.Count("Analytics: Clicked Button Clicked = 2000coins_Button_Click"));
        Assert.Equal(1, Game.Count("Analytics: Clicked Button Clicked = 125Missile_Button_Click"));
        Assert.Equal(8, Game.Count("Sound clickEffect: play"));
        coins.OnBackClick();
        bombs.OnBackClick();
        Engine.Run(1);
        Assert.False(Game.Shown(coins) || Game.Shown(bombs));
    }

    [Fact]
    public void TheDailyBonusOpensOnAWeekdayNotYetRewarded()
    {
        Game.Start();
        // No bonus appears with the default today. After today is set to a fixed morning, the
        // restart opens the bonus in place of rate-us, with BG3 blue and BG2 orange.
        Assert.False(Game.Shown(Game.UI.dailyRewardPanel));
        Game.today = new DateTime(2026, 12, 16, 8, 0, 0);
        Game.Restart();
        DailyBonusPanel daily = Game.UI.dailyRewardPanel;
        Assert.True(Game.Shown(daily));
        Assert.False(Game.Shown(Game.UI.rateUsPanel));
        Assert.Equal(("blueBG", "orangeBG"), (daily.BG3.texture.name, daily.BG2.texture.name));
        // Claiming twice pays 200 once, giving 1200.
        daily.OnCalimClick();
        Game.Open(daily.OnCalimClick);
        Assert.Equal((1200, "1200"), (Game.SavedCoins, Game.Splash.coinText.text));
        Assert.False(Game.Shown(daily));

        // Ten hours later on the same day the bonus stays closed; two days on it opens again, and
        // claiming sets general-info (3, 1) to "10".
        Game.today = Game.today.AddHours(10);
        Game.Restart();
        Assert.False(Game.Shown(Game.UI.dailyRewardPanel));
        Game.today = Game.today.AddDays(2);
        Game.Restart();
        Game.Open(Game.UI.dailyRewardPanel.OnCalimClick);
        Assert.Equal("10", Game.DB.Get_General_Info(3, 1));
    }

    [Fact]
    public void NoReplyFromTheWorldClockOpensNoDailyBonus()
    {
        Game.Start();
        Game.today = new DateTime(2026, 12, 16, 8, 0, 0);
        // With an unreachable clock URL, the DailyBonusCheck coroutine opens no panel and leaves
        // DailyBonusDay at 0.
        Game.UI.worldClockURL = "http://localhost:1/";
        Game.UI.StartCoroutine("DailyBonusCheck");
        Engine.Run(1);
        Assert.False(Game.Shown(Game.UI.dailyRewardPanel));
        Assert.Equal(0, PlayerPrefs.GetInt("DailyBonusDay"));
    }

    [Fact]
    public void AFirstStartMakesTheDatabaseAndLaterStartsKeepWhatWasSaved()
    {
        Game.Start();
        // The first start creates Game.db under persistentDataPath with 26 cars and 80 missions.
        // Only car 1 and mission 1 have field 4 set.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Game.db")));
        Assert.Equal(("26", "1", "0"), (Game.DB.Get_Car_Info(0, 26), Game.DB.Get_Car_Info(4, 1), Game.DB.Get_Car_Info(4, 2)));
        Assert.Equal(("80", "1", "0"), (Game.DB.Get_Daily_Mission_Info(0, 80), Game.DB.Get_Daily_Mission_Info(4, 1), Game.DB.Get_Daily_Mission_Info(4, 2)));
        Game.Data.T_Coin = 1234;
        Game.Data.UpdateGeneralInfoSplash();
        Game.DB.Update_Car_Info(5, "Car_5", 0, 0, 1);
        // UpdateDailyMission arguments map to id, text, target, achieved target, complete flag and
        // earned coins, with typeId last. The checks after the restart read them back in that
        // order.
        Game.Data.UpdateDailyMission(7, "Drive 500 meters", 500, 120, 1, 110, 0, 0, 7);

        Game.Restart();
        Assert.Equal(1234, Game.Data.T_Coin);
        Assert.Equal("1", Game.DB.Get_Car_Info(4, 5));
        Game.Data.GetMissionInfo(7);
        Assert.Equal((7, "Drive 500 meters", 500, 120, 1, 110, 7), (Game.Data.missionID, Game.Data.missionMsg, Game.Data.missionTarget,
            Game.Data.missionAchiveTarget, Game.Data.missionIscomplete, Game.Data.missionEarned, Game.Data.missionTypeId));
    }
}
