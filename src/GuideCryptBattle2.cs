/*
 * Tutorial step that ends the guide with Evt.End on the first hero selection, clearing
 * onHeroSelected so it fires once. A DunResult event quits the guide instead, and OnDestroy
 * removes both hooks.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class GuideCryptBattle2 : MonoBehaviour
{
    void Start()
    {
        CSystemEventManager.AddListener(ESystemEventType.DunResult, DunResult);
        Battle.Instance.onHeroSelected = (Entity ent) =>
        {
            Battle.Instance.onHeroSelected = null;
            GuideMgr.instance.Next(GuideMgr.Evt.End);
        };
    }

    void DunResult(object o)
    {
        GuideMgr.instance.QuitGuide();
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.DunResult, DunResult);
        Battle.Instance.onHeroSelected = null;
    }
}
