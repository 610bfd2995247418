/*
 * Tutorial step that waits for the player's first hero selection before finding the hero at
 * position from and keeping its model as the target. A MoveValidator accepts only the move from
 * from to to by camp 1, then passes the target to GuideMgr and advances with ClickButton.
 * DunResult quits the guide, and OnDestroy clears all three hooks.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class GuideCryptBattle1 : MonoBehaviour
{
    private const int camp = 1;

    public int from = 7;

    public int to = 4;

    GameObject target;

    void Start()
    {
        CSystemEventManager.AddListener(ESystemEventType.DunResult, DunResult);
        Battle.Instance.onHeroSelected = (Entity ent) =>
        {
            // Cleared first so this lookup runs only once, however many times a hero is selected
            // later.
            Battle.Instance.onHeroSelected = null;
            Entity entity = Battle.Instance.GetEntity(from, HeroEraProto.CampType.camp_type_My_Army);
            if (null != entity)
            {
                Model m = entity.GetComponentInChildren<Model>();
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
            // Advances only when the guided hero's model was found.
            if (null != target)
                GuideMgr.instance.Next(GuideMgr.Evt.MoveModel);
        };
        // The triple check matches GuideBattle1: with the defaults, only [7, 4, 1] is accepted,
        // and the validator then removes itself.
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
        GuideMgr.instance.QuitGuide();
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.DunResult, DunResult);
        Battle.Instance.onHeroSelected = null;
        Battle.Instance.MoveValidator = null;
    }
}
