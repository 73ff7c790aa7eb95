/*
 * Handles the bomb-and-missile shop panel on the splash screen. The four purchase buttons each log
 * a click event and play the button sound. The back button plays the panel's exit animation, and
 * once that animation finishes it hides the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class bombPurchasePanel : MonoBehaviour {


    public void OnBackClick()
    {
        UIManagerSplash.Instance.btSoundPlay();
        UIManagerSplash.Instance.bombShopAnimation.Play("ChallengeOut");
        // StartCoroutine finds the coroutine by its name string, so it must keep the same name as
        // the "ChallengeOut" method below.
        StartCoroutine("ChallengeOut");
    }
    public void On50BombClick()
    {
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "50Bomb_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
    }
    public void On50MissileClick()
    {
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "50Missile_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
    }

    public void On125BombClick()
    {
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "125Bomb_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
    }
    public void On125MissileClick()
    {
        GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "125Missile_Button_Click", 1);
        UIManagerSplash.Instance.btSoundPlay();
    }
    IEnumerator ChallengeOut()
    {
        // Checked every frame until the exit clip stops. Hiding the panel earlier would cut the
        // animation off.
        yield return new WaitWhile(() => UIManagerSplash.Instance.bombShopAnimation.IsPlaying("ChallengeOut"));
        UIManagerSplash.Instance.bombShopPanel.gameObject.SetActive(false);
    }
}
