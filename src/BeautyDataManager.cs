/*
 * Keeps the client-side state of the player's goddesses: harem level, favor within that level, the
 * deployed goddess template, feeling with its derived charm tier, and the remaining flirt count.
 * Server pushes registered in InitNetwork overwrite this state and raise system events for
 * listeners, while the Send methods issue requests whose replies come back through those same
 * handlers. Derived values, such as unlocked model IDs, gold costs and the deployed goddess's
 * battle data, are looked up in config tables keyed by harem level or template ID. Setting Charm
 * is the only path that writes feeling, restarts the once-a-minute decay check and fires the
 * change events.
 */
using HeroEraProto;
using Sellelio.Unity.Net.Client;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Being a MonoSingleton gives this class the MonoBehaviour CancelInvoke and InvokeRepeating calls
/// that the feeling decay relies on, and its Init override wires up the network handlers.
/// </summary>
public class BeautyDataManager : MonoSingleton<BeautyDataManager>
{
    /// <summary>
    /// FeelingToCult builds its thresholds with a literal 4, so that code and this value must stay
    /// equal.
    /// </summary>
    public const int kHeartsCount = 4;

    public const int kMinFeeling = 0;

    public const int kMaxFeeling = 100;

    /// <summary>
    /// SendBuyFlirtCount uses the literals 100 and 10 instead of kMaxFlirtCount and kFlirtCost, so
    /// changing these constants does not reach it.
    /// </summary>
    public const int kMaxFlirtCount = 100;

    public const int kFlirtCost = 10;

    /// <summary>
    /// Write this through HaremLevel so that GODDESS_UPGRADE fires.
    /// </summary>
    private int haremLevel;

    /// <summary>
    /// This is a reused buffer: each read of OpenedModeIDs clears and refills it, so a list
    /// obtained earlier changes under the caller.
    /// </summary>
    private List<int> openedModeIDs = new List<int>();

    public List<BeautyList> goddessList = new List<BeautyList>();

    /// <summary>
    /// A value of -1 means no goddess is deployed. OnGoddessInfoPush maps the server's 0 to -1, and
    /// GetCurrentGoddess returns null for any value of 0 or less.
    /// </summary>
    public int TemplateID = -1;

    /// <summary>
    /// Favor gathered inside the current harem level. GetGoldRequired subtracts it from the level's
    /// LimitFavor to find how many flowers still fit in that level.
    /// </summary>
    public int FriendlyValue;

    /// <summary>
    /// A static cache built on first access and never reset, so it is shared by every manager and
    /// ignores later changes to the config.
    /// </summary>
    private static int[] feelingToCult = null;

    private int feeling;

    private int charm;

    /// <summary>
    /// Writing this public field directly skips the FlirtCount setter, and with it the
    /// FlirtCountPush event.
    /// </summary>
    public int flirtCount;

    /// <summary>
    /// Server-second timestamp of the last feeling decay. CheckFeelingDownTime measures its
    /// 30-minute interval from here.
    /// </summary>
    private int lastFeelingDownTime;

    public static int[] FeelingToCult
    {
        get
        {
            if (feelingToCult == null)
            {
                feelingToCult = new int[4];
                // Rows 1 to 4 of BeautyHeart supply the thresholds for hearts 0 to 3. A missing
                // row throws KeyNotFoundException.
                Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.BeautyHeart);
                for (int i = 0; i < 4; i++)
                {
                    feelingToCult[i] = table[i + 1].GetProperty<int>(PID.Value, 0);
                }
            }
            return feelingToCult;
        }
    }

    /// <summary>
    /// Returns the index of the first threshold that cultivate falls below, which is how many
    /// hearts are reached, assuming the thresholds ascend. For example, with thresholds
    /// {20,40,60,80}, 45 first falls below 60 at index 2 and returns 2, while 90 passes all four
    /// and returns 4.
    /// </summary>
    public static int GetCharm(int cultivate)
    {
        for (int i = 0; i < FeelingToCult.Length; i++)
        {
            if (cultivate < FeelingToCult[i])
            {
                return i;
            }
        }
        return FeelingToCult.Length;
    }

    /// <summary>
    /// Collects the Resource model ID of every Beauty row whose HaremLevel requirement is strictly
    /// below the current level. At level 3, a row requiring 2 is included and a row requiring 3 is
    /// not. BeautySystem keeps an index into this list between reads, so it relies on the table
    /// yielding rows in the same order each time.
    /// </summary>
    public List<int> OpenedModeIDs
    {
        get
        {
            openedModeIDs.Clear();
            foreach (KeyValuePair<int, Property> item in Config.Instance.GetTable(Config.Table.Beauty))
            {
                int property = item.Value.GetProperty<int>(PID.HaremLevel, 0);
                int property2 = item.Value.GetProperty<int>(PID.Resource, 0);
                if (HaremLevel > property)
                {
                    openedModeIDs.Add(property2);
                }
            }
            return openedModeIDs;
        }
    }

    public int HaremLevel
    {
        get
        {
            return haremLevel;
        }
        set
        {
            // The event fires only on a real change, so a push carrying the same level stays
            // silent.
            if (haremLevel != value)
            {
                haremLevel = value;
                CSystemEventManager.Invoke(ESystemEventType.GODDESS_UPGRADE, null);
            }
        }
    }

    /// <summary>
    /// The top level equals the BeautyHarem row count, which assumes the level rows are numbered
    /// contiguously. If the table is missing, the method logs an error and returns 50.
    /// </summary>
    public static int GetMaxHaremLevel()
    {
        Dictionary<int, Property> table = Config.instance.GetTable(Config.Table.BeautyHarem);
        if (table != null)
        {
            return table.Count;
        }
        Main.LogError("Can't get BeautyHarem");
        return 50;
    }

    /// <summary>
    /// Goddesses with a nonzero limit_timer are time-limited; ForEverGoddess takes the rest. Each
    /// read allocates a new list.
    /// </summary>
    public List<BeautyList> ExperienceGoddess
    {
        get
        {
            List<BeautyList> list = new List<BeautyList>();
            using (List<BeautyList>.Enumerator enumerator = goddessList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    BeautyList current = enumerator.Current;
                    if (current.limit_timer != 0)
                    {
                        list.Add(current);
                    }
                }
            }
            return list;
        }
    }

    public List<BeautyList> ForEverGoddess
    {
        get
        {
            List<BeautyList> list = new List<BeautyList>();
            using (List<BeautyList>.Enumerator enumerator = goddessList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    BeautyList current = enumerator.Current;
                    if (current.limit_timer == 0)
                    {
                        list.Add(current);
                    }
                }
            }
            return list;
        }
    }

    /// <summary>
    /// Returns the seconds left on the deployed goddess's limit_timer, truncated to an int, or 0
    /// when she is not time-limited or nobody is deployed. Each access to ExperienceGoddess
    /// rebuilds the filtered list, so the method builds it twice.
    /// </summary>
    public int ExperienceGoddessCountDown()
    {
        if (ExperienceGoddess.Count != 0)
        {
            using (List<BeautyList>.Enumerator enumerator = ExperienceGoddess.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    BeautyList current = enumerator.Current;
                    if (current.meiren_id == TemplateID)
                    {
                        TimeSpan timeSpan = TimeMgr.GetTimeSpan(current.limit_timer);
                        return (int)timeSpan.TotalSeconds;
                    }
                }
            }
        }
        return 0;
    }

    public bool isExperienceGoddess(int beautyID)
    {
        if (ExperienceGoddess.Count != 0)
        {
            using (List<BeautyList>.Enumerator enumerator = ExperienceGoddess.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    BeautyList current = enumerator.Current;
                    if (current.meiren_id == beautyID)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// InvokeRepeating calls this every 60 s. Once 1800 s have passed since LastFeelingDownTime, it
    /// stamps the current server second and lowers feeling by 10, never below 0. For example, 35
    /// becomes 25 and 7 becomes 0. Because the drop goes through Charm, it also restarts the
    /// repeating check and fires the change events.
    /// </summary>
    private void CheckFeelingDownTime()
    {
        if (TimeMgr.GetTime(LastFeelingDownTime + 1800).Ticks <= DateTime.Now.Ticks)
        {
            LastFeelingDownTime = (int)TimeMgr.Instance.CurrentServerSecond;
            if (Feeling >= 10)
            {
                Charm = Feeling - 10;
            }
            else
            {
                Charm = 0;
            }
        }
    }

    public int Feeling
    {
        get
        {
            return feeling;
        }
        // Cancelling first keeps only one repeating check alive. Each write delays the next check
        // by a full 60 s.
        private set
        {
            feeling = value;
            CancelInvoke("CheckFeelingDownTime");
            InvokeRepeating("CheckFeelingDownTime", 60f, 60f);
        }
    }

    public int Charm
    {
        get
        {
            return charm;
        }
        // The value assigned is a feeling, not a tier: the tier is derived through GetCharm.
        // OnCharmChange carries true when the tier rose; for example, with thresholds
        // {20,40,60,80}, moving from 38 to 42 goes from tier 1 to tier 2, CompareTo gives -1, and
        // the event carries true. OnFeelingChange fires on every write, even an unchanged one.
        set
        {
            Feeling = value;
            int oldCharm = charm;
            charm = GetCharm(value);
            int comparison = oldCharm.CompareTo(charm);
            if (comparison != 0)
            {
                CSystemEventManager.Invoke(ESystemEventType.OnCharmChange, comparison < 0);
            }
            CSystemEventManager.Invoke(ESystemEventType.OnFeelingChange, value);
        }
    }

    public int FlirtCount
    {
        get
        {
            return flirtCount;
        }

        // Every assignment, including an unchanged value, raises FlirtCountPush.
        private set
        {
            flirtCount = value;
            CSystemEventManager.Invoke(ESystemEventType.FlirtCountPush, flirtCount);
        }
    }

    public int LastFeelingDownTime
    {
        get
        {
            return lastFeelingDownTime;
        }

        private set
        {
            lastFeelingDownTime = value;
        }
    }

    /// <summary>
    /// Network handlers are registered first; then the static BeautySystem.Instance adds its event
    /// listeners.
    /// </summary>
    protected override void Init()
    {
        InitNetwork();
        BeautySystem.Instance.Init();
    }

    /// <summary>
    /// Each handler is keyed by main ID 15 and a sub-ID. SendOfferBouquet sends 15/5 directly, and
    /// the BeautyChongxingToC reply arrives on 15/7.
    /// </summary>
    private void InitNetwork()
    {
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(15, 1, new MsgHandle(OnGoddessInfoPush), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(15, 2, new MsgHandle(OnReqToFightCallback), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(15, 7, new MsgHandle(OnOfferBouquetCallBack), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(15, 6, new MsgHandle(OnFlirtCallBack), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(15, 8, new MsgHandle(OnGoddessLearned), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(15, 9, new MsgHandle(OnGoddessUnlearned), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(15, 10, new MsgHandle(OnGoddessAdvanced), -1f, null);
        MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(15, 11, new MsgHandle(OnGoddessFlirtPush), -1f, null);
    }

    /// <summary>
    /// A null command only logs an error and leaves the state alone. After the talent update, the
    /// current formation data is recomputed.
    /// </summary>
    private void OnGoddessLearned(ProtobufCommand comm)
    {
        if (comm != null)
        {
            GoddessTalent.Instance.OnGoddessLearned(comm.Object as LearnTianfuToC);
            MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
            return;
        }
        Main.LogError("Message is invalid");
    }

    private void OnGoddessUnlearned(ProtobufCommand comm)
    {
        if (comm != null)
        {
            GoddessTalent.Instance.OnGoddessUnlearned(comm.Object as ResLearnTianfuToC);
            MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
            return;
        }
        Main.LogError("Message is invalid");
    }

    private void OnGoddessAdvanced(ProtobufCommand comm)
    {
        if (comm != null)
        {
            BeautyJinjieToC data = comm.Object as BeautyJinjieToC;
            GoddessTalent.Instance.OnGoddessAdvanced(data);
            return;
        }
        Main.LogError("Message is invalid");
    }

    /// <summary>
    /// The LearnTianfuToC reply is handled by OnGoddessLearned, which updates talents and
    /// formations.
    /// </summary>
    public void OnSendGoddessLearn(int skillID)
    {
        LearnTianfuToS learnTianfuToS = new LearnTianfuToS();
        learnTianfuToS.skill_id = skillID;
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(learnTianfuToS, cmd.CmdRootType.CMD_ROOT_BEAUTY, cmd.CmdMainType.ROOTFRIEND_CS_REPLY_REQ, 2f, null, (cmd.CmdMainType)0, 10f);
    }

    public void OnSendGoddessUnlearn(int skillID)
    {
        ResLearnTianfuToS resLearnTianfuToS = new ResLearnTianfuToS();
        resLearnTianfuToS.skill_id = skillID;
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(resLearnTianfuToS, cmd.CmdRootType.CMD_ROOT_BEAUTY, cmd.CmdMainType.ROOTFRIEND_CS_ADD_ENEMY, 2f, null, (cmd.CmdMainType)0, 10f);
    }

    /// <summary>
    /// Nothing is sent when the count is already 100 or more, or when Cost.Diamond rejects the cost
    /// of 10.
    /// </summary>
    public void SendBuyFlirtCount()
    {
        if (FlirtCount >= 100)
        {
            return;
        }
        if (!Cost.Diamond(10, true, false))
        {
            return;
        }
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(cmd.CmdRootType.CMD_ROOT_BEAUTY, cmd.CmdMainType.ROOTFRIEND_CS_PRESENT, 2f, null, (cmd.CmdMainType)0, 10f);
    }

    /// <summary>
    /// With no flirts left, the method never contacts the server and instead raises OnFlirt with a
    /// change of 0, the same event a real flirt raises.
    /// </summary>
    public void SendRequestFlirt()
    {
        if (FlirtCount > 0)
        {
            MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(cmd.CmdRootType.CMD_ROOT_BEAUTY, cmd.CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM, 1.5f, null, (cmd.CmdMainType)0, 10f);
            return;
        }
        CSystemEventManager.Invoke(ESystemEventType.OnFlirt, 0);
    }

    /// <summary>
    /// The BeautyChanmianToC reply sets TemplateID in OnReqToFightCallback.
    /// </summary>
    public void SendRequestToFight(int beautyID)
    {
        BeautyChanmianToS beautyChanmianToS = new BeautyChanmianToS();
        beautyChanmianToS.beauty_id = beautyID;
        MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD(beautyChanmianToS, cmd.CmdRootType.CMD_ROOT_BEAUTY, cmd.CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME, 3f, null, (cmd.CmdMainType)0, 10f);
    }

    public void SendOfferBouquet(int count)
    {
        BeautyChongxingToS beautyChongxingToS = new BeautyChongxingToS();
        beautyChongxingToS.ncount = count;
        MonoSingleton<CNetworkManager>.Instance().SendMessage(beautyChongxingToS, 15, 5, null, (cmd.CmdMainType)0, 0f, null);
    }

    /// <summary>
    /// The cast assumes an UpdateNCountToC payload. Assigning through FlirtCount raises
    /// FlirtCountPush.
    /// </summary>
    private void OnGoddessFlirtPush(ProtobufCommand comm)
    {
        UpdateNCountToC updateNCountToC = (UpdateNCountToC)comm.Object;
        FlirtCount = updateNCountToC.ncount;
    }

    private void OnReqToFightCallback(ProtobufCommand comm)
    {
        BeautyChanmianToC beautyChanmianToC = (BeautyChanmianToC)comm.Object;
        TemplateID = beautyChanmianToC.beauty_id;
        CSystemEventManager.Invoke(ESystemEventType.OnRequestToFight, null);
    }

    /// <summary>
    /// The feeling change must be computed before Charm overwrites Feeling; for example, going from
    /// 30 to a first_love of 40 reports +10. LastFeelingDownTime is set first, so the next decay is
    /// measured from the server's stamp.
    /// </summary>
    private void OnFlirtCallBack(ProtobufCommand comm)
    {
        BeautyTiaodouToC beautyTiaodouToC = (BeautyTiaodouToC)comm.Object;
        int feelingChange = beautyTiaodouToC.first_love - Feeling;
        LastFeelingDownTime = beautyTiaodouToC.limit_time;
        Charm = beautyTiaodouToC.first_love;
        CSystemEventManager.Invoke(ESystemEventType.OnFlirt, feelingChange);
    }

    /// <summary>
    /// The upgrade window opens only when the level rises, and it receives the number of levels
    /// gained. For example, going from 3 to 5 passes 2. The HaremLevel setter also fires
    /// GODDESS_UPGRADE.
    /// </summary>
    private void OnOfferBouquetCallBack(ProtobufCommand comm)
    {
        BeautyChongxingToC beautyChongxingToC = (BeautyChongxingToC)comm.Object;
        FriendlyValue = beautyChongxingToC.current_friend;
        if (beautyChongxingToC.hougong_lev > HaremLevel)
        {
            int index = beautyChongxingToC.hougong_lev - HaremLevel;
            HaremLevel = beautyChongxingToC.hougong_lev;
            UIManager.Instance().OpenWindow(WinID.UIBeautyUpgrade, null, index);
        }
        CSystemEventManager.Invoke(ESystemEventType.OnOfferBouquet, null);
    }

    /// <summary>
    /// Applies a full snapshot. TemplateID 0 becomes -1, and the goddess list is replaced rather
    /// than merged. OnGoddessInfoPush is raised last so that listeners such as
    /// BeautySystem.UpdatePatronize read the fully updated state.
    /// </summary>
    private void OnGoddessInfoPush(ProtobufCommand comm)
    {
        Main.Log("OnGoddessInfoPush");
        SendBeautyInfoToC sendBeautyInfoToC = (SendBeautyInfoToC)comm.Object;
        HaremLevel = sendBeautyInfoToC.hougong_lev;
        TemplateID = ((sendBeautyInfoToC.beauty_id == 0) ? (-1) : sendBeautyInfoToC.beauty_id);
        FriendlyValue = sendBeautyInfoToC.current_friend;
        LastFeelingDownTime = sendBeautyInfoToC.limit_time;
        Charm = sendBeautyInfoToC.first_love;
        goddessList.Clear();
        goddessList.AddRange(sendBeautyInfoToC.meireninfo);
        GoddessTalent.Instance.OnTalentMsgReceive(sendBeautyInfoToC);
        CSystemEventManager.Invoke(ESystemEventType.OnGoddessInfoPush, null);
    }

    /// <summary>
    /// The current level's remainder is charged first. For example, with LimitFavor 100, NeedMoney
    /// 5 and FriendlyValue 60, 40 flowers still fit: 30 flowers cost 150, while 50 flowers cost 200
    /// for the first 40 and pass the other 10 to the next level through the recursive overload.
    /// When FriendlyValue is 0, everything starts at the current level with its full LimitFavor.
    /// </summary>
    public int GetGoldRequired(int flower)
    {
        if (HaremLevel == GetMaxHaremLevel())
        {
            return 0;
        }
        int gold = 0;
        int level = HaremLevel;
        if (FriendlyValue > 0)
        {
            Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.BeautyHarem);
            int property = table[level].GetProperty<int>(PID.LimitFavor, 0);
            int property2 = table[level].GetProperty<int>(PID.NeedMoney, 0);
            int flowersToLimit = property - FriendlyValue;
            if (flower <= flowersToLimit)
            {
                return property2 * flower;
            }
            gold = property2 * flowersToLimit;
            flower -= flowersToLimit;
            level++;
        }
        return gold + GetGoldRequired(level, flower);
    }

    /// <summary>
    /// Each level charges NeedMoney times the smaller of flower and LimitFavor, then recurses to
    /// the next level with flower minus LimitFavor. Recursion stops at the top level or once no
    /// flowers remain. For example, 150 flowers at limit 100 and price 5 cost 500 here, and the
    /// other 50 are priced at the next level. A missing level row throws.
    /// </summary>
    public int GetGoldRequired(int level, int flower)
    {
        int gold = 0;
        if (level < GetMaxHaremLevel())
        {
            if (flower > 0)
            {
                Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.BeautyHarem);
                int property = table[level].GetProperty<int>(PID.LimitFavor, 0);
                int property2 = table[level].GetProperty<int>(PID.NeedMoney, 0);
                if (flower - property >= 0)
                {
                    gold += property2 * property;
                }
                else
                {
                    gold += property2 * flower;
                }
                gold += GetGoldRequired(level + 1, flower - property);
            }
        }
        return gold;
    }

    public int NeedFlower
    {
        get
        {
            return Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, HaremLevel, PID.NeedFlower, 1);
        }
    }

    /// <summary>
    /// This is the same per-flower NeedMoney column that GetGoldRequired multiplies.
    /// </summary>
    public int NeedGold
    {
        get
        {
            return Config.Instance.GetColumn<int>(Config.Table.BeautyHarem, HaremLevel, PID.NeedMoney, -1);
        }
    }

    public bool CanFlirt
    {
        get
        {
            return FlirtCount > 0;
        }
    }

    /// <summary>
    /// Matches GetGoldRequired returning 0 at the top level.
    /// </summary>
    public bool CanOfferBouquet
    {
        get
        {
            return HaremLevel < GetMaxHaremLevel();
        }
    }

    private bool FindGoddess(int beautyID)
    {
        using (List<BeautyList>.Enumerator enumerator = goddessList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                BeautyList current = enumerator.Current;
                if (current.meiren_id == beautyID)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The out value is the SystemLev row's Level column, which is also checked as a passed
    /// dungeon. It is filled in whether or not the check passes.
    /// </summary>
    public static bool VerifyGoddessLimitation(int conditionIndex, out int request)
    {
        request = Config.instance.GetColumn<int>(Config.Table.SystemLev, conditionIndex, PID.Level, 0);
        return MonoSingleton<DunData>.instance.IsDunPassed(request);
    }

    /// <summary>
    /// Owned goddesses are always valid. An unowned one is valid only when her row sets a positive
    /// harem-level requirement the player has reached and a non-negative VIP requirement the
    /// player's VIP level meets. For example, a requirement of 5 passes at level 5 and fails at
    /// level 4.
    /// </summary>
    public bool IsGoddessValid(int beautyID)
    {
        if (FindGoddess(beautyID))
        {
            return true;
        }
        Property row = Config.instance.GetRow(Config.Table.Beauty, beautyID);
        int property = row.GetProperty<int>(PID.HaremLVCondition, 0);
        int property2 = row.GetProperty<int>(PID.VIPCondition, 0);
        bool haremLevelMet = property > 0 && !(HaremLevel < property);
        bool vipLevelMet = property2 >= 0 && !(MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.vip_level < property2);
        return haremLevelMet && vipLevelMet;
    }

    /// <summary>
    /// The column holds sound names separated by ';', and one is chosen uniformly, since the int
    /// form of Random.Range excludes its upper bound. A trailing ';' leaves an empty last entry
    /// that can be chosen. A missing row or empty column yields an empty string.
    /// </summary>
    public static string GetSoundName(int goddessID, PID sound)
    {
        Property row = Config.instance.GetRow(Config.Table.Beauty, goddessID);
        if (row == null)
        {
            return string.Empty;
        }
        string property = row.GetProperty<string>(sound);
        if (string.IsNullOrEmpty(property))
        {
            return string.Empty;
        }
        string[] soundNames = property.Split(new char[]
        {';'});
        if (soundNames.Length == 0)
        {
            return string.Empty;
        }
        int index = UnityEngine.Random.Range(0, soundNames.Length);
        return soundNames[index];
    }

    /// <summary>
    /// TryGetValue guards the lookup, so an unknown template gives 0 here and in the two skill-ID
    /// helpers below.
    /// </summary>
    public static int GetModelIDByTemplate(int beautyID)
    {
        Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.Beauty);
        Property property;
        if (table.TryGetValue(beautyID, out property))
        {
            return Property.Get<int>(table, beautyID, PID.Resource, 0);
        }
        return 0;
    }

    public static int GetSkillIDByTemplate(int beautyID)
    {
        Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.Beauty);
        Property property;
        if (table.TryGetValue(beautyID, out property))
        {
            return Property.Get<int>(table, beautyID, PID.SkillID, 0);
        }
        return 0;
    }

    public static int GetSecondSkillIDByTemplate(int beautyID)
    {
        Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.Beauty);
        Property property;
        if (table.TryGetValue(beautyID, out property))
        {
            return Property.Get<int>(table, beautyID, PID.SmallSkillID, 0);
        }
        return 0;
    }

    /// <summary>
    /// Returns "..." when no ID column comes back. Otherwise the IDs are sorted, a row ID is drawn
    /// between the smallest and largest, and that row's Descript text ID is resolved to localized
    /// text.
    /// </summary>
    public static string RandomWords()
    {
        List<int> column = Config.Instance.GetColumn<int>(Config.Table.BeautyDialog, PID.ID, null);
        if (column == null)
        {
            return "...";
        }
        column.Sort();
        int index = UnityEngine.Random.Range(column[0], column[column.Count - 1]);
        int column2 = Config.Instance.GetColumn<int>(Config.Table.BeautyDialog, index, PID.Descript, 0);
        return Config.Instance.GetTextById(column2);
    }

    /// <summary>
    /// Returns null when no goddess is deployed. The goddess list is assigned, not copied, so later
    /// pushes that clear and refill goddessList show through the returned object. A missing Beauty
    /// or BeautyHarem row is logged and leaves those fields at their defaults.
    /// </summary>
    public GoddessData GetCurrentGoddess()
    {
        if (TemplateID <= 0)
        {
            return null;
        }
        GoddessData goddessData = new GoddessData();
        goddessData.HaremLevel = HaremLevel;
        goddessData.TemplateID = TemplateID;
        goddessData.DefCharm = Charm;
        goddessData.goddessList = goddessList;
        Dictionary<int, Property> table = Config.Instance.GetTable(Config.Table.Beauty);
        if (table.ContainsKey(TemplateID))
        {
            goddessData.SkillID = Property.Get<int>(table, TemplateID, PID.SkillID, 0);
            goddessData.SecondSkillID = Property.Get<int>(table, TemplateID, PID.SmallSkillID, 0);
            goddessData.Sprite = Property.Get<string>(table, TemplateID, PID.BattleResource, string.Empty);
            goddessData.ModelID = Property.Get<int>(table, TemplateID, PID.Resource, 0);
            int id = Property.Get<int>(table, TemplateID, PID.Name, 16101);
            goddessData.goddessName = Config.instance.GetTextById(id);
        }
        else
        {
            Main.LogError("Missing model config : {0}", new object[] { TemplateID });
        }
        Dictionary<int, Property> table2 = Config.Instance.GetTable(Config.Table.BeautyHarem);
        if (table2.ContainsKey(HaremLevel))
        {
            goddessData.Sente = Property.Get<int>(table2, HaremLevel, PID.Speed, 0);
            goddessData.AtkBonus = Property.Get<int>(table2, HaremLevel, PID.PVPAttack, 0);
            goddessData.DamageRelief = Property.Get<int>(table2, HaremLevel, PID.PVPDef, 0);
        }
        else
        {
            Main.LogError("Missing harem config : {0}", new object[] { HaremLevel });
        }
        return goddessData;
    }
}
