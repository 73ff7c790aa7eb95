/*
 * Holds one mission row's widgets and its row number `raw`. A claim click adds that row's
 * `missionEarned` to the coin total and saves it. It then writes the row back with a 1 as its
 * claim flag and asks the panel to redraw the row. Finally it reloads mission info for the first
 * of rows 1–40 whose state column reads 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Challenge : MonoBehaviour
{
	public RawImage _detailRawImage;
	public Text _challengeText;
	public RawImage _challengeCompleteRawImage;
	public GameObject _lockedChallengeRawImage;
	public Text _challengeCompleteText;
	public RawImage _coinRawImage;
	public RawImage _numberRawImage;
	public Text _numberText;
	public Text _questionMarkText;
	public GameObject claimedImg; // if already claimed
	public GameObject doneImg; // if Mission complete and not clamined
	/// <summary>
	/// This is the 1-based row number; 0 means there is nothing to claim. ChallengePanel sets it
	/// only for claimable rows and puts it back to 0 after a claim.
	/// </summary>
	public int raw;
	public Text getErnCoinDetail;

	//Coin Click Button
	public void OnClaimClick ()
	{
		if (raw == 0) {
			return;
		}
		// This call comes before any of the `mission` fields below are read.
		UpdateSQLData.Instance.GetMissionInfo(raw);

			UpdateSQLData.Instance.T_Coin = UpdateSQLData.Instance.T_Coin + UpdateSQLData.Instance.missionEarned; 
			UpdateSQLData.Instance.UpdateGeneralInfoSplash ();
			// The 1 passed here is the claim flag that ChallengePanel later reads back from column
			// 6.
			UpdateSQLData.Instance.UpdateDailyMission(raw,UpdateSQLData.Instance.missionMsg,
				 UpdateSQLData.Instance.missionTarget,UpdateSQLData.Instance.missionAchiveTarget,UpdateSQLData.Instance.missionIscomplete,UpdateSQLData.Instance.missionEarned,1,UpdateSQLData.Instance.missionPowerId,UpdateSQLData.Instance.missionTypeId);
			UIManagerSplash.Instance.challengePanel.changeClaimStatus (raw);
		for (int i = 0; i < 40; i++) {
			if (System.Int32.Parse (ExistingDBScript.Instance.Get_Daily_Mission_Info (4, i + 1)) == 1) {
				UpdateSQLData.Instance.GetMissionInfo (i + 1);
				break;
			}
		}
	}
}
