/*
 * Combo car offer panel. Buy reacts only when the device reports no network, by opening the
 * no-internet panel with its intro clip; with a connection, the click only logs and plays the
 * sound. Back waits for the out clip, then hides this panel and brings the splash back with its
 * intro clip.
 */
using UnityEngine;
using System.Collections;

public class GetComboCar: MonoBehaviour
{
	public void OnBackClick ()
	{
		UIManagerSplash.Instance.btSoundPlay ();
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "GetComboBack_Button_Click", 1);
		UIManagerSplash.Instance.getComboCarAnimation.Play ("ChallengeOut");
		StartCoroutine ("ChallengeOut");


	}

	public void OnBuyClick(){
		UIManagerSplash.Instance.btSoundPlay ();
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "GetComboBuy_Button_Click", 1);
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive (true);
			UIManagerSplash.Instance.noInternetAnimation.Play ("ChallengeIN");
		}
	}
	IEnumerator ChallengeOut ()
	{
		yield return new WaitWhile (() => UIManagerSplash.Instance.getComboCarAnimation.IsPlaying ("ChallengeOut"));
		UIManagerSplash.Instance.getComboCarPanel.gameObject.SetActive (false);
		UIManagerSplash.Instance.splashPanel.gameObject.SetActive (true);
		UIManagerSplash.Instance.splashAnimation.Play ("SplashIN");
	}
}
