/*
 * Requirement checks of type FriendHelp. The Count context compares the size of the friend battle
 * list with parameter 0. The SelectNum context compares a 1 or 0 flag with parameter 0, using the
 * row's compare symbol.
 */
using System.Collections.Generic;
using System;

public class FriendHelpRequirement : Requirement
{
	static readonly Dictionary<PID, Verifier> RegVerifiers;

	public FriendHelpRequirement()
		: base (RType.FriendHelp)
	{
	}

	static FriendHelpRequirement()
	{
		RegVerifiers = new Dictionary<PID, Verifier>();

		RegVerifiers[PID.Count] = VerifyCount;
		RegVerifiers[PID.SelectNum] = VerifySelectNum;
	}

	static bool VerifyCount(Property property)
	{
		int rCount = 0;
		if (GetParameter(property, 0, ref rCount))
			return Compare(property, MonoSingleton<BattleHelperData>.instance.friendBattleList.Count, rCount);
		return false;
	}

	static bool VerifySelectNum(Property property)
	{
		int rNumber = 0;
		if (GetParameter(property, 0, ref rNumber))
		{
			// The league ID becomes a flag: an ID of 7 gives 1, and 0 or a negative ID gives 0. So
			// "eq" with parameter 1 means a league is selected.
			int value = (MonoSingleton<BattleHelperData>.instance.CurFriendLeagueID>0) ? 1 : 0;
			return Compare(property, value, rNumber);
		}
		return false;
	}

	protected override Dictionary<PID, Verifier> Verifiers
	{
		get { return RegVerifiers; }
	}
}
