/*
 * Closes the no-internet notice: it plays the out clip, and a coroutine hides the panel once the
 * clip stops.
 */
using UnityEngine;
using System.Collections;

public class NoInternet : MonoBehaviour {

	public void OnCloseClick(){
		UIManagerSplash.Instance.btSoundPlay ();
		UIManagerSplash.Instance.noInternetAnimation.Play ("ChallengeOut");
		StartCoroutine  ("ChallengeOut");
	}

	IEnumerator ChallengeOut ()
	{
		yield return new WaitWhile (() => UIManagerSplash.Instance.noInternetAnimation.IsPlaying ("ChallengeOut"));
		UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive (false);
	}
}
