/*
 * Battle sequence event that, when fired, calls the battle's MoveAndAttack with grids From and To
 * and the set camp. It does nothing while processing.
 */
using UnityEngine;


[USequencerEvent("BattleEvent/Move Grid")]
[USequencerFriendlyName("Move Grid")]
class USAttackForBattle : USEventBase
{
    public enum AttackMethod
    {
        Attack,
        GoddessAttack,
        AutoAttack,
        MoveAndAttack
    }
    public int From;
    public int To;
    public AttackMethod Attck = AttackMethod.AutoAttack;
    public HeroEraProto.CampType Camp = HeroEraProto.CampType.camp_type_My_Army;

    public override void FireEvent()
    {
        Battle.Instance.MoveAndAttack(From, To, Camp);
    }

    public override void ProcessEvent(float deltaTime)
    {
    }
}
