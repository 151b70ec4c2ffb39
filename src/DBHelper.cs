/*
 * Keeps a local SQLite database of links and runs queries on it. connectDB must run first: on
 * first launch it copies the bundled database file from streaming assets into the persistent data
 * folder, then opens one connection that stays in dbcon. Each query method disposes the previous
 * reader and command through closeCommand, builds a fresh command on that shared connection, and
 * stores its reader in the reader field. closeDB releases all three. getLinkList and rowCheck read
 * the LinkList table, addLinkInfoToList inserts into it, and deleteRows empties any named table.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using System.IO;
using System.Data;
using Mono.Data.Sqlite;

public class DBHelper : MonoBehaviour {

	/// <summary>
	/// File name used both for the bundled copy in streaming assets and the writable copy in
	/// persistent data.
	/// </summary>
	private string dbName = "BelnenorDB.db";

	private string connection;
	private string sql;

	/// <summary>
	/// Shared by every query method; it is null until connectDB succeeds and again after closeDB.
	/// </summary>
	private SqliteConnection dbcon;
	private IDbCommand dbcmd;
	private IDataReader reader;

	private static readonly string TABLE_LINK_LIST = "LinkList";
	/// <summary>
	/// Column order matches the reader indexes used in getLinkList: 0 is id, 1 name, 2 url, 3
	/// iconUrl.
	/// </summary>
	static readonly string[] COLUMNS_LINK_LIST = new string [] {"id", "name", "url", "iconUrl"};


	//Awake is always called before any Start functions
	void Awake()
	{
		
	}
		
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Returns "connected" or "not connected" from the connection state, or an empty string if any
	/// step throws.
	/// </summary>
	public string connectDB() {
		string result = string.Empty;
		// Open connection to the database.
		try {
			string destination = Path.Combine(Application.persistentDataPath, dbName);
			string sourcePath = Path.Combine(Application.streamingAssetsPath, dbName);
			// The copy happens only once, so rows written later survive restarts because the
			// existing file is reused.
			if (!File.Exists (destination)) {
				if (Application.platform == RuntimePlatform.Android) {
					WWW loadDB = new WWW (sourcePath);
					// Spins until the WWW download finishes so the bytes are complete before they
					// are written.
					do {} while(!loadDB.isDone);
					File.WriteAllBytes (destination, loadDB.bytes);
				} else {
					File.Copy (sourcePath, destination, true);
				}
			}

			// Mono.Data.Sqlite connection string that points at the writable copy.
			connection = "URI=file:" + destination;
			Debug.Log("Stablishing connection to: " + connection );

			dbcon = new SqliteConnection(connection);
			dbcon.Open ();

			if (dbcon.State == ConnectionState.Open) {
				result = "connected";
			} else {
				result = "not connected";
			}
		} catch(Exception e) {
			// Show an error message
			Debug.Log(e);
			Debug.Log("not open");
		}

		return result;
	}

	/// <summary>
	/// Ends the session that connectDB started; the reader and command are nulled so closeCommand
	/// will not touch them again.
	/// </summary>
	public void closeDB() {
		// Clean up the reader and close the connection
		if(reader != null) reader.Close();
		reader = null;
		if(dbcmd != null) dbcmd.Dispose();
		dbcmd = null;
		dbcon.Close();
		dbcon = null;
		Debug.Log("closed");
	}

	/// <summary>
	/// Builds one LinkInfo per row of LinkList; on any error it logs it and returns the rows read
	/// so far, possibly an empty list.
	/// </summary>
	public List<LinkInfo> getLinkList() {
		List<LinkInfo> linkList = new List<LinkInfo> ();

		try {
			sql = "SELECT * FROM " + TABLE_LINK_LIST;
			closeCommand();
			dbcmd = dbcon.CreateCommand();
			dbcmd.CommandText = sql;
			reader = dbcmd.ExecuteReader();
			while(reader.Read()) {
				LinkInfo linkInfo = new LinkInfo();
				// Index 0 (id) is skipped; only name, url and iconUrl are copied.
				linkInfo.setName(reader.GetString(1));
				linkInfo.setUrl(reader.GetString(2));
				linkInfo.setIconUrl(reader.GetString(3));

				linkList.Add(linkInfo); 
			}
		} catch(Exception e) {
			// Show an error message
			Debug.Log(e);
		}

		return linkList;
	}

	public void addLinkInfoToList(string name, string url, string iconUrl) {
		try {
			// With the column array this builds INSERT INTO LinkList(name,url,iconUrl) VALUES
			// (@name, @url, @iconUrl); id is left to the database.
			sql = "INSERT INTO " + TABLE_LINK_LIST + "(" + COLUMNS_LINK_LIST[1] + 
				"," + COLUMNS_LINK_LIST[2] + "," + COLUMNS_LINK_LIST[3] +
				") VALUES (@name, @url, @iconUrl)";
			closeCommand();
			dbcmd = dbcon.CreateCommand();
			dbcmd.CommandText = sql;
			addParameter("@name", name);
			addParameter("@url", url);
			addParameter("@iconUrl", iconUrl);
			// The statement runs through ExecuteReader, and the reader is kept so the next
			// closeCommand or closeDB closes it.
			reader = dbcmd.ExecuteReader();
		} catch(Exception e) {
			// Show an error message
			Debug.Log(e);
		}
	}

	/// <summary>
	/// Closes the previous query's reader and command before the next one is made.
	/// </summary>
	private void closeCommand() {
		if(reader != null) reader.Close();
		if(dbcmd != null) dbcmd.Dispose();
	}

	/// <summary>
	/// Adds a named value to the current dbcmd, so it must be called after the command is created.
	/// </summary>
	private void addParameter(string parameterName, string value) {
		IDbDataParameter parameter = dbcmd.CreateParameter();
		parameter.ParameterName = parameterName;
		// A null argument is stored as an empty string.
		parameter.Value = value ?? string.Empty;
		dbcmd.Parameters.Add(parameter);
	}

	public void deleteRows(string tableName) {
		try {
			// The table name goes straight into the SQL text, so every row of that table is
			// removed.
			sql = "delete from " + tableName;
			closeCommand();
			dbcmd = dbcon.CreateCommand();
			dbcmd.CommandText = sql;
			reader = dbcmd.ExecuteReader();
		} catch(Exception e) {
			// Show an error message
			Debug.Log(e);
		}
	}

	/// <summary>
	/// Counts rows by stepping through a full SELECT and logs the total; returns 0 if the query
	/// fails.
	/// </summary>
	public int rowCheck() {
		int num = 0;

		try {
			sql = "SELECT * FROM " + TABLE_LINK_LIST;
			closeCommand();
			dbcmd = dbcon.CreateCommand();
			dbcmd.CommandText = sql;
			reader = dbcmd.ExecuteReader();
			while(reader.Read()) {
				num++;
			}
			Debug.Log(TABLE_LINK_LIST + " rows = " + num.ToString());
		} catch(Exception e) {
			// Show an error message
			Debug.Log(e);
		}

		return num;
	}
}
