/*
 * Runs the social links screen. Each link button opens an external page when the device has
 * network reachability, and it awards 100 coins only once per link, remembered by a PlayerPrefs
 * flag set to 1 and by disabling that link's entry in socialButtons. Start calls SocialCheck to
 * disable buttons whose flag is already set, so socialButtons needs five buttons in the order
 * Facebook, Instagram, YouTube, Google+, Twitter. Offline clicks show the shared no-internet panel
 * instead, and the back button returns to the splash panel once its exit animation ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SocialPanel : MonoBehaviour 
{
	public Text coinText;

	public Button[] socialButtons;

	private void OnEnable()
	{
		// Refreshes the coin display each time the panel opens, so it shows coins spent or earned
		// elsewhere, such as on the car screen.
		coinText.text = UpdateSQLData.Instance.T_Coin.ToString();
	}

	void Start () 
	{
		SocialCheck();
	}

	//NOTE: Social panel Back button Click...
	public void OnBackClick()
	{
		// The exit animation plays first, and ChallengeOut waits for it to end before switching
		// panels.
		UIManagerSplash.Instance.btSoundPlay();
		UIManagerSplash.Instance.socialAnimation.Play("ChallengeOut");
        StartCoroutine("ChallengeOut");
    }

	//NOTE: Facebook click function in this function...
	public void OnFBClick()
	{
		UIManagerSplash.Instance.btSoundPlay();
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "FB_Button_Click", 1);
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive(true);
			UIManagerSplash.Instance.noInternetAnimation.Play("ChallengeIN");
		}
		else
		{
			// When the Facebook app is installed, the page opens through the app's URI scheme;
			// otherwise it opens in the browser.
			if (checkPackageAppIsPresent("com.facebook.katana"))
			{
				Application.OpenURL("fb://page/000000000000000");
			}
			else
			{
				Application.OpenURL("https://www.facebook.com/ExampleGameStudio/");
			}
			// A missing key reads as 0 from PlayerPrefs, so the first click on a fresh install
			// pays the reward.
			if(PlayerPrefs.GetInt ("FacebookLike")==0)
			{
				UpdateSQLData.Instance.T_Coin+=100;
				UpdateSQLData.Instance.UpdateGeneralInfoSplash();
				coinText.text=UpdateSQLData.Instance.T_Coin.ToString();

				PlayerPrefs.SetInt("FacebookLike", 1);

				socialButtons[0].interactable = false;
			}
		}
	}

	/// <summary>
	/// Uses Unity's Android Java bridge to get the current activity and its PackageManager, lists
	/// the installed packages and returns true at the first packageName that compares equal to the
	/// argument, or false if none does.
	/// </summary>
	bool checkPackageAppIsPresent(string package)
	{
		var up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		var ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		var packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		var packageList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

		// The size and get(i) calls walk the Java List returned by getInstalledPackages, which is
		// called with flags 0.
		int count = packageList.Call<int>("size");
		for (int i = 0; i < count; i++)
		{
			var packageInfo = packageList.Call<AndroidJavaObject>("get", i);
			string packageName = packageInfo.Get<string>("packageName");
			if (packageName.CompareTo(package) == 0)
			{
				return true;
			}

		}
		return false;
	}

	//NOTE: Instagram click function in this function...
	public void OnInstaClick()
	{
		UIManagerSplash.Instance.btSoundPlay();
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Insta_Button_Click", 1);
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive(true);
			UIManagerSplash.Instance.noInternetAnimation.Play("ChallengeIN");
		}
		else
		{
			Application.OpenURL("https://www.instagram.com/examplegamestudio/");
			// Follows the same one-time reward pattern as the Facebook handler, using its own
			// PlayerPrefs key.
			if(PlayerPrefs.GetInt ("InstagramFollow")==0)
			{
				UpdateSQLData.Instance.T_Coin+=100;
				UpdateSQLData.Instance.UpdateGeneralInfoSplash();
				coinText.text=UpdateSQLData.Instance.T_Coin.ToString();

				PlayerPrefs.SetInt("InstagramFollow", 1);

				// Index 1 has to be the Instagram button so that SocialCheck disables the same
				// button on later runs.
				socialButtons[1].interactable = false;
			}
		}
	}

	//NOTE: Youtube click function in this function...
	public void OnYouClick()
	{
		UIManagerSplash.Instance.btSoundPlay();
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Youtube_Button_Click", 1);
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive(true);
			UIManagerSplash.Instance.noInternetAnimation.Play("ChallengeIN");
		}
		else
		{
			Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
			// Sets the flag after the coins are saved, so later clicks still open the page but pay
			// nothing.
			if(PlayerPrefs.GetInt ("YoutubeSubscribe")==0)
			{
				UpdateSQLData.Instance.T_Coin+=100;
				UpdateSQLData.Instance.UpdateGeneralInfoSplash();
				coinText.text=UpdateSQLData.Instance.T_Coin.ToString();

				PlayerPrefs.SetInt("YoutubeSubscribe", 1);

				socialButtons[2].interactable = false;
			}
		}
	}

	//NOTE: Google click function in this function...
	public void OnGooglePlusClick()
	{
		UIManagerSplash.Instance.btSoundPlay();
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Google+_Button_Click", 1);
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive(true);
			UIManagerSplash.Instance.noInternetAnimation.Play("ChallengeIN");
		}
		else
		{
			Application.OpenURL("https://plus.google.com/000000000000000000000");

			// The flag key here uses an underscore, and SocialCheck reads the same key.
			if(PlayerPrefs.GetInt ("Google_Follow")==0)
			{
				UpdateSQLData.Instance.T_Coin+=100;
				UpdateSQLData.Instance.UpdateGeneralInfoSplash();
				coinText.text=UpdateSQLData.Instance.T_Coin.ToString();

				PlayerPrefs.SetInt("Google_Follow", 1);

				socialButtons[3].interactable = false;
			}
		}
	}

	//NOTE: Twitter click function in this function...
	public void OnTwitterClick()
	{
		UIManagerSplash.Instance.btSoundPlay();
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Twitter_Button_Click", 1);
		if(Application.internetReachability==NetworkReachability.NotReachable)
		{
			UIManagerSplash.Instance.noInternetPanel.gameObject.SetActive(true);
			UIManagerSplash.Instance.noInternetAnimation.Play("ChallengeIN");
		}
		else
		{
			Application.OpenURL("https://twitter.com/ExampleGameStudio");

			// Uses the same reward-once check, with index 4 of socialButtons reserved for this
			// link.
			if(PlayerPrefs.GetInt ("TwitterFollow")==0)
			{
				UpdateSQLData.Instance.T_Coin+=100;
				UpdateSQLData.Instance.UpdateGeneralInfoSplash();
				coinText.text=UpdateSQLData.Instance.T_Coin.ToString();

				PlayerPrefs.SetInt("TwitterFollow", 1);

				socialButtons[4].interactable = false;
			}
		}
	}

	/// <summary>
	/// Restores the claimed state across sessions by disabling each button whose flag is already 1.
	/// Its indices must match those used by the click handlers.
	/// </summary>
	public void SocialCheck()
	{
		if(PlayerPrefs.GetInt ("FacebookLike")==1)
		{
			socialButtons[0].interactable = false;
		}

		if(PlayerPrefs.GetInt ("InstagramFollow")==1)
		{
			socialButtons[1].interactable = false;
		}

		if(PlayerPrefs.GetInt ("YoutubeSubscribe")==1)
		{
			socialButtons[2].interactable = false;
		}

		if(PlayerPrefs.GetInt ("Google_Follow")==1)
		{
			socialButtons[3].interactable = false;
		}

		if(PlayerPrefs.GetInt ("TwitterFollow")==1)
		{
			socialButtons[4].interactable = false;
		}
	}
	IEnumerator ChallengeOut()
	{
		// Hides this panel only after the exit animation stops playing, so the animation is seen
		// before the splash panel returns.
		yield return new WaitWhile(() => UIManagerSplash.Instance.socialAnimation.IsPlaying("ChallengeOut"));
		UIManagerSplash.Instance.socialPanel.gameObject.SetActive(false);
		UIManagerSplash.Instance.splashPanel.gameObject.SetActive(true);

		UIManagerSplash.Instance.splashAnimation.Play ("SplashIN");
	}
}
