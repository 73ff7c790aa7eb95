/*
 * Mirrors row 1 of GeneralInfo and Playarea, and one DailyMission row on request, in public int
 * fields that other scripts edit directly. The update methods then write whole rows back through
 * ExistingDBScript.Instance. Start reads the rows, so ExistingDBScript's Awake must have run
 * first. Until Start the fields are 0, and an update made before then would write those zeros over
 * the stored values.
 */
using UnityEngine;

/// <summary>
/// The totals, the play-area settings and the mission in hand, read from ExistingDBScript on start
/// and written back through it.
/// </summary>
public class UpdateSQLData : MonoBehaviour
{
	public static UpdateSQLData Instance;

	public int T_Coin, T_Bomb, T_Missile;

	public int playareaCar, playareaMagnet, playareaBomb, playareaMissile, playareaMaelstrom;
	public int playareaMagnetTime, playareaMaelstromTime, playareaCoinspeed;

	public int missionID, missionTarget, missionAchiveTarget, missionIscomplete, missionEarned, missionPowerId, missionTypeId;
	public string missionMsg;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		// Column numbers are positions in the row as SELECT * returns it, with Id at 0.
		T_Coin = General (1);
		T_Bomb = General (2);
		T_Missile = General (3);
		playareaCar = Playarea (1);
		playareaMagnet = Playarea (2);
		playareaBomb = Playarea (3);
		playareaMissile = Playarea (4);
		playareaMaelstrom = Playarea (5);
		playareaMagnetTime = Playarea (6);
		playareaMaelstromTime = Playarea (7);
		playareaCoinspeed = Playarea (8);
	}

	/// <summary>
	/// Each value is a separate query, and int.Parse throws on a value that is not a whole number.
	/// </summary>
	int General (int column) { return int.Parse (ExistingDBScript.Instance.Get_General_Info (column, 1)); }
	int Playarea (int column) { return int.Parse (ExistingDBScript.Instance.Get_Playarea_Info (column, 1)); }
	int Mission (int column, int row) { return int.Parse (ExistingDBScript.Instance.Get_Daily_Mission_Info (column, row)); }

	public void UpdateGeneralInfo ()
	{
		ExistingDBScript.Instance.Update_General_Info (1, T_Coin, T_Bomb, T_Missile);
	}

	/// <summary>The menu's name for UpdateGeneralInfo.</summary>
	public void UpdateGeneralInfoSplash ()
	{
		UpdateGeneralInfo ();
	}

	public void GetMissionInfo (int row)
	{
		// Column 6 is not read. missionMsg is kept as text, so it does not go through int.Parse.
		missionID = Mission (0, row);
		missionMsg = ExistingDBScript.Instance.Get_Daily_Mission_Info (1, row);
		missionTarget = Mission (2, row);
		missionAchiveTarget = Mission (3, row);
		missionIscomplete = Mission (4, row);
		missionEarned = Mission (5, row);
		missionPowerId = Mission (7, row);
		missionTypeId = Mission (8, row);
	}

	public void UpdateDailyMission (int id, string message, int target, int achieved, int state, int coins, int claimed, int powerId, int typeId)
	{
		ExistingDBScript.Instance.Update_Daily_Mission_Info (id, message, target, achieved, state, coins, claimed, powerId, typeId);
	}

	public void Update_PlayArea_Info ()
	{
		ExistingDBScript.Instance.Update_Playarea_Info (1, playareaCar, playareaMagnet, playareaBomb, playareaMissile, playareaMaelstrom,
			playareaMagnetTime, playareaMaelstromTime, playareaCoinspeed);
	}
}
