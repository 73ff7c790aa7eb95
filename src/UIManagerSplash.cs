/*
 * Central controller for the splash scene. It exposes itself through the static Instance, which
 * SplashPanel uses to reach each panel and its Animation, and it applies the saved sound, vibrate
 * and dollar settings. A nonzero GetPlayerComboCar flag shows the combo car panel once and clears
 * the flag. Otherwise the splash panel opens, a rate-us prompt may follow after 1.5 s, and a world
 * clock request may open the daily bonus. btSoundPlay and btVibratePlay check their PlayerPrefs
 * flags on every call, so toggles take effect at once; GetMission then loads mission info for rows
 * the database marks with 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class UIManagerSplash : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so it stays null until this object's first frame; if there is
    /// more than one instance, the last to start wins.
    /// </summary>
    public static UIManagerSplash Instance;

    public Animation splashAnimation;
    public SplashPanel splashPanel;

    public Animation challengeAnimation;
    public ChallengePanel challengePanel;

    public Animation selectCarAnimation;
    public SelectCarPanel selectCarPanel;

    public Animation upgradePowerAnimation;
    public UpgradePanel upgradePowerPanel;

    public Animation coinShopAnimation;
    public CoinShopPanel coinShopPanel;

    public Animation socialAnimation;
    public SocialPanel socialPanel;
    public Animation dailyRewardAnimation;
    public DailyBonusPanel dailyRewardPanel;
    public Animation getComboCarAnimation;
    public GetComboCar getComboCarPanel;
    public Animation noInternetAnimation;
    public NoInternet noInternetPanel;
    public Animation bombShopAnimation;
    public bombPurchasePanel bombShopPanel;
    public Animation RateUsAnimation;
    public RateUsPanel rateUsPanel;

    public RawImage claimDetectionRawImage, SoundImage, VaibrateImage, DollarImage;
    public Texture SoundOnTexture, SoundOffTexture, VaibrateOnTexture, VaibrateOffTexture, DollarOnTexture, DollarOffTexture;
    public string worldClockURL;
    void Start()
    {
        Instance = this;
        // Defaults must be written before SoundCheckEveryTime reads them, or a fresh install would
        // read 0 and show every setting as off.
        SoundCheckFirstTime();
        SoundCheckEveryTime();

        // A missing key reads as 0, so the normal splash path is the default.
        if (PlayerPrefs.GetInt("GetPlayerComboCar") == 0)
        {
            splashPanel.gameObject.SetActive(true);
            challengePanel.gameObject.SetActive(false);
            selectCarPanel.gameObject.SetActive(false);
            upgradePowerPanel.gameObject.SetActive(false);
            coinShopPanel.gameObject.SetActive(false);
            socialPanel.gameObject.SetActive(false);
            getComboCarPanel.gameObject.SetActive(false);
            bombShopPanel.gameObject.SetActive(false);
            // The rate-us and daily-bonus popups are only considered on this path. The daily
            // reward, rate-us and no-internet panels keep whatever active state the scene gave
            // them.
            Invoke("RateUsInvoker", 1.5f);
            StartCoroutine("DailyBonusCheck");
        }
        else
        {
            splashPanel.gameObject.SetActive(false);
            challengePanel.gameObject.SetActive(false);
            selectCarPanel.gameObject.SetActive(false);
            upgradePowerPanel.gameObject.SetActive(false);
            coinShopPanel.gameObject.SetActive(false);
            socialPanel.gameObject.SetActive(false);
            bombShopPanel.gameObject.SetActive(false);
            getComboCarPanel.gameObject.SetActive(true);
            // Cleared right away, so the combo car panel shows only on this start of the scene.
            PlayerPrefs.SetInt("GetPlayerComboCar", 0);
            GoogleMobileAdsDemoScript.Instance.Show_I();
        }
        StartCoroutine("GetMission");
    }
    void SoundCheckFirstTime()
    {
        // Any nonzero value marks the defaults as written, so this block runs only while the key
        // is absent or 0.
        if (PlayerPrefs.GetInt("CarAndCopsOneTime") == 0)
        {
            PlayerPrefs.SetInt("CarAndCopsSound", 1);
            PlayerPrefs.SetInt("CarAndCopsVaibrate", 1);
            PlayerPrefs.SetInt("CarAndCopsDollar", 1);
            PlayerPrefs.SetInt("CarAndCopsOneTime", 123);
        }
    }
    void SoundCheckEveryTime()
    {
        if (PlayerPrefs.GetInt("CarAndCopsSound") == 1)
        {
            SoundImage.texture = SoundOnTexture;
            BGSound.Instance.bgPlay();
            BGSound.Instance.paStop();
        }
        else
        {
            BGSound.Instance.bgStop();
            SoundImage.texture = SoundOffTexture;
        }
        if (PlayerPrefs.GetInt("CarAndCopsVaibrate") == 1)
        {
            VaibrateImage.texture = VaibrateOnTexture;
        }
        else
        {
            VaibrateImage.texture = VaibrateOffTexture;
        }
        if (PlayerPrefs.GetInt("CarAndCopsDollar") == 1)
        {
            DollarImage.texture = DollarOnTexture;
        }
        else
        {
            DollarImage.texture = DollarOffTexture;
        }
    }

    void RateUsInvoker()
    {
        // Runs 1.5 s after Start. It is skipped once Rated is nonzero, or if the daily reward
        // panel happens to be active at that moment.
        if (PlayerPrefs.GetInt("Rated") == 0 && !dailyRewardPanel.gameObject.activeSelf)
        {
            rateUsPanel.gameObject.SetActive(true);
            RateUsAnimation.Play("ChallengeIN");
        }
    }
    /// <summary>
    /// Opens the daily bonus panel on today's slot when the world clock says it is Monday to Friday
    /// and that day has not been rewarded yet. No reply, or a weekend, shows nothing.
    /// </summary>
    IEnumerator DailyBonusCheck()
    {
        using WWW www = new WWW(worldClockURL);
        // Yielding the WWW object suspends the coroutine until the request completes.
        yield return www;
        // On a network error the coroutine ends quietly and leaves DailyBonusDay unchanged, so the
        // check repeats on the next start.
        if (www.error != null)
            yield break;
        WorldClock clock = JsonUtility.FromJson<WorldClock>(www.text);
        // File time counts 100 ns ticks, so this is the day's number.
        int today = (int)(clock.currentFileTime / System.TimeSpan.TicksPerDay);
        // Example: a currentFileTime of 3 × 864,000,000,000 + 5 gives today = 3. A stored
        // DailyBonusDay of 3 then skips the panel for the rest of that day.
        if (clock.dayOfTheWeek == "Saturday" || clock.dayOfTheWeek == "Sunday" || PlayerPrefs.GetInt("DailyBonusDay") == today)
            yield break;
        dailyRewardPanel.gameObject.SetActive(true);
        dailyRewardAnimation.Play("ChallengeIN");
        // The panel is activated first; this then waits until DailyBonusPanel.Instance is non-null
        // before messaging it.
        yield return new WaitWhile(() => DailyBonusPanel.Instance == null);
        // For a dayOfTheWeek of Monday, this sends MondayCall to the components on the panel's
        // object, so the method name must match exactly.
        dailyRewardPanel.SendMessage(clock.dayOfTheWeek + "Call");
        // Saved only after the message is sent, so if the coroutine stops earlier the bonus can
        // show again.
        PlayerPrefs.SetInt("DailyBonusDay", today);
    }
    public void btSoundPlay()
    {
        if (PlayerPrefs.GetInt("CarAndCopsSound") == 1)
        {
            BGSound.Instance.BTEffect();
        }
    }

    public void btVibratePlay()
    {
        if (PlayerPrefs.GetInt("CarAndCopsVaibrate") == 1)
        {
            Handheld.Vibrate();
        }
    }
    IEnumerator GetMission()
    {
        yield return new WaitForSeconds(1f);
        // Rows 1 to 41 are checked, and each row whose field 4 equals 1 is loaded through
        // UpdateSQLData.GetMissionInfo.
        for (int a = 0; a < 41; a++)
        {
            if (int.Parse(ExistingDBScript.Instance.Get_Daily_Mission_Info(4, a + 1)) == 1)
            {
                UpdateSQLData.Instance.GetMissionInfo(a + 1);
            }
        }

        // Reached only if every parse succeeds; a throw stops the coroutine before the banners are
        // swapped.
        GoogleMobileAdsDemoScript.Instance.HideBanner();
        GoogleMobileAdsDemoScript.Instance.ShowBannerBottom();
    }
    IEnumerator GetMissionClaim()
    {
        yield return new WaitForSeconds(0.3f);
        // Same scan as SplashPanel.GetMissionClaim: the first row with field 4 equal to 2 and
        // field 6 equal to 0 shows the badge and ends the loop.
        for (int j = 0; j < 40; j++)
        {
            if (int.Parse(ExistingDBScript.Instance.Get_Daily_Mission_Info(4, j + 1)) == 2 && int.Parse(ExistingDBScript.Instance.Get_Daily_Mission_Info(6, j + 1)) == 0)
            {
                claimDetectionRawImage.gameObject.SetActive(true);
                break;
            }
            else
                claimDetectionRawImage.gameObject.SetActive(false);
        }
    }
}
