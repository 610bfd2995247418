/*
 * Shows the random copy result window, built like UIRandomCopy but with only a middle close
 * button. OnInit caches the description label, the close button and six reward slots. OnOpen fills
 * the single reward slot from ActDataManager's randomCopy data and then calls IsEnd, which shows
 * the middle button and sets the description text again. DoEnterDun holds the same entry sequence
 * as in UIRandomCopy: a state check, closing windows, storing the selection in MapScene, then
 * chained helper, friend battle and enter-dungeon requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class UIRandomCopyFinsh : UIWin
{
    public UIRandomCopyFinsh()
    { }

    protected override void OnInit()
    {
        base.OnInit();
        // UpdateGoods and IsEnd use descLabel, btnMiddle and goodsIcons, so these caches must be
        // filled before the first open.
        InitItem();
        InitGoods();
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // IsEnd runs after UpdateGoods and sets descLabel again, so the text with id 36943 is what
        // remains on the label rather than the duration text.
        UpdateGoods();
        IsEnd();

    }

    private void InitItem()
    {
        descLabel = transform.FindChild("Desc").GetComponent<UILabel>();

        //=== 关闭
        btnMiddle = transform.FindChild("BtnMiddle").gameObject;
        UIEventListener.Get(btnMiddle).onClick = ButtonCloseOnclick;
    }

    private void InitGoods()
    {
        Transform trans = this.transform.FindChild("Goods");
        // Num slots are requested so that children 0 to Num - 1 can be read. Each one is named
        // after its index, and its GoodsIconItem is cached and initialised.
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

        // Only one {id, count} entry is built, so slot 0 shows the reward and slots 1 to 5 are
        // hidden.
        var rewardGoodsArray = new int[2];
        rewardGoodsArray[0] = info.RewardId;
        rewardGoodsArray[1] = info.RewardCount;

        var rewardGoodsSpecialType = MonoSingleton<BagDataManager>.instance.GetSpecialDataGoodsTypeByID(rewardGoodsArray[0]);
        if (rewardGoodsSpecialType == SpecialDataType.NONE)
        {
            // A count with no special data type is multiplied by ProduceRate and truncated; with a
            // rate of 1.5, 7 becomes 10.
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
        // ActTime is read as seconds: below one hour the minutes are formatted, otherwise only the
        // Hours component, so 5400 seconds gives 1.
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

    private const int Num = 6;

    GoodsIconItem[] goodsIcons = new GoodsIconItem[Num];

    GameObject btnMiddle;

    UILabel descLabel;

    void DoEnterDun(GameObject bntClick, int dunID)
    {
        // The dungeon id must be in dictDunID2Data; a dungeon that is not open after
        // UpdateDunState is passed to BattlePath and no window is closed.
        DunItem item = MonoSingleton<DunData>.instance.dictDunID2Data[dunID];
        MonoSingleton<DunData>.instance.UpdateDunState(item);
        if (item.state != DunState.EN_CSDS_OPEN)
        {
            BattlePath.DealCanNotComeInScene(item);
            return;
        }

        UIManager.Instance().CloseAll();
        UIManager.Instance().CloseWindow(WinID.UIMain);
        UIManager.Instance().CloseWindow(WinID.UILeague);

        MonoSingleton<CDungeonFinishDataManager>.instance.ExitDunFinishUI(false, true);

        MapScene.selDunID = item.dunID;
        MapScene.selRouteID = item.routeID;
        MapScene.selZoneID = item.zoneID;
        MapScene.selRouteIndex = (int)item.routeIndex;
        // The callbacks read the selection back from MapScene's static fields, so these must be
        // set before the helper list request.
        MonoSingleton<BattleHelperData>.Instance().RequestBattleHelperList(() =>
        {
            MonoSingleton<BattleHelperData>.Instance().SelectRandFriendBattle();
            if (Utils.CheckCDWithGray(bntClick, 1.5f) == false)
                return;
            string resGroupName = MonoSingleton<DunData>.instance.dictDunID2Data[MapScene.selDunID].sceneResID;
            if (ResourceMgr.Instance.GetResourceIsLoaded(resGroupName))
            {
                MonoSingleton<BattleHelperData>.Instance().SendQuestFriendBattlToServer(() =>
                {
                    // The cooldown is stopped only once the friend battle request has answered;
                    // the fight starts only after the enter request's callback.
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

    void IsEnd()
    {
        NGUITools.SetActive(btnMiddle, true);
        descLabel.text = Config.instance.GetTextById(36943);

    }

    private void ButtonCloseOnclick(GameObject go)
    {
        // Only the middle button is wired to this handler.
        UIManager.Instance().CloseWindow(WinID.UIRandomCopyFinsh);
    }
}
