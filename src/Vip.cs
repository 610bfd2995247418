/*
 * Tracks the player's VIP state for the UI. Vip is a singleton that reads level, experience and
 * expiry times from player data and VIP tables from Config, and keeps which rewards were fetched,
 * refreshed from the server through CNetworkManager. VipGrid is the view for one privilege level:
 * Initilize binds child widgets by name once, then Refresh and OpenGiftBag read Vip to show the
 * progress bar, recharge amount, markers and reward icons. Its gift button sends a fetch request
 * whose reply updates Vip and refreshes the VIP window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HeroEraProto;
using Sellelio.Unity.Net.Client;
using cmd;


public class Vip
{
    public static readonly Vip Instance = new Vip();

    /// <summary>
    /// Distances multiply an experience gap by this and round up: a gap of 266 gives 26.6, shown as
    /// 27.
    /// </summary>
    public const float kExpRate = 0.1f;

    /// <summary>
    /// The number of rows in the VipExp table; levels are clamped to it in several places below.
    /// </summary>
    public static int MaxLevel { get { return Config.instance.GetTable(Config.Table.VipExp).Count; } }
    /// <summary>
    /// True until an info reply arrives, so the daily reward reads as taken before the first reply.
    /// </summary>
    public bool hasDailyRewReviced = true;
    /// <summary>
    /// Levels whose gift bag was fetched; each info reply replaces it wholesale, and a successful
    /// fetch adds a level only if it is absent.
    /// </summary>
    private List<int> giftReviced = new List<int>();

    /// <summary>
    /// Day of month and VIP level at the last info reply; both start at 0, and a day is never 0, so
    /// the first TryRequestRewardInfo always asks the server.
    /// </summary>
    int lastReqDay = 0;
    int expireLevelReqInfo = 0;
    private Vip()
    {
        expireLevelReqInfo = 0;
    }
    
    /// <summary>
    /// Uses cached info when it was fetched on the same day of month and at least at the current
    /// VIP level; otherwise it asks the server. The callback runs at once on the cached path, or
    /// after the reply.
    /// </summary>
    public void TryRequestRewardInfo(VoidCallback callback)
    {
        DateTime now = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime;
        if (expireLevelReqInfo < VipLevel || lastReqDay != now.Day)
            RequestRewardInfo(callback);
        else
        {
            if (callback != null)
                callback();
        }
    }

    public void RequestRewardInfo(VoidCallback callback)
    {
        // The reply handler stores the day and the current level alongside the reply, so
        // TryRequestRewardInfo can reuse it until either changes; the reply's level list becomes
        // giftReviced.
        MonoSingleton<CNetworkManager>.instance.SendMessage<VipRewardInfoRequest>(new VipRewardInfoRequest(), 23, 11, new MsgHandle((comm) =>
        {
            VipRewardInfoReturn ret = (VipRewardInfoReturn)comm.Object;
            lastReqDay = MonoSingleton<CGameTimer>.Instance().GameCurrentDateTime.Day;
            hasDailyRewReviced = ret.is_fetch;
            giftReviced = ret.lvl;
            expireLevelReqInfo = VipLevel;

            if (callback != null)
                callback();
        }), CmdMainType.ROOTFRIEND_CS_DEL, 0f, null);
    }

    public enum RewardType
    {
        kGiftBag = 1,
        kDailyRewards = 2,
    }

    public void RequestReceiveReward(RewardType type, int level)
    {
        // With a full bag no request is sent; choosing the tip's left option opens the charge UI.
        if (Equip.CheckFull())
        {
            UITipManager.Instance().ShowTip(22003, (left) =>
            {
                if (left)
                    Utils.TryOpenUICharge();
            });
            return;
        }

        FetchVipRewardRequest req = new FetchVipRewardRequest();
        // The enum values double as the request type: 1 for the gift bag, 2 for daily rewards.
        req.type = (int)type;
        req.lvl = level;
        MonoSingleton<CNetworkManager>.instance.SendMessage<FetchVipRewardRequest>(req, 23, 12, new MsgHandle(OnReceiveReward), CmdMainType.ROOTFRIEND_CS_PRESENT, 0f, null);
        MonoSingleton<CNetworkManager>.instance.SendMessageWithCD<FetchVipRewardRequest>(req, CmdRootType.CMD_ROOT_MAINSYSTEM, CmdMainType.ROOTFRIEND_CS_PRESENT, 2.0f, new MsgHandle(OnReceiveReward));
    }

    void OnReceiveReward(ProtobufCommand comm)
    {
        FetchVipRewardReturn ret = (FetchVipRewardReturn)comm.Object;
        if (ret.ret_code == CGlobleConfig.SERVER_RESULT_SUCCESS)
        {
            // Type 2 is the daily reward; any other type records the reply's level in giftReviced.
            if (ret.type == 2)
            {
                hasDailyRewReviced = true;
                CSystemEventManager.Invoke(ESystemEventType.MonthVIPDailyRwd, null);
            }
            else
            {
                if (giftReviced.FindIndex(lv => ret.lvl == lv) < 0)
                    giftReviced.Add(ret.lvl);
            }

            // The VIP window is refreshed and a success tip is shown for either reward type.
            UIVip.RefreshVIP(null);
            UITipManager.Instance().ShowTip(22002);
        }
        else
        {
            // Any failure code is shown as a tip whose ID is the code itself.
            UITipManager.Instance().ShowTip(ret.ret_code);
        }
    }

    public bool HasRecivedGift(int vipLv)
    {
        return giftReviced.FindIndex(check => vipLv == check) >= 0;
    }

    public bool HasRevicedDaily(int level)
    {
        // True only for the player's current level, with the daily reward taken and monthly card
        // time above zero.
        return VipLevel == level && hasDailyRewReviced && MonthlyCardExpiry > 0;
    }

    public bool CanReviceGift(int level)
    {
        // A gift can be claimed once the player's level reaches it and it is not yet in
        // giftReviced.
        return VipLevel >= level && !HasRecivedGift(level);
    }

    public static int DistanceNextLevel()
    {
        return DistanceLevel(VipLevel + 1);
    }

    /// <summary>
    /// Returns 0 at max level; otherwise the target is clamped to [VipLevel, MaxLevel] and the gap
    /// from current experience to that row's threshold is scaled. For example, threshold 1500 with
    /// VipExp 1234 gives ceil(26.6) = 27. A target at or below the current level can give zero or
    /// less when VipExp already meets its threshold.
    /// </summary>
    public static int DistanceLevel(int to)
    {
        if (VipLevel >= MaxLevel)
            return 0;
        to = Mathf.Clamp(to, VipLevel, MaxLevel);
        int exp = GetExpCfg(to).GetProperty<int>(PID.VipExp);
        return Mathf.CeilToInt((exp - VipExp) * kExpRate);
    }

    /// <summary>
    /// The cost between two levels, independent of current experience: to is capped at MaxLevel,
    /// and from at or above to yields 0. For example, thresholds 500 and 1200 give ceil(70) = 70.
    /// </summary>
    public static int DistanceNextLevel(int from, int to)
    {
        to = Mathf.Min(to, MaxLevel);
        if (from >= to) return 0;
        int exFrom = GetExpCfg(from).GetProperty<int>(PID.VipExp);
        int exTo = GetExpCfg(to).GetProperty<int>(PID.VipExp);
        return Mathf.CeilToInt((exTo - exFrom) * kExpRate);
    }

    public static int VipLevel { get { return MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_level; } }

    public static int VipExp { get { return MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.vip_exp; } }

    public static int VGratisLevel { get { return MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.freevip_lev; } }

    public static int VGratisExpiry { get { return MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.freevip_endtime; ; } }

    public static int MonthlyCardExpiry { 
        // The stored end time minus the elapsed game time; HasRevicedDaily treats a value above
        // zero as time remaining on the card.
        get { return MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.mouthvip_endtime - (int)TimeMgr.Instance.GameStartPassLength; } }

    public static int GetReviveCost(int vipLv)
    {
        // The privilege row names a price ID, and that ID's row in the Price table holds the
        // revive cost.
        Property vipPriv = GetPrivilCfg(vipLv);
        int priceID = vipPriv.GetProperty<int>(PID.RelivePrice);
        return Config.instance.GetColumn<int>(Config.Table.Price, priceID, 0, PID.Price, 0);
    }

    public static Property GetExpCfg(int level)
    {
        // Levels above MaxLevel read the MaxLevel row, so VipLevel + 1 at max level still finds a
        // row; lower values are not clamped.
        level = level > MaxLevel ? MaxLevel : level;
        return Config.Instance.GetRow(Config.Table.VipExp, level);
    }

    public static Property GetPrivilCfg(int level)
    {
        return Config.Instance.GetRow(Config.Table.VipPrivileges, level);
    }

    public static Property GetPackCfg(int level)
    {
        return Config.Instance.GetRow(Config.Table.VIPPackage, level);
    }   
}

/// <summary>
/// One page of the VIP window for a single privilege level. Initilize must run before Refresh or
/// either Open method, since they use the widgets it finds.
/// </summary>
public class VipGrid : MonoBehaviour
{
    /// <summary>
    /// The number of reward slots, found as Reward0 to Reward3 under the Rewards node.
    /// </summary>
    const int kRewardCount = 4;

    //Rfrefab
    const string kTotalExpSlider = "pbTotalExp";
    const string kRecharge = "Recharge";
    const string kLabelVipExp = "Label_VipExp";

    //Page Daily Rewards
    const string kDailyReward = "dailyReward";

    //Page Gift Bag
    const string kGiftBag = "giftBag";

    const string kPrivileges = "Privileges";
    const string kDesc = "lblDesc";
    const string kRewards = "Rewards";
    const string kRewardPrefix = "Reward";
    const string kCount = "Count";
    const string kQuality = "Quality";
    const string kItem = "Item";
    const string kFetched = "Fetched";
    const string kLevel = "Level";
    const string kLevelSpLvL = "spLevelL";
    const string kLevelSpLvR = "spLevelR";
    const string kSpType = "spType";
    const string kMonthlyCard = "MonthlyCard";
    const string kGratis = "Gratis";
    public static readonly string[] kColorSprites = new string[] { "tongyonganniu4", "tongyonganniu" };

    /// <summary>
    /// Looked up on each access; null while the UIVip window is not open, in which case item icons
    /// are left unset.
    /// </summary>
    static DynamicAtlas DyAtlases
    {
        get
        {
            UIWin win = UIManager.GetUI(WinID.UIVip);
            if (win != null)
                return win.DAtlas;
            return null;
        }
    }

    UIButton btnDailyReward;
    UIButton btnGiftBag;

    UILabel lblPrivileges;
    UISprite spriteLevelL;
    UISprite spriteLevelR;
    UISlider sideExp;
    Transform spMonthlyCard;
    Transform spGratis;
    GameObject spFetched;

    UILabel lblRecharge;
    GameObject recharge;

    /// <summary>
    /// Starts at 0, so Initilize(0) skips the setter's work and leaves the level sprites and
    /// description unset.
    /// </summary>
    int privilegeLevel;

    /// <summary>
    /// Widgets of one reward slot.
    /// </summary>
    class Reward
    {
        public UISprite Quilaty;
        public UISprite Treasure;
        public UILabel Count;
        public GameObject gameObject;
    }

    readonly Reward[] rewards = new Reward[kRewardCount];

    public void Initilize(int nodeLv)
    {
        //rfrefab
        btnGiftBag = transform.Find(kGiftBag).GetComponent<UIButton>();
        // After the click cooldown check, the gift is claimed if allowed. If the level is reached,
        // the gift was already taken and tip 1702 is shown; otherwise the level is too low and
        // text 20560 is shown.
        UIEventListener.Get(btnGiftBag.gameObject).onClick = (go) =>
        {
            if (!Utils.Instance.CheckCDTime(go))
                return;
            if (Vip.Instance.CanReviceGift(PrivilegeLevel))
                Vip.Instance.RequestReceiveReward(Vip.RewardType.kGiftBag, PrivilegeLevel);
            else if (Vip.VipLevel >= PrivilegeLevel)
                UITipManager.Instance().ShowTip(1702);
            else
                UITipManager.Instance().ShowText(Config.instance.GetTextById(20560));
        };

        lblPrivileges = transform.Find(kPrivileges).GetComponentInChildren<UILabel>();

        Transform levelTransform = transform.Find(kLevel);
        Transform typeTransform = levelTransform.Find(kSpType);
        spMonthlyCard = typeTransform.Find(kMonthlyCard);
        spGratis = typeTransform.Find(kGratis);
        spriteLevelL = levelTransform.Find(kLevelSpLvL).GetComponent<UISprite>();
        spriteLevelR = levelTransform.Find(kLevelSpLvR).GetComponent<UISprite>();

        Transform rewardsTrans = transform.Find(kRewards);
        spFetched = rewardsTrans.Find(kFetched).gameObject;

        for (int i = 0; i < kRewardCount; i++)
        {
            rewards[i] = new Reward();
            Transform hit = rewardsTrans.Find(kRewardPrefix + i);
            rewards[i].gameObject = hit.gameObject;
            rewards[i].Treasure = hit.Find(kItem).GetComponent<UISprite>();
            rewards[i].Quilaty = hit.Find(kQuality).GetComponent<UISprite>();
            rewards[i].Count = hit.Find(kCount).GetComponent<UILabel>();
        }

        sideExp = transform.Find(kTotalExpSlider).GetComponent<UISlider>();

        // Set only after the level sprites and description label are found, because the setter
        // writes to them.
        PrivilegeLevel = nodeLv;

        recharge = transform.Find(kRecharge).gameObject;
        lblRecharge = recharge.transform.Find(kLabelVipExp).GetComponent<UILabel>();
    }

    public void Refresh()
    {
        // The experience needed to reach the level after this page's level; the recharge hint
        // shows only while it is positive.
        int remain = Vip.DistanceLevel(PrivilegeLevel + 1);
        recharge.SetActive(remain > 0);
        lblRecharge.text = remain.ToString();

        spMonthlyCard.gameObject.SetActive(false);
        // The gratis marker appears on the page matching the free VIP level; the monthly card
        // marker starts hidden.
        if (PrivilegeLevel == Vip.VGratisLevel)
        {
            spGratis.gameObject.SetActive(true);
        }
        else
        {
            spGratis.gameObject.SetActive(false);
        }

        // On the player's current level page, the marker switches to the monthly card while free
        // VIP time remains, and the bar shows VipExp over the next level's threshold: 300 of 1000
        // gives 0.3. Lower pages show a full bar and higher ones an empty bar.
        if (PrivilegeLevel == Vip.VipLevel)
        {
            lblRecharge.text = Vip.DistanceNextLevel().ToString();
            if (Vip.VGratisExpiry > 0)
            {
                spGratis.gameObject.SetActive(false);
                spMonthlyCard.gameObject.SetActive(true);
            }
            Property nextInfo = Vip.GetExpCfg(Vip.VipLevel + 1);
            int peakExp = nextInfo.GetProperty<int>(PID.VipExp);
            sideExp.sliderValue = ((float)Vip.VipExp) / peakExp;
        }
        else if (PrivilegeLevel < Vip.VipLevel)
            sideExp.sliderValue = 1f;
        else
            sideExp.sliderValue = 0f;

        // The last page has no next level to recharge toward.
        if (PrivilegeLevel == Vip.MaxLevel)
        {
            recharge.SetActive(false);
        }

        // At max level the bar is forced full, overriding the ratio computed above.
        if (Vip.VipLevel == Vip.MaxLevel)
        {
            sideExp.sliderValue = 1f;
        }

        // Each refresh resets the reward slots to the gift bag contents.
        OpenGiftBag();
    }

    void ClearRewards()
    {
        foreach (Reward each in rewards)
            each.gameObject.SetActive(false);
    }

    public void OpenDailyReward()
    {
        // Daily rewards read the second goods and count columns of this page's VIPPackage row.
        SetRewards(PID.Goods2ID, PID.Number2);
    }

    public void OpenGiftBag()
    {
        SetRewards(PID.Goods1ID, PID.Number1);

        // Reached levels show either the claim button or the fetched mark; unreached levels show
        // neither.
        if (Vip.VipLevel >= PrivilegeLevel)
        {
            bool recived = Vip.Instance.HasRecivedGift(PrivilegeLevel);
            btnGiftBag.gameObject.SetActive(!recived);
            spFetched.SetActive(recived);
        }
        else
        {
            btnGiftBag.gameObject.SetActive(false);
            spFetched.SetActive(false);
        }
    }

    void SetRewards(PID itemPid, PID countPid)
    {
        // Slots are hidden first, so on a config error (unequal lengths or more than four items)
        // all of them stay hidden. A slot whose item cannot be created still shows its count, but
        // its quality and icon are not updated.
        ClearRewards();
        int[] goodID = Vip.GetPackCfg(privilegeLevel).GetProperty<int[]>(itemPid);
        int[] goodCount = Vip.GetPackCfg(privilegeLevel).GetProperty<int[]>(countPid);
        if (goodCount.Length != goodID.Length || goodCount.Length > kRewardCount)
        {
            Main.LogError("Vip pack-config is error: GoodsID length {0}, Number length {1}", goodID.Length, goodCount.Length);
            return;
        }

        BagDataManager dataManager = MonoSingleton<BagDataManager>.instance;

        for (int i = 0; i < goodID.Length; i++)
        {
            int targetId = goodID[i];
            // Declared inside the loop, so the tip listener registered below captures this slot's
            // own item.
            BagGoods goods = dataManager.Create<BagGoods>(targetId);
            rewards[i].gameObject.SetActive(true);
            rewards[i].Count.text = goodCount[i].ToString();
            if (goods == null)
            {
                Main.LogError("Fail to create item, id = {0}", targetId);
                continue;
            }

            rewards[i].Quilaty.spriteName = BagGoods.GetIconOfQualityType(goods.qualityType);
            if (DyAtlases != null)
                DyAtlases.SetSprite(rewards[i].Treasure, goods.icon);
            // register item tips.
            UIDetail.AddListener(rewards[i].Treasure.gameObject, () => goods.GetInfo());
        }
    }

    public int PrivilegeLevel
    {
        get { return privilegeLevel; }
        private set
        {
            // This work runs only when the raw value differs from the stored one. Out-of-range
            // values are clamped to [0, MaxLevel] and logged; for example, 15 with MaxLevel 12
            // stores 12. Sprites and description then follow the stored level.
            if (privilegeLevel != value)
            {
                privilegeLevel = Mathf.Clamp(value, 0, Vip.MaxLevel);
                if (privilegeLevel != value)
                    Main.LogError("Error Vip Level : {0}", value);
                UIVip.SetVipLevel(spriteLevelL, spriteLevelR, privilegeLevel);
                lblPrivileges.text = Config.Instance.GetTextById(Vip.GetExpCfg(privilegeLevel).GetProperty<int>(PID.DesID));
            }
        }
    }
}
