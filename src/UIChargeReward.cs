/*
 * Shows a list of reward events and the details of the selected one, all read from
 * ActiveRewardData.listActiveData. On open, UpdateDisplay rebuilds the event list with one entry
 * per data item and GetFirstActiveItem picks the starting index. UpdateSelected then highlights
 * that entry and calls SetContent to fill the title, text, time, reward grid and totals. curSel
 * indexes listActiveData, and because each entry is named and placed by its index, it also indexes
 * the event grid's children. Clicking a title changes curSel. Claiming a reward sends a request
 * and refreshes the selection when the request calls back.
 */
using UnityEngine;

public class UIChargeReward : UIWin
{
    UILabel labelTitle;
    UILabel labelTimeKey;
    UILabel labelTime;
    UILabel labelContent;
    GameObject goBntGetReward;
    UIGrid gridRewardClass;
    GameObject goReward;
    UIGrid gridReward;
    UILabel labelCharged;
    UILabel labelCosted;

    /// <summary>
    /// Index of the selected event. UpdateSelected and SetContent assume it is below the count of
    /// listActiveData.
    /// </summary>
    int curSel = 0;

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
    }

    private void InitItem()
    {
        labelTitle = this.transform.Find("Content/title").GetComponent<UILabel>();
        labelTimeKey = this.transform.Find("Content/Time/key").GetComponent<UILabel>();
        labelTime = this.transform.Find("Content/Time/value").GetComponent<UILabel>();
        labelContent = this.transform.Find("Content/Content/value").GetComponent<UILabel>();
        goReward = this.transform.Find("Reward").gameObject;
        gridReward = this.transform.Find("Reward/Grid").gameObject.GetComponent<UIGrid>();
        goBntGetReward = this.transform.Find("Reward/GetReward").gameObject;
        gridRewardClass = this.transform.Find("TypeList").GetComponent<UIGrid>();
        labelCharged = this.transform.Find("chargedValue").GetComponent<UILabel>();
        labelCosted = this.transform.Find("costedValue").GetComponent<UILabel>();

        UIEventListener.Get(goBntGetReward).onClick = OnClickGetReward;

        UIEventListener.Get(this.transform.Find("BtnClose").gameObject).onClick = (go) => { UIManager.Instance().CloseWindow(this); };

    }

    void OnClickGetReward(GameObject go)
    {
        // The request carries the selected index, and the callback reruns UpdateSelected so the
        // button state and content follow the new data.
        MonoSingleton<ActiveRewardData>.instance.ReqeustGetReward(curSel,()=>
        {
            UpdateSelected();
        });
    }

    void UpdateDisplay()
    {
        // The list needs at least one child to clone from; with none, nothing is built.
        if (gridRewardClass.transform.childCount == 0)
        {
            Main.LogError("No Item");
            return;
        }
        // Removes all but the last child; that one becomes the template and is destroyed once the
        // new entries are cloned from it. With no entries it is kept, hidden, for the next rebuild.
        while (gridRewardClass.transform.childCount > 1)
        {
            // DestroyImmediate removes the child at once, so childCount drops inside the loop. A
            // deferred destroy would leave the count unchanged, and the loop would never end.
            GameObject.DestroyImmediate(gridRewardClass.transform.GetChild(0).gameObject);
        }
        GameObject goItem = gridRewardClass.transform.GetChild(0).gameObject;
        for (int i = 0; i < MonoSingleton<ActiveRewardData>.instance.listActiveData.Count; i++)
        {
            GameObject goTitleItem = (GameObject)GameObject.Instantiate(goItem);
            // An inactive event still gets an entry but stays hidden, so child indices keep
            // matching data indices.
            goTitleItem.SetActive(MonoSingleton<ActiveRewardData>.instance.listActiveData[i].isActive);
            // The name is the data index, which OnClickTitle parses back into curSel.
            goTitleItem.name = i.ToString();
            // Setting the parent keeps world values, so scale and position are reset to local
            // defaults before the grid repositions the entries.
            goTitleItem.transform.parent = gridRewardClass.transform;
            goTitleItem.transform.localScale = Vector3.one;
            goTitleItem.transform.localPosition = Vector3.zero;

            goTitleItem.transform.Find("name").GetComponent<UILabel>().text = MonoSingleton<ActiveRewardData>.instance.listActiveData[i].title;
            goTitleItem.transform.Find("over").GetComponent<UISprite>().spriteName = MonoSingleton<ActiveRewardData>.instance.listActiveData[i].overIcon;
            goTitleItem.transform.Find("sel").gameObject.SetActive(false);

            UIEventListener.Get(goTitleItem).onClick = OnClickTitle;
        }
        // With n entries cloned, the grid holds n+1 children, so the template is destroyed. With
        // an empty list it is the only child and is hidden instead.
        if (gridRewardClass.transform.childCount > 1)
            GameObject.DestroyImmediate(goItem);
        else
            goItem.SetActive(false);
        gridRewardClass.Reposition();
    }

    void UpdateSelected()
    {
        Transform tf = gridRewardClass.transform;
        // Returning on an empty list avoids calling GetChild(curSel) on the hidden template and
        // indexing an empty listActiveData in SetContent.
        if (MonoSingleton<ActiveRewardData>.instance.listActiveData.Count == 0)
        {
            return;
        }
        // Every entry is first reset to the unselected look: no marker and text colour
        // (175,125,45)/255. Only the selected entry then gets its marker and yellow text.
        for (int i = 0; i < tf.childCount; i++)
        {
            tf.GetChild(i).Find("sel").gameObject.SetActive(false);
            tf.GetChild(i).Find("name").GetComponent<UILabel>().color = new Color(175f / 255, 125f / 255, 45f / 255);        
        }
        // curSel maps directly to a child index because the template was removed after the
        // rebuild.
        tf.GetChild(curSel).Find("sel").gameObject.SetActive(true);
        tf.GetChild(curSel).Find("name").GetComponent<UILabel>().color = new Color(1, 1, 0);
        
        SetContent();
    }

    void OnClickTitle(GameObject go)
    {
        // The index stored in the entry's name is parsed back; clicking the entry that is already
        // selected does nothing.
        int selIdx = int.Parse(go.name);
        if (selIdx ==curSel)
        {
            return;
        }
        else
        {
            curSel = selIdx;
            UpdateSelected();
        }

    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        UpdateDisplay();
        // Each open restarts the selection at the first active event.
        curSel = GetFirstActiveItem();
        UpdateSelected();
    }

  

    /// <summary>
    /// Rebuilds the list and re-highlights the current curSel instead of resetting it to the first
    /// active event.
    /// </summary>
    public void RefreshData()
    {
        UpdateDisplay();
        UpdateSelected();
    }
    
    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Returns 0 both when entry 0 is active and when no entry is active.
    /// </summary>
    int GetFirstActiveItem()
    {
        for (int i = 0; i < MonoSingleton<ActiveRewardData>.instance.listActiveData.Count; i++)
        {
            if (MonoSingleton<ActiveRewardData>.instance.listActiveData[i].isActive)
            {
                return i;
            }
        }
        return 0;
    }

    void SetContent()
    {
        labelTitle.text = MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].title;

        labelContent.text = MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].content;
        
        labelTime.text = MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].time;
        // An event flagged isForever replaces its time text with a fixed config text, indented
        // with leading spaces.
        if (MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].isForever)
        {
            labelTime.text = "       " + Config.instance.GetTextById(37088);
        }
        // isDisplayReward decides whether the reward area shows at all. isGetable only sets the
        // claim button's enabled state through Utils.SetButtonEanble.
        bool isShowBtnGetReward = MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].isDisplayReward;
        goReward.SetActive(isShowBtnGetReward);
        Utils.SetButtonEanble(goBntGetReward, MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].isGetable);

        // When rewards are hidden, the grid is not rebuilt, so the previous event's entries stay
        // in it but out of sight.
        if(isShowBtnGetReward)
        {
            // Same template-reuse scheme as the event list: keep one child, clone from it, then
            // destroy it, or hide it when nothing was cloned.
            while (gridReward.transform.childCount > 1)
            {
                GameObject.DestroyImmediate(gridReward.transform.GetChild(0).gameObject);
            }
            DynamicAtlas atlas = gridReward.GetComponent<DynamicAtlas>();
            GameObject goItem = gridReward.transform.GetChild(0).gameObject;
            // listRewardTypes and listRewardNum are read at the same index, so listRewardNum needs
            // at least as many items as listRewardTypes.
            for (int i = 0; i < MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].listRewardTypes.Count; i++)
            {
                GameObject goChild = (GameObject)GameObject.Instantiate(goItem);
                goChild.SetActive(true);
                goChild.name = i.ToString();
                goChild.transform.parent = gridReward.transform;
                goChild.transform.localScale = Vector3.one;
                goChild.transform.localPosition = Vector3.zero;
                goChild.transform.Find("num").GetComponent<UILabel>().text = MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].listRewardNum[i].ToString();
				BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].listRewardTypes[i]);
				// If no goods can be created for a reward type, the clone keeps its amount, but
				// its icon, quality and piece marker stay as copied from the template.
				if (goods == null)
				{
					continue;
				}
				atlas.SetSprite(goChild.transform.Find("icon").GetComponent<UISprite>(), goods.icon);
				atlas.SetSprite(goChild.transform.Find("quality").GetComponent<UISprite>(), BagGoods.GetIconOfQualityType(goods.qualityType));
				// Piece and Soul goods get an overlay sprite; all other goods hide it.
				if (goods.goodsType == BagGoodsType.Piece)
				{
					goChild.transform.Find("piece").gameObject.SetActive(true);
					goChild.transform.Find("piece").GetComponent<UISprite>().spriteName = "ui_common_piece";
				}
				else if (goods.goodsType == BagGoodsType.Soul)
				{
					goChild.transform.Find("piece").gameObject.SetActive(true);
					goChild.transform.Find("piece").GetComponent<UISprite>().spriteName = "ui_common_soul";
				}
				else
				{
					goChild.transform.Find("piece").gameObject.SetActive(false);
				}
            }
            if (gridReward.transform.childCount > 1)
                GameObject.DestroyImmediate(goItem);
            else
                goItem.SetActive(false);
            gridReward.Reposition();

        }

        // The charged and spent totals each show, with a fixed text prefix, only when above zero;
        // a zero or negative value hides the label.
        if (MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].chargeNum > 0)
        {
            labelCharged.gameObject.SetActive(true);
            labelCharged.text = "已充值:" + MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].chargeNum;
        }
        else
        {
            labelCharged.gameObject.SetActive(false);
        }

        if (MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].costNum > 0)
        {
            labelCosted.gameObject.SetActive(true);
            labelCosted.text = "已消费:" +MonoSingleton<ActiveRewardData>.instance.listActiveData[curSel].costNum;
        }
        else
        {
            labelCosted.gameObject.SetActive(false);
        }
    }

}
