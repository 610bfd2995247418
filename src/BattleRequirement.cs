/*
 * Checks battle state: VerifyState maps Battle.IsBattling to 0 while fighting and 1 otherwise,
 * then passes that value and the property's first parameter to Compare.
 */
using System.Collections.Generic;

public class BattleRequirement : Requirement
{
    static private readonly Dictionary<PID, Verifier> RegVerifiers;

    public BattleRequirement() : base(RType.Battle) { }

    static BattleRequirement()
    {
        RegVerifiers = new Dictionary<PID, Verifier>();
        RegVerifiers[PID.State] = VerifyState;
    }

    static private bool VerifyState(Property property)
    {
        int state = 0;
        if (GetParameter(property, 0, ref state))
        {
            int currentState = Battle.IsBattling ? 0 : 1;
            return Compare(property, currentState, state);
        }
        // If the parameter cannot be read, the requirement fails.
        return false;
    }

    override protected Dictionary<PID, Requirement.Verifier> Verifiers
    {
        get { return RegVerifiers; }
    }
}
