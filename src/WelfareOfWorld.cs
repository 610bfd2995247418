/*
 * Shows a timed activity panel whose first open argument decides between an active view and an
 * unavailable state. In the active view, it checks whether the current time lies in one of two
 * windows measured in seconds past the game day's zero time. If so, it runs a countdown to the end
 * of that window, then zeroes the activity content and closes the window. The description text is
 * picked from the activity's content value after the window check.
 */
using System;
using UnityEngine;

public class WelfareOfWorld : WinItem
{
    UILabel descLabel;
    Transform btnGetReward;
    UILabel timeLabel;
    UILabel timeTitleLabel;
    GameObject stateObj;
    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }


    void InitItem()
    {
        descLabel = transform.FindChild("Item/Desc").GetComponent<UILabel>();
        GameObject closeObj = transform.FindChild("Close").gameObject;
        timeTitleLabel = transform.FindChild("Item/Objs/TimeTitleLabel").GetComponent<UILabel>();
        timeLabel = transform.FindChild("Item/timeLabel").GetComponent<UILabel>();
        stateObj = transform.FindChild("Item/State").gameObject;
        UIEventListener.Get(closeObj).onClick = delegate(GameObject go)
        {
            UIManager.Instance().CloseWindow(WinID.UIActInfo);
        };

    }




    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        bool canShow = false;
        // Without a first argument, the panel takes the unavailable branch.
        if (args != null && args.Length > 0)
        {
            canShow = (bool)args[0];
        }
        if (canShow)
        {
            if (MonoSingleton<ActDataManager>.instance.actWelfareOfWorld != null)
            {
                NGUITools.SetActive(timeTitleLabel.gameObject, true);
                NGUITools.SetActive(timeLabel.gameObject, true);
                double currentSecond = TimeMgr.Instance.CurrentSecond;
                double dayZontTime = MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime;
                // Both window bounds are strict, so a time exactly on an edge counts as outside.
                if ((currentSecond > dayZontTime + 46800 && currentSecond < dayZontTime + 57600) || (currentSecond > dayZontTime + 68400 && currentSecond < dayZontTime + 79200))
                {

                    double timeSpan = 0;
                    if (currentSecond > dayZontTime + 46800 && currentSecond < dayZontTime + 57600)
                    {
                        // For example, at 50000 seconds past day zero, the first window applies
                        // and 57600 − 50000 leaves 7600 seconds.
                        timeSpan = (dayZontTime + 57600) - currentSecond;
                    }
                    else
                    {
                        timeSpan = (dayZontTime + 79200) - currentSecond;
                    }
                    Debug.Log("timeSpan :" + timeSpan.ToString());
                    TimeSpan leftTimeSpan = new TimeSpan(0, 0, (int)timeSpan);
                    Utils.Instance.CutdownTime(gameObject, (int)leftTimeSpan.TotalSeconds, 1, (int time, string strTime) =>
                        {

                            if (time > 0)
                            {
                                timeLabel.text = strTime;
                            }
                            else
                            {
                                // When the countdown runs out, the content is zeroed before
                                // closing, so a reopen in the same state shows no description.
                                MonoSingleton<ActDataManager>.instance.actWelfareOfWorld.ActContent = 0;
                                UIManager.Instance().CloseWindow(WinID.UIActInfo);
                            }

                        });

                }
                else
                {
                    // Outside both windows, the content is zeroed, so the switch below matches no
                    // case.
                    MonoSingleton<ActDataManager>.instance.actWelfareOfWorld.ActContent = 0;
                }

                int descType = MonoSingleton<ActDataManager>.instance.actWelfareOfWorld.ActContent;
                // Only values 1 to 3 set a text; any other value leaves the label's previous text.
                switch (descType)
                {

                    case 1:
                        descLabel.text = Config.instance.GetTextById(36901);
                        break;
                    case 2:
                        descLabel.text = Config.instance.GetTextById(36902);
                        break;
                    case 3:
                        descLabel.text = Config.instance.GetTextById(36903);
                        break;
                }



            }
            // The state object is hidden whenever the first argument is true, even when the
            // activity data is null.
            NGUITools.SetActive(stateObj, false);

        }
        else
        {
            // Clears the description and hides the time labels so no stale countdown shows with
            // the state object.
            descLabel.text = string.Empty;
            NGUITools.SetActive(timeTitleLabel.gameObject, false);
            NGUITools.SetActive(timeLabel.gameObject, false);
            NGUITools.SetActive(stateObj, true);
        }

    }




    void btnGetRewardOnClick(GameObject go)
    {
    }
}
