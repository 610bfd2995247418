/*
 * Requirement handler for RType.Rune that registers a single CountOfEquip context;
 * Requirement.Verify logs any other context in a Rune row as unsupported.
 */
using System.Collections.Generic;

public class RuneRequirement : Requirement
{
	static readonly Dictionary<PID, Verifier> RegVerifiers;

	public RuneRequirement()
		: base (RType.Rune)
	{
	}

	static RuneRequirement()
	{
		RegVerifiers = new Dictionary<PID, Verifier>();

		RegVerifiers[PID.CountOfEquip] = VerifyCountOfEquip;
	}

	static bool VerifyCountOfEquip(Property property)
	{
		return false;
	}

	protected override Dictionary<PID, Verifier> Verifiers
	{
		get { return RegVerifiers; }
	}
}
