/*
 * Runs the hero summon window. The player chooses friendship-point summoning or diamond summoning,
 * and there is also a gold single draw; the window shows prices, how many draws the player can
 * afford and a free-draw countdown, and sends summon requests. OnInit caches UI nodes, wires
 * listeners, reads prices and then selects diamond mode. OnOpen recomputes the free-draw timer,
 * applies the requested mode and enters the shared ModelView scene. A click passes cooldown,
 * HeroDataManager.CheckAdd and currency checks before ReqSummon; OnSummonRet turns the reply into
 * icon slots and plays the one- or ten-slot sequencer while input is locked.
 */
using System;
using System.Collections.Generic;
using Net;
using UnityEngine;
using ProtoBuf;
using UnityEngine.UI;
using USpeedUI;
using UnityEngine.Assertions;
using USpeedUI.UWEffects;
using Utility;
using System.Linq;

/// <summary>
///  英雄召唤界面
/// </summary>
public class UIHeroSummon : UIWin
{
    /// <summary>
    /// Number of star sprites InitStars prepares and UpdateStarIcons paints; it also sizes starPic.
    /// </summary>
    private const int StarNum = 6;

    /// <summary>
    /// Initial size of the ten-draw slot array, which InitItems replaces; also passed as the last
    /// argument of the ten-draw level lookup in OnClickSummon.
    /// </summary>
    private const int Num = 10;
	/// <summary>
	/// Length of one free-draw period, in the same units as the elapsed time in timeToFree; elapsed
	/// time divided by it gives the number of free draws stored up.
	/// </summary>
	private int threeDaySecond = 144000;
    private GameObject btnPay;

    private UILabel freeTime;

    /// <summary>
    /// Elapsed time since the last free summon as computed by ShowFreeSummonTime or UpdateData,
    /// never below 0; UpdateTimes divides it by threeDaySecond.
    /// </summary>
    private int timeToFree;
    /// <summary>
    /// Only a changed value does anything, so assigning the current value leaves the countdown
    /// label untouched. Values of 0 or less clamp to 0 and blank the label in red; positive values
    /// show the time left until the next period boundary.
    /// </summary>
    private int FreeTime
    {
        get { return timeToFree; }
        set
        {
            if (value != timeToFree)
            {
                timeToFree = value;

                if (value <= 0)
                {
                    timeToFree = 0;
                    freeTime.text = string.Empty;
                    freeTime.color = Color.red;
                }
                else
                {
                    freeTime.color = Color.white;
					// Example: timeToFree 171200 and threeDaySecond 144000 give a remainder of
					// 27200, so the label shows FormatTime(116800).
					int surplusFreeTime = timeToFree % threeDaySecond;
					freeTime.text = string.Format("{0}", Utils.FormatTime(threeDaySecond - surplusFreeTime));
                }

            }
        }
    }

    private GameObject nameRoot;

    private UILabel heroName;

    /// <summary>
    /// Currency name appended to the cost labels; UpdateTimes sets it again on every refresh for
    /// the active mode.
    /// </summary>
    private string unitStr = string.Empty;

    /// <summary>
    /// Stays None until OnInit assigns Diamond through CurrentType; UpdateTimes and OnClickSummon
    /// both branch on it.
    /// </summary>
    private HeroSummon currentType = HeroSummon.None;

    private Vector3 STAR_POS = new Vector3(0f, 240f, 0f);

    //    本次召唤获得的英雄
    private List<Hero> heroList = new List<Hero>();

    private GameObject btnOne;

    private GameObject btnTen;

    private GameObject btnOneGold;

    private GameObject btnExchange;

    private GameObject btnPreView;

    private GameObject btnDOne;

    private UILabel oneGoldTimes;

    private GameObject btnClose;

    private Animation startAmin;

    private UILabel oneCost;

    private UILabel tenCost;

    private UILabel oneDiamontCost;

    private UILabel lFriendshipCount;

    private UILabel summonLabel;
    private int summonConut = 0;
    /// <summary>
    /// The setter rewrites the label even when the count is unchanged, so assigning the same value
    /// still refreshes it; summonLabel must already be cached by InitItems.
    /// </summary>
    public int SummonCount
    {
        get
        {
            return summonConut;
        }
        set
        {
            if (summonConut != value)
            {
                summonConut = value;
            }
            summonLabel.text = Config.instance.GetTextById(37041) + ":" + summonConut.ToString();
        }
    }
    private UILabel friendLabel;
    private UILabel friendTiele;
    private int friendCount = 0;
    /// <summary>
    /// Same pattern as SummonCount: the label is refreshed on every assignment, so friendLabel must
    /// be cached first.
    /// </summary>
    public int FriendCount
    {
        get
        {
            return friendCount;
        }
        set
        {
            if (friendCount != value)
            {
                friendCount = value;
            }
            friendLabel.text = friendCount.ToString();
        }
    }

    private UILabel oneTimes;

    private UILabel tenTimes;

    private UILabel oneDTimes;

    /// <summary>
    /// Whole free-draw periods stored up. Only the diamond branch of UpdateTimes writes it;
    /// OnClickSummon reads it to send a diamond single request without charging diamonds.
    /// </summary>
    private int freeTimes;

    /// <summary>
    /// Handler for EN_FRIEND_SHIP. FriendCount is updated even while the window is inactive. The
    /// current/limit label and the draw counts are refreshed only while it is active; the limit
    /// comes from the VIP privileges row for the player's vip_level.
    /// </summary>
    private void OnFriendShipUpdate(object o)
    {
        FriendCount = MonoSingleton<FriendDataManager>.instance.FriendShip;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        lFriendshipCount.text = string.Format("{0}/{1}",
            MonoSingleton<FriendDataManager>.instance.FriendShip,
            Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level, PID.FriendValueLimit));

        UpdateTimes();
    }

    #region Event Handlers

    /// <summary>
    /// Recomputes the currency labels and affordable draw counts for the current mode. It doubles
    /// as the EN_LEAGUE_ATTRIBUTE_CHANGE handler, so its argument is optional and ignored. All
    /// counts use integer division by prices loaded in OnInit, so those prices must be read before
    /// the first call.
    /// </summary>
    private void UpdateTimes(object o = null)
    {
        //召唤一次
        int countOne = 0;

        //召唤十次
        int countTen = 0;

        if (currentType == HeroSummon.Friend)
        {
            unitStr = "友情点";
            //有多少友情点,可以召唤几次
            int friendCount = MonoSingleton<FriendDataManager>.Instance().FriendShip;
            // Example: with 250 friendship points and prices of 10 and 100, countOne is 25 and
            // countTen is 2.
            countOne = friendCount / oneFCost;
            countTen = friendCount / tenFCost;

            oneCost.text = oneFCost.ToString() + unitStr;
            oneDiamontCost.text = oneFCost.ToString() + unitStr;
            tenCost.text = tenFCost.ToString() + unitStr;

            NGUITools.SetActive(friendLabel.gameObject, true);
            NGUITools.SetActive(friendTiele.gameObject, true);
            
        }
        else
        {
            NGUITools.SetActive(friendLabel.gameObject, false);
            NGUITools.SetActive(friendTiele.gameObject, false);

            unitStr = BagGoods.GetItemNameByID(600002);

            int diamond = MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.diamond;

            // Only this branch sets the one-draw cost labels and countOne for diamonds. When
            // timeToFree is 0, freeTimes is 0 and the diamond cost and count are shown.
            if (timeToFree >= 0)
            {
				// Example: timeToFree 300000 with a period of 144000 gives freeTimes 2, so the
				// single button shows text 30521 instead of a price and the count is 2. Ten or
				// more stored draws cap countOne at 10.
				freeTimes = timeToFree / threeDaySecond;
                if (freeTimes >= 1)
                {
                    oneDiamontCost.text = Config.instance.GetTextById(30521);
                    if (freeTimes >= 10)
                    {
                        countOne = 10;
                    }
                    else
                    {
                        countOne = freeTimes;
                    }
                }
                else
                {
                    oneCost.text = oneDCost.ToString() + unitStr;
                    oneDiamontCost.text = oneDCost.ToString() + unitStr;
                    countOne = diamond / oneDCost;
                }               
            }

            // In this branch the ten-draw count is always priced in diamonds, whatever free draws
            // exist.
            countTen = diamond / tenDCost;
            tenCost.text = tenDCost.ToString() + unitStr;

            // Every non-friend refresh shows the gold single button and prices it using the item
            // name for id 600001. The affordable count is gold divided by oneGCost, shown as "99+"
            // above 99.
            NGUITools.SetActive(btnOneGold, true);
            btnOneGold.transform.FindChild("cost").GetComponent<UILabel>().text = oneGCost.ToString() + BagGoods.GetItemNameByID(600001);
            int gold = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.gold;
            int times = gold / oneGCost;
            oneGoldTimes.text = times.ToString();
            oneGoldTimes.text = times > 99 ? "99+" : times.ToString();
        }

        // Counts above 99 display as "99+", for example 150 becomes "99+". Both single-draw labels
        // get the same count because each mode shows only one of btnOne and btnDOne.
        oneDTimes.text = countOne > 99 ? "99+" : countOne.ToString();

        oneTimes.text = countOne > 99 ? "99+" : countOne.ToString();

        tenTimes.text = countTen > 99 ? "99+" : countTen.ToString();


    }
    #endregion

    /// <summary>
    /// Write-only property. Any assignment, even of the same mode, reapplies the check marks and
    /// button visibility and then calls UpdateTimes. Friend mode shows btnOne, oneCost and the
    /// friend tip; any other mode shows btnDOne, oneDiamontCost, the gold button and the free-time
    /// label. The nodes cached by InitItems must exist first.
    /// </summary>
    public HeroSummon CurrentType
    {
        set
        {
            currentType = value;

            if (currentType == HeroSummon.Friend)
            {
                diamondCheck.enabled = false;
                goldCheck.enabled = false;
                friendshipCheck.enabled = true;
                tipFriend.SetActive(true);
                NGUITools.SetActive(freeTime.gameObject, false);
                NGUITools.SetActive(btnOne, true);
                NGUITools.SetActive(btnDOne, false);
                NGUITools.SetActive(btnOneGold, false);
                NGUITools.SetActive(oneCost.gameObject, true);
                NGUITools.SetActive(oneDiamontCost.gameObject, false);

            }
            else
            {
                NGUITools.SetActive(btnOne, false);
                NGUITools.SetActive(btnDOne, true);
                NGUITools.SetActive(btnOneGold, true);
                NGUITools.SetActive(oneCost.gameObject, false);
                NGUITools.SetActive(oneDiamontCost.gameObject, true);
                diamondCheck.enabled = true;
                friendshipCheck.enabled = false;
                goldCheck.enabled = false;
                tipFriend.SetActive(false);
                NGUITools.SetActive(freeTime.gameObject, true);
            }
            UpdateTimes();
        }
    }

    #region View

    private UISprite diamondCheck;

    private UISprite friendshipCheck;

    private UISprite goldCheck;

    private GameObject tipFriend;

    #endregion

    #region private attribues

    /// <summary>
    /// 好友召唤第一次消耗友情点数量
    /// </summary>
    private int oneFCost;

    /// <summary>
    /// 好友召唤第二次消耗友情点数量
    /// </summary>
    private int tenFCost;

    /// <summary>
    /// 钻石召唤第一次消耗钻石数量
    /// </summary>
    private int oneDCost;

    /// <summary>
    /// 钻石召唤第二次消耗钻石数量
    /// </summary>
    private int tenDCost;

    /// <summary>
    ///  金币召唤第一次消耗金币数量
    /// </summary>
    private int oneGCost;

    /// <summary>
    /// 金币召唤第二次消耗金币数量
    /// </summary>
    private int tenGCost;

    /// <summary>
    /// Container whose SummonItem children become goodsItemTen in InitItems.
    /// </summary>
    private GameObject hero_10;

    /// <summary>
    /// Container whose SummonItem children become goodsItemOne in InitItems.
    /// </summary>
    private GameObject hero_1;

    private GameObject heroFont;

    private GameObject heroBack;

    /// <summary>
    /// InitItems replaces this with the SummonItem components under hero_10, so its length is that
    /// child count rather than Num.
    /// </summary>
    private SummonItem[] goodsItemTen = new SummonItem[Num];

    private SummonItem[] goodsItemOne = new SummonItem[1];

    /// <summary>
    /// PlaySummonSeq activates only the sequencer it plays: this one for multi-item results and
    /// seqOne for single ones.
    /// </summary>
    private USSequencer seqTen;

    private USSequencer seqOne;

    #endregion

    private int CDTime;

    private UISwitchPage heroIcons;

    /// <summary>
    /// Shows or hides the icon strip and restarts its slide tween when shown. Enabling also
    /// installs wrap-around Next and Prev browsing on the current ModelView and turns swiping on.
    /// Disabling only turns swiping off and leaves the callbacks in place.
    /// </summary>
    private bool HeroIconsEnabled
    {
        set
        {
            heroIcons.transform.parent.gameObject.SetActive(value);

            if (value)
            {
                var tp = heroIcons.transform.parent.GetComponent<TweenPosition>();
                if (tp)
                {
                    tp.Reset();
                    tp.Play(true);
                }
            }

            var mv = ModelView.Current;

            if (value)
            {
                mv.OnNext =
                    (firstTime) =>
                    {
                        if (!heroIcons) return null;
                        // IndexOf gives -1 when the shown hero is not in heroList, so Next starts
                        // at 0. Example: 10 heroes, 5 per page, at index 9: the next index 10
                        // wraps to 0 and page 0 is shown.
                        int index = heroList.IndexOf(ModelView.Current.CurHero);
                        if (++index >= heroList.Count) index = 0;

                        var pn = index / heroIcons.itemCountPerPage;
                        heroIcons.GoToPage(pn);

                        var hero = heroList[index];
                        if (hero != null) Utils.PlayEffectSound(Main.audio, hero.templateID.ToString());

                        return hero;
                    };
                mv.OnPrev =
                    () =>
                    {
                        if (!heroIcons) return null;
                        int index = heroList.IndexOf(ModelView.Current.CurHero);
                        // Prev wraps from the first hero to the last. Example: 10 heroes, 5 per
                        // page, at index 0: the index becomes 9, on page 9/5 = 1.
                        if (--index < 0) index = heroList.Count - 1;

                        var pn = index / heroIcons.itemCountPerPage;
                        heroIcons.GoToPage(pn);

                        var hero = heroList[index];
                        if (hero != null) Utils.PlayEffectSound(Main.audio, hero.templateID.ToString());

                        return hero;
                    };

                mv.SwipeEnabled = true;
            }
            else
            {
                mv.SwipeEnabled = false;
            }
        }
    }

    /// <summary>
    /// Hides the base InitPage with new. It hooks slot binding and hides the strip until DoSummon
    /// enables it for multi-hero results.
    /// </summary>
    private new void InitPage()
    {
        heroIcons.Init();

        heroIcons.OnItemLoad = OnItemLoad;

        heroIcons.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Model-changed callback used both by ModelView.OnCurModelChanged and by the SetModel calls in
    /// this window.
    /// </summary>
    private void OnModelChanged(Model model)
    {
        UpdateHeroInfo();
        Utils.PlayAttackAnim(model);
    }


    /// <summary>
    /// Takes the hero currently shown in summon view, selects its icon by onlyID and writes its
    /// coloured name. A quality bonus " + N" is appended only when QualityPerformance is above 0.
    /// </summary>
    private void UpdateHeroInfo()
    {
        nameRoot.SetActive(true);

        var hero = ModelView.Current.GetCurHero(ModelViewType.Summon);

        heroIcons.SelectItem = hero.onlyID;

        string qua = hero.QualityPerformance <= 0 ? string.Empty : " + " + hero.QualityPerformance;

        //召唤英雄，没有获英雄碎片的，可以获得相同的紫色/小伙伴的知识卡片，这些碎片要拼出一个英雄才能开启升级等功能！	
        if (hero.ID / 100000 == 4)
        {
            heroName.text =
                string.Format("{0}{1}{2}",
                              BagGoods.GetColorTextOfQualityType(hero.qualityType),
                              hero.name,
                              qua);
        }
        else
        {
            heroName.text =
                    string.Format("{0}{1}{2}-{3}",
                        BagGoods.GetColorTextOfQualityType(hero.qualityType),
                        hero.name,
                        qua,
                        Config.instance.GetTextById(13003));
        }
    }

    /// <summary>
    /// Binds one strip slot. It skips data that is not a Hero and slots without a HeroIconItem.
    /// Piece is set for any hero ID outside the 4xxxxx range. Clicking the slot shows that hero's
    /// model, which then calls OnModelChanged.
    /// </summary>
    private void OnItemLoad(WinItem item, object data)
    {
        HeroIconItem iconItem = item.GetComponent<HeroIconItem>();
        var hero = data as Hero;

        if (hero == null) return;

        if (iconItem == null) return;

        iconItem.Open(this);

        iconItem.Icon = hero.icon;

        iconItem.Quality = BagGoods.GetIconOfQualityType(hero.qualityType);

        iconItem.Profession = BagGoods.GetProfessionIcon(hero.Profession);

        iconItem.ID = hero.onlyID;

        if (hero.ID / 100000 == 4)          //是不是卡包
        {
            iconItem.QualityNum = hero.QualityPerformance > 0 ? string.Format("+{0}", hero.QualityPerformance) : string.Empty;
            iconItem.Piece = false;
        }
        else
        {
            iconItem.QualityNum = string.Empty;
            iconItem.Piece = true;
        }

        // onClick is assigned, not added, so rebinding a reused slot replaces its previous
        // handler.
        UIEventListener.Get(iconItem.gameObject).onClick =
            click =>
            {
                ModelView.Current.SetModel(ModelViewType.Summon, hero, OnModelChanged);
                ModelView.Current.ShowModel(ModelViewType.Summon);
            };
    }

    #region falsh falsh model

    #region ui

    UISprite[] starPic = new UISprite[StarNum];

    Transform starRoot;

    /// <summary>
    /// The loop reads children by index after Utils.CopyFixNumChild, so starRoot must end up with
    /// at least StarNum children. Each is renamed to its index before the grid is repositioned.
    /// </summary>
    void InitStars()
    {
        Utils.CopyFixNumChild(starRoot, StarNum);
        for (int i = 0; i < StarNum; i++)
        {
            starPic[i] = starRoot.GetChild(i).GetComponent<UISprite>();
            starPic[i].name = i.ToString();
        }

        starRoot.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Example: qualityType 3 paints stars 0 to 2 with "xingxing4" and stars 3 to 5 with
    /// "xingxing5".
    /// </summary>
    void UpdateStarIcons(Hero hero)
    {
        //显示星星
        int qua = (int)hero.qualityType;
        for (int s = 0; s < StarNum; s++)
        {
            if (s < qua)
            {
                starPic[s].spriteName = "xingxing4";
            }
            else
            {
                starPic[s].spriteName = "xingxing5";
            }
        }

    }

    #endregion

    #endregion

    #region falsh hero fly

    /// <summary>
    /// Response callback passed to every ReqSummon. heroList is cleared first, so an empty reply
    /// shows tip 37058 and leaves it empty. Draw counts are refreshed before the animations because
    /// the currency has changed. Exactly one item uses the single-slot layout and seqOne; any other
    /// count uses the ten-slot layout. Exceptions are logged, not rethrown.
    /// </summary>
    void OnSummonRet(HeroEraProto.ClientLotteryToC lottery)
    {
        try
        {
            if (lottery == null) return;

            List<int[]> goods = new List<int[]>();
            heroList.Clear();

            List<HeroEraProto.LotteryItem> res = lottery.items;
            if (res.Count < 1)
            {
                UITipManager.Instance().ShowTip(37058);  //英雄列表为空
                return;
            }

            UpdateTimes();

            for (int j = 0; j < res.Count; j++)
            {
                // Each pair is [item_id, num], the layout UpdateGoodsIcon reads.
                int[] itemInfo = new int[2];
                itemInfo[0] = res[j].item_id;
                itemInfo[1] = res[j].num;
                goods.Add(itemInfo);
            }

            if (res.Count == 1)
            {
                PlaySummonSeq(false, goodsItemOne, goods, seqOne);
            }
            else
            {
                PlaySummonSeq(true, goodsItemTen, goods, seqTen);
            }

            PlayHeroModelSeq();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Holds the PlaySeq input lock until the sequencer finishes or setup throws. The order
    /// matters: UpdateGoodsIcon fills the icons and listHeroGot first, then every slot is scaled to
    /// zero, animations are re-enabled, and only then does the sequence start.
    /// </summary>
    private void PlaySummonSeq(bool isTen, SummonItem[] summonItem, List<int[]> goodsList, USSequencer seq)
    {
        try
        {
            Main.Instance().MsgWaitingCollider(Main.LockKey.PlaySeq, true);

            NGUITools.SetActive(seqTen.gameObject, isTen);
            NGUITools.SetActive(seqOne.gameObject, !isTen);

            UpdateGoodsIcon(summonItem, goodsList);
            ResetGoodsItemScale();

            OpenAnim();

            // On completion: bag effects are turned back on, the lock is released, ReslveTipQueue
            // is set, a one-shot OnHeroEffectPlayed is installed that advances the guide and then
            // clears itself, and a new-hero effect plays for each hero ID collected.
            SequencerPlay.PlaySeq(seq, delegate
            {
                BagDataManager.EnableEffects = true;
                Main.Instance().MsgWaitingCollider(Main.LockKey.PlaySeq, false);

                MonoSingleton<HeroDataManager>.Instance().ReslveTipQueue = true;

                Utils.OnHeroEffectPlayed =
                    delegate
                    {
                        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);

                        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);

                        MonoSingleton<GuideMgr>.instance.FormationTip();

                        Utils.OnHeroEffectPlayed = null;
                    };

                for (int i = 0; i < listHeroGot.Count; i++)
                {
                    Utils.Instance.PlayNewHeroEffect(listHeroGot[i]);
                }
            });
        }
        catch (Exception ex)
        {
            // Releasing the lock here stops a failed setup from leaving input blocked.
            Main.LogError(ex.ToString());
            Main.Instance().MsgWaitingCollider(Main.LockKey.PlaySeq, false);
        }
    }

    /// <summary>
    /// Hero IDs from the latest result. UpdateGoodsIcon fills it and the sequence completion reads
    /// it, so the icons must be filled before the sequence ends.
    /// </summary>
    private List<int> listHeroGot = new List<int>();

    /// <summary>
    /// 显示召唤图片
    /// </summary>
    /// <param name="items">召唤物品图标</param>
    /// <param name="goodsList">物品id与数量</param>
    private void UpdateGoodsIcon(SummonItem[] items, List<int[]> goodsList)
    {
        if (goodsList == null) return;

        int goodsCount = 0;

        listHeroGot.Clear();

        for (int k = 0; k < goodsList.Count; k++)
        {
            int goodsId = goodsList[k][0];
            int goodsNum = goodsList[k][1];
            SummonItem item = items[k];

            item.Open(this, this);

            // Create returning null leads to the placeholder icon "tubiaodi1" with the extra parts
            // hidden.
            BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(goodsId);
            if (goods != null)
            {
                item.profession.gameObject.SetActive(false);
                item.ShowOthers = true;

                // Piece and Soul share one layout and differ only in the overlay sprite. They and
                // the default case attach a detail tooltip; heroes get a click that opens
                // UIHeroShow instead.
                if (goods.goodsType == BagGoodsType.Piece)
                {
                    item.ShowPiece = true;

                    item.Piece = "ui_common_piece";

                    UIDetail.AddListener(item.gameObject, () => { return goods.GetInfo(); });
                }
                else if (goods.goodsType == BagGoodsType.Soul)
                {
                    item.ShowPiece = true;

                    item.Piece = "ui_common_soul";

                    UIDetail.AddListener(item.gameObject, () => { return goods.GetInfo(); });
                }
                else if (goods.goodsType == BagGoodsType.Hero)
                {
                    item.ShowPiece = false;

                    Hero hero = goods as Hero;

                    item.profession.gameObject.SetActive(true);
                    item.Profession = BagGoods.GetProfessionIcon(hero.Profession);

                    UIEventListener.Get(item.gameObject).onClick = (go) =>
                    {
                        // The UIHeroShow mode depends on whether this template is in openHeroList.
                        if (MonoSingleton<HelperDataManager>.instance.openHeroList.Contains(hero.templateID))
                            UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, hero, UIHeroShowType.HeroMapShow);
                        else
                            UIManager.Instance().OpenWindow(WinID.UIHeroShow, null, hero, UIHeroShowType.HeroMapHide);
                    };

                    listHeroGot.Add(hero.ID);
                }
                else
                {
                    item.ShowPiece = false;

                    UIDetail.AddListener(item.gameObject, () => { return goods.GetInfo(); });
                }

                item.Icon = goods.icon;

                item.Quality = BagGoods.GetIconOfQualityType(goods.qualityType);

                // 1 or more
                if (goodsNum > 1) { item.Count = goodsNum.ToString(); }
                else { item.Count = string.Empty; }

            }
            else
            {
                item.ShowOthers = false;
                item.Icon = "tubiaodi1";
            }

            goodsCount++;
        }
    }

    #endregion

    #region Falsh hero model

    /// <summary>
    /// Model ID derived from the player's league_icon; it names the sequencer "Seq{id}" and the
    /// timeline container "Timelinesfor{id}".
    /// </summary>
    int heroModelId = 0;

    Transform heroModelTran;

    /// <summary>
    /// Finds the "Summon" anchor and recomputes heroModelId on every call. It spawns only when the
    /// anchor has no children, so a model already under it is kept. The Spawn lock is held until
    /// the spawn callback runs.
    /// </summary>
    void SetModel()
    {
        var mv = ModelView.Current;
        //请求模型      
        heroTransParent = mv.transform.Find("Summon");
        int imageId = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.league_icon;
        heroModelId = CPlayerDataManger.GetPlayerModelID(imageId);
        // just get once
        if (heroTransParent.childCount == 0)
        {
            Main.instance.MsgWaitingCollider(Main.LockKey.Spawn, true);
            // The callback puts the model on the hero layer at the anchor's origin with unit
            // scale, plays idleB and caches the transform for OnHeroSeqStarted.
            Model.Spawn(heroModelId, heroTransParent, GamePoolType.Common, delegate(Model go)
            {
                Main.instance.MsgWaitingCollider(Main.LockKey.Spawn, false);
                heroModelTran = go.transform;
                go.SetLayer(Utils.LayerHero);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.animation.Play("idleB");

            });

        }
    }

    Transform heroTransParent;

    USSequencer seqGetHero;
    /// <summary>
    /// Looked up lazily and cached once found. A null result is not cached, so later reads try
    /// again.
    /// </summary>
    public USSequencer SeqGetHero
    {
        get
        {
            if (seqGetHero == null)
            {
                ModelView mv = ModelView.Current;

                if (mv != null)
                {
                    var tf = mv.transform.Find("SeqGetHero");

                    if (tf == null) return null;

                    seqGetHero = tf.GetComponent<USSequencer>();
                }
            }

            return seqGetHero;
        }
    }

    /// <summary>
    /// Needs heroTransParent from SetModel, which runs in the ModelView.Enter callback of OnOpen.
    /// Example: heroModelId 1203 plays "Seq1203" under that anchor.
    /// </summary>
    void PlayHeroModelSeq()
    {
        if (heroTransParent == null)
        {
            Main.LogError("ModelParentTrans is not found!");
            return;
        }

        SequencerPlay.PlaySeq(string.Format("Seq{0}", heroModelId), "@", GamePoolType.Temp, heroTransParent, delegate
        {
        }, OnHeroSeqStarted);
    }

    /// <summary>
    /// Binds the "Timelinesfor{heroModelId}" container to the spawned player model; if no container
    /// has that name, nothing is bound.
    /// </summary>
    void OnHeroSeqStarted(USSequencer seq)
    {
        // move to seq target location       
        Transform trans = seq.transform.FindChild(string.Format("Timelinesfor{0}", heroModelId));
        if (trans != null)
        {
            USTimelineContainer con = trans.GetComponent<USTimelineContainer>();
            con.AffectedObject = heroModelTran;
        }
    }

    #endregion

    #region Falsh hero get


    /// <summary>
    /// Shows the first hero with the reveal sequence. The name stays hidden until UpdateHeroInfo
    /// runs after a delay of 3. While SeqGetHero plays, the model is hidden and containers with
    /// Index 5 drive its transform; on finish the model is shown and the lock released. Without
    /// SeqGetHero the model is shown at once. The camera turns static immediately, not inside the
    /// callback.
    /// </summary>
    void PlayHeroSummonGetOnce()
    {
        nameRoot.SetActive(false);

        ModelView mv = ModelView.Current;

        mv.SetModel(ModelViewType.Summon, heroList[0], (model) =>
        {
            Utils.Instance.DelayCall(3, UpdateHeroInfo);

            if (SeqGetHero == null)
            {
                mv.ShowModel(ModelViewType.Summon);
                return;
            }

            Main.Instance().MsgWaitingCollider(Main.LockKey.PlaySeq, true);
            SeqGetHero.Stop();
            SeqGetHero.gameObject.SetActive(true);
            model.gameObject.SetActive(false);

            var tCons = SeqGetHero.GetComponentsInChildren<USTimelineContainer>();
            for (int i = 0; i < tCons.Length; ++i)
            {
                if (tCons[i].Index == 5)
                {
                    tCons[i].AffectedObject = model.transform;
                }
            }

            SeqGetHero.PlaybackFinished = delegate
            {
                mv.ShowModel(ModelViewType.Summon);

                Main.Instance().MsgWaitingCollider(Main.LockKey.PlaySeq, false);
            };
            SeqGetHero.Play();
        });

        Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;
    }
    #endregion


    /// <summary>
    /// Schedules DoSummon 1.5 before the end of SeqSummon. Example: a duration of 4 gives a delay
    /// of 2.5.
    /// </summary>
    void PlayHeroSummonMagic()
    {
        SequencerPlay.PlaySysSeq("SeqSummon", null, Main.instance.transform, null, seq =>
        {
            float durationAfterTransition = seq.Duration - 1.5f;
			Invoke("DoSummon", durationAfterTransition);
        });
    }

    /// <summary>
    /// The strip appears only for more than one hero, while heroList[0] is always shown, so
    /// heroList must not be empty. CancelInvoke drops any other pending DoSummon.
    /// </summary>
    void DoSummon()
    {
        if(heroList.Count>1)
        {
            HeroIconsEnabled = true;

            heroIcons.SetData(heroList);
            heroIcons.Open(this);
        }
        var mv = ModelView.Current;
        mv.SetModel(ModelViewType.Summon, heroList[0], OnModelChanged);
        mv.ShowModel(ModelViewType.Summon);
        Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;
        CancelInvoke("DoSummon");
    }

    #region Editor Codes

    /// <summary>
    /// Order matters: InitItems must run before InitListeners and CurrentType, since both use the
    /// cached nodes. The prices must be read before CurrentType, because its UpdateTimes divides by
    /// them. The shop info request comes last.
    /// </summary>
    protected override void OnInit()
    {
        InitItems();
        InitListeners();

        oneFCost = Config.Instance.GetColumn<int>(Config.Table.Price, 129, 0, PID.Price);
        tenFCost = Config.Instance.GetColumn<int>(Config.Table.Price, 130, 0, PID.Price);
        oneDCost = Config.Instance.GetColumn<int>(Config.Table.Price, 112, 0, PID.Price);
        tenDCost = Config.Instance.GetColumn<int>(Config.Table.Price, 113, 0, PID.Price);
        oneGCost = Config.Instance.GetColumn<int>(Config.Table.Price, 137, 1, PID.Price);

        //默认显示钻石召唤
        CurrentType = HeroSummon.Diamond;

        InitPage();

        MonoSingleton<ShopDataManager>.Instance().RequstShopInfo();
    }

    /// <summary>
    /// Resolves fixed prefab paths. A missing node makes Find return null, and the chained call
    /// then throws during init.
    /// </summary>
    void InitItems()
    {
        diamondCheck = transform.Find("Panel/TopLeft/Use/DiamondCheck").GetComponent<UISprite>();
        tipFriend = transform.Find("Panel/Bottom/tipFriend").gameObject;
        friendshipCheck = transform.Find("Panel/TopLeft/Use/FriendShipCheck").GetComponent<UISprite>();
        goldCheck = transform.Find("Panel/TopLeft/Use/GoldCheck").GetComponent<UISprite>();

        btnExchange = transform.Find("Panel/TopRight/btnExchange").gameObject;

        btnPay = transform.Find("Panel/TopLeft/btnPay").gameObject;

        btnPreView = transform.Find("Panel/TopRight/btnPreView").gameObject;

        btnOne = transform.Find("Panel/Bottom/btnOne").gameObject;
        oneTimes = btnOne.transform.Find("lblTimes").GetComponent<UILabel>();

        btnDOne = transform.Find("Panel/Bottom/btnDOne").gameObject;
        oneDTimes = btnDOne.transform.Find("lblTimes").GetComponent<UILabel>();

        oneCost = transform.Find("Panel/Bottom/oneCost").GetComponent<UILabel>();
        oneDiamontCost = transform.Find("Panel/Bottom/oneDiaCost").GetComponent<UILabel>();

        btnOneGold = transform.Find("Panel/Bottom/btnOneGold").gameObject;
        oneGoldTimes = btnOneGold.transform.Find("lblTimes").GetComponent<UILabel>();

        btnTen = transform.Find("Panel/Bottom/btnTen").gameObject;
        tenTimes = btnTen.transform.Find("lblTimes").GetComponent<UILabel>();

        tenCost = transform.Find("Panel/Bottom/tenCost").GetComponent<UILabel>();

        freeTime = transform.Find("Panel/Bottom/lblCDTime").GetComponent<UILabel>();

        nameRoot = transform.Find("Panel/Top/Hero").gameObject;

        heroName = transform.Find("Panel/Top/Hero/Name").GetComponent<UILabel>();

        summonLabel = transform.Find("Panel/TopRight/summonLabel").GetComponent<UILabel>();
        friendLabel = transform.Find("Panel/Bottom/FriendLabel").GetComponent<UILabel>();
        friendTiele = transform.Find("Panel/Bottom/FriendTitle").GetComponent<UILabel>();
        lFriendshipCount = transform.Find("Panel/Bottom/friend/Label").GetComponent<UILabel>();

        heroIcons = transform.Find("Panel/Bottom/HeroIcons/Content").GetComponent<UISwitchPage>();

        //关闭按钮
        btnClose = transform.FindChild("Panel/TopRight/Btn_Close").gameObject;
        UIEventListener.Get(btnClose).onClick = delegate(GameObject go)
        {
            UIManager.Instance().OpenWindow(WinID.UIHome);
        };

        // 英雄图标容器填充
        hero_10 = transform.FindChild("Panel/Hero_10").gameObject;
        hero_1 = transform.FindChild("Panel/Hero_1").gameObject;
        heroFont = hero_10.transform.FindChild("Front").gameObject;
        heroBack = hero_10.transform.FindChild("Back").gameObject;

        // These assignments replace the preallocated arrays, so their lengths become the child
        // counts under hero_10 and hero_1.
        goodsItemTen = hero_10.transform.GetComponentsInChildren<SummonItem>();
        goodsItemOne = hero_1.transform.GetComponentsInChildren<SummonItem>();

        //seq
        seqTen = transform.FindChild("Panel/Seq_10").gameObject.GetComponent<USSequencer>();
        seqOne = transform.FindChild("Panel/Seq_1").gameObject.GetComponent<USSequencer>();

        //星霸遗物/连抽十次 按钮动画
        startAmin = transform.FindChild("Panel/Center/BG/BG_Men").GetComponent<Animation>();

    }

    /// <summary>
    /// The three diamond and friendship summon buttons share OnClickSummon, which tells them apart
    /// by sender; the gold button has its own handler. OnDestroy removes the same five system-event
    /// listeners registered here.
    /// </summary>
    void InitListeners()
    {
        OnPlayOpenAnimEnd =
            () =>
            {
                MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
            };

        UIEventListener.Get(diamondCheck.gameObject).onClick = delegate(GameObject obj)
        {
            CurrentType = HeroSummon.Diamond;
        };

        // Choosing friendship also advances the guide's ClickButton step, which the diamond check
        // does not.
        UIEventListener.Get(friendshipCheck.gameObject).onClick = delegate(GameObject obj)
        {
            CurrentType = HeroSummon.Friend;

            MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);

        };

        UIEventListener.Get(btnExchange).onClick = delegate(GameObject obj)
        {
            UIManager.Instance().OpenWindow(WinID.UIHeroExchange);
        };

        UIEventListener.Get(btnPay).onClick = delegate(GameObject obj)
        {
            Utils.TryOpenUICharge();
        };

        UIEventListener.Get(btnPreView).onClick = go =>
        {
            UIManager.Instance().OpenWindow(WinID.UIHeroPreView);
        };

        UIEventListener.Get(btnDOne).onClick = OnClickSummon;

        UIEventListener.Get(btnOne).onClick = OnClickSummon;

        UIEventListener.Get(btnOneGold).onClick = OnGoldSummon;

        UIEventListener.Get(btnTen).onClick = OnClickSummon;

        CSystemEventManager.AddListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, UpdateTimes);
        CSystemEventManager.AddListener(ESystemEventType.EN_FRIEND_SHIP, OnFriendShipUpdate);
        CSystemEventManager.AddListener(ESystemEventType.UPDATE_SUMMON_COUNT, OnSummonCountUpdate);
        CSystemEventManager.AddListener(ESystemEventType.EN_SUMMON_FreeRet, UpdateData);
        CSystemEventManager.AddListener(ESystemEventType.EN_MODEL_TIP_INFORM, OnFriendCountUpdate);
    }

    /// <summary>
    /// Each RemoveListener must pass the same event and handler as its AddListener in
    /// InitListeners.
    /// </summary>
    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, UpdateTimes);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_FRIEND_SHIP, OnFriendShipUpdate);
        CSystemEventManager.RemoveListener(ESystemEventType.UPDATE_SUMMON_COUNT, OnSummonCountUpdate);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_SUMMON_FreeRet, UpdateData);
        CSystemEventManager.RemoveListener(ESystemEventType.EN_MODEL_TIP_INFORM, OnFriendCountUpdate);
    }

    private void OnFriendCountUpdate(object obj)
    {
        FriendCount = MonoSingleton<FriendDataManager>.instance.FriendShip;
    }

    /// <summary>
    /// The UPDATE_SUMMON_COUNT payload must be a boxed int; any other type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    private void OnSummonCountUpdate(object obj)
    {
        SummonCount = (int)obj;
    }

    /// <summary>
    /// args[0] must be a HeroSummon; with no args nothing is refreshed. The free timer is computed
    /// before CurrentType so that UpdateTimes sees the new timeToFree. The ModelView.Enter callback
    /// hides the strip, clears the summon model, sets the change callback and spawns the player
    /// model via SetModel. Exceptions are logged.
    /// </summary>
    protected override void OnOpen(params object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return;
        }

        try
        {
            UIManager.Instance().OpenWindow(WinID.UILeague);
            UIManager.Instance().OpenWindow(WinID.UIMain);

            ShowFreeSummonTime(MonoSingleton<HeroDataManager>.instance.LastFreeSummonTime);

            CurrentType = (HeroSummon)args[0];

            ModelView.Enter(
                mv =>
                {
                    if (!mv) return;

                    HeroIconsEnabled = false;
                    mv.SetModel(ModelViewType.Summon, null, null);
                    mv.ShowModel(ModelViewType.Summon);
                    mv.OnCurModelChanged = OnModelChanged;

                    Main.instance.CameraCtrl.CameraType = CameraControl.CamType.Static;

                    MonoSingleton<GuideMgr>.instance.GuideFrinedShip();

                    SetModel();
                });

            nameRoot.SetActive(false);

            lFriendshipCount.text = string.Format("{0}/{1}",
            MonoSingleton<FriendDataManager>.instance.FriendShip,
            Config.Instance.GetColumn<int>(Config.Table.VipPrivileges,
            MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level, PID.FriendValueLimit));

            if (ModelView.Current != null)
            {
                ModelView.Current.EnableHeroSummonEffect(true);
            }

            // 在动画开始之前初始化
            FriendCount = MonoSingleton<FriendDataManager>.instance.FriendShip;
            SummonCount = MonoSingleton<HeroDataManager>.instance.SummonCount;

            // Only on a fresh open does the start animation play and every slot shrink to zero
            // scale.
            if (FromOpen)
            {
                startAmin.Play();
                ResetGoodsItemScale();
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Collapses every slot to zero scale; PlaySummonSeq calls this after filling the icons and
    /// before OpenAnim and the sequencer.
    /// </summary>
    void ResetGoodsItemScale()
    {
        for (int i = 0; i < goodsItemTen.Length; ++i)
        {
            goodsItemTen[i].transform.localScale = Vector3.zero;
        }
        for (int i = 0; i < goodsItemOne.Length; ++i)
        {
            goodsItemOne[i].transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Turns on only Animation components that are currently disabled; slots without one are
    /// skipped.
    /// </summary>
    void OpenAnim()
    {
        for (int i = 0; i < goodsItemTen.Length; ++i)
        {
            // 始动画
            Animation ani = goodsItemTen[i].GetComponent<Animation>();
            if (ani != null && !ani.enabled)
            {
                ani.enabled = true;
            }
        }
        for (int i = 0; i < goodsItemOne.Length; ++i)
        {
            Animation ani = goodsItemOne[i].GetComponent<Animation>();
            if (ani != null && !ani.enabled)
            {
                ani.enabled = true;
            }
        }
    }

    void DisableSummonObj()
    {
        NGUITools.SetActive(seqTen.gameObject, false);
        NGUITools.SetActive(seqOne.gameObject, false);

        for (int i = 0; i < goodsItemTen.Length; ++i)
        {
            goodsItemTen[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < goodsItemOne.Length; ++i)
        {
            goodsItemOne[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restores bag effects in case the window closes before PlaySummonSeq's completion does it,
    /// and clears the summon model and effect.
    /// </summary>
    protected override void OnClose()
    {
        BagDataManager.EnableEffects = true;

        if (ModelView.Current)
        {
            ModelView.Current.ClearModel(ModelViewType.Summon);
            ModelView.Current.EnableHeroSummonEffect(false);
        }
    }

    //处理金币召唤
    void OnGoldSummon(GameObject obj)
    {
        try
        {
            if (!Utils.CheckCDWithGray(obj)) return;

            if (!MonoSingleton<HeroDataManager>.instance.CheckAdd(1)) return;

            var mv = SceneManager.GetCurrent<ModelView>();
            if (mv) mv.SetModel(ModelViewType.Summon, null, null);

            if (obj == btnOneGold)
            {
                if (MonoSingleton<CPlayerDataManger>.instance.CostGold(oneGCost) >= 0)
                {
                    MonoSingleton<HeroDataManager>.Instance().ReqSummon(HeroEraProto.LotteryType.Lottery_GOLD_1, OnSummonRet);
                }
                else
                {
                    NGUITools.SetActive(nameRoot.gameObject, false);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    //处理召唤
    void OnClickSummon(GameObject obj)
    {
        try
        {
            if (!Utils.CheckCDWithGray(obj)) return;

            if (!MonoSingleton<HeroDataManager>.instance.CheckAdd(1)) return;

            var mv = SceneManager.GetCurrent<ModelView>();
            if (mv) mv.SetModel(ModelViewType.Summon, null, null);

            if (currentType == HeroSummon.Friend)
            {
                if (obj == btnOne)
                {
                    // 友情点足够
                    if (MonoSingleton<FriendDataManager>.instance.CostFriendShip(oneFCost) >= 0)
                    {
                        MonoSingleton<HeroDataManager>.Instance()
                            .ReqSummon(HeroEraProto.LotteryType.Lottery_Friend_1, OnSummonRet);
                    }
                }
                else if (obj == btnTen)
                {
                    int openLv = Config.instance.GetColumn<int>(Config.Table.SystemLev, 33, PID.Level, Num);
                    if (!MonoSingleton<CPlayerDataManger>.instance.CheckLevel(openLv)) { return; }

                    // 友情点足够
                    if (MonoSingleton<FriendDataManager>.instance.CostFriendShip(tenFCost) >= 0)
                    {
                        MonoSingleton<HeroDataManager>.instance
                            .ReqSummon(HeroEraProto.LotteryType.Lottery_Friend_10, OnSummonRet);
                    }
                }
            }
            else if (currentType == HeroSummon.Diamond)
            {
                if (obj == btnDOne)
                {
                    // With stored free draws the diamond single request is sent without calling
                    // CostDiamond.
                    if (freeTimes > 0)
                    {
                        MonoSingleton<HeroDataManager>.instance
                            .ReqSummon(HeroEraProto.LotteryType.Lottery_Diamond_1, OnSummonRet);
                    }
                    else
                    {
                        // 钻石足够
                        if (MonoSingleton<CPlayerDataManger>.instance.CostDiamond(oneDCost) >= 0)
                        {
                            MonoSingleton<HeroDataManager>.instance
                                .ReqSummon(HeroEraProto.LotteryType.Lottery_Diamond_1, OnSummonRet);
                        }
                    }
                }
                else if (obj == btnTen)
                {
                    int openLv = Config.instance.GetColumn<int>(Config.Table.SystemLev, 33, PID.Level, Num);
                    if (!MonoSingleton<CPlayerDataManger>.instance.CheckLevel(openLv)) { return; }

                    // 钻石足够
                    if (MonoSingleton<CPlayerDataManger>.instance.CostDiamond(tenDCost) >= 0)
                    {
                        MonoSingleton<HeroDataManager>.Instance()
                            .ReqSummon(HeroEraProto.LotteryType.Lottery_Diamond_10, OnSummonRet);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// Elapsed time is the current game time minus (lastFreeSummonTime + 28800). Example: current
    /// time 1000000 and last 800000 give 1000000 - 828800 = 171200, which FreeTime turns into one
    /// free draw.
    /// </summary>
    private void ShowFreeSummonTime(int lastFreeSummonTime)
    {
        double freeSummonTime = MonoSingleton<CGameTimer>.Instance().GameCurTime - (lastFreeSummonTime + 28800);
        UnityEngine.Debug.Log("LastFreeSummonTime :" + (lastFreeSummonTime + 28800));
		FreeTime = (int)freeSummonTime;
    }

    /// <summary>
    /// Handler for EN_SUMMON_FreeRet, ignored while the window is inactive. Reassigning currentType
    /// reruns the mode setter, which refreshes freeTimes and every label.
    /// </summary>
    private void UpdateData(object obj)
    {
        if (gameObject.activeInHierarchy)
        {
            double freeSummonTime = MonoSingleton<CGameTimer>.Instance().GameCurTime - (MonoSingleton<HeroDataManager>.instance.LastFreeSummonTime + 28800);

            UnityEngine.Debug.Log("LastFreeSummonTime :" + (MonoSingleton<HeroDataManager>.instance.LastFreeSummonTime + 28800));

            FreeTime = (int)freeSummonTime;

            CurrentType = currentType;
        }
    }

    #endregion

    /// <summary>
    /// Cancels a DoSummon still pending from PlayHeroSummonMagic so it cannot run while the window
    /// is disabled.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("DoSummon");
    }
}
