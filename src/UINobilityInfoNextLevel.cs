/*
 * Shows the player's current nobility rank beside the next one, with the stat gain per rank, the
 * feat and gold the upgrade needs, and a daily reward. UpdateDisplay reads the rank and feat from
 * CPlayerDataManger and rebuilds the value labels from the Title config table. It runs on open, on
 * the feat or rank change events, after a reward claim and after the daily refresh. Each frame
 * Update advances a local copy of game time, and when that copy crosses 04:00 it asks NobilityData
 * once for the rank again. The upgrade and reward buttons send their requests through NobilityData
 * and react in the callbacks.
 */
using UnityEngine;
using System;

// 爵位信息
public class UINobilityInfoNextLevel : UIWin
{
    /// <summary>
    /// Number of reward slots. It sizes rewardGoods and bounds the loop in UpdaeRewardDisplay,
    /// which reads exactly two config columns, Reward1 and Reward2.
    /// </summary>
    const int rewardNum = 2;
    UILabel labelNobilityName;
    UISprite spriteNobilityIcon;
    GameObject goBntUpgradeNobility;
    GameObject goBntShop;
    GameObject goBntGainReward;
    UILabel labelGainReward;
    GameObject goTipReward;

    UILabel labelNobilityNameNext;
    UISprite spriteNobilityIconNext;
    UILabel labelHeroAttackNext;
    UILabel labelHeroAttackValueNext;
    UILabel labelHeroDefenceNext;
    UILabel labelHeroDefenceValueNext;
    UILabel labelPVPOutputNext;
    UILabel labelPVPOutputValueNext;
    UILabel labelPVPFreeHurtNext;
    UILabel labelPVPFreeHurtValueNext;
    UILabel labelHeroLifeNext;
    UILabel labelHeroLifeValueNext;
    UILabel labelCommanderPowerNext;
    UILabel labelCommanderPowerValueNext;
    UILabel labelNeedFeat;
    UILabel labelNeedFeatValue;
    UILabel labelNeedGold;
    UILabel labelNeedGoldValue;
    UILabel labelFullLevelTip;
    GameObject goArrow;

    /// <summary>
    /// Filled in InitItem from the children named 1 and 2 under Reward/RewardList, so index i shows
    /// reward column i+1.
    /// </summary>
    GoodsIconItem[] rewardGoods = new GoodsIconItem[rewardNum];

    protected override void OnInit()
    {
        base.OnInit();
        // All lookups and handlers must be set here before OnOpen, because UpdateDisplay
        // dereferences the cached fields without null checks.
        InitItem();

        GameObject goBntClose = transform.FindChild("BtnClose").gameObject;
        UIEventListener.Get(goBntClose).onClick = (GameObject go) =>
        {
            UIManager.Instance().CloseWindow(this);
        };
    }

    void InitItem()
    {
        // Each path must exist in the prefab. When a child is missing, Find returns null and the
        // GetComponent call throws, which aborts the rest of the init.
        labelNobilityName = transform.Find("CurrentLevelInfo/Name/label").GetComponent<UILabel>();
        spriteNobilityIcon = transform.Find("CurrentLevelInfo/Name/icon").GetComponent<UISprite>();

        rewardGoods[0] = transform.Find("Reward/RewardList/1").GetComponent<GoodsIconItem>();
        rewardGoods[0].Init();
        rewardGoods[1] = transform.Find("Reward/RewardList/2").GetComponent<GoodsIconItem>();
        rewardGoods[1].Init();

        labelNobilityNameNext = transform.Find("NextLevelInfo/Name/label").GetComponent<UILabel>();
        spriteNobilityIconNext = transform.Find("NextLevelInfo/Name/icon").GetComponent<UISprite>();
        labelHeroAttackNext = transform.Find("NextLevelInfo/PropertyAffect/HeroAttack/key").GetComponent<UILabel>();
        labelHeroAttackValueNext = transform.Find("NextLevelInfo/PropertyAffect/HeroAttack/value").GetComponent<UILabel>();
        labelHeroDefenceNext = transform.Find("NextLevelInfo/PropertyAffect/HeroDefence/key").GetComponent<UILabel>();
        labelHeroDefenceValueNext = transform.Find("NextLevelInfo/PropertyAffect/HeroDefence/value").GetComponent<UILabel>();
        labelPVPOutputNext = transform.Find("NextLevelInfo/PropertyAffect/PVPOutput/key").GetComponent<UILabel>();
        labelPVPOutputValueNext = transform.Find("NextLevelInfo/PropertyAffect/PVPOutput/value").GetComponent<UILabel>();
        labelPVPFreeHurtNext = transform.Find("NextLevelInfo/PropertyAffect/PVPFreeHurt/key").GetComponent<UILabel>();
        labelPVPFreeHurtValueNext = transform.Find("NextLevelInfo/PropertyAffect/PVPFreeHurt/value").GetComponent<UILabel>();
        labelHeroLifeNext = transform.Find("NextLevelInfo/PropertyAffect/HeroLife/key").GetComponent<UILabel>();
        labelHeroLifeValueNext = transform.Find("NextLevelInfo/PropertyAffect/HeroLife/value").GetComponent<UILabel>();
        labelCommanderPowerNext = transform.Find("NextLevelInfo/PropertyAffect/CommanderPower/key").GetComponent<UILabel>();
        labelCommanderPowerValueNext = transform.Find("NextLevelInfo/PropertyAffect/CommanderPower/value").GetComponent<UILabel>();

        labelNeedFeat = transform.Find("NextLevelInfo/NeedFeat/key").GetComponent<UILabel>();
        labelNeedFeatValue = transform.Find("NextLevelInfo/NeedFeat/value").GetComponent<UILabel>();

        labelNeedGold = transform.Find("NextLevelInfo/NeedGold/key").GetComponent<UILabel>();
        labelNeedGoldValue = transform.Find("NextLevelInfo/NeedGold/value").GetComponent<UILabel>();
        labelFullLevelTip = transform.Find("NextLevelInfo/FullLevelTip/value").GetComponent<UILabel>();

        // The bg2 object is stored as the arrow between the two panels and is hidden at max rank.
        goArrow = transform.Find("bg2").gameObject;

        goBntUpgradeNobility = transform.Find("NextLevelInfo/BntUpgrade").gameObject;
        goBntShop = transform.Find("BntShop").gameObject;
        goBntGainReward = transform.Find("Reward/BntGetReward").gameObject;
        goTipReward = transform.Find("Reward/tip").gameObject;
        labelGainReward = goBntGainReward.transform.Find("label").GetComponent<UILabel>();

        GameObject goBntCurrentLevelBg = transform.Find("CurrentLevelInfo/bg").gameObject;

        UIEventListener.Get(goBntUpgradeNobility).onClick = OnUpgradeLevel;
        UIEventListener.Get(goBntShop).onClick = OnNobilityShop;
        UIEventListener.Get(goBntGainReward).onClick = OnGainReward;
        UIEventListener.Get(goBntCurrentLevelBg).onClick = OnClickCurrentLevelBg;

        // Subscribed once in InitItem, so the window redraws on feat or rank changes even while
        // closed; the handlers are removed in OnDestroy.
        CPlayerDataManger.instance.actionFeatChanged += UpdateDisplay;
        CPlayerDataManger.instance.actionNobilityLevelChanged += UpdateDisplay;
    }

    protected override void OnOpen(object[] args)
    {
        base.OnOpen(args);
        // The alarm is set before the redraw, so the clock copy starts from the game time at the
        // moment the window opens.
        SetRefreshAlarm();
        UpdateDisplay();
    }

    protected override void OnClose()
    {
        // This only stops the 04:00 check. The event handlers stay subscribed while the window is
        // closed.
        isCountTime = false;
    }

    private void OnDestroy()
    {
        CPlayerDataManger.instance.actionFeatChanged -= UpdateDisplay;
        CPlayerDataManger.instance.actionNobilityLevelChanged -= UpdateDisplay;
    }

    private void Update()
    {
        if (isCountTime)
        {
            // Time.deltaTime is in seconds. The copy is never resynced with CGameTimer while the
            // window stays open, so it follows frame timing.
            timeSystem = timeSystem.AddSeconds(Time.deltaTime);
            //刷新
            if (timeSystem.Hour == 4 && timeSystem.Minute == 0 && timeSystem.Second < 2)
            {
                // The two-second window catches frames that step past 04:00:00 exactly. The flag
                // is cleared first because the window spans many frames, so only one request is
                // sent per opening.
                isCountTime = false;
                NobilityData.instance.RequestNobilityLevel(() =>
                {
                    UpdateDisplay();
                });
            }
        }
    }

    /// <summary>
    /// Local copy of game time that Update advances. It only matters while isCountTime is true.
    /// </summary>
    System.DateTime timeSystem;
    bool isCountTime = false;
    void SetRefreshAlarm()
    {
        timeSystem = CGameTimer.Instance().GameCurrentDateTime;
        isCountTime = true;
    }

    void UpdateDisplay()
    {
        int nobilityID = CPlayerDataManger.instance.leagueBasicInfo.title_level;
        if (nobilityID == 0)
        {
            // A level of 0 is shown as rank 1, so every config lookup below uses an ID of at least
            // 1.
            nobilityID = 1;
        }
        // At MaxLevelID the next ID equals the current one. Every stat difference below then comes
        // out as +0, and the cost rows are hidden.
        int nobilityIDNext = nobilityID;
        if (nobilityID < NobilityData.instance.MaxLevelID)
        {
            nobilityIDNext = nobilityID + 1;
            goBntUpgradeNobility.SetActive(true);
        }
        else
        {
            goBntUpgradeNobility.SetActive(false);
        }

        //左侧当前爵位的信息
        labelNobilityName.text = NobilityData.GetColorByLevel(nobilityID) + Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.Title, nobilityID, PID.NameID, 0));
        spriteNobilityIcon.spriteName = Config.instance.GetColumn<string>(Config.Table.Title, nobilityID, PID.Icon, string.Empty);

        //右侧下一等级爵位的信息
        labelNobilityNameNext.text = NobilityData.GetColorByLevel(nobilityIDNext) + Config.instance.GetTextById(Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.NameID, 0));
        spriteNobilityIconNext.spriteName = Config.instance.GetColumn<string>(Config.Table.Title, nobilityIDNext, PID.Icon, string.Empty);

		// Each percentage column is divided by 100 before the subtraction, and integer division
		// truncates each side. For example, a next value of 1250 and a current value of 1000 give
		// 12 - 10 = +2%.
		int tempValue = Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.Attack, 0)/100 - Config.instance.GetColumn<int>(Config.Table.Title, nobilityID, PID.Attack, 0)/100;
        labelHeroAttackValueNext.text = "+" + tempValue.ToString() + "%";

		tempValue = Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.Defence, 0)/100 - Config.instance.GetColumn<int>(Config.Table.Title, nobilityID, PID.Defence, 0)/100;
        labelHeroDefenceValueNext.text = "+" + tempValue.ToString() + "%";

		tempValue = Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.PVPAttack, 0)/100 - Config.instance.GetColumn<int>(Config.Table.Title, nobilityID, PID.PVPAttack, 0)/100;
        labelPVPOutputValueNext.text = "+" + tempValue.ToString() + "%";

		tempValue = Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.PVPDefence, 0)/100 - Config.instance.GetColumn<int>(Config.Table.Title, nobilityID, PID.PVPDefence, 0)/100;
        labelPVPFreeHurtValueNext.text = "+" + tempValue.ToString() + "%";

		tempValue = Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.HP, 0)/100 - Config.instance.GetColumn<int>(Config.Table.Title, nobilityID, PID.HP, 0)/100;
        labelHeroLifeValueNext.text = "+" + tempValue.ToString() + "%";

		// Command power is a flat value, so it is not divided and gets no % sign.
		tempValue = Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.Command, 0) - Config.instance.GetColumn<int>(Config.Table.Title, nobilityID, PID.Command, 0);
        labelCommanderPowerValueNext.text = "+" + tempValue.ToString();

        int needFeat = Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.NeedReputation, 0);
        // Shows the player's feat (leagueBasicInfo.title) against what the next rank needs, for
        // example 800/1000.
        labelNeedFeatValue.text = string.Format("{0}/{1}", CPlayerDataManger.instance.leagueBasicInfo.title, needFeat);
        labelNeedGoldValue.text = Config.instance.GetColumn<int>(Config.Table.Title, nobilityIDNext, PID.NeedGold, 0).ToString();

        // Each key/value pair shares a parent row, so toggling the parent hides both labels. The
        // full-level tip row is shown in exactly the opposite case.
        labelNeedFeatValue.transform.parent.gameObject.SetActive(nobilityID < NobilityData.instance.MaxLevelID);
        labelNeedGoldValue.transform.parent.gameObject.SetActive(nobilityID < NobilityData.instance.MaxLevelID);
        labelFullLevelTip.transform.parent.gameObject.SetActive(nobilityID >= NobilityData.instance.MaxLevelID);

        goArrow.SetActive(nobilityID < NobilityData.instance.MaxLevelID);
        //奖励
        UpdaeRewardDisplay(nobilityID);

        // The upgrade button is greyed while feat is short. Gold is checked only when the button
        // is clicked.
        Utils.SetButtonEanble(goBntUpgradeNobility, needFeat <= CPlayerDataManger.instance.leagueBasicInfo.title);
    }

    void OnUpgradeLevel(GameObject go)
    {
        // CheckCDTime blocks repeat clicks on this button for two seconds.
        if (!Utils.Instance.CheckCDTime(go, 2.0f))
            return;

        // The cost is read back from the label that UpdateDisplay filled with int.ToString, so
        // UpdateDisplay must have run before any click.
        int needGold = int.Parse(labelNeedGoldValue.text);
        if (needGold > CPlayerDataManger.instance.leagueBasicInfo.gold)
        {
            UITipManager.Instance().ShowText(Config.instance.GetTextById(13139), 3.0f);
            return;
        }

        // On success the callback only plays the effect and does not call UpdateDisplay itself.
        NobilityData.instance.RequestUpgrade(() =>
        {
            PlayUpgradeEffect();
        });
    }

    void OnNobilityShop(GameObject go)
    {
        UIManager.Instance().OpenWindow(WinID.UINobilityShop);
    }

    void OnGainReward(GameObject go)
    {
        // Claimability is checked locally first, and tip 37045 is shown instead of sending a
        // request.
        if (!NobilityData.instance.IsRewardCanGet())
        {
            UITipManager.Instance().ShowTip(37045);
            return;
        }
        NobilityData.instance.RequestGetReward(() =>
        {
            UpdateDisplay();
        });
    }

    void OnClickCurrentLevelBg(GameObject go)
    {
        UIManager.Instance().OpenWindow(WinID.UINobilityInfo);
    }

    /// <summary>
    /// Fills the two reward slots for the given rank and sets the claim button from
    /// NobilityData.isRewardGet.
    /// </summary>
    void UpdaeRewardDisplay(int nobilityID)
    {
        int[][] reward = new int[][]{
            Config.instance.GetColumn<int[]>(Config.Table.Title, nobilityID, PID.Reward1, null),
            Config.instance.GetColumn<int[]>(Config.Table.Title, nobilityID, PID.Reward2, null)
        };

        // If either column is missing, the method returns before the claim button and tip are
        // updated, so they keep their previous state.
        if (reward[0] == null || reward[1] == null)
            return;
        for (int i = 0; i < rewardNum; i++)
        {
            // Each reward entry must be a pair [itemID, count]. A malformed entry is logged, and
            // its slot keeps whatever it showed before.
            if (reward[i].Length != 2)
            {
                Debug.LogError("Wrong config data");
                continue;
            }
            int itemID = reward[i][0];
            int count = reward[i][1];
            BagGoods goods = BagDataManager.instance.Create<BagGoods>(itemID);
            // Each slot is opened on every redraw before its icon, quality frame and count are
            // set.
            rewardGoods[i].Open(this);
            rewardGoods[i].Icon = goods.icon;
            rewardGoods[i].Quality = BagGoods.GetIconOfQualityType(goods.qualityType);
            rewardGoods[i].Num = "* " + count.ToString();
        }

        // Once the reward is claimed, the button shows text 18024, is disabled and the tip
        // appears. Otherwise the button shows text 26001 and is enabled.
        if (NobilityData.instance.isRewardGet)
        {
            labelGainReward.text = Config.instance.GetTextById(18024);
            Utils.SetButtonEanble(goBntGainReward, false);
            goTipReward.SetActive(true);
        }
        else
        {
            labelGainReward.text = Config.instance.GetTextById(26001);
            Utils.SetButtonEanble(goBntGainReward, true);
            goTipReward.SetActive(false);
        }
    }

    void PlayUpgradeEffect()
    {
        // The effect is anchored to the upgrade button's transform and taken from the UI effect
        // pool.
        Magic.PlayMagic("jueweiup", "@", goBntUpgradeNobility.transform, GamePoolType.UIMagic, 0f, null, null);
    }
}
