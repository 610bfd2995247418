/*
 * Shows the results of a dungeon sweep as one row per sweep, with the items won in it. On open,
 * the pass type is read from the arguments. ClearResult then removes the rows left from the last
 * open, and LoadData copies the sweep rewards, gold, prestige and stop reason from DunData into
 * fields. UpdateData builds rows from those fields, so LoadData must run before it. Last,
 * CheckRandomCopy may open the random-copy completion window on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDunPassFight : UIWin
{
    /// <summary>
    /// Number of icons per grid row. It is used only to work out how many rows a sweep's items
    /// fill, which sets how far down the next sweep row goes.
    /// </summary>
    private const int ItemRowNum = 5;
    private GameObject goListTemplate;
    private GameObject goResult;
    private UILabel labelTopTitle;
    private UILabel labelsubTitle;

    private int prestigeNum;
    private int goldNum;
    /// <summary>
    /// Used as a text id. When it is nonzero on a ten-pass sweep, the subtitle shows why sweeping
    /// stopped.
    /// </summary>
    private int stopReason;


    private PassFightType passType;

    /// <summary>
    /// One inner list per sweep, with each item id repeated once per unit won. A reward of id 100
    /// with num 3 becomes 100, 100, 100, so every unit gets its own icon.
    /// </summary>
    private List<List<int>> listData = new List<List<int>>();

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    private void InitItem()
    {
        goListTemplate = transform.Find("ListTemplate").gameObject;
        goResult = transform.Find("Result").gameObject;

        labelTopTitle = transform.Find("topTip").GetComponent<UILabel>();
        labelsubTitle = transform.Find("subTip").GetComponent<UILabel>();

        UIEventListener.Get(transform.Find("BntClose").gameObject).onClick
            = delegate { UIManager.Instance().CloseWindow(this); };
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // args[0] must be a boxed PassFightType, or the cast throws.
        passType = (PassFightType)args[0];
        ClearResult();
        LoadData();
        UpdateData();
        CheckRandomCopy();
    }

    private void CheckRandomCopy()
    {
        var rcr = ActDataManager.instance.randomCopy;
        // The completion window opens only when the copy number is nonzero and matches both the
        // current copy number and the selected dungeon. Both numbers are then set to zero, so a
        // later open does not show it again.
        if (rcr != null
                && ActDataManager.instance.currCopyNum == rcr.CopyNum
                && rcr.CopyNum != 0
                && rcr.CopyNum == MapScene.selDunID)
        {
            UIManager.Instance().OpenWindow(WinID.UIRandomCopyFinsh);
            ActDataManager.instance.randomCopy.CopyNum = 0;
            ActDataManager.instance.currCopyNum = 0;
            CSystemEventManager.Invoke(ESystemEventType.EN_RandomCopy, null);
        }
    }

    private void ClearResult()
    {
        // DestroyImmediate removes the child at once, so childCount drops on each pass. With
        // deferred destruction the count would not change and the loop would not end.
        while (goResult.transform.childCount > 0)
        {
            DestroyImmediate(goResult.transform.GetChild(0).gameObject);
        }
    }

    private void UpdateData()
    {
        // One-based sweep number, used in the tip text and in the row name.
        int indexList = 1;
        // Running downward offset. Each row is placed this far below the previous rows.
        int tipLabelHeight = 0;

        // Format text with a {0} slot for the sweep number.
        string oldTextTip = Config.instance.GetTextById(36913);

        foreach (var item in listData)
        {
			var goItem = (GameObject)GameObject.Instantiate(goListTemplate);
			goItem.transform.parent = goResult.transform;
			goItem.transform.localPosition = Vector3.zero;
			goItem.transform.localPosition -= new Vector3(0, tipLabelHeight, 0);
			goItem.transform.localScale = Vector3.one;
			goItem.name = string.Format("List{0}", indexList);
			goItem.SetActive(true);

            string textTip = string.Format(oldTextTip, indexList);
            // A sweep that won nothing gets an extra text in red after its tip.
            if (item.Count == 0)
            {
                textTip += ",[ff0000]" + Config.instance.GetTextById(37151);
            }
			goItem.transform.Find("tip").GetComponent<UILabel>().text = textTip;
            goItem.transform.Find("tip").GetComponent<UILabel>().ProcessText();

			var goGridItem = goItem.transform.Find("Grid/Item").gameObject;
			var goGrid = goItem.transform.Find("Grid").gameObject;

            foreach (var goodId in item)
            {
                // One copy of the row's cell template per unit. The copy's name is the item id, so
                // duplicate ids give cells with the same name.
                var goGridItemCopy = (GameObject)GameObject.Instantiate(goGridItem);
                goGridItemCopy.transform.parent = goGrid.transform;
                goGridItemCopy.transform.localPosition = Vector3.zero;
                goGridItemCopy.transform.localScale = Vector3.one;
                goGridItemCopy.name = goodId.ToString();

                var goodsData = BagDataManager.instance.Create<BagGoods>(goodId);
                
                DAtlas.SetSprite(goGridItemCopy.transform.Find("icon").GetComponent<UISprite>(), goodsData.icon);
                DAtlas.SetSprite(goGridItemCopy.transform.Find("frame").GetComponent<UISprite>(), BagGoods.GetIconOfQualityType(goodsData.qualityType));
                // Pieces and souls get an overlay sprite marking their kind. For every other goods
                // type the overlay is hidden.
                if (goodsData.goodsType == BagGoodsType.Piece)
                {
                    goGridItemCopy.transform.Find("piece").gameObject.SetActive(true);
                    DAtlas.SetSprite(goGridItemCopy.transform.Find("piece").GetComponent<UISprite>(), "ui_common_piece");
                }
                else if (goodsData.goodsType == BagGoodsType.Soul)
                {
                    goGridItemCopy.transform.Find("piece").gameObject.SetActive(true);
                    DAtlas.SetSprite(goGridItemCopy.transform.Find("piece").GetComponent<UISprite>(), "ui_common_soul");
                }
                else
                {
                    goGridItemCopy.transform.Find("piece").gameObject.SetActive(false);
                }

                UIDetail.AddListener(goGridItemCopy, () => goodsData.GetInfo());
            }

			// The template cell is removed after it has been cloned and before Reposition, so the
			// grid does not lay it out as an extra item.
			DestroyImmediate(goGridItem);

			goGrid.GetComponent<UIGrid>().Reposition();
            goGrid.GetComponent<UIGrid>().GoToItem(UIGrid.Arrangement.Vertical, 1, goGrid.transform.childCount);

            indexList++;

            // Rows needed for this sweep. For example, 7 items give ceil(7 / 5) = 2 rows, and an
            // empty sweep gives 0 rows.
            int rowNum = Mathf.CeilToInt(item.Count * 1.0f / ItemRowNum);

            float itemH = goGrid.GetComponent<UIGrid>().cellHeight;

            // Adds this row's height to the offset. For example, with cellHeight 100, 2 rows and a
            // tip at y 30, that is 200 - 50 + 30 = 180. The cast to int truncates any fraction.
            tipLabelHeight += (int)(itemH * rowNum - itemH / 2 + goItem.transform.Find("tip").localPosition.y);
        }

        labelTopTitle.text = string.Format("{0} [00FF00]{1}:{2}    {3}:{4}",
            Config.instance.GetTextById(36939),
            Config.instance.GetTextById(33001),
            goldNum,
            Config.instance.GetTextById(33005),
            prestigeNum);
        // listData.Count is the number of sweeps completed. It fills the first slot of the stop
        // text.
        if (stopReason != 0 && passType == PassFightType.TEN_PASS)
        {
            labelsubTitle.text = string.Format(Config.instance.GetTextById(36938), listData.Count, Config.instance.GetTextById(stopReason));
        }
        else
        {
            labelsubTitle.text = string.Empty;
        }
    }

    private void LoadData()
    {
        listData.Clear();
        foreach (var data in DunData.instance.passResultData.sweepRewards)
        {
            listData.Add(new List<int>());
            var selIndex = listData.Count - 1;
            foreach (var item in data.fb_sweep_reward)
            {
                for (int i = 0; i < item.num; i++)
                {
                    listData[selIndex].Add((int)item.item_id);
                }
            }
        }

        // These values are stored here and shown by UpdateData.
        prestigeNum = DunData.instance.passResultData.getPrestige;
        goldNum = DunData.instance.passResultData.getGold;
        stopReason = DunData.instance.passResultData.stopReason;
    }

}
