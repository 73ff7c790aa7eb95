/*
 * Coin shop panel whose four purchase buttons each only log a click event and play the button
 * sound. Back plays the out clip on `coinShopAnimation` and hides the panel once the clip ends.
 * Unlike the challenge panel, it does not reactivate the splash panel.
 */
using UnityEngine;
	using System.Collections;
	using UnityEngine.Advertisements;

	public class CoinShopPanel: MonoBehaviour
	{
		public void OnBackClick ()
		{
			UIManagerSplash.Instance.btSoundPlay ();
			UIManagerSplash.Instance.coinShopAnimation.Play ("ChallengeOut");
			// The coroutine is started by name and polls until the clip stops playing before it
			// deactivates the panel.
			StartCoroutine ("ChallengeOut");

		}



		public void On200CoinsClick ()
	{
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "200coins_Button_Click", 1);
		UIManagerSplash.Instance.btSoundPlay ();	
	}
	
	public void On500CoinsClick ()
	{
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "500coins_Button_Click", 1);
		UIManagerSplash.Instance.btSoundPlay ();
	}
		public void On1000CoinsClick ()
		{
			GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "1000coins_Button_Click", 1);
			UIManagerSplash.Instance.btSoundPlay ();

		}
		public void On2000CoinsClick ()
		{
			GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "2000coins_Button_Click", 1);
			UIManagerSplash.Instance.btSoundPlay ();

		}
	IEnumerator ChallengeOut ()
	{
			yield return new WaitWhile (() => UIManagerSplash.Instance.coinShopAnimation.IsPlaying ("ChallengeOut"));
			UIManagerSplash.Instance.coinShopPanel.gameObject.SetActive (false);
	}
}
