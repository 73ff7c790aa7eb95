/*
 * Builds 80 mission rows from the "Challenge1" prefab and styles each by its state column: 0 is
 * locked and black, 1 is orange and in progress, and 2 is blue with either a done mark or a claim
 * button. Entry `challengeList[i]` holds row i+1, and `changeClaimStatus` depends on that when
 * `Challenge.OnClaimClick` reports a claim. The coin label is refreshed when the panel is enabled
 * and after each claim. Back hides the panel once its out clip ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChallengePanel : MonoBehaviour
{
	public Text coinText;

	public Transform[] Challenges;
	//Store Challenge Objects

	public Transform challengeParent;
	//Procedurally generate the challenge objects in a vertical layout group.

	public List<Challenge> challengeList;
	//Store Challenge Information

	public Texture _detailTextureOrange;
	public Texture _detailTextureBlue;
	public Texture _detailTextureBlack;
	public Texture _numberTextureOrange;
	public Texture _numberTextureBlue;
	public Texture _numberTextureBlack;

	/// <summary>
	/// `OnEnable` runs every time the panel is shown, so the balance shown is the current one.
	/// </summary>
	void OnEnable ()
	{
		coinText.text = UpdateSQLData.Instance.T_Coin.ToString();
	}

	void Start ()
	{
		for (int i = 0; i < 80; i++) {
			GameObject _challenge = Instantiate (Resources.Load ("Challenge1"))
				as GameObject;
			_challenge.name = "Challenge" + (i + 1);
			//Set Challenge gameobject as the child of challengePanel.
			_challenge.transform.parent = challengeParent;
			//Set scale to 1
			_challenge.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
			// Keeps x and y but sets z to 0, so the row lies on the layout's plane.
			_challenge.GetComponent<RectTransform> ().localPosition =
			new Vector3 (_challenge.GetComponent<RectTransform> ().localPosition.x, _challenge.GetComponent<RectTransform> ().localPosition.y, 0f);

			// Indexing by `i` right after `Add` assumes `challengeList` starts empty; any entry
			// already in the list would shift every row by one.
			challengeList.Add (_challenge.GetComponent<Challenge> ());
			challengeList [i]._numberText.text = string.Empty + (i + 1);

			// `Int32.Parse` throws if a stored column value is not an integer. A state other than
			// 0, 1 or 2 leaves the row as the prefab built it, apart from its number.
			if (System.Int32.Parse (ExistingDBScript.Instance.Get_Daily_Mission_Info (4, i + 1)) == 0) {
				challengeList [i]._detailRawImage.texture = _detailTextureBlack;
				challengeList [i]._challengeText.gameObject.SetActive (false);
				challengeList [i]._challengeCompleteRawImage.gameObject.SetActive (false);
				challengeList [i]._lockedChallengeRawImage.gameObject.SetActive (true);
				challengeList [i].claimedImg.gameObject.SetActive (false);
				challengeList [i]._numberRawImage.texture = _numberTextureBlack;

			} else if (System.Int32.Parse (ExistingDBScript.Instance.Get_Daily_Mission_Info (4, i + 1)) == 2) {
				challengeList [i]._detailRawImage.texture = _detailTextureBlue;
				challengeList [i]._challengeText.text = ExistingDBScript.Instance.Get_Daily_Mission_Info (1, i + 1);
				challengeList [i]._challengeText.color = Color.black;

				// If column 6 equals 1, `doneImg` is shown and `raw` stays 0, so a click does
				// nothing. Otherwise `claimedImg` is shown and `raw` becomes i+1, which lets
				// `OnClaimClick` act.
				if (System.Int32.Parse (ExistingDBScript.Instance.Get_Daily_Mission_Info (6, i+ 1)) == 1) {
					challengeList [i].claimedImg.SetActive (false);
					challengeList [i].doneImg.SetActive (true);
				} else {
					challengeList [i].doneImg.SetActive (false);
					challengeList [i].claimedImg.SetActive (true);
					challengeList [i].raw = i+1;
				}
					
				// Shows column 3 over column 2; for example, values 3 and 10 read "3/10".
				challengeList [i]._challengeCompleteText.text = ExistingDBScript.Instance.Get_Daily_Mission_Info (3, i + 1) + "/" + ExistingDBScript.Instance.Get_Daily_Mission_Info (2, i + 1);
				challengeList [i]._questionMarkText.gameObject.SetActive (false);
				challengeList [i]._numberRawImage.texture = _numberTextureBlue;
				challengeList [i].getErnCoinDetail.text = ExistingDBScript.Instance.Get_Daily_Mission_Info (5, i + 1);

			} else if (System.Int32.Parse (ExistingDBScript.Instance.Get_Daily_Mission_Info (4, i + 1)) == 1) {
				challengeList [i]._detailRawImage.texture = _detailTextureOrange;
				challengeList [i]._challengeText.text = ExistingDBScript.Instance.Get_Daily_Mission_Info (1, i + 1);
				challengeList [i]._challengeCompleteText.text = ExistingDBScript.Instance.Get_Daily_Mission_Info (3, i + 1) + "/" + ExistingDBScript.Instance.Get_Daily_Mission_Info (2, i + 1);
				challengeList [i].getErnCoinDetail.text = ExistingDBScript.Instance.Get_Daily_Mission_Info (5, i + 1);
				challengeList [i]._questionMarkText.gameObject.SetActive (false);

				challengeList [i].claimedImg.SetActive (false);
				challengeList [i]._numberRawImage.texture = _numberTextureOrange;
				UpdateSQLData.Instance.GetMissionInfo(i + 1);
			}
		}
	}

	/// <summary>
	/// Uses `raw-1` because rows are stored from index 0. The row switches to done only if column 6
	/// now reads 1, and `raw` is then set to 0 so later clicks return early.
	/// </summary>
	public void changeClaimStatus(int raw){
		GoogleMobileAdsDemoScript.Instance.LogEvent("Clicked", "Button Clicked", "Cailm"+raw+" _Button_Click", 1);
		UIManagerSplash.Instance.btSoundPlay ();
		if (System.Int32.Parse (ExistingDBScript.Instance.Get_Daily_Mission_Info (6, raw)) == 1) {
			challengeList [raw-1].claimedImg.SetActive (false);
			challengeList [raw-1].doneImg.SetActive (true);
			challengeList [raw-1].raw = 0;
			coinText.text = UpdateSQLData.Instance.T_Coin.ToString ();
		}	
	}

	public void OnBackClick ()
	{
		UIManagerSplash.Instance.btSoundPlay ();
		UIManagerSplash.Instance.challengeAnimation.Play ("ChallengeOut");
		// The coroutine is started by name, so it must keep the name `ChallengeOut`.
		StartCoroutine ("ChallengeOut");

	}

	IEnumerator ChallengeOut ()
	{
		// Waits until the out clip stops before swapping panels, so the clip is seen in full. Then
		// the splash is shown and its intro clip played.
		yield return new WaitWhile (() => UIManagerSplash.Instance.challengeAnimation.IsPlaying ("ChallengeOut"));
		UIManagerSplash.Instance.splashPanel.gameObject.SetActive (true);
		UIManagerSplash.Instance.challengePanel.gameObject.SetActive (false);
		UIManagerSplash.Instance.splashAnimation.Play ("SplashIN");
	}
}
