/*
 * Requirement handler for RType.Knighthood that registers one Level context; Verify reports any
 * other context as unsupported.
 */
using System.Collections.Generic;

public class KnighthoodRequirement : Requirement
{
	static readonly Dictionary<PID, Verifier> RegVerifiers;

	public KnighthoodRequirement()
		: base (RType.Knighthood)
	{
	}

	static KnighthoodRequirement()
	{
		RegVerifiers = new Dictionary<PID, Verifier>();

		RegVerifiers[PID.Level] = VerifyLevel;
	}

	static bool VerifyLevel(Property property)
	{
		return false;
	}

	protected override Dictionary<PID, Verifier> Verifiers
	{
		get { return RegVerifiers; }
	}
}
