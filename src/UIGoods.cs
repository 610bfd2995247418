/*
 * Shows a reward window with six goods slots and an optional confirm button, driven by a
 * ShowBagOpenInfo passed when the window opens. OnInit caches the child widgets and slot
 * components, records each slot's starting position and scale, and advances the guide when the
 * opening animation ends. OnOpen merges goods that share an ID, fills the slots, sets the title
 * and tip text, then restores the controls and slot transforms so an earlier confirm animation
 * leaves no trace. Confirm hides the surrounding controls, plays each filled slot's tweeners in
 * turn, and closes the window once every filled slot has finished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGoods : UIWin
{
    UIGoods instance;
    private UILabel title;
    private UILabel tips;

    private Transform root;

    /// <summary>
    /// Num must equal the child count of Goods/Grid: InitGoodsIcon reads exactly this many
    /// children, and SaveInitPos and ResetItemPos log an error and do nothing when the counts
    /// differ.
    /// </summary>
    private const int Num = 6;
    private GoodsItem[] items = new GoodsItem[Num];
    private Vector3[] itemPosArray = new Vector3[Num];
    private Vector3[] itemScaleArray = new Vector3[Num];
    private GameObject btnSure;
    private UILabel btnSureName;
    private UISprite btnSureBg;
    private ShowBagOpenInfo showBagInfo;

    /// <summary>
    /// Number of distinct goods IDs shown. It sets how many slots animate on confirm and how many
    /// stay visible during that animation.
    /// </summary>
    private int dataNum;
    /// <summary>
    /// Counts filled slots whose tweener chain has finished. OnOpen resets it to zero.
    /// </summary>
    private int animNum;

    protected override void OnInit()
    {
        base.OnInit();
        instance = this;
        InitItem();
        InitGoodsIcon();
        // Runs after InitGoodsIcon's grid Reposition, so the stored positions are the laid-out
        // ones.
        SaveInitPos();

        OnPlayOpenAnimEnd = delegate
        {
            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        };
    }

    private void InitItem()
    {
        title = transform.FindChild("Top/Title").GetComponent<UILabel>();
        tips = transform.FindChild("Top/Tips").GetComponent<UILabel>();
        root = transform.FindChild("Goods/Grid");
        GameObject btnClose = transform.FindChild("BtnClose").gameObject;
        btnSure = transform.FindChild("BtnSure").gameObject;
        btnSureBg = btnSure.transform.FindChild("BG").GetComponent<UISprite>();
        btnSureName = btnSure.transform.FindChild("Label").GetComponent<UILabel>();

        UIEventListener.Get(btnClose).onClick = delegate{
            UIManager.Instance().CloseWindow(WinID.UIGoods, false);
        };

        // The close button and the confirm path both close the window and differ only in the flag
        // passed to CloseWindow.
        UIEventListener.Get(btnSure).onClick = delegate{
            // Controls are hidden before the effect starts so they cannot be pressed again while
            // slots animate. The window closes only from PlayEffect's callback, after every filled
            // slot finishes.
            EnableOtherContrls(false);
            PlayEffect(delegate{
                UIManager.Instance().CloseWindow(WinID.UIGoods, true); });
        };
    }

    private void InitGoodsIcon()
    {
        for (int i = 0; i < Num; i++)
        {
            GoodsItem item = root.GetChild(i).GetComponent<GoodsItem>();
            item.Init();
            item.name = i.ToString();
            items[i] = item;
        }
        // The grid is laid out here so that SaveInitPos snapshots the final slot positions.
        root.GetComponent<UIGrid>().Reposition();
    }

    protected override void OnOpen(params object[] args)
    {
        base.OnOpen(args);
        // With no argument, the window keeps whatever showBagInfo and slot content it already had.
        if (args == null || args.Length < 1) return;

        showBagInfo = args[0] as ShowBagOpenInfo;
        if (!showBagInfo.showButton)
            btnSure.SetActive(false);
        else
            btnSure.SetActive(true);
        title.text = Config.Instance.GetTextById(showBagInfo.titleID);
        UpdateGoodsIcon();
        UpdateTop();
        animNum = 0;

        // Undoes the hiding done on confirm, and puts slots back at their saved position and scale
        // after the tweeners may have moved them.
        EnableOtherContrls(true);
        ResetItemPos();
    }

    private void UpdateGoodsIcon()
    {
        // Entries with the same goods ID are summed. For example, [[5,2],[7,1],[5,3]] becomes
        // {5:5, 7:1}, so two slots are filled and dataNum is 2. Null entries and entries shorter
        // than two are skipped, and a null goodsList leaves every slot empty.
        Dictionary<int, int> realList = new Dictionary<int,int>();
        for (int i = 0; showBagInfo.goodsList != null && i < showBagInfo.goodsList.Count;i++ )
        {
            if (showBagInfo.goodsList[i] == null || showBagInfo.goodsList[i].Length < 2) continue;
            int goodsID = showBagInfo.goodsList[i][0];
            int goodsNum = showBagInfo.goodsList[i][1];
            if (realList.ContainsKey(goodsID))
                realList[goodsID] += goodsNum;
            else
                realList[goodsID] = goodsNum;
        }
        dataNum = realList.Count;
        int index = 0;
        // Slots are filled in dictionary enumeration order, one merged entry per slot.
        foreach (KeyValuePair<int, int> item in realList)
        {
            GoodsItem meShow = items[index];
            meShow.Open(this, instance);
            if(index<realList.Count)
            {
                int goodsID = item.Key;
                int goodsNum = item.Value;
                BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsID);
                // When Create returns null, the slot is opened but its display fields keep
                // whatever they held before.
                if(goods != null)
                {
                        meShow.ShowOthers = true;
                    // Piece and Soul goods get a corner sprite; other types hide it.
                    if(goods.goodsType == BagGoodsType.Piece)
                    {
                        meShow.ShowPiece = true;
                        meShow.Piece = "ui_common_piece";
                    }
                    else if (goods.goodsType == BagGoodsType.Soul)
                    {
                        meShow.ShowPiece = true;
                        meShow.Piece = "ui_common_soul";
                    }
                    else
                    {
                        meShow.ShowPiece = false;
                    }
                    meShow.Icon = goods.icon;
                    meShow.Quality = BagGoods.GetIconOfQualityType(goods.qualityType);
                    meShow.Name = BagGoods.GetColorTextOfQualityType(goods.qualityType) + goods.name;
                    // For example, a merged count of 5 is shown as "+5".
                    meShow.Count = String.Format("+{0}", goodsNum);
                    // The tooltip captures goods and calls GetInfo only when the detail view asks
                    // for it.
                    UIDetail.AddListener(meShow.gameObject, delegate {
                        return goods.GetInfo();
                    });
                }
            }
            else
            {
                meShow.ShowOthers = false;
                meShow.Icon = "tubiaodi1";
            }
            index++;
        }
        // The remaining slots are opened as empty placeholders, with their other widgets hidden
        // and a background icon.
        for (int i = index; i < Num; i++)
        {
            GoodsItem meShow = items[i];
            meShow.Open(this, instance);
            meShow.ShowOthers = false;
            meShow.Icon = "tubiaodi1";
        }
    }

    public void UpdateTop()
    {
        title.text = Config.Instance.GetTextById(showBagInfo.titleID);
        // A descID of zero means no tip text.
        if (showBagInfo.descID != 0)
        {
            if (showBagInfo.titleInfoParam == null)
                tips.text = Config.Instance.GetTextById(showBagInfo.descID);
            else
            {
                string str = Config.Instance.GetTextById(showBagInfo.descID);
                // Each placeholder {i} is replaced by titleInfoParam[i].ToString(). For example,
                // "Get {0} x{1}" with params [3, 10] becomes "Get 3 x10".
                for (int i = 0; i < showBagInfo.titleInfoParam.Length; i++)
                {
                    string key = String.Format("{0}{1}{2}", "{", i, "}");
                    str = str.Replace(key, showBagInfo.titleInfoParam[i].ToString());
                }
                tips.text = str;
            }
        }
        else
            tips.text = String.Empty;
        
        btnSureName.text = Config.Instance.GetTextById(showBagInfo.btnNameID);
        // canClick only enables or disables the button. Whether it is shown at all is set in
        // OnOpen from showButton.
        Utils.SetButtonEanble(btnSure, showBagInfo.canClick);
    }

    private void PlayEffect(System.Action recall)
    {
        // Only the first dataNum slots animate. Each slot plays its UITweener components one after
        // another: when one finishes, the callback enables, resets and plays the next. After the
        // last one it calls FinishAnim once for that slot. For example, a slot with three tweeners
        // reports after the third ends.
        for (int i = 0; i < dataNum; i++)
        {
            UITweener[] tweenerArray = items[i].gameObject.GetComponents<UITweener>();
            int tweenerNum = tweenerArray.Length;
            int curTweenerNum = 0;
            // Declared before it is assigned so the lambda can hand itself to the next tweener in
            // the chain.
            UITweener.OnFinished finishRecall = null;
            finishRecall = new UITweener.OnFinished((UITweener obj) =>
            {
                curTweenerNum++;
                if (curTweenerNum < tweenerNum)
                {
                    tweenerArray[curTweenerNum].onFinished = finishRecall;
                    tweenerArray[curTweenerNum].enabled = true;
                    tweenerArray[curTweenerNum].Reset();
                    tweenerArray[curTweenerNum].Play(true);
                }
                else
                {
                    FinishAnim(recall);
                }
            });
            tweenerArray[curTweenerNum].onFinished = finishRecall;
            tweenerArray[curTweenerNum].enabled = true;
            tweenerArray[curTweenerNum].Reset();
            tweenerArray[curTweenerNum].Play(true);
        }
    }

    void FinishAnim(System.Action recall)
    {
        ++animNum;
        // recall runs when animNum reaches dataNum, that is, when the last filled slot finishes.
        if (animNum >= dataNum && recall != null)
            recall();
    }

    void SaveInitPos()
    {
        GameObject grid = transform.Find("Goods/Grid").gameObject;
        if (grid.transform.childCount != Num)
        {
            Main.LogError("Wrong item num");
            return;
        }
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            // Stored by child index; ResetItemPos writes the values back in the same order.
            itemPosArray[i] = grid.transform.GetChild(i).transform.localPosition;
            itemScaleArray[i] = grid.transform.GetChild(i).transform.localScale;
        }
    }

    void ResetItemPos()
    {
        GameObject grid = transform.Find("Goods/Grid").gameObject;
        if (grid.transform.childCount != Num)
        {
            Main.LogError("Wrong item num");
            return;
        }
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).transform.localPosition = itemPosArray[i];
            grid.transform.GetChild(i).transform.localScale = itemScaleArray[i];
        }
    }

    void EnableOtherContrls(bool bEnable)
    {
        transform.Find("BG2").gameObject.SetActive(bEnable);
        transform.Find("BtnClose").gameObject.SetActive(bEnable);
        transform.Find("BtnSure").gameObject.SetActive(bEnable);
        transform.Find("Top").gameObject.SetActive(bEnable);
        // While disabled, soft clipping on the Goods panel is turned off, so slots moving outside
        // the panel are not cut off.
        transform.Find("Goods").gameObject.GetComponent<UIPanel>().clipping = bEnable ? UIDrawCall.Clipping.SoftClip : UIDrawCall.Clipping.None;
        GameObject grid = transform.Find("Goods/Grid").gameObject;
        for(int i = 0; i < grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).Find("Objs/Count").gameObject.SetActive(bEnable);
            grid.transform.GetChild(i).Find("Objs/Name").gameObject.SetActive(bEnable);
            // Each slot shows its lingqu object only while disabled. Its particles are cleared
            // each time so they start fresh.
            grid.transform.GetChild(i).Find("lingqu").gameObject.SetActive(!bEnable);
            grid.transform.GetChild(i).Find("lingqu/tw_01").gameObject.GetComponent<ParticleSystem>().Clear();
            // Every slot is reactivated first. When disabling, slots from index dataNum upward are
            // then hidden, so only filled slots remain visible during the effect.
            grid.transform.GetChild(i).gameObject.SetActive(true);
            if (!bEnable && i >= dataNum)
            {
                grid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
