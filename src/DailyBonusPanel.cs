	/*
	 * Daily reward panel. Each of the five day methods highlights its own slot and records the
	 * pending reward in `todayReward`. The claim button grants that reward, saves through
	 * `UpdateSQLData`, refreshes the splash coin label and hides the panel after its out clip.
	 * `Instance` is assigned in `Start`.
	 */
	using UnityEngine;
	using System.Collections;
	using UnityEngine.UI;
 

	public class DailyBonusPanel: MonoBehaviour
	{

		public static DailyBonusPanel Instance;
		public RawImage BG1;
		public RawImage BG2;
		public RawImage BG3;
		public RawImage BG4;
		public RawImage BG5;
		public Texture orangeBG;
		public Texture blueBG;

		public RawImage noBG1;
		public RawImage noBG2;
		public RawImage noBG3;
		public RawImage noBG4;
		public RawImage noBG5;
		public Texture orangeNOBG;
		public Texture blueNOBG;

		public RawImage timeRightBG1;
		public RawImage timeRightBG2;
		public RawImage timeRightBG3;
		public RawImage timeRightBG4;
		public RawImage timeRightBG5;

		public Texture rightBG;
		public Texture timerBG;

		/// <summary>
		/// 0 means nothing is pending; 1 to 5 pick the grant in `OnCalimClick`. If several day
		/// methods run, the last one's value stands.
		/// </summary>
		private int todayReward;

		public RectTransform contentRectTransform;
		void Start ()
		{
			Instance = this;
		}

	public void MondayCall(){
			BG1.texture = blueBG;
			timeRightBG1.texture = rightBG;
			noBG1.texture = blueNOBG;
			todayReward = 1;
	}

	public void TuesdayCall(){
			BG2.texture = blueBG;
			timeRightBG2.texture = rightBG;
			noBG2.texture = blueNOBG;
			todayReward = 2;
	}

	public void WednesdayCall(){
			BG3.texture = blueBG;
			timeRightBG3.texture = rightBG;
			noBG3.texture = blueNOBG;
			todayReward = 3;
	}

	public void ThursdayCall(){
			BG4.texture = blueBG;
			timeRightBG4.texture = rightBG;
			noBG4.texture = blueNOBG;
			todayReward = 4;
	}

	public void FridayCall(){
			BG5.texture = blueBG;
			timeRightBG5.texture = rightBG;
			noBG5.texture = blueNOBG;
			todayReward = 5;
			// Friday is the only call that also moves the content's top offset, setting y to 183
			// and keeping x.
			contentRectTransform.offsetMax = new Vector2(contentRectTransform.offsetMax.x, 183f);
	}


	public void OnCalimClick ()
	{
		UIManagerSplash.Instance.btSoundPlay();
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Calim_Button_Click", 1);
		UIManagerSplash.Instance.dailyRewardAnimation.Play("ChallengeOut");
		StartCoroutine ("ChallengeOut");
		// 1 gives 50 coins, 2 gives 100 coins, 3 gives 200 coins, 4 gives 5 bombs and 5 gives 5
		// missiles. Any other value grants nothing, but the panel still closes.
		if (todayReward == 1) {
			UpdateSQLData.Instance.T_Coin = UpdateSQLData.Instance.T_Coin + 50; 
			UpdateSQLData.Instance.UpdateGeneralInfoSplash ();
		}	else if (todayReward == 2) {
			UpdateSQLData.Instance.T_Coin = UpdateSQLData.Instance.T_Coin + 100; 
			UpdateSQLData.Instance.UpdateGeneralInfoSplash ();	
		}	else if (todayReward == 3) {
			UpdateSQLData.Instance.T_Coin = UpdateSQLData.Instance.T_Coin + 200; 
			UpdateSQLData.Instance.UpdateGeneralInfoSplash ();	
		}	else if (todayReward == 4) {
			UpdateSQLData.Instance.T_Bomb = UpdateSQLData.Instance.T_Bomb + 5; 
			UpdateSQLData.Instance.UpdateGeneralInfoSplash ();	
		}	else if (todayReward == 5) {
			UpdateSQLData.Instance.T_Missile = UpdateSQLData.Instance.T_Missile + 5; 
			UpdateSQLData.Instance.UpdateGeneralInfoSplash ();	
		}
		// Paid once: a second click while the panel closes grants nothing.
		todayReward = 0;
		// The label is refreshed for every reward, even bomb or missile rewards that leave the
		// coin total unchanged.
		UIManagerSplash.Instance.splashPanel.coinText.text = UpdateSQLData.Instance.T_Coin.ToString ();

	}



	IEnumerator ChallengeOut ()
	{
		// Hides the panel only after the out clip has finished playing.
		yield return new WaitWhile (() => UIManagerSplash.Instance.dailyRewardAnimation.IsPlaying ("ChallengeOut"));
		UIManagerSplash.Instance.dailyRewardPanel.gameObject.SetActive (false);
	}
}
