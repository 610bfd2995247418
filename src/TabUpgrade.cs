/*
 * Drives the hero level-up tab. OnOpen re-reads the hero from HeroDataManager and fills the stat
 * rows, exp and gold totals, buttons and progress bar. The upgrade button sends the request, and
 * the HeroUpdate event then calls OnUpgrade. OnUpgrade calls ClearUpgradeHero, refreshes the same
 * views and animates the bar from the level and fraction captured at open. When ShowBar finds
 * upgradeable entries, the level label and bar flash between the current level and TopLev.
 */
using UnityEngine;

public class TabUpgrade : WinItem
{
    private HeroDataManager heroDataMgr;

    private UILabel needExp;
    private GameObject btnUpgrade;
    private GameObject btnAdd;
    private UILabel btnName;
    private UISlider uiSlider;
    private TweenColor midColor;
    private UILabel level;
    private TweenColor levelColor;
    private UILabel addExp;
    private UILabel needGold;

    // 当前培养的英雄
    private Hero hero;

    // 当前培养流程的起始英雄等级
    private int preLev;
    // 当前培养流程的起始英雄进度
    private float preRate;
    // 当前流程在进度条上的跨度
    private float rate;

    private UILabel[] curInfos = new UILabel[4];
    private UILabel[] nextInfos = new UILabel[4];

    protected override void OnInit()
    {
        base.OnInit();
        InitItem();
        heroDataMgr = MonoSingleton<HeroDataManager>.instance;
        // Paired with the removal in OnDestroy, and OnUpgrade itself ignores events while the tab
        // is inactive.
        CSystemEventManager.AddListener(ESystemEventType.HeroUpdate, OnUpgrade);
    }

    private void InitItem()
    {
        // Rows 0 to 3 hold HP, attack, physical defence and magic defence. Each child path must
        // exist, or GetComponent is called on a null result and throws.
        for (int i = 0; i < curInfos.Length; i++)
        {
            curInfos[i] = transform.FindChild(string.Format("CurInfo/{0}", i)).GetComponent<UILabel>();
        }

        for (int i = 0; i < nextInfos.Length; i++)
        {
            nextInfos[i] = transform.FindChild(string.Format("NextInfo/{0}", i)).GetComponent<UILabel>();
        }

        btnAdd = transform.FindChild("BtnAdd").gameObject;
        UIEventListener.Get(btnAdd).onClick = go =>
            {
                // Reads the hero field at click time, so it passes whichever hero is currently
                // shown.
                UIManager.Instance().OpenWindow(WinID.UISale, null, new object[] { UISaleType.MergeHeros, hero });
            };

        needExp = transform.FindChild("Exp/NeedExp").GetComponent<UILabel>();
        uiSlider = transform.FindChild("BarRate").GetComponent<UISlider>();

        midColor = transform.FindChild("BarRate/Mid").GetComponent<TweenColor>();
        midColor.enabled = false;

        btnUpgrade = transform.FindChild("BtnUpgrade").gameObject;
        btnName = transform.FindChild("BtnUpgrade/Label").GetComponent<UILabel>();
        addExp = transform.FindChild("AddExp").GetComponent<UILabel>();

        level = transform.FindChild("Level").GetComponent<UILabel>();
        levelColor = transform.FindChild("Level").GetComponent<TweenColor>();
        levelColor.enabled = false;

        needGold = transform.FindChild("NeedGold").GetComponent<UILabel>();

        UIEventListener.Get(btnUpgrade).onClick = go =>
            {
                // A 2-second cooldown greys the button, and StopCDWithGray in OnUpgrade releases
                // it early once HeroUpdate arrives.
                if (!Utils.CheckCDWithGray(go, 2f))
                {
                    return;
                }

                if (hero == null)
                {
                    return;
                }

                // When CheckHighQualityHero is true, the request goes out only if the player
                // confirms the tip.
                if (heroDataMgr.CheckHighQualityHero())
                {
                    UITipManager.Instance().ShowTip(12019, (bool isSure) =>
                        {
                            if (isSure)
                            {
                                heroDataMgr.SendToServerUpgradeHero(hero.onlyID);
                            }
                        }, null, null, null, 3f);
                    return;
                }

                heroDataMgr.SendToServerUpgradeHero(hero.onlyID);
            };
    }

    void OnDestroy()
    {
        CSystemEventManager.RemoveListener(ESystemEventType.HeroUpdate, OnUpgrade);
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        if (args == null || args.Length < 1) return;
        Hero tempHero = args[0] as Hero;
        // Uses the instance HeroDataManager returns for that onlyID.
        hero = heroDataMgr.GetHero(tempHero.onlyID);
        if (hero == null)
        {
            return;
        }

        ShowBar();
        SetInfo();
        SetBtnEanble();

        // Captured after ShowBar has run CountUpgradeLevel; these are the starting point ChangeBar
        // animates from.
        preLev = hero.lev;
        preRate = heroDataMgr.preRate;

        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.ClickIcon);
    }

    private void SetInfo()
    {
        // Gains are the simulated next level's stats minus the current ones.
        Hero nextLevHero = hero.SimulateUpgradeHero();

        curInfos[0].text = string.Format("{0}:{1}", Config.Instance.GetTextById(13008),
            hero.hp);
        nextInfos[0].text = string.Format("+{0}", nextLevHero.hp - hero.hp);

        // The attack row shows physical or magic attack according to the hero's attack type.
        if (hero.AttackType == HeroAttackType.Phy)
        {
            curInfos[1].text = string.Format("{0}:{1}", Config.Instance.GetTextById(13009),
                hero.phyAttack);
            nextInfos[1].text = string.Format("+{0}", nextLevHero.phyAttack - hero.phyAttack);
        }
        else
        {
            curInfos[1].text = string.Format("{0}:{1}", Config.Instance.GetTextById(13010),
                hero.magAttack);
            nextInfos[1].text = string.Format("+{0}", nextLevHero.magAttack - hero.magAttack);
        }

        curInfos[2].text = string.Format("{0}:{1}", Config.Instance.GetTextById(13011),
            hero.phyDefence);
        nextInfos[2].text = string.Format("+{0}", nextLevHero.phyDefence - hero.phyDefence);

        curInfos[3].text = string.Format("{0}:{1}", Config.Instance.GetTextById(13012),
            hero.magDefence);
        nextInfos[3].text = string.Format("+{0}", nextLevHero.magDefence - hero.magDefence);

        // Gains are blanked when CanUpdate is false.
        if (!heroDataMgr.CanUpdate(hero))
        {
            foreach (var item in nextInfos)
            {
                item.text = string.Empty;
            }
        }

        // [ff0000] is an NGUI colour tag. The exp line turns red when TopLev has reached MaxLev,
        // and the gold line when TotalMoney exceeds the player's gold.
        addExp.text = string.Format("{0}{1}: {2}",
            heroDataMgr.TopLev >= hero.MaxLev
            ? "[ff0000]" : string.Empty,
            Config.Instance.GetTextById(13115),
            heroDataMgr.TotalExp);

        needGold.text = string.Format("{0}: {1}{2}",
            Config.Instance.GetTextById(13116),
            heroDataMgr.TotalMoney > MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.gold
            ? "[ff0000]" : string.Empty,
            heroDataMgr.TotalMoney);
    }

    private void SetBtnEanble()
    {
        Utils.SetButtonEanble(btnUpgrade, heroDataMgr.CanUpdate(hero));
        // At max level the upgrade button's label switches text and the add button is disabled.
        btnName.text = hero.lev >= hero.MaxLev ?
            Config.Instance.GetTextById(13107)
            : Config.Instance.GetTextById(13114);
        Utils.SetButtonEanble(btnAdd, hero.lev < hero.MaxLev);
    }

    #region UI事件处理

    private void OnUpgrade(object obj)
    {
        //如果UI都关闭了，
        if(this.gameObject.activeInHierarchy == false)
        {
            return;
        }

        Utils.StopCDWithGray(btnUpgrade);

        MonoSingleton<GuideMgr>.instance.Next(GuideMgr.Evt.End);
        // ClearUpgradeHero runs before the refreshes, which all read HeroDataManager.
        heroDataMgr.ClearUpgradeHero();

        ShowBar();
        SetInfo();
        SetBtnEanble();
        // ChangeBar runs last, animating from preLev and preRate to the refreshed level and
        // curRate.
        ChangeBar();

        ModelView view = SceneManager.GetCurrent<ModelView>();
        // The level-up effect and sound play only when the current scene is a ModelView showing a
        // model.
        if (view && view.CurModel)
        {
            Magic.PlayMagic("levelup", "@", view.CurModel.transform.parent,
                            GamePoolType.UIMagic);

            Utils.PlayEffectSound(Main.audio, "SoundEffect1", "11002");
        }
    }

    #endregion

    #region 进度条控制

    private void ShowBar()
    {
        heroDataMgr.CountUpgradeLevel(hero);

        needExp.text = heroDataMgr.CountHeroFullLevNeedExp(hero).ToString();

        // Flashing needs both an upgradeable hero and at least one entry in UpgradeHeros;
        // otherwise the bar and label reset to the current state.
        if (heroDataMgr.CanUpdate(hero) && heroDataMgr.UpgradeHeros.Count > 0)
        {
            Flash();
        }
        else
        {
            StopFlash();
        }
    }

    private void Flash()
    {
        midColor.Play(true);
        levelColor.Play(true);

        levelColor.onUpdate = b =>
        {

            // Both tweens play together. While the level tween's factor is below 0.4, the label
            // and bar show the current level and preRate, and after that TopLev and curRate.
            if (levelColor.tweenFactor < 0.4f)
            {
                level.text = hero.lev.ToString();
                uiSlider.sliderValue = heroDataMgr.preRate;
            }
            else
            {
                level.text = heroDataMgr.TopLev.ToString();
                uiSlider.sliderValue = heroDataMgr.curRate;
            }
        };

    }

    private void StopFlash()
    {
        midColor.enabled = false;
        // Zero alpha hides the mid segment, and the level label returns to white and the current
        // level.
        midColor.color = new Color(midColor.color.r, midColor.color.g, midColor.color.b, 0f);

        levelColor.enabled = false;
        levelColor.color = Color.white;

        level.text = hero.lev.ToString();
        uiSlider.sliderValue = heroDataMgr.preRate;
    }

    /// <summary>
    /// Per-tick step for the animation: the total distance in bar units (levels gained plus the
    /// final fraction minus the starting fraction) spread over 200 ticks. From level 3 at 0.25 to
    /// level 5 at 0.75, rate = 2.5 / 200 = 0.0125.
    /// </summary>
    private void ChangeBar()
    {
        rate = (hero.lev - preLev + heroDataMgr.curRate - preRate) / 200f;

        // The bar restarts from preRate. Any running FlashBar is cancelled first so two animations
        // never advance the bar together.
        uiSlider.sliderValue = preRate;
        StopFlashBar();
        InvokeRepeating("FlashBar", 0, 0.01f);
    }

    private void FlashBar()
    {
        // Stops once the counter has passed the hero's level, or has reached it with the bar at
        // curRate, snapping bar and label to their final values.
        if (preLev > hero.lev)
        {
            StopFlashBar();
            uiSlider.sliderValue = heroDataMgr.curRate;
            level.text = hero.lev.ToString();
        }
        else if (preLev == hero.lev && uiSlider.sliderValue >= heroDataMgr.curRate)
        {
            StopFlashBar();
            uiSlider.sliderValue = heroDataMgr.curRate;
            level.text = hero.lev.ToString();
        }
        else
        {
            // A step past the end wraps to the next level and raises preLev, so preLev ends at the
            // hero's level. With rate 0.0125 at 0.99, the bar goes to 0.0025.
            if (uiSlider.sliderValue + rate >= 1)
            {
                preLev++;
                uiSlider.sliderValue = uiSlider.sliderValue + rate - 1f;
            }
            else
            {
                uiSlider.sliderValue = uiSlider.sliderValue + rate;
            }

            level.text = preLev.ToString();
        }
    }

    private void StopFlashBar()
    {
        CancelInvoke("FlashBar");
    }

    #endregion

    void OnDisable()
    {
        // Stops the bar animation when the tab is disabled.
        StopFlashBar();
    }
}
