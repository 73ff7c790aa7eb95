/*
 * Rate prompt. Offline, it closes itself and opens the no-internet panel. Online, it asks
 * `GoogleMobileAdsDemoScript` to start rating and stores a fixed value under the "Rated"
 * preference key.
 */
using UnityEngine;
using System.Collections;
public class RateUsPanel : MonoBehaviour
{
	public void OnNotNowClick ()
	{
		UIManagerSplash.Instance.btSoundPlay ();
		UIManagerSplash.Instance.RateUsAnimation.Play ("ChallengeOut");
		StartCoroutine ("ChallengeOut");
	}
	public void OnRateUsClick ()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			UIManagerSplash.Instance.RateUsAnimation.Play ("ChallengeOut");
			StartCoroutine ("ChallengeOut");
			UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive (true);
			UIManagerSplash.Instance.noInternetAnimation.Play ("ChallengeIN");
		}
		else {
			UIManagerSplash.Instance.btSoundPlay ();
			GoogleMobileAdsDemoScript.Instance.RateUs ();
			PlayerPrefs.SetInt ("Rated", 123);
			// No out clip is played on this path. Unless the clip is already running, the wait
			// ends at once and the panel hides without animating.
			StartCoroutine ("ChallengeOut");
		}
	}

	IEnumerator ChallengeOut ()
	{
		yield return new WaitWhile (() => UIManagerSplash.Instance.RateUsAnimation.IsPlaying ("ChallengeOut"));
		UIManagerSplash.Instance.rateUsPanel.gameObject.SetActive (false);
	}
}
