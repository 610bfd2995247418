/*
 * Battle sequence event that holds a camp and two grid numbers. Its fire, process and SetParams
 * members take no action.
 */
using UnityEngine;


[USequencerEvent("BattleEvent/Move Grid)")]
[USequencerFriendlyName("Move Grid")]
class USMoveGridForBattle : USEventBase
{
    public HeroEraProto.CampType Camp;
    public int FromGrid;
    public int ToGrid;

    public override void FireEvent()
    {

    }

    public override void ProcessEvent(float deltaTime)
    {

    }

    public static void SetParams()
    {

    }
}
