/*
 * Holds the signed-in player's league record and keeps it in step with server pushes. Init creates
 * an empty LeagueBasicInfo and registers network handlers. OnLeagueAttributeChange applies each
 * typed field update in turn, plays number or effect animations, raises system events around the
 * changes and ends with one attribute-change event. Derived values such as command limits and the
 * head icon are read from config tables keyed by the stored levels. The PvE cooldown is counted
 * down locally against real time from the moment it was last set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HeroEraProto;
using Sellelio.Common;
using UnityEngine;

public class CPlayerDataManger : MonoSingleton<CPlayerDataManger> {
    #region 属性数据
    private string username_;
    public string UserName {
        get {
            return username_;
        }

        set {
            username_ = value;
        }
    }

    private string password_;
    public string Password {
        get {
            return password_;
        }

        set {
            password_ = value;
        }
    }

    /// <summary>
    /// Head-icon row ID. It is replaced by the league icon whenever that is non-zero, and the new
    /// value is kept afterwards.
    /// </summary>
    private int role = 1;

    public string RoleIcon {
        get {
            // A league icon of 0 reuses the last remembered row ID, and a missing row falls back
            // to row 1.
            if(leagueBasicInfo_.league_icon != 0) {
                role = leagueBasicInfo_.league_icon;
            }
            Property row = Config.instance.GetRow(Config.Table.HeadIcon, role);
            if(row == null) {
                row = Config.instance.GetRow(Config.Table.HeadIcon, 1);
            }
            return row.GetProperty<string>(PID.Icon, string.Empty);
        }
    }

    private LeagueBasicInfo leagueBasicInfo_;
    private float pveCDStartUpTime;

    public LeagueBasicInfo leagueBasicInfo {
        get {
            return leagueBasicInfo_;
        }

        set {
            leagueBasicInfo_ = value;
            // Assigning a whole record restarts the PvE cooldown reference, because its
            // pve_cd_time is counted from this moment.
            pveCDStartUpTime = Time.realtimeSinceStartup;
            CSystemEventManager.Invoke(ESystemEventType.EN_LEAGUE_FINISH_UPGRADE, leagueBasicInfo_);
            if(actionNobilityLevelChanged != null) {
                actionNobilityLevelChanged();
            }
        }
    }

    /// <summary>
    /// Counts the stored PvE cooldown down by the real time elapsed since it was last set or
    /// updated, stopping at 0. Advancing the reference time by the whole seconds counted keeps the
    /// same time from being subtracted twice.
    /// </summary>
    public void UpdatePveCDTime() {
        if(leagueBasicInfo_ != null) {
            if(leagueBasicInfo.pve_cd_time > 0) {
                // With cooldown 100 and 3.7 s passed, elapsed is 3 and the cooldown becomes 97.
                // The reference moves forward by 3 s, so the leftover 0.7 s is counted on the next
                // call.
                int elapsed = (int)(Time.realtimeSinceStartup - pveCDStartUpTime);
                int pveCDTime = (int)(leagueBasicInfo.pve_cd_time - elapsed);
                pveCDStartUpTime += elapsed;
                if(pveCDTime >= 0) {
                    leagueBasicInfo.pve_cd_time = pveCDTime;
                } else {
                    leagueBasicInfo.pve_cd_time = 0;
                }
            }
        }
    }

    public int CommandMax { 
        get {
            // The command limit is the prestige row for the current level plus the VIP row's bonus
            // plus the nobility bonus.
            int level = Config.Instance.GetColumn<int>(Config.Table.LeaguePrestige, leagueBasicInfo_.league_level, PID.Command);
            int vipAdd = Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, leagueBasicInfo_.vip_level, PID.LeaderMax);
            return level + vipAdd + MonoSingleton<NobilityData>.instance.CommandAdd;
        }
    }

    public static int GetMaxLevel() {
        Dictionary<int, Property> nameDb = Config.instance.GetTable(Config.Table.LeaguePrestige);
        if(nameDb != null)
        {
            // The table's row count is taken as the maximum level, with 50 as the fallback when
            // the table cannot be loaded.
            return nameDb.Count;
        }
        else
        {
            Main.LogError("Can't load the LeaguePrestige table.");
            return 50;
        }
    }

    public int NextMax
    {
        get
        {
            // Same sum as CommandMax but for the next level. It is clamped to the maximum, so at
            // the last level it reads that level's own row.
            int level = Config.Instance.GetColumn<int>(Config.Table.LeaguePrestige, Mathf.Min(leagueBasicInfo_.league_level + 1, GetMaxLevel()), PID.Command);
            int vipAdd = Config.Instance.GetColumn<int>(Config.Table.VipPrivileges, leagueBasicInfo_.vip_level, PID.LeaderMax);
            return level + vipAdd + MonoSingleton<NobilityData>.instance.CommandAdd;
        }
    }
    #endregion

    private const int MaxDropGoldNum = 3;

    public int PrepaidValue() {
        return 0;
    }

    protected override void Init() {
        leagueBasicInfo_ = new LeagueBasicInfo();
       
        // Handlers are registered by numeric message codes. This one routes league attribute
        // updates to OnLeagueAttributeChange, and the next two route tip and broadcast messages to
        // the UI.
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(3, 
            3, OnLeagueAttributeChange);

        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(2,
            1, UITipManager.Instance().Show);

        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(4,
    1, UITipBroadcast.Instance().ShowBoardcast);
    }
    
    public bool CheckLevel(int level)
    {
        // Shows tip 11103 with the required level when the league is below it.
        if(leagueBasicInfo_.league_level < level)
        {
            UITipManager.Instance().ShowTip(11103, null, null, null, null, 3, level);
            return false;
        }
        return true;
    }

    private float produceRate = 1.0f;
    public float ProduceRate {
        get {
            // Both accessors pull a stored value above 1 back to 1 before using it. The setter
            // does not clamp the incoming value, so 1.5 is stored and becomes 1 on the next
            // access. A change is logged with its old and new value.
            if(produceRate > 1.0f) {
                produceRate = 1.0f;
            }
            return produceRate;
        }
        set {
            if(produceRate > 1.0f) {
                produceRate = 1.0f;
            }
            if(produceRate != value) {
                Main.Log("Test:有数据发生异动pre:" + produceRate + ",now:" + value);
                produceRate = value;
            }
        }
    }

    public void OnLeagueAttributeChange(Sellelio.Unity.Net.Client.ProtobufCommand comm) {
        UpdateLeagueData leagueModelData = (UpdateLeagueData)comm.Object;
        // A null payload is ignored without raising any event.
        if(leagueModelData == null) {
            return;
        }

        UpdateLeagueInfo leagueInfo = null;
        // Entries are applied in list order, so a field repeated in one message ends with its last
        // value.
        for(int index = 0; index < leagueModelData.update_info.Count; index++) {
            leagueInfo = leagueModelData.update_info[index];
            switch(leagueInfo.type_id) {
                case LeagueInfoType.league_basic_info_type_LeagueLevel:
                    // The upgrade event fires only on a real level change and still sees the old
                    // level. The finish event fires for every level entry, changed or not.
                    if(leagueBasicInfo_.league_level != leagueInfo.value) {
                        CSystemEventManager.Invoke(ESystemEventType.EN_LEAGUE_UPGRADE, leagueBasicInfo_); //数据刷新前触发升级事件
                        leagueBasicInfo_.league_level = leagueInfo.value;
                        MonoSingleton<GuideMgr>.instance.CheckUpgrade();
                    }
                    GameCounter.SetUserLevel(leagueInfo.value.ToString());
                    CSystemEventManager.Invoke(ESystemEventType.EN_LEAGUE_FINISH_UPGRADE, leagueBasicInfo_);
                    break;
                case LeagueInfoType.league_basic_info_type_Prestige:
                    // PlayNumAddEffect takes the new and old values, so it has to run before the
                    // stored field is overwritten.
                    Utils.PlayNumAddEffect(GetItemName(600006), leagueInfo.value, leagueBasicInfo_.prestige);
                    leagueBasicInfo_.prestige = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_Gold:
                    Utils.PlayNumAddEffect(GetItemName(600001), leagueInfo.value, leagueBasicInfo_.gold);

                    //处理声音和掉金币的特效
                    if(leagueBasicInfo_.gold != 0 && leagueBasicInfo_.gold < leagueInfo.value && Main.instance.CurStage != StageType.Battle) {
                        PlayGoldDropMagic();
                    }
                    leagueBasicInfo_.gold = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_PVEEnergy:
                    Utils.PlayNumAddEffect(GetItemName(600003), leagueInfo.value, leagueBasicInfo_.pve_energy);
                    leagueBasicInfo_.pve_energy = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_PVECDTime:
                    leagueBasicInfo_.pve_cd_time = leagueInfo.value;
                    // A new PvE cooldown restarts the reference time that UpdatePveCDTime counts
                    // from.
                    pveCDStartUpTime = Time.realtimeSinceStartup;
                    CSystemEventManager.Invoke(ESystemEventType.EN_LEAGUE_TIME_UPGRADE, null);
                    break;
                case LeagueInfoType.league_basic_info_type_PVPEnergy:
                    Utils.PlayNumAddEffect(GetItemName(600004), leagueInfo.value, leagueBasicInfo_.pvp_energy);
                    leagueBasicInfo_.pvp_energy = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_PVPCDTime:
                    leagueBasicInfo_.pvp_cd_time = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_MaxHeroNumber:
                    Utils.PlayNumAddEffect(GetItemName(600008), leagueInfo.value, leagueBasicInfo_.max_hero_number);
                    leagueBasicInfo_.max_hero_number = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_MaxFriendNumber:
                    Utils.PlayNumAddEffect(GetItemName(600009), leagueInfo.value, leagueBasicInfo_.max_friend_number);
                    leagueBasicInfo_.max_friend_number = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_MaxEnemyNumber:
                    leagueBasicInfo_.max_enemy_number = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_MaxBlackListNumber:
                    leagueBasicInfo_.max_black_list_number = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_FirstStrike:
                    leagueBasicInfo_.first_strike = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_Title:
                    Utils.PlayNumAddEffect(GetItemName(600005), leagueInfo.value, leagueBasicInfo_.title);
                    leagueBasicInfo_.title = leagueInfo.value;
                    if(actionFeatChanged != null) {
                        actionFeatChanged();
                    }
                    break;
                case LeagueInfoType.league_basic_info_type_FactionID:
                    leagueBasicInfo_.faction_id = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_Contribution:
                    leagueBasicInfo_.contribution = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_VIPLevel:
                    Magic.PlayMagic("vipup", "@", UIManager.Instance().transform, GamePoolType.UIMagic, 0.0f);
                    leagueBasicInfo_.vip_level = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_VIPExp:
                    leagueBasicInfo_.vip_exp = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_PayDiamond:
                    leagueBasicInfo_.pay_diamond = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_Diamond:
                    // When a diamond handler is registered, it receives the old and new values and the
                    // stored diamond count is left to it; the later entries are still applied.
                    if(actionWillAddDiamond != null) {
                        actionWillAddDiamond(leagueBasicInfo_.diamond, leagueInfo.value);
                        break;
                    }
                    Utils.PlayNumAddEffect(GetItemName(600002), leagueInfo.value, leagueBasicInfo_.diamond);
                    leagueBasicInfo_.diamond = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_TitleLevel:
                    leagueBasicInfo_.title_level = leagueInfo.value;
                    if(actionNobilityLevelChanged != null) {
                        actionNobilityLevelChanged();
                    }
                    break;
                case LeagueInfoType.league_basic_info_type_FreeVipLev:
                    leagueBasicInfo_.freevip_lev = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_FreeVipEnd:
                    leagueBasicInfo.freevip_endtime = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_MonthVipEnd:
                    leagueBasicInfo.mouthvip_endtime = leagueInfo.value;
                    break;
                case LeagueInfoType.league_basic_info_type_GmLevel:
                    leagueBasicInfo.gm_level = leagueInfo.value;
                    break;
            }
        }
        // Raised once after all entries, even when the update list is empty.
        CSystemEventManager.Invoke(ESystemEventType.EN_LEAGUE_ATTRIBUTE_CHANGE, leagueBasicInfo_);
    }

    /// <summary>
    /// Optional callbacks, each invoked only when non-null.
    /// </summary>
    public System.Action actionNobilityLevelChanged;
    public System.Action actionFeatChanged;
    public System.Action<int, int> actionWillAddDiamond;

    public int levelBeforeEnterDun;
    public int expValueBeforeEnterDun;

    private int curDropGoldIndex;
    private static string GetItemName(int id)
    {
        return BagGoods.GetItemNameByID(id);
    }
    public int CostDiamond(int count)
    {
        // Returns the balance left after the cost and does not change the stored value. A negative
        // result means too few diamonds and shows a tip whose confirm opens the charge screen.
        int curDiamond = leagueBasicInfo.diamond - count;
        if(curDiamond < 0)
            UITipManager.Instance().ShowTip(25003, (bool isSure) => { if(isSure) Utils.TryOpenUICharge(); });
        return curDiamond;
    }
    
    public int CostGold(int count)
    {
        // Same check for gold, except the tip's confirm opens the shop window.
        int curGold = leagueBasicInfo.gold - count;
        if(curGold < 0)
            UITipManager.Instance().ShowTip(12006, (bool isSure) => { if(isSure) UIManager.Instance().OpenWindow(WinID.UIShop); });
        return curGold;
    }

    private void PlayGoldDropMagic()
    {
        // At most three gold-drop effects run at once. The counter rises for each effect and falls
        // again after the effect object's destroy time.
        if(curDropGoldIndex >= MaxDropGoldNum)
        {
            return;
        }
        curDropGoldIndex++;
        Magic.PlayMagic("jinbi", "@", UIManager.Instance().gameObject.transform, GamePoolType.UIMagic, 0, null, (go) =>
            {
                if(go != null)
                {
                    go.transform.localPosition = new Vector3(0, 0, -100);
                    AudioSource audioSou = Utils.SafeGetComponent<AudioSource>(go);
                    Utils.PlayEffectSound(audioSou, "SoundEffect1", "11006");
                    var d = go.GetComponent<DestroyThisTime>();
                    if(d == null)
                    {
                        Debug.LogError("No DestoryThisTime script");
                        return;
                    }
                    Utils.Instance.DelayCall(d.destroyTime, () =>
                    {
                        curDropGoldIndex--;
                    });
                }
            });
    }

    public static string GetPlayerSprite(int id)
    {
        // An unknown ID falls back to row 1, and then to a built-in sprite name if that row is
        // missing too.
        Property row = Config.instance.GetRow(Config.Table.HeadIcon, id);
        if(row == null) {
            row = Config.instance.GetRow(Config.Table.HeadIcon, 1);
        }
        if(row == null)
        {
            return "icon_smile_1";
        }
        else
        {
            return row.GetProperty<string>(PID.Icon, "icon_smile_1");
        }
    }

    public static int GetPlayerModelID(int id)
    {
        // Same fallback chain as GetPlayerSprite, ending in a built-in model ID.
        Property row = Config.instance.GetRow(Config.Table.HeadIcon, id);
        if(row == null)
        {
            row = Config.instance.GetRow(Config.Table.HeadIcon, 1);
        }
        if(row == null)
        {
            return 900001;
        }
        else
        {
            return row.GetProperty<int>(PID.ModelID, 900001);
        }
    }
}
