/*
 * Keeps one SQLite connection open for the object's life and serves the four tables through two
 * helpers: Read selects a row by Id and returns one column as text, and Write runs a statement
 * with positional parameters. Awake must run before any other script uses Instance, since Awake
 * opens the connection that every Read and Write shares.
 */
using UnityEngine;
using System.IO;
using Microsoft.Data.Sqlite;

/// <summary>
/// The game's SQLite database in persistentDataPath, made on first start from Game.sql in
/// streamingAssetsPath. Get_X_Info(column, row) returns the value at that column (0 is Id) of the
/// row whose Id is row.
/// </summary>
public class ExistingDBScript : MonoBehaviour
{
	public static ExistingDBScript Instance;
	SqliteConnection connection;

	void Awake ()
	{
		Instance = this;
		Directory.CreateDirectory (Application.persistentDataPath);
		string path = Path.Combine (Application.persistentDataPath, "Game.db");
		// Checked before Open, because opening with the default mode creates the file and would
		// hide a first start.
		bool firstStart = !File.Exists (path);
		connection = new SqliteConnection ("Data Source=" + path);
		connection.Open ();
		// The whole script runs as one command with no parameters, and the Sqlite command executes
		// its statements in turn.
		if (firstStart)
			Write (File.ReadAllText (Path.Combine (Application.streamingAssetsPath, "Game.sql")));
	}

	public string Get_Daily_Mission_Info (int column, int row) { return Read ("DailyMission", column, row); }
	public string Get_Car_Info (int column, int row) { return Read ("Car", column, row); }
	public string Get_Playarea_Info (int column, int row) { return Read ("Playarea", column, row); }
	public string Get_General_Info (int column, int row) { return Read ("GeneralInfo", column, row); }

	public void Update_Car_Info (int id, string name, int level, int price, int owned)
	{
		Write ("UPDATE Car SET Name = $1, Level = $2, Price = $3, Owned = $4 WHERE Id = $0", id, name, level, price, owned);
	}

	public void Update_Playarea_Info (int id, int car, int magnet, int bomb, int missile, int maelstrom, int magnetTime, int maelstromTime, int coinSpeed)
	{
		Write ("UPDATE Playarea SET Car = $1, Magnet = $2, Bomb = $3, Missile = $4, Maelstrom = $5, MagnetTime = $6, MaelstromTime = $7, CoinSpeed = $8 WHERE Id = $0",
			id, car, magnet, bomb, missile, maelstrom, magnetTime, maelstromTime, coinSpeed);
	}

	public void Update_Daily_Mission_Info (int id, string message, int target, int achieved, int state, int coins, int claimed, int powerId, int typeId)
	{
		Write ("UPDATE DailyMission SET Message = $1, Target = $2, Achieved = $3, State = $4, Coins = $5, Claimed = $6, PowerId = $7, TypeId = $8 WHERE Id = $0",
			id, message, target, achieved, state, coins, claimed, powerId, typeId);
	}

	public void Update_General_Info (int id, int coin, int bomb, int missile)
	{
		Write ("UPDATE GeneralInfo SET Coin = $1, Bomb = $2, Missile = $3 WHERE Id = $0", id, coin, bomb, missile);
	}

	string Read (string table, int column, int row)
	{
		SqliteCommand command = connection.CreateCommand ();
		// The table name is joined into the text, and only the four fixed names from the getters
		// reach here; the Id goes in as a parameter. Column indexes follow the table's own column
		// order as SELECT * returns it.
		command.CommandText = "SELECT * FROM " + table + " WHERE Id = $0";
		command.Parameters.AddWithValue ("$0", row);
		using (SqliteDataReader reader = command.ExecuteReader ()) {
			// With no row of that Id, Read returns false and GetValue throws.
			reader.Read ();
			return reader.GetValue (column).ToString ();
		}
	}

	void Write (string sql, params object[] values)
	{
		SqliteCommand command = connection.CreateCommand ();
		command.CommandText = sql;
		for (int i = 0; i < values.Length; i++)
			command.Parameters.AddWithValue ("$" + i, values [i]);
		command.ExecuteNonQuery ();
	}
}
