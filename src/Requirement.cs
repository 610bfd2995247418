/*
 * Base class for requirement checks driven by config rows. Verify first confirms that the row and
 * the subclass's static Verifiers table exist. It then parses the row's Context string into a PID
 * and dispatches to the verifier registered for that PID. Verifiers read their arguments with
 * GetParameter or GetTargetParam, and Compare turns a measured value into pass or fail using the
 * row's compare symbol.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Requirement
{
    public delegate bool Verifier(Property property);

    /// <summary>
    /// Member order is the index into RequirementsVerify's handler array. Max is the count of types
    /// and the fallback for names that fail to parse.
    /// </summary>
    public enum RType
    {
        Min = 0,
        Goddess = 0,
        Equip,
        Coalition,
        Rune,
        Knighthood,
        Hero,
        Dun,
        FriendShip,
        Formation,
        FriendHelp,
        Battle,
        Task,
        Bag,
        Beauty,
        Summon,
        Max
    }

    protected readonly RType type;
	/// <summary>
	/// Maps each compare symbol, in both word and operator form, to the CompareTo results that
	/// satisfy it. For example, "ge" accepts 1 and 0, so comparing 5 with 5 passes.
	/// </summary>
	protected static readonly Dictionary<string, IEnumerable<int>> CompareSymbols;

	protected abstract Dictionary<PID, Verifier> Verifiers {get;}

	public Requirement(RType t)
	{
		type = t;
	}

	static Requirement()
	{
		Dictionary<string, IEnumerable<int>> symbols = new Dictionary<string, IEnumerable<int>>();
		symbols.Add("gt", new []{1});
		symbols.Add("ge", new []{1, 0});
		symbols.Add("eq", new []{0});
		symbols.Add("le", new []{0, -1});
		symbols.Add("lt", new []{-1});
		symbols.Add(">", new []{1});
		symbols.Add(">=", new []{1, 0});
		symbols.Add("=", new []{0});
		symbols.Add("<=", new []{0, -1});
		symbols.Add("<", new []{-1});
		CompareSymbols = symbols;
	}

	/// <summary>
	/// 验证类型有效.
	/// </summary>
	/// <returns><c>true</c> if this instance is valid R type the specified t; otherwise, <c>false</c>.</returns>
	/// <param name="t">类型整数.</param>
	public static bool IsValidRType(int t)
	{
		return t >= 0 && t < (int)RType.Max;
	}

	public bool Verify(Property property)
	{
		if (!OnRTVerify(property))
			return false;

		// A missing or unknown context name parses to PID.Max, which OnCfgVerify then rejects.
		PID context = Property.ToEnum<PID>(property.GetProperty<string>(PID.Context), PID.Max);
		if (!OnCfgVerify(context))
		{
			int targetID = property.GetProperty<int>(PID.ID, -1);
			Main.LogError("Invalid context. Check the config. ID : {0}, context : {1}, MinContext : {2}, MaxContext : {3}", 
				targetID, context, Mininum, Maxinum);
			return false;
		}

		Requirement.Verifier v;
		if (Verifiers.TryGetValue(context, out v))
		{
			return v(property);
		}
		int id = property.GetProperty<int>(PID.ID, -1);
		Main.LogError("Requirements are not supported. ID : {0}, Context : {1}", id, context);
		return false;
	}

	bool OnRTVerify(Property property)
	{
		if (property == null)
		{
			Main.LogError("Invalid property.");
			return false;
		}

		if (Verifiers == null || Verifiers.Count == 0)
		{
			Main.LogError("Must initialize Verifiers on constructor of implementation class.");
			return false;
		}
		return true;
	}

	bool OnCfgVerify(PID context)
	{
		if (context == PID.Max) return false;
		return true;
	}

	protected static int[] GetParameters(Property property)
	{
		int[] arg = property.GetProperty<int[]>(PID.Parameters, new int[0]);
		if (arg.Length == 0)
			Main.LogError("Can't not get parameters.");
		return arg;
	}

	/// <summary>
	/// A non-empty array that is too short for the index returns false without logging; for
	/// example, index 1 with {4}. On every failure, value is left unchanged.
	/// </summary>
	protected static bool GetParameter(Property property, uint index, ref int value)
	{
		int[] arg = property.GetProperty<int[]>(PID.Parameters, new int[0]);
		if (arg.Length == 0)
		{
			Main.LogError("Can't not get parameters.");
			return false;
		}
		if (arg.Length > index)
		{
			value = arg[index];
			return true;
		}
		return false;
	}

	protected static bool GetTargetParam(Property property, ref int value)
	{
		// int.MaxValue doubles as the not-configured marker, so a configured value of int.MaxValue
		// also reads as absent.
		value = property.GetProperty<int>(PID.TargetParam, int.MaxValue);
		return value != int.MaxValue;
	}

	protected static bool Compare<T>(Property property, T x, T y) where T : System.IComparable
	{
		try
		{
			string symbol = property.GetProperty<string>(PID.Compare);
			int value = x.CompareTo(y);
			// An unknown or missing symbol throws here, and the catch turns that into false.
			// Matching is by exact value: for x=3 and y=7, CompareTo gives -1, which passes for
			// "lt" and "le".
			IEnumerable<int> values = CompareSymbols[symbol];
			foreach (var item in values)
			{
				if (value == item)
				{
					return true;
				}
			}
			return false;
		}
		catch (System.Exception e)
		{
			Main.LogException(e);
		}
		return false;
	}

	public int Mininum
	{
		get { return (int)RType.Min; }
	}

	public int Maxinum
	{
		// Counts the registered verifiers and is reported next to Mininum in the invalid-context
		// log.
		get { return Verifiers != null ? Verifiers.Count : 0; }
	}
}
