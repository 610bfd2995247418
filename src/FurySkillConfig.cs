/*
 * Loads fury settings once from row 1 of the power skill setting table into static fields. These
 * are the starting, maximum and required values and the gain for each attack, hit, bash, dodge and
 * kill.
 */
using UnityEngine;

/// <summary>
/// static class to store Fury configure from the power skill setting table
/// </summary>
public static class FurySkillConfig
{
	public static int InitializeValue;
	public static int MaxFuryValue;
	public static int FuryReqValue;
	public static int CommonAtk;
	public static int Hit;
	public static int Bash;
	public static int Dodge;
	public static int Kill;
	
	/// <summary>
	/// Runs once, before first use of any field. An exception here surfaces as
	/// TypeInitializationException on that use and every later one.
	/// </summary>
	static FurySkillConfig()
	{
		Property po = Config.Instance.GetRow(Config.Table.PowerSkillSetting, 1);
		InitializeValue = po.GetProperty<int>(PID.InitAnger);
		MaxFuryValue = po.GetProperty<int>(PID.MaxAnger);
		FuryReqValue = po.GetProperty<int>(PID.FinalSkillNeedAnger);
		CommonAtk = po.GetProperty<int>(PID.AttackAddAnger);
		Hit = po.GetProperty<int>(PID.HurtAddAnger);
		Bash = po.GetProperty<int>(PID.BashAddAnger);
		Dodge = po.GetProperty<int>(PID.DodgeAddAnger);
		Kill = po.GetProperty<int>(PID.KillAddAnger);
		// A non-positive maximum sets both the maximum and the required fury to 150 and logs an
		// error. The other values are kept as read.
		if (MaxFuryValue <= 0)
		{
			MaxFuryValue = 150;
			FuryReqValue = 150;
			Main.LogError("Error configure.");
		}
	}
	
}
