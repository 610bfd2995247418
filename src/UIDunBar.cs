/*
 * Overlay bar for the zone selected in MapScene.selZoneID on the dungeon map. It shows the zone
 * name and a task button while task rewards can be fetched. It shows normal and elite star
 * progress toward the next treasure box, with a flash when a box is ready. It shows an activity
 * button when the random-copy dungeon lies in this zone. OnOpen refreshes all of this and opens
 * UILeague and UIMain, and system events registered in InitItems, then removed in OnDestroy, keep
 * it up to date.
 */
using UnityEngine;

public class UIDunBar : UIWin
{
    private GameObject goZoneName;
    private UILabel labelZoneName;
    private GameObject goBntTask;
    private GameObject btnActivity;
    private UILabel labelNormalDunStar;
    private UILabel labelEliteDunStar;
    private GameObject goFlashBox;
    private GameObject goTreasureBox;

    protected override void OnInit()
    {
        InitItems();
    }

    private void InitItems()
    {
        goZoneName = transform.FindChild("Panel/ZoneName").gameObject;
        labelZoneName = goZoneName.transform.Find("name").GetComponent<UILabel>();
        goBntTask = transform.Find("Panel/BntTask").gameObject;
        labelNormalDunStar = transform.Find("Panel/TreasureBox/normalTip").GetComponent<UILabel>();
        labelEliteDunStar = transform.Find("Panel/TreasureBox/eliteTip").GetComponent<UILabel>();
        goFlashBox = transform.Find("Panel/TreasureBox/activity").gameObject;
        goTreasureBox = transform.Find("Panel/TreasureBox/box").gameObject;

        UIEventListener.Get(goBntTask).onClick = OnClickTask;
        UIEventListener.Get(goTreasureBox).onClick = OnClickTreasureBox;

        btnActivity = transform.FindChild("Panel/ButtonAct").gameObject;
        UIEventListener.Get(btnActivity).onClick = (GameObject go) =>
        {
            UIManager.Instance().OpenWindow(WinID.UIRandomCopy, null, new object[] { RandomCopyState.Begin });
        };

        // The four listeners added here are removed in OnDestroy.
        CSystemEventManager.AddListener(ESystemEventType.EN_TASK_PANEL_UPDATE_DATA, OnUpdateTask);
        CSystemEventManager.AddListener(ESystemEventType.EN_DUN_TREASURE_BOX_UPDATE, OnUpdateTreasureBox);
        CSystemEventManager.AddListener(ESystemEventType.EN_TASK_FETCH_SUCCESS_EVENT, OnUpdateTaskCommit);

        CSystemEventManager.AddListener(ESystemEventType.EN_RandomCopy, CheckRandomCopy);

    }

    private void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_TASK_PANEL_UPDATE_DATA, OnUpdateTask);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_DUN_TREASURE_BOX_UPDATE, OnUpdateTreasureBox);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_TASK_FETCH_SUCCESS_EVENT, OnUpdateTaskCommit);

        CSystemEventManager.RemoveListener(ESystemEventType.EN_RandomCopy, CheckRandomCopy);
    }

    public void SetZoneName(string name)
    {
        labelZoneName.text = name;
    }

    public void EnableZoneName(bool bEnable)
    {
        goZoneName.SetActive(bEnable);
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);

        // 管理全局窗体
        UIManager.Instance().OpenWindow(WinID.UILeague);
        UIManager.Instance().OpenWindow(WinID.UIMain);

        // Refreshes by hand on open, because events may have fired while the bar was closed.
        OnUpdateTask();
        OnUpdateTreasureBox();
        CheckRandomCopy();
    }

    void CheckRandomCopy(object o = null)
    {
        // A CopyNum of 0 means no random copy. Any other value is a dungeon ID, and the dictionary
        // indexer throws if it is missing from dictDunID2Data.
        int copyNum = MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum;
        if (copyNum != 0)
        {
            DunItem item = MonoSingleton<DunData>.instance.dictDunID2Data[copyNum];
            int zoneID = item.zoneID;
            // The button is shown only when the random copy's dungeon lies in the zone that is
            // selected now.
            if (zoneID == MapScene.selZoneID)
            {
                NGUITools.SetActive(btnActivity.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(btnActivity.gameObject, false);
            }
        }
        else
        {
            NGUITools.SetActive(btnActivity.gameObject, false);
        }
    }
    private void OnClickTask(GameObject go)
    {
        if (!Utils.CheckCDWithGray(go))
            return;

        foreach (Task task in MonoSingleton<DayGuideDataManager>.instance.taskList)
        {
            // Only the first task whose iTaskState_ equals 2 is requested, and the guide advances
            // before the request is sent.
            if (task.iTaskState_ == 2)
            {
                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
                MonoSingleton<DayGuideDataManager>.instance.RequestFetchReward(task.iTaskId_);
                break;
            }
        }
    }

    private void OnClickTreasureBox(GameObject go)
    {
        MonoSingleton<DunData>.instance.CalcStarData(MapScene.selZoneID);
        UIManager.Instance().OpenWindow(WinID.UITreasureBox);
    }

    void OnUpdateTaskCommit(object param)
    {
        // Shows tip text 22002 only while the bar is active in the hierarchy.
        if (false == gameObject.activeInHierarchy)
            return;

        UITipManager.Instance().ShowTip(22002, null);
    }

    void OnUpdateTask(object param = null)
    {
        bool bIsShowTask = false;
        // The task button is visible exactly when TaskFetchNum is above 0.
        if (MonoSingleton<DayGuideDataManager>.instance.TaskFetchNum > 0)
        {
            bIsShowTask = true;
        }

        goBntTask.SetActive(bIsShowTask);
    }
    void OnUpdateTreasureBox(object param = null)
    {
        // The indexer throws if the selected zone has no ZoneItem.
        ZoneItem zoneItem = MonoSingleton<DunData>.instance.dictZoneID2Data[MapScene.selZoneID];
        bool bNormalFinish = false;
        bool bEliteFinish = false;
        int normalCurStar = MonoSingleton<DunData>.instance.GetTotalStarsInZone(MapScene.selZoneID, DunType.EN_EACT_NORMAL_COPY);
        int normalTotalStars = zoneItem.nextNormalTreasureStar;
        // A next threshold of 0 counts as finished. The label then shows cur/cur, so 12 stars
        // reads "12/12", and the box never flashes.
        if (0 == normalTotalStars)
        {
            normalTotalStars = normalCurStar;
            bNormalFinish = true;
        }
        labelNormalDunStar.text = string.Format("{0}/{1}", normalCurStar, normalTotalStars);

        int eliteCurStar = MonoSingleton<DunData>.instance.GetTotalStarsInZone(MapScene.selZoneID, DunType.EN_EACT_ELITE_COPY);
        int eliteTotalStars = zoneItem.nextEliteTreasureStar;
        if (0 == eliteTotalStars)
        {
            eliteTotalStars = eliteCurStar;
            bEliteFinish = true;
        }
        labelEliteDunStar.text = string.Format("{0}/{1}", eliteCurStar, eliteTotalStars);

        bool bShowFlash = false;
        // The box flashes when an unfinished track has reached its next threshold. With 15 normal
        // stars and a next threshold of 15 it flashes, and with 12 of 15 it does not.
        if (normalCurStar >= normalTotalStars && false == bNormalFinish)
            bShowFlash = true;
        if (eliteCurStar >= eliteTotalStars && false == bEliteFinish)
            bShowFlash = true;

        goFlashBox.SetActive(bShowFlash);
    }

    protected override void OnClose()
    {
    }
}
