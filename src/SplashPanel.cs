/*
 * Drives the splash menu. Each navigation button plays the SplashOUT clip on the shared
 * UIManagerSplash animation. A coroutine then waits for that clip to end, hides this panel, and
 * activates and animates the target panel. When the settings menu is showing (judged from
 * SettingBackground's scale), the button first plays SettingClose in reverse, and
 * firstSettingClose runs the same sequence once that finishes. The sound, vibrate and dollar
 * buttons flip 0/1 PlayerPrefs flags and swap their icon textures; UIManagerSplash reads these
 * same keys. Each time the panel is enabled, it refreshes the coin label and the claim badge from
 * mission data.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class SplashPanel : MonoBehaviour
{
    public GameObject soundMenuObject;
    public RawImage SoundImage, VaibrateImage, DollarImage, claimDetectionRawImage, SettingBackground;
    public Texture SoundOnTexture, SoundOffTexture, VaibrateOnTexture, VaibrateOffTexture, DollarOnTexture, DollarOffTexture;
    public Text coinText;
    /// <summary>
    /// Tracks whether the settings menu was last closed. Only OnSettingClick reads it to choose
    /// between open and close. The navigation buttons decide from SettingBackground's scale
    /// instead, and set this to true when they close the menu.
    /// </summary>
    bool IsSettingClose = true;
    void OnEnable()
    {
        // OnEnable runs before Start and again on every re-activation, so the coin label is
        // refreshed each time. The null check covers an enable that happens before UpdateSQLData
        // has an instance.
        if (UpdateSQLData.Instance != null)
            coinText.text = "" + UpdateSQLData.Instance.T_Coin;
        // Started by name, so the string must match the coroutine method exactly; the claim badge
        // is recomputed on every enable.
        StartCoroutine("GetMissionClaim");
    }

    void Start()
    {
        // Unlike OnEnable, there is no null check here; this assumes UpdateSQLData.Instance exists
        // by the first frame.
        coinText.text = "" + UpdateSQLData.Instance.T_Coin;
        // The bottom banner is requested two seconds later, through adCall.
        StartCoroutine("adCall");
    }

    public void OnSocialClick()
    {
        // A scale of at least 0.8 is taken to mean the settings menu is showing, whatever
        // IsSettingClose says. The menu is closed first, so the splash only animates out after
        // that.
        if (SettingBackground.rectTransform.localScale.x >= 0.8f)
        {
            // A negative speed, with time set to the clip length, plays SettingClose backwards
            // from its last frame.
            UIManagerSplash.Instance.splashAnimation["SettingClose"].speed = -1;
            UIManagerSplash.Instance.splashAnimation["SettingClose"].time = UIManagerSplash.Instance.splashAnimation["SettingClose"].length;
            UIManagerSplash.Instance.splashAnimation.Play("SettingClose");
            IsSettingClose = true;
            // Logging, the click sound, SplashOUT and SocialInPlay are deferred to
            // firstSettingClose until SettingClose stops playing.
            StartCoroutine(firstSettingClose("SplashOUT", "SocialInPlay"));
        }
        else
        {
            GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Share_Button_Click", 1);
            UIManagerSplash.Instance.btSoundPlay();
            UIManagerSplash.Instance.splashAnimation.Play("SplashOUT");
            StartCoroutine("SocialInPlay");
        }
    }

    public void OnSoundClick()
    {
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Sound_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
        // Any stored value other than 1, including a missing key read as 0, counts as off, so the
        // first click turns sound on.
        if (PlayerPrefs.GetInt("CarAndCopsSound") == 1)
        {
            PlayerPrefs.SetInt("CarAndCopsSound", 0);
            SoundImage.texture = SoundOffTexture;
            // btSoundPlay reads the same key on every call, so button clicks go silent as well as
            // the background music.
            BGSound.Instance.bgStop();
        }
        else
        {
            PlayerPrefs.SetInt("CarAndCopsSound", 1);
            SoundImage.texture = SoundOnTexture;
            BGSound.Instance.bgPlay();
        }
    }

    public void OnVaibrateClick()
    {
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Vaibrate_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
        // Only the pref and the icon change here; UIManagerSplash.btVibratePlay reads this key
        // whenever it is called.
        if (PlayerPrefs.GetInt("CarAndCopsVaibrate") == 1)
        {
            PlayerPrefs.SetInt("CarAndCopsVaibrate", 0);
            VaibrateImage.texture = VaibrateOffTexture;
        }
        else
        {
            PlayerPrefs.SetInt("CarAndCopsVaibrate", 1);
            VaibrateImage.texture = VaibrateOnTexture;
        }
    }

    public void OnDollarClick()
    {
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Dollar_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
        // Same 0/1 toggle as sound and vibrate, with no other side effect here.
        if (PlayerPrefs.GetInt("CarAndCopsDollar") == 1)
        {
            PlayerPrefs.SetInt("CarAndCopsDollar", 0);
            DollarImage.texture = DollarOffTexture;
        }
        else
        {
            PlayerPrefs.SetInt("CarAndCopsDollar", 1);
            DollarImage.texture = DollarOnTexture;
        }
    }
    public void OnChallengeClick()
    {
        if (SettingBackground.rectTransform.localScale.x >= 0.8f)
        {
            UIManagerSplash.Instance.splashAnimation["SettingClose"].speed = -1;
            UIManagerSplash.Instance.splashAnimation["SettingClose"].time = UIManagerSplash.Instance.splashAnimation["SettingClose"].length;
            UIManagerSplash.Instance.splashAnimation.Play("SettingClose");
            IsSettingClose = true;
            StartCoroutine(firstSettingClose("SplashOUT", "ChallengeInPlay"));
        }
        else
        {
            GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Challenge_Button_Click", 1);
            UIManagerSplash.Instance.btSoundPlay();
            UIManagerSplash.Instance.splashAnimation.Play("SplashOUT");
            StartCoroutine("ChallengeInPlay");
        }
        // Sits outside the if/else, so this event is logged on every click, including the path
        // that first closes settings.
        GoogleMobileAdsDemoScript.Instance.LogEvent("Splash", "Clicked", "Drive", 1);
    }

    public void OnSelectCarClick()
    {
        if (SettingBackground.rectTransform.localScale.x >= 0.8f)
        {
            UIManagerSplash.Instance.splashAnimation["SettingClose"].speed = -1;
            UIManagerSplash.Instance.splashAnimation["SettingClose"].time = UIManagerSplash.Instance.splashAnimation["SettingClose"].length;
            UIManagerSplash.Instance.splashAnimation.Play("SettingClose");
            IsSettingClose = true;
            // Same close-then-navigate chain as OnSocialClick, ending in selectCarInPlay.
            StartCoroutine(firstSettingClose("SplashOUT", "selectCarInPlay"));
        }
        else
        {
            GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "CarSelect_Button_Click", 1);
            UIManagerSplash.Instance.btSoundPlay();
            UIManagerSplash.Instance.splashAnimation.Play("SplashOUT");
            StartCoroutine("selectCarInPlay");
        }

    }

    public void OnUpgradePowerClick()
    {
        if (SettingBackground.rectTransform.localScale.x >= 0.8f)
        {
            UIManagerSplash.Instance.splashAnimation["SettingClose"].speed = -1;
            UIManagerSplash.Instance.splashAnimation["SettingClose"].time = UIManagerSplash.Instance.splashAnimation["SettingClose"].length;
            UIManagerSplash.Instance.splashAnimation.Play("SettingClose");
            IsSettingClose = true;
            StartCoroutine(firstSettingClose("SplashOUT", "upgradPowerInPlay"));
        }
        else
        {
            GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "UpgradePower_Button_Click", 1);
            UIManagerSplash.Instance.btSoundPlay();
            UIManagerSplash.Instance.splashAnimation.Play("SplashOUT");
            StartCoroutine("upgradPowerInPlay");
        }

    }

    public void OnSettingClick()
    {
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Setting_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
        // Unlike the navigation buttons, this chooses open or close from IsSettingClose rather
        // than from the background scale.
        if (IsSettingClose)
        {
            // The menu object is activated before SettingOpen plays. It is deactivated only after
            // the reverse close finishes, in SettingMenuCloseWait.
            soundMenuObject.SetActive(true);
            UIManagerSplash.Instance.splashAnimation.Play("SettingOpen");
            IsSettingClose = false;
        }
        else
        {
            UIManagerSplash.Instance.splashAnimation["SettingClose"].speed = -1;
            UIManagerSplash.Instance.splashAnimation["SettingClose"].time = UIManagerSplash.Instance.splashAnimation["SettingClose"].length;
            UIManagerSplash.Instance.splashAnimation.Play("SettingClose");
            IsSettingClose = true;
            StartCoroutine("SettingMenuCloseWait");
        }
    }

    public void OnStartClick()
    {
        // A missionID of 0 makes the Start button do nothing, not even play the click sound.
        if (UpdateSQLData.Instance.missionID != 0)
        {
            GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Start_Button_Click", 1);
            UIManagerSplash.Instance.btSoundPlay();
            // The bottom banner is swapped for the other banner before loading. LoadScene unloads
            // this scene, and this object's pending coroutines end with it.
            GoogleMobileAdsDemoScript.Instance.HideBannerBottom();
            GoogleMobileAdsDemoScript.Instance.ShowBanner();
            SceneManager.LoadScene("LoadingScreen");
        }
    }

    /// <summary>
    /// outClip is the splash exit clip, and nextCoroutine is the name of the panel-entry coroutine
    /// started after it, e.g. ("SplashOUT", "ChallengeInPlay").
    /// </summary>
    IEnumerator firstSettingClose(string outClip, string nextCoroutine)
    {
        // WaitWhile checks once per frame; if SettingClose is already stopped, the coroutine
        // carries on at the next frame.
        yield return new WaitWhile(() => UIManagerSplash.Instance.splashAnimation.IsPlaying("SettingClose"));
        soundMenuObject.SetActive(false);
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Share_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
        UIManagerSplash.Instance.splashAnimation.Play(outClip);
        // The started coroutine itself waits for outClip (SplashOUT) to finish before it swaps
        // panels.
        StartCoroutine(nextCoroutine);
    }
    IEnumerator adCall()
    {
        yield return new WaitForSeconds(2);
        GoogleMobileAdsDemoScript.Instance.ShowBannerBottom();
    }
    IEnumerator SettingMenuCloseWait()
    {
        yield return new WaitWhile(() => UIManagerSplash.Instance.splashAnimation.IsPlaying("SettingClose"));
        soundMenuObject.SetActive(false);
    }

    IEnumerator ChallengeInPlay()
    {
        // Each *InPlay coroutine has the same shape: wait until SplashOUT stops, hide the splash
        // panel, activate the target panel and play its entry clip. selectCarInPlay plays
        // VIPAcessIN; the others play ChallengeIN.
        yield return new WaitWhile(() => UIManagerSplash.Instance.splashAnimation.IsPlaying("SplashOUT"));
        UIManagerSplash.Instance.splashPanel.gameObject.SetActive(false);
        UIManagerSplash.Instance.challengePanel.gameObject.SetActive(true);
        UIManagerSplash.Instance.challengeAnimation.Play("ChallengeIN");
    }
    IEnumerator selectCarInPlay()
    {
        yield return new WaitWhile(() => UIManagerSplash.Instance.splashAnimation.IsPlaying("SplashOUT"));
        UIManagerSplash.Instance.splashPanel.gameObject.SetActive(false);
        UIManagerSplash.Instance.selectCarPanel.gameObject.SetActive(true);
        UIManagerSplash.Instance.selectCarAnimation.Play("VIPAcessIN");
    }
    IEnumerator upgradPowerInPlay()
    {
        yield return new WaitWhile(() => UIManagerSplash.Instance.splashAnimation.IsPlaying("SplashOUT"));
        UIManagerSplash.Instance.splashPanel.gameObject.SetActive(false);
        UIManagerSplash.Instance.upgradePowerPanel.gameObject.SetActive(true);
        UIManagerSplash.Instance.upgradePowerAnimation.Play("ChallengeIN");
    }
    IEnumerator SocialInPlay()
    {
        yield return new WaitWhile(() => UIManagerSplash.Instance.splashAnimation.IsPlaying("SplashOUT"));
        UIManagerSplash.Instance.splashPanel.gameObject.SetActive(false);
        UIManagerSplash.Instance.socialPanel.gameObject.SetActive(true);
        UIManagerSplash.Instance.socialAnimation.Play("ChallengeIN");
    }

    IEnumerator GetMissionClaim()
    {
        // The database is read 0.3 s after each enable.
        yield return new WaitForSeconds(0.3f);
        // Scans mission rows 1 to 40, passing j + 1 as the row. The badge shows if any row has
        // field 4 equal to 2 and field 6 equal to 0.
        for (int j = 0; j < 40; j++)
        {
            // int.Parse throws on a non-numeric value. That ends the coroutine and leaves the
            // badge as the earlier rows set it.
            if (int.Parse(ExistingDBScript.Instance.Get_Daily_Mission_Info(4, j + 1)) == 2 && int.Parse(ExistingDBScript.Instance.Get_Daily_Mission_Info(6, j + 1)) == 0)
            {
                claimDetectionRawImage.gameObject.SetActive(true);
                // The break keeps the first match visible; without it, a later non-matching row
                // would hide the badge again.
                break;
            }
            else
                claimDetectionRawImage.gameObject.SetActive(false);
        }
    }
}
