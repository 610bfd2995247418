/*
 * Shows the random copy activity window. OnInit builds its buttons and six reward icon slots once;
 * each open then fills the reward slot from ActDataManager's randomCopy data and, for the Begin
 * state, names the target dungeon in the tip label. The go button passes the copy's CopyNum to
 * DoEnterDun. DoEnterDun checks that the dungeon is open, closes the windows and stores the
 * selection in MapScene's static fields. It then chains the helper-list, friend-battle and
 * enter-dungeon requests through callbacks before starting the fight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UIRandomCopy : UIWin
{
    public UIRandomCopy()
    { }

    protected override void OnInit()
    {
        base.OnInit();
        // OnOpen reads descLabel, TipLabel and goodsIcons, so InitItem and InitGoods must have run
        // here first.
        InitItem();
        InitGoods();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // The reward slots are refreshed on every open, even when args is null; in that case no
        // state handling follows.
        UpdateGoods();
        if (args != null)
        {
            // args[0] is unboxed as an int before the enum cast; states other than Begin and End
            // leave the buttons as they are.
            switch ((RandomCopyState)((int)args[0]))
            {
                case RandomCopyState.Begin:
                    IsBegin();
                    break;
                case RandomCopyState.End:
                    IsEnd();
                    break;
                default:
                    break;
            }
        }
        
    }

    private void InitItem()
    {
        btnRight = transform.FindChild("BtnRight").gameObject;
        descLabel = transform.FindChild("Desc").GetComponent<UILabel>();

        //=== 前往
        UIEventListener.Get(btnRight).onClick = (GameObject go) =>
        {
            // Nothing happens while there is no random copy data or its CopyNum is 0, so
            // DoEnterDun is only reached with a nonzero dungeon id.
            if (MonoSingleton<ActDataManager>.instance.randomCopy == null ||
                MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum == 0)
                return;

            DoEnterDun(go, MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum);
        };

        //=== 关闭
        btnLeft = transform.FindChild("BtnLeft").gameObject;
        UIEventListener.Get(btnLeft).onClick = ButtonCloseOnclick;

        //=== 关闭
        btnTopRight = transform.FindChild("BtnTopRight").gameObject;
        UIEventListener.Get(btnTopRight).onClick = ButtonCloseOnclick;

        //=== 图鉴
        btnTopLeft = transform.FindChild("BtnTopLeft").gameObject;
        // The collection button is passed false through Utils.SetButtonEanble before its click
        // handler, which hands CopyNum to the UICollect window, is attached.
        Utils.SetButtonEanble(btnTopLeft, false);
        UIEventListener.Get(btnTopLeft).onClick = (GameObject go) =>
        {
            UIManager.Instance().OpenWindow(WinID.UICollect, null
                ,MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum);
        };

        btnMiddle = transform.FindChild("BtnMiddle").gameObject;
        UIEventListener.Get(btnMiddle).onClick = ButtonCloseOnclick;

        TipLabel = this.transform.FindChild("Tip").GetComponent<UILabel>();
    }

    private void InitGoods()
    {
        Transform trans = this.transform.FindChild("Goods");
        // Num slots are requested here so that the loop can read children 0 to Num - 1; each slot
        // is renamed to its index and its GoodsIconItem is cached in goodsIcons.
        Utils.CopyFixNumChild(trans, Num);
        for (int i = 0; i < Num; i++)
        {
            Transform item = trans.GetChild(i);
            item.name = i.ToString();
            goodsIcons[i] = item.GetComponent<GoodsIconItem>();
            goodsIcons[i].Init();
        }
        trans.GetComponent<UIGrid>().Reposition();
    }

    private void UpdateGoods()
    {
        RandomCopyClass info = MonoSingleton<ActDataManager>.instance.randomCopy;
        List<int[]> ItemIDList = new List<int[]>();

        // A reward entry is an {id, count} pair; only one entry is built, so slot 0 is filled and
        // slots 1 to 5 are hidden by the loop below.
        var rewardGoodsArray = new int[2];
        rewardGoodsArray[0] = info.RewardId;
        rewardGoodsArray[1] = info.RewardCount;

        var rewardGoodsSpecialType = MonoSingleton<BagDataManager>.instance.GetSpecialDataGoodsTypeByID(rewardGoodsArray[0]);
        if (rewardGoodsSpecialType == SpecialDataType.NONE)
        {
            // Counts of goods with no special data type are scaled by the player's ProduceRate and
            // truncated by the int cast; with a rate of 1.5, a count of 7 shows as +10.
            rewardGoodsArray[1] = (int)(rewardGoodsArray[1] * MonoSingleton<CPlayerDataManger>.Instance().ProduceRate);
        }

        ItemIDList.Add(rewardGoodsArray);

        for (int i = 0; i < Num; i++)
        {
            if (i < ItemIDList.Count)
            {
                goodsIcons[i].gameObject.SetActive(true);
                goodsIcons[i].Open(this);
                int ItemID = ItemIDList[i][0];
                int ItemNum = ItemIDList[i][1];
                BagGoods bagGoods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(ItemID);
                // When Create returns null the slot stays active but is not given new icon, name
                // or count values.
                if (bagGoods != null)
                {
                    if (bagGoods.goodsType == BagGoodsType.Piece)
                        goodsIcons[i].Piece = "ui_common_piece";
                    else if (bagGoods.goodsType == BagGoodsType.Soul)
                        goodsIcons[i].Piece = "ui_common_soul";
                    else
                        goodsIcons[i].Piece = string.Empty;
                    goodsIcons[i].Icon = bagGoods.icon;
                    goodsIcons[i].Quality = BagGoods.GetIconOfQualityType(bagGoods.qualityType);
                    goodsIcons[i].Name = BagGoods.GetColorTextOfQualityType(bagGoods.qualityType) + bagGoods.name;
                    goodsIcons[i].Num = string.Format("+{0}", ItemNum);
                    // The lambda captures this slot's bagGoods and returns its GetInfo() text.
                    UIDetail.AddListener(goodsIcons[i].gameObject, () =>
                    {
                        return bagGoods.GetInfo();
                    });
                }
            }
            else
            {
                goodsIcons[i].gameObject.SetActive(false);
            }
        }
        // ActTime is taken as seconds. Under an hour the minutes are shown (1800 gives 30).
        // Otherwise only the Hours component is shown, which drops minutes and whole days (5400
        // gives 1, and 90000, one day and one hour, also gives 1).
        TimeSpan span = new TimeSpan(0, 0, info.ActTime);
        if (span.Hours < 1)
        {
            descLabel.text = string.Format(Config.instance.GetTextById(36947), span.Minutes);
        }
        else
        {
            descLabel.text = string.Format(Config.instance.GetTextById(36905), span.Hours);
        }
    }

    /// <summary>
    /// Fixed number of reward slots; goodsIcons is sized by it and both loops run up to it.
    /// </summary>
    private const int Num = 6;

    GoodsIconItem[] goodsIcons = new GoodsIconItem[Num];

    GameObject btnRight;
    GameObject btnLeft;
    GameObject btnMiddle;

    GameObject btnTopLeft;
    GameObject btnTopRight;

    UILabel descLabel;
    UILabel TipLabel;

    void DoEnterDun(GameObject bntClick, int dunID)
    {
        // The id must be a key of dictDunID2Data, or the indexer throws. The state is refreshed
        // before it is checked, and a dungeon that is not open goes to
        // BattlePath.DealCanNotComeInScene with no window closed.
        DunItem item = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        MonoSingleton<DunData>.instance.UpdateDunState(item);
        if (item.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(item);
            return;
        }

        // From here on, all windows are closed and the dungeon finish UI is left before any server
        // reply arrives.
        UIManager.Instance().CloseAll();
        UIManager.Instance().CloseWindow(WinID.UIMain);
        UIManager.Instance().CloseWindow(WinID.UILeague);

        MonoSingleton<CDungeonFinishDataManager>.instance.ExitDunFinishUI(false, true);

        // The selection is kept in MapScene's static fields because the callbacks below read
        // selDunID and selRouteID from there, not from item.
        MapScene.selDunID = item.dunID;
        MapScene.selRouteID = item.routeID;
        MapScene.selZoneID = item.zoneID;
        MapScene.selRouteIndex = (int)item.routeIndex;
        MonoSingleton<BattleHelperData>.Instance().RequestBattleHelperList(() =>
        {
            MonoSingleton<BattleHelperData>.Instance().SelectRandFriendBattle();
            // The 1.5 second cooldown on the clicked button is checked only after the helper list
            // has arrived; when the check returns false, the callback ends here with the windows
            // already closed.
            if (Utils.CheckCDWithGray(bntClick, 1.5f) == false)
                return;
            string resGroupName = MonoSingleton<DunData>.instance.dictDunID2Data[MapScene.selDunID].sceneResID;
            // Entering is requested only once the dungeon's scene resources are loaded. The
            // cooldown is stopped only on this path, inside the friend battle reply.
            if (ResourceMgr.Instance.GetResourceIsLoaded(resGroupName))
            {
                MonoSingleton<BattleHelperData>.Instance().SendQuestFriendBattlToServer(() =>
                {
                    Utils.StopCDWithGray(bntClick);
                    MonoSingleton<CDungeonFinishDataManager>.instance.currentBattleFinishShowType_ = EBattleWinShowPanelType.EN_INVALID;
                    MonoSingleton<DunData>.instance.RequestEnterDun(MapScene.selRouteID, MapScene.selDunID, () =>
                    {
                        MapScene.isBackMapScene = false;
                        MapScene.Fight();
                    });
                });
            }
            else
            {
                UITipManager.Instance().ShowTip(37001);    //Notice:"当前场景还没有加载完毕!\n请稍候......"
                // The windows are closed: the map comes back.
                MapScene.isBackMapScene = true;
                MapScene.QuitBattle();
            }
        });
    }

    void IsBegin()
    {
        // The Begin state swaps the middle close button for the go button.
        NGUITools.SetActive(btnMiddle, false);
        NGUITools.SetActive(btnRight, true);
        int id = MonoSingleton<ActDataManager>.instance.randomCopy.CopyNum;
        DunItem dunData = MonoSingleton<DunData>.instance.dictDunID2Data[id];
        RouteItem routeData = MonoSingleton<DunData>.instance.FindRoute(dunData.zoneID, dunData.routeID);
        // Without a route the tip label keeps its previous text.
        if (routeData == null)
        {
            return;
        }
        string strRouteName = routeData.listDun[0].dunName + dunData.dunName;
        // NGUI colour tags wrap the dungeon's full name in green, then switch back to white for
        // the rest of the text with id 36941.
        string zoneNameColor = "[" + NGUITools.EncodeColor(new Color(0f, 1f, 0f)) + "]"
            + MonoSingleton<DunData>.instance.GetDunWholeName(id)
            + "[" + NGUITools.EncodeColor(new Color(1f, 1f, 1f)) + "]";

        TipLabel.text = string.Format(Config.instance.GetTextById(36941), zoneNameColor);
    }

    void IsEnd()
    {
    }

    private void ButtonCloseOnclick(GameObject go)
    {
        // Shared by the left, top-right and middle buttons.
        UIManager.Instance().CloseWindow(WinID.UIRandomCopy);
    }
}
