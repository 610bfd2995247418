/*
 * Requirement type FriendShip with a single Count check: the FriendShip value from
 * FriendDataManager is compared with parameter 0 using the row's compare symbol. A missing
 * parameter fails the check.
 */
using System.Collections.Generic;

public class FriendShipRequirement : Requirement
{
	static readonly Dictionary<PID, Verifier> RegVerifiers;

	public FriendShipRequirement()
		: base (RType.FriendShip)
	{
	}

	static FriendShipRequirement()
	{
		RegVerifiers = new Dictionary<PID, Verifier>();

		RegVerifiers[PID.Count] = VerifyCount;
	}

	static bool VerifyCount(Property property)
	{
		int rCount = 0;
		if (GetParameter(property, 0, ref rCount))
			return Compare(property, MonoSingleton<FriendDataManager>.instance.FriendShip, rCount);
		return false;
	}

	protected override Dictionary<PID, Verifier> Verifiers
	{
		get { return RegVerifiers; }
	}
}
