/*
 * Tutorial step that sets the static Battle.onPlotPlayed hook so that the end of turn 1's plot
 * advances the guide. A DunResult event quits the guide. Assigning the hook replaces any earlier
 * handler, and OnDestroy clears it.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class GuideBeautySkill : MonoBehaviour
{
    void Awake()
    {
        CSystemEventManager.AddListener(ESystemEventType.DunResult, DunResult);
        Battle.onPlotPlayed = (Battle.TimeType type, int turn) =>
        {
            if (type == Battle.TimeType.end)
            {
                if (1 == turn)
                {
                    GuideMgr.instance.Next(GuideMgr.Evt.ClickButton);
                }
            }
        };
    }

    void DunResult(object o)
    {
        GuideMgr.instance.QuitGuide();
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.DunResult, DunResult);
        Battle.onPlotPlayed = null;
    }
}
