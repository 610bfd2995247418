/*
 * Moves the entity at grid from in camp to grid to, and finishes through OnEnd(0) once
 * Battle.MoveGrid reports completion.
 */
using UnityEngine;
using HeroEraProto;

public class CBattleMoveAction : CBattleActionBase
{
    public int from;
    public int to;
    public CampType camp;

    public CBattleMoveAction(CampType _camp, int _from, int _to)
    {
        camp = _camp;
        from = _from;
        to = _to;
    }

    protected override void DoExecute(VoidCallback cb)
    {
        Entity entity = Battle.Instance.GetEntityOrBoss(from, camp);
        if (!entity)
        {
            // The callback runs before the error is logged, so the sequence advances even when
            // nothing moves.
            OnEnd(0,cb);
            Main.LogError("Fail to move entity. Can't get the Entity. Position : {0}, Camp : {1}.", from, camp);
            return;
        }

        Battle.Instance.MoveGrid(entity, to, () => { OnEnd(0, cb); });
    }
}
