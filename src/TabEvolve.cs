/*
 * Runs the hero evolve tab. It compares the current hero's stats with a simulated evolved hero,
 * shows the gold cost and the material counts, and sends the evolve request. OnOpen looks up the
 * hero by onlyID through HeroDataManager and then calls UpdateEvolve. UpdateEvolve refreshes the
 * evolve conditions, fills both stat columns, colours the gold cost and enables the button only
 * when nothing is lacking, then lays out the material icons. After a HeroUpdate event while the
 * tab is visible, the tab advances the guide, clears the evolve state, plays the evolve sequence
 * and a sound on the current model, and refreshes. The sequence instance is kept in seq and
 * destroyed when the tab is disabled.
 */
using UnityEngine;

public class TabEvolve : WinItem
{
    private HeroDataManager heroDataMgr = null;

    private GameObject  btnEvolve       = null;
    private TweenColor  levTween        = null;
    /// <summary>
    /// Six rows per column, filled in this order: level, HP, attack (physical or magic), physical
    /// defence, magic defence and command.
    /// </summary>
    private UILabel[]   curInfos        = new UILabel[6];
    private UILabel     lQuality        = null;
    private UILabel     lName           = null;
    private UILabel[]   nextInfos       = new UILabel[6];
    private UILabel     rQuality        = null;
    private UILabel     rName           = null;
    private UILabel     gold            = null;
    private TweenColor  goldTween       = null;
    private GoodsIconItem[] goodsIconInfo = null;
    private Hero curHero = null;
    /// <summary>
    /// Set from curHero.SimulateEvolveHero() while curHero is below max quality, and compared with
    /// curHero when a formation hero is evolved.
    /// </summary>
    private Hero newHero = null;

    /// <summary>
    /// The sequence handed back through PlaySeq's second callback. OnDisable destroys its
    /// GameObject.
    /// </summary>
    private USSequencer seq = null;

    protected override void OnInit()
    {
        base.OnInit();
        heroDataMgr = MonoSingleton<HeroDataManager>.instance;
        InitItem();
        CSystemEventManager.AddListener(ESystemEventType.HeroUpdate, OnHeroUpdate);
    }


    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.HeroUpdate, OnHeroUpdate);
    }

    private void OnHeroUpdate(object o)
    {
        if (!gameObject.activeInHierarchy)
            return;

        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
        heroDataMgr.ClearEvolveHero();
        ModelView mvScene = SceneManager.GetCurrent<ModelView>();

        if (mvScene != null && mvScene.CurModel != null)
        {
            // The model's rotation is saved here and written back by the first callback passed to
            // PlaySeq.
            Vector3 angle = mvScene.CurModel.transform.localEulerAngles;
            SequencerPlay.PlaySeq("SeqJinHua", "@", mvScene.CurModel.transform , GamePoolType.Temp, mvScene.CurModel.transform,
                () =>
            {
                mvScene.CurModel.transform.localEulerAngles = angle;
            }, (USSequencer _seq) =>
            {
                seq = _seq;
            });
            Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11003", 1);
        }
        UpdateEvolve();
    }


    private void InitItem()
    {
        btnEvolve = transform.FindChild("BtnEvolve").gameObject;

        var evolveInfo = transform.FindChild("EvolveInfo");
        // The parameterless GetComponentsInChildren skips inactive objects, so only material slots
        // active at init are collected. UpdateHeroIcon reads the material arrays by this array's
        // length.
        goodsIconInfo = evolveInfo.GetComponentsInChildren<GoodsIconItem>();
        for (int i = 0; i < goodsIconInfo.Length; ++i)
        {
            goodsIconInfo[i].Init();
        }
        for (int i = 0; i < curInfos.Length; ++i)
        {
            curInfos[i] = evolveInfo.FindChild(string.Format("CurInfo/{0}", i)).GetComponent<UILabel>();
            // Row 0 is the level row. Its TweenColor stays disabled until SetEvolveInfo sees a
            // level below the maximum.
            if (i == 0)
            {
                levTween = curInfos[0].GetComponent<TweenColor>();
                levTween.enabled = false;
            }
        }
        lQuality = evolveInfo.FindChild("LQuality").GetComponent<UILabel>();
        lName = evolveInfo.FindChild("LName").GetComponent<UILabel>();
        for (int i = 0; i < nextInfos.Length; ++i)
        {
            nextInfos[i] = evolveInfo.FindChild(string.Format("NextInfo/{0}", i)).GetComponent<UILabel>();
        }
        rQuality = evolveInfo.FindChild("RQuality").GetComponent<UILabel>();
        rName = evolveInfo.FindChild("RName").GetComponent<UILabel>();

        gold = transform.FindChild("Gold/Gold").GetComponent<UILabel>();
        goldTween = gold.GetComponent<TweenColor>();
        goldTween.enabled = false;

        // For a hero on the formation, CheckEvolveHero must pass against newHero, or tip 37007 is
        // shown and nothing is sent. A hero off the formation is sent straight away. curHero must
        // have been set by OnOpen first.
        UIEventListener.Get(btnEvolve).onClick = (GameObject obj) =>
        {
            if (MonoSingleton<FormationDataManager>.instance.OnFormation(curHero.onlyID))
            {
                if (heroDataMgr.CheckEvolveHero(curHero,newHero))
                {
                    heroDataMgr.SendToServerEvolveHero(curHero.onlyID);
                }
                else
                {
                    UITipManager.Instance().ShowTip(37007);
                }
            }
            else
            {
                heroDataMgr.SendToServerEvolveHero(curHero.onlyID);
            }
        };
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 1)
            return;

        Hero hero = args[0] as Hero;
        // args[0] must be a non-null Hero. Only its onlyID is used, and the tab works on the
        // manager's own record.
        curHero = heroDataMgr.GetHero(hero.onlyID);
        if (curHero == null)
            return;
        UpdateEvolve();
        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickButton);
    }

    /// <summary>
    /// Fills the left column with absolute stats. A null hero shows text 13148 as the name and
    /// blanks the quality and every row.
    /// </summary>
    private void SetEvolveInfo(Hero hero, UILabel[] info, UILabel name, UILabel qualityShow)
    {
        if (hero == null)
        {
            name.text = Config.instance.GetTextById(13148);
            qualityShow.text = string.Empty;
            foreach (var i in info)
            {
                i.text = string.Empty;
            }
            return;
        }
        name.text = BagGoods.GetColorTextOfQualityType(hero.qualityType) + hero.name;
        // A QualityPerformance of 0 shows nothing; a value of 2 shows +2.
        qualityShow.text = string.Format("{0}", hero.QualityPerformance == 0 ? string.Empty : "+" + hero.QualityPerformance);
        // The level tween is tied to the current column only. It plays while lev is below MaxLev,
        // and once capped it is stopped and reset to white.
        if (hero.lev < hero.MaxLev && info == curInfos)
        {
            levTween.Play(true);
        }
        else if (info == curInfos)
        {
            levTween.enabled = false;
            levTween.color = Color.white;
        }

        info[0].text = string.Format("{0}: {1}/{2}", Config.Instance.GetTextById(13006), hero.lev, hero.MaxLev);
        info[1].text = string.Format("{0}: {1}", Config.Instance.GetTextById(13008), hero.hp);
        info[2].text = hero.AttackType == HeroAttackType.Phy
            ? string.Format("{0}: {1}", Config.Instance.GetTextById(13009), hero.phyAttack) : string.Format("{0}: {1}", Config.Instance.GetTextById(13010), hero.magAttack);
        info[3].text = string.Format("{0}: {1}", Config.Instance.GetTextById(13011), hero.phyDefence);
        info[4].text = string.Format("{0}: {1}", Config.Instance.GetTextById(13012), hero.magDefence);
        info[5].text = string.Format("{0}: {1}", Config.Instance.GetTextById(18107), hero.Command);
    }

    /// <summary>
    /// Fills the right column with gains over Prvhero. For example, hp 1200 before and 1500 after
    /// prints +300. A null NextHero shows text 13148 and blank rows.
    /// </summary>
    private void SetNextEvolveInfo(Hero NextHero, Hero Prvhero, UILabel[] info, UILabel name, UILabel qualityShow)
    {
        if (NextHero == null)
        {
            name.text = Config.instance.GetTextById(13148);
            qualityShow.text = string.Empty;
            foreach (var i in info)
            {
                i.text = string.Empty;
            }
            return;
        }
        name.text = BagGoods.GetColorTextOfQualityType(NextHero.qualityType) + NextHero.name;
        qualityShow.text = string.Format("{0}", NextHero.QualityPerformance == 0 ? string.Empty : "+" + NextHero.QualityPerformance);
        if (NextHero.lev < NextHero.MaxLev && info == curInfos)
        {
            levTween.Play(true);
        }
        else if (info == curInfos)
        {
            levTween.enabled = false;
            levTween.color = Color.white;
        }

        // The level row here shows only lev/MaxLev, without the caption used in the left column.
        info[0].text = string.Format("{0}/{1}", NextHero.lev, NextHero.MaxLev);
        info[1].text = string.Format("{0}{1}","+", NextHero.hp - Prvhero.hp);
        info[2].text = NextHero.AttackType == HeroAttackType.Phy ? string.Format("{0}{1}", "+", NextHero.phyAttack - Prvhero.phyAttack) : string.Format("{0}{1}", "+", NextHero.magAttack - Prvhero.magAttack);
        info[3].text = string.Format("{0}{1}", "+", NextHero.phyDefence - Prvhero.phyDefence);
        info[4].text = string.Format("{0}{1}", "+", NextHero.magDefence - Prvhero.magDefence);
        info[5].text = string.Format("{0}{1}", "+", NextHero.Command - Prvhero.Command);
    }
    private void UpdateEvolve()
    {
        // The evolve conditions are checked before the tip is read and before UpdateHeroIcon reads
        // the manager's material arrays.
        MonoSingleton<HeroDataManager>.Instance().CheckEvolutionCondition(curHero);

        HeroItemTips tip = MonoSingleton<HeroDataManager>.Instance().GetHeroEvolveCondition(curHero);

        SetEvolveInfo(curHero, curInfos, lName, lQuality);
        // Only a hero below MaxQualityID gets a simulated evolved hero; otherwise the right column
        // shows the 13148 text.
        if (curHero.qualityID < curHero.MaxQualityID)
        {
            newHero = curHero.SimulateEvolveHero();
            SetNextEvolveInfo(newHero, curHero, nextInfos, rName, rQuality);
            
        }
        else
        {
            SetNextEvolveInfo(null, curHero, nextInfos, rName, rQuality);
        }


        if (tip == HeroItemTips.LackGold)
        {
            goldTween.Play(true);
        }
        else
        {
            goldTween.color = Color.white;
            goldTween.enabled = false;
        }
        // Shows the evolve cost from the hero's base data, not the player's gold. The cost blinks
        // only when the tip is LackGold.
        gold.text = curHero.baseHero.evolveGold.ToString();

        // The evolve button is enabled only when the tip is None.
        Utils.SetButtonEanble(btnEvolve, tip == HeroItemTips.None);

        UpdateHeroIcon();
    }

    /// <summary>
    /// Slot i shows material evolutionMaterial[i] with the required count
    /// evolutionMaterialCount[i]. The owned count comes from Soul for soul goods and from Prop for
    /// ordinary goods, and stays 0 for pieces. For example, owning 3 of 5 shows 3/5 in red with the
    /// tween on, and 5 of 5 shows white.
    /// </summary>
    private void UpdateHeroIcon()
    {
        for (int i = 0; i < goodsIconInfo.Length; ++i)
        {
            int ownedCount = 0;
            goodsIconInfo[i].Open(Parent);
            // Each slot is hidden first and shown again only when its goods can be created.
            goodsIconInfo[i].gameObject.SetActive(false);
            int id = heroDataMgr.evolutionMaterial[i];
            int needCount = heroDataMgr.evolutionMaterialCount[i];
            // An id or count of 0 leaves the slot hidden. Both manager arrays must be at least as
            // long as goodsIconInfo.
            if (id == 0 || needCount == 0)
                continue;
            BagGoods goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(id);
            if (goods != null)
            {
                goodsIconInfo[i].gameObject.SetActive(true);
                if (goods.goodsType == BagGoodsType.Piece)
                {
                    goodsIconInfo[i].Piece = "ui_common_piece";
                }
                else if (goods.goodsType == BagGoodsType.Soul)
                {
                    goodsIconInfo[i].Piece = "ui_common_soul";
                    var soul = Soul.GetSoul(id);
                    if (soul != null)
                    {
                        ownedCount = soul.count;
                    }
                    else
                    {
                        ownedCount = 0;
                    }
                }
                else
                {
                    goodsIconInfo[i].Piece = string.Empty ;
                    var prop = Prop.GetProp(id);
                    if (prop != null)
                    {
                        ownedCount = prop.count;
                    }
                    else
                    {
                        ownedCount = 0;
                    }
                }

                goodsIconInfo[i].Icon = goods.icon;
                goodsIconInfo[i].Quality = BagGoods.GetIconOfQualityType(goods.qualityType);
                goodsIconInfo[i].Name = BagGoods.GetColorTextOfQualityType(goods.qualityType) + goods.name;
                goodsIconInfo[i].Num  = string.Format("{0}/{1}", ownedCount, needCount);

                // The first TweenColor under the slot must exist, because t is dereferenced; the
                // label on its object is the one recoloured.
                TweenColor t=goodsIconInfo[i].GetComponentInChildren<TweenColor>();
                UILabel lbr = t.GetComponent<UILabel>();
                if ( ownedCount >= needCount)
                {
                    t.enabled = false;
                    if(lbr!=null)
                    {
                        lbr.color = Color.white;
                    }
                }
                else
                {
                    t.enabled = true;
                    if (lbr != null)
                    {
                        lbr.color = Color.red;
                    }
                }

                // goods is declared inside the loop, so each handler opens the collect window for
                // its own material's ID.
                UIEventListener.Get(goodsIconInfo[i].gameObject).onClick = (GameObject go) =>
                {
                    UIManager.Instance().OpenWindow(WinID.UICollect, null, goods.ID);
                };
            }
        }
    }

    void OnDisable()
    {
        // Removes the evolve sequence once the tab is disabled.
        if (seq != null)
            Destroy(seq.gameObject);
    }
}
