/*
 * Builds typed lookup tables from three raw config tables (enemies, friends and friend values).
 * Each static Init reads its table from Config, copies every row into an attribute object keyed by
 * the row ID, and then asks Config to clear the raw table. The matching Get method returns the row
 * for an ID, or null if that ID has no row. Init must run before any Get call, because each
 * dictionary is only created inside Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyConfig : ISingleton<EnemyConfig>
{
	/// <summary>
	/// Stays null until Init finds the Enemy table. GetEnemyAttribute reads it without a null
	/// check.
	/// </summary>
	static Dictionary<int, CEnemyAttribute > enemyTable;
	public static void Init()
	{
		Dictionary<int, Property> tbl = Config.instance.GetTable(Config.Table.Enemy);
		// If the table is missing, the method logs and returns before the dictionary is created,
		// so lookups have no table to read.
		if(tbl == null)
		{
			Main.LogError("table: Enemy is not exist!");
			return ;
		}
		enemyTable = new Dictionary<int, CEnemyAttribute>();
		foreach(var kvp in tbl)
		{
			CEnemyAttribute enemy = new CEnemyAttribute();
			enemy.ID = kvp.Key;
			enemy.iHatred_ = kvp.Value.GetProperty<int>(PID.HatredValue, 0);
			enemy.name = kvp.Value.GetProperty<int>(PID.Name, 0);
			enemy.iQuality_ = kvp.Value.GetProperty<int>(PID.Quality,0);
			enemy.iHatredGoldRate_ = kvp.Value.GetProperty<int>(PID.GoldValue,0);			
			// Keys come straight from the source dictionary, so each ID is written once. The
			// indexer would overwrite rather than throw on a repeat.
			enemyTable[kvp.Key] = enemy;
		}
		// Runs only after every row has been copied into enemyTable, so later lookups use the
		// typed copy, not the raw table.
		Config.Instance.ClearTable(Config.Table.Enemy);
	}
	public CEnemyAttribute GetEnemyAttribute(int enemyID)
	{
		// An unknown ID gives null, not an exception, so callers must check the result.
		if( enemyTable.ContainsKey(enemyID))
		{
			return enemyTable[enemyID];
		}
		return null;
	}

	

}

public class FriendConfig : MonoSingleton<FriendConfig>
{
	/// <summary>
	/// Same lifecycle as enemyTable: it is created in Init, and a lookup before Init has no
	/// dictionary to read.
	/// </summary>
	static Dictionary<int, CFriendAttribute > friendTable;
	public static void Init()
	{
		Dictionary<int, Property> tbl = Config.instance.GetTable(Config.Table.Friend);
		if(tbl == null)
		{
			Main.LogError("table: Friend is not exist!");
			return ;
		}
		friendTable = new Dictionary<int, CFriendAttribute>();
		foreach(var kvp in tbl)
		{
			CFriendAttribute friend = new CFriendAttribute();
			friend.ID = kvp.Key;
			friend.iFavourMinLimit_ = kvp.Value.GetProperty<int>(PID.FavorValue, 0);
			friend.name = kvp.Value.GetProperty<int>(PID.Name, 0);
			friend.iQuality_ = kvp.Value.GetProperty<int>(PID.Quality,0);
			// Every integer field defaults to 0 when a row lacks that property.
			friend.battleFriendShipPonit_ = kvp.Value.GetProperty<int>(PID.FriendValue,0);			
			friendTable[kvp.Key] = friend;
		}
		Config.Instance.ClearTable(Config.Table.Friend);
	}
	public CFriendAttribute GetFriendAttribute(int friendID)
	{
		if( friendTable.ContainsKey(friendID) )
		{
			return friendTable[friendID];
		}
		return null;
	}
}


/// <summary>
/// Unlike the other two tables, two of the three fields here are strings, and they default to
/// string.Empty when absent.
/// </summary>
public class FriendValueConfig : MonoSingleton<FriendValueConfig>
{
	static Dictionary<int, CFriendValueAttribute> friendValueTable;
    public static void Init()
	{
        Dictionary<int, Property> tbl = Config.instance.GetTable(Config.Table.FriendValue);
		if(tbl == null)
		{
            Main.LogError("table: FriendValue is not exist!");
			return ;
		}
        friendValueTable = new Dictionary<int, CFriendValueAttribute>();
		foreach(var kvp in tbl)
		{
            CFriendValueAttribute friendValue = new CFriendValueAttribute();
            friendValue.ID = kvp.Key;
            friendValue.iParamValue_ = kvp.Value.GetProperty<int>(PID.Value, 0);
            friendValue.strParamUnit_ = kvp.Value.GetProperty<string>(PID.Unit, string.Empty);
            friendValue.strDetail_ = kvp.Value.GetProperty<string>(PID.Instruction, string.Empty);
            friendValueTable[kvp.Key] = friendValue;
		}
		Config.Instance.ClearTable(Config.Table.FriendValue);
	}
	public CFriendValueAttribute GetFriendValueAttribute(int friendValueID)
	{
		if (friendValueTable.ContainsKey(friendValueID))
		{
            return friendValueTable[friendValueID];
		}
		return null;
	}
}
