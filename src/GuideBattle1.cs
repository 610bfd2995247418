/*
 * Tutorial step for a battle. On Start it finds the player's hero at position from and keeps its
 * Model object as the guide target. It then installs a Battle.MoveValidator that accepts only a
 * move from from to to by camp 1. The first accepted move clears the validator, passes the target
 * to GuideMgr and advances the guide. A DunResult event quits the guide while this object is
 * active, and OnDestroy removes both hooks.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class GuideBattle1 : MonoBehaviour
{
    private const int camp = 1;

    public int from = 7;

    public int to = 4;

    GameObject target;

    void Start()
    {
        CSystemEventManager.AddListener(ESystemEventType.DunResult, DunResult);
        Entity ent = Battle.Instance.GetEntity(from, HeroEraProto.CampType.camp_type_My_Army);
        if (null != ent)
        {
            Model m = ent.GetComponentInChildren<Model>();
            if (null != m)
            {
                target = m.gameObject;
            }
            else
            {
                GuideMgr.instance.QuitGuide();
            }
        }
        else
        {
            GuideMgr.instance.QuitGuide();
        }
        GuideMgr.instance.UncontrolDragAndSwipe();
        // ftc is read as [from, to, camp]: with the defaults, [7, 4, 1] is accepted and [7, 3, 1]
        // returns false. Clearing the validator first means only one move is ever accepted.
        Battle.Instance.MoveValidator = (int[] ftc) =>
        {
            if (from == ftc[0] && to == ftc[1] && ftc[2] == camp)
            {
                Battle.Instance.MoveValidator = null;
                GuideMgr.instance.Input(target);
                GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);

                return true;
            }

            return false;
        };
    }

    void DunResult(object result)
    {
        if (gameObject.activeInHierarchy)
        {
            GuideMgr.instance.QuitGuide();
        }
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.DunResult, DunResult);
        Battle.Instance.MoveValidator = null;
    }
}
