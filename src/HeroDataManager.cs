/*
 * Keeps the client's hero collection in step with server messages and holds the working state for
 * the hero upgrade and evolution screens. Init maps server messages to handlers. Those handlers
 * create, re-initialise, remove or lock heroes in the hero list that BagDataManager returns,
 * re-sort it, refresh any formation unit that holds a changed hero, and raise a system event.
 * Request methods build protocol messages from recruit IDs, and three of them pass a callback that
 * handles the reply. Upgrade state (the chosen material heroes, running exp and gold totals, and
 * the projected level and progress rates) is built up by AddUpgradeHero and TotalExpAndMoney, read
 * by CountUpgradeLevel and CanUpdate, and reset by ClearUpgradeHero. Evolution checks read a
 * config table that is loaded on first use and fill two public material arrays.
 */
using HeroEnum;
using System;
using System.Collections.Generic;
using cmd;
using HeroEraProto;
using Sellelio.Unity.Net.Client;
//-------------------------------------------------------------------------------------------
public class HeroDataManager : MonoSingleton<HeroDataManager>
{
    /// <summary>
    /// Backing field that is written only through the LastFreeSummonTime setter, which also
    /// recomputes the summon window tip.
    /// </summary>
    private int lastFreeSummonTime;
    /// <summary>
    /// 后台配置的英雄进化表
    /// </summary>
    private Dictionary<int, Property> heroEvolutionConfig;
    /// <summary>
    /// 当前进化的英雄
    /// </summary>
    private Hero evolveHero;
    /// <summary>
    /// 当前的所有消耗的英雄总金币
    /// </summary>
    private int totalMoney;
    /// <summary>
    /// 当前所有消耗的英雄总经验
    /// </summary>
    private int totalExp;
   
    //-------------------------------------------------------------------------------------------
    public List<BagGoods> HeroList
    {
        // Fetched again from BagDataManager on every read, so this class keeps no hero list of its
        // own; HerosNum, GetEatHeroNum and HeroCountWithQualityType all go through it.
        get { return MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Hero); }
    }
    /// <summary>
    /// 当前背包中英雄的个数
    /// </summary>
    ///
    public int HerosNum
    {
        get { return HeroList.Count; }
    }	
	//-------------------------------------------------------------------------------------------
	protected override void Init()
	{
		base.Init();

        // Each call ties a (main type, sub type) pair to a handler, so messages arriving before
        // Init has run do not reach these methods. OnRefreshReturn, OnSaveReturn and
        // OnFinalSkillReturn are not registered here; they are passed as reply callbacks by the
        // send methods further down.
        CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Hero, (ushort)SubTypeId.Send_All_hero, CreateFromServer);
        CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Hero, (ushort)SubTypeId.S_C_Add_Hero, UpdateHeroData);
        CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Hero, (ushort)SubTypeId.S_C_Update_Hero, UpdatePartHeroData);
        CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Hero, (ushort)SubTypeId.Add_Hero, AddHero);
		CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Hero, (ushort)SubTypeId.Sub_Hero, RemoveHero);
		CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Hero, (ushort)SubTypeId.Lock_Hero, LockHero);
		CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Hero, (ushort)SubTypeId.Hero_Combine, HeroCombine);
		// Two summon messages are also handled here: CDTime for the free-summon time and
		// UpdateSummonCount for the summon count.
		CNetworkManager.Instance().RegistMessageEventHandle((ushort) CmdMainType.Summon, (ushort) SubTypeId.Summon_Update_FreeTime, CDTime);
        CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Summon, (ushort)SubTypeId.Update_Change_Times, UpdateSummonCount);
        CNetworkManager.Instance().RegistMessageEventHandle((ushort)CmdMainType.Hero, (ushort)SubTypeId.Resolve_when_Summon, HeroResolveWhenSummon);
    }

    /// <summary>
    /// 刷新剩余次数
    /// </summary>
    ///
    public int RemainRefreshNum { get; private set; }

    /// <summary>
    /// Handles the full hero list. It stores the remaining refresh count, creates one bag Hero for
    /// each proto hero, then sorts once after the whole batch. Any exception, including a failed
    /// cast of comm.Object, is logged and not rethrown, so heroes created before the failure stay
    /// in the bag.
    /// </summary>
    void CreateFromServer(ProtobufCommand comm)
    {
        try
        {
            SendAllHero data = (SendAllHero) comm.Object;
            this.RemainRefreshNum = data.remain_refresh_num;
            foreach (HeroEraProto.Hero heroData in data.hero)
            {
                MonoSingleton<BagDataManager>.instance.Create<Hero>(BagGoodsType.Hero, heroData);
            }
            SortHero();
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    /// <summary>
    /// Handles whole-hero updates. Each hero that already exists is re-initialised from its proto
    /// data. If that hero sits in a formation, the unit and the current formation data are
    /// refreshed. The list is re-sorted once at the end. This raises HeroUpdate, while the add,
    /// partial-update and remove handlers raise HeroListUpdate.
    /// </summary>
    void UpdateHeroData(ProtobufCommand comm)
    {
        try
        {
            UpdateHero netData = (UpdateHero)comm.Object;
            foreach (HeroEraProto.Hero data in netData.hero)
            {
                // GetHero returns null for an id that is not in the bag. Such a hero is created in
                // the bag from the message instead.
                Hero hero = GetHero(data.recruit_id);
                if (hero == null)
                {
                    MonoSingleton<BagDataManager>.instance.Create<Hero>(BagGoodsType.Hero, data);
                    continue;
                }
                hero.Init(data);
                FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnit(hero.onlyID);
                if (unit != null)
                {
                    // The unit found by the hero's onlyID is re-set with its own onlyID, and then
                    // the current formations data is rebuilt from it.
                    unit.SetHero(unit.onlyID);
                    MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
                }
            }
            SortHero();
            CSystemEventManager.Invoke(ESystemEventType.HeroUpdate);
           
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    /// <summary>
    /// Applies only the property entries listed in the message; type IDs not matched by the switch
    /// are skipped. Level and exp are plain field writes. A quality change instead rebuilds a
    /// complete proto Hero from the current fields and runs Init again. Entry order matters: a
    /// Level or Exp entry placed before Quality in the same message is copied into the rebuilt
    /// proto, while one placed after Quality is written after Init has run.
    /// </summary>
    void UpdatePartHeroData(ProtobufCommand comm)
    {
        try
        {
            UpdateHeroData netData = (UpdateHeroData)comm.Object;
            Hero hero = GetHero(netData.recruit_id);
            if (hero == null)
            {
                return;
            }
            for (int i = 0; i < netData.prop.Count; i++)
            {
                switch (netData.prop[i].type_id)
                {
                    case HeroPropType.hero_prop_type_Level:
                        hero.lev = netData.prop[i].value;
                        break;
                    case HeroPropType.hero_prop_type_Exp:
                        hero.exp = netData.prop[i].value;
                        break;
                    case HeroPropType.hero_prop_type_Quality:
                        HeroEraProto.Hero protoHero = new HeroEraProto.Hero();
                        // As in the request methods, the long onlyID is narrowed to the proto's
                        // int field.
                        protoHero.recruit_id = (int)hero.onlyID;
                        protoHero.template_id = hero.templateID;
                        protoHero.exp = hero.exp;
                        protoHero.header_skill = hero.headerSkill;
                        protoHero.lock_flag = hero.locked;
                        protoHero.final_skill_flag = hero.finalSkillActive;
                        protoHero.level = hero.lev;
                        protoHero.quality = netData.prop[i].value;

                        hero.Init(protoHero);
                        break;
                }
            }
            FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnit(hero.onlyID);
            if (unit != null)
            {
                unit.SetHero(unit.onlyID);
                MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
            }
            SortHero();
            CSystemEventManager.Invoke(ESystemEventType.HeroListUpdate);
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    /// <summary>
    /// Recruit IDs that are not in the hero list are skipped. Removing items keeps the remaining
    /// order, so no re-sort happens before HeroListUpdate is raised.
    /// </summary>
    void RemoveHero(ProtobufCommand comm)
    {
        try
        {
            SubHero protoData = (SubHero)comm.Object;
            foreach (int recruitId in protoData.recruit_id)
            {
                Hero hero = GetHero(recruitId);
                if (hero == null)
                {
                    continue;
                }
                HeroList.Remove(hero);
            }
            CSystemEventManager.Invoke(ESystemEventType.HeroListUpdate);
            
        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

    /// <summary>
    /// Creates every hero in the message, sorts once after the batch, then raises HeroListUpdate.
    /// </summary>
    void AddHero(ProtobufCommand comm)
    {
        try
        {
            HeroEraProto.AddHero protoData = (HeroEraProto.AddHero)comm.Object;
            foreach (HeroEraProto.Hero heroData in protoData.hero)
            {
                Hero hero = MonoSingleton<BagDataManager>.instance.Create<Hero>(BagGoodsType.Hero, heroData);
            }
            SortHero();
            CSystemEventManager.Invoke(ESystemEventType.HeroListUpdate);

        }
        catch (Exception ex)
        {
            Main.LogException(ex);
        }
    }

	/// <summary>
	/// An isLock of 1 locks the hero and any other value unlocks it. The event carries the new lock
	/// state, and an unknown recruit ID raises nothing.
	/// </summary>
	void LockHero(ProtobufCommand comm)
	{
		try
		{
			HeroEraProto.HeroLock data = (HeroEraProto.HeroLock)comm.Object;
			Hero hero = GetHero(data.recruit_id);
			if (hero == null)
			{
				return;
			}
			hero.locked = data.isLock == 1 ? true : false;
			CSystemEventManager.Invoke(ESystemEventType.LockHero, hero.locked);
		}
		catch (Exception ex)
		{
			Main.LogException(ex);
		}
	}

	/// <summary>
	/// Uses the Create overload that takes only an item ID. A null result returns without an event;
	/// otherwise CombineSoul is raised with the new hero.
	/// </summary>
	void HeroCombine(ProtobufCommand comm)
	{
		try
		{
			HeroEraProto.HeroComposeRet data = (HeroEraProto.HeroComposeRet)comm.Object;
			Hero hero = MonoSingleton<BagDataManager>.instance.Create<Hero>(data.item_id);
			if (hero == null)
			{
				return;
			}
			CSystemEventManager.Invoke(ESystemEventType.CombineSoul, hero);
		}
		catch (Exception ex)
		{
            Main.LogException(ex);
		}
    }

    /// <summary>
    /// Holds tip texts built by HeroResolveWhenSummon until a caller sets ReslveTipQueue to true,
    /// which shows and removes them.
    /// </summary>
    Queue<string> resolveTipQueue = new Queue<string>();
    public bool ReslveTipQueue
    {
        set
        {
            if (value)
            {
                // The count is read once before the loop, so exactly the tips queued at that
                // moment are shown, each with a last argument of 3. Setting the property to false
                // does nothing.
                int length = resolveTipQueue.Count;
                for (int i = 0; i < length; i++)
                {
                    string temp = resolveTipQueue.Dequeue();
                    UITipManager.Instance().ShowTip(temp, null, null, null, null, 3);
                }
            }
        }
    }

    /// <summary>
    /// Builds one tip text and queues it without showing it. A get_item_id of 0 gives the text with
    /// the hero name, old quality, hero name and new quality. Any other ID gives the text with the
    /// hero name, new quality, item name and item count. If the item cannot be created, the error
    /// is logged and nothing is queued.
    /// </summary>
    void HeroResolveWhenSummon(ProtobufCommand comm)
    {
        var data = (Hero_SystemResolve)comm.Object;
        int heroTemplate = data.hero_template;
        int old_hero_quality = data.old_hero_quality;
        int new_hero_quality = data.new_hero_quality;
        int get_item_id = data.get_item_id;
        int get_item_num = data.get_item_num;
        // The name and both quality descriptions come from config tables as text IDs, which
        // GetTextById then turns into display strings.
        var heroName = Config.Instance.GetColumn<int>(Config.Table.HeroTemplate, heroTemplate, PID.Name);
        var oldQuality = Config.instance.GetColumn<int>(Config.Table.HeroQuality, old_hero_quality, PID.DesID);
        var newQuality = Config.instance.GetColumn<int>(Config.Table.HeroQuality, new_hero_quality, PID.DesID);
        string content = String.Empty;
        var strHeroName = Config.Instance.GetTextById(heroName);

        if (get_item_id == 0)
        {
            var strOldQ = Config.instance.GetTextById(oldQuality);
            var strNewQ = Config.instance.GetTextById(newQuality);
            content = String.Format(Config.instance.GetTextById(38327), strHeroName, strOldQ, strHeroName, strNewQ);
        }
        else
        {
            // The created goods object is used here only for its name in the tip text.
            var goods = MonoSingleton<BagDataManager>.instance.Create<BagGoods>(get_item_id);
            if (goods == null)
            {
                Main.LogError("英雄召唤后分解下发的物品ID错误" + get_item_id);
                return;
            }
            var strNewQ = Config.instance.GetTextById(newQuality);
            content = String.Format(Config.instance.GetTextById(38328), strHeroName, strNewQ, goods.name, get_item_num);
            Main.Log(content);
        }

        resolveTipQueue.Enqueue(content);
    }

	/// <summary>
	/// 上一次免费参悟的时间
	/// </summary>
	/// <value>The last summon free random time.</value>
	public int LastFreeSummonTime
	{
		// The setter stores the value and then decides whether the summon window shows a tip. It
		// computes elapsed = current game time − (stored time + 28800), and the tip shows when
		// elapsed / 144000 is at least 1. For example, a stored time of 1000 and a current time of
		// 200000 give 200000 − 29800 = 170200, which is at least 144000, so the tip shows.
		get
		{
			return lastFreeSummonTime;
		}
		set
		{
			lastFreeSummonTime = value;
			double elapse = MonoSingleton<CGameTimer>.Instance().GameCurTime - (LastFreeSummonTime + 28800);
			bool bShow = elapse / 144000d >= 1 ? true : false;
			ModelView.ShowTip(WinID.UIHeroSummon, bShow);
		}
	}

	/// <summary>
	/// Assigning through the property refreshes the summon window tip before EN_SUMMON_FreeRet is
	/// raised.
	/// </summary>
	private void CDTime(ProtobufCommand comm)
	{
		try
		{
			UpdateFreeTimerToC data = (UpdateFreeTimerToC) comm.Object;
			LastFreeSummonTime = data.ntime;
			
			CSystemEventManager.Invoke(ESystemEventType.EN_SUMMON_FreeRet);
        }
		catch (Exception ex)
		{
            Main.LogException(ex);
		}
	}

	/// <summary>
	/// Reply callback passed by SendToServerLearnSkill. Only a retcode of 0 has any effect. On
	/// success RemainRefreshNum is lowered by one, but never below zero, and RefreshSkill is raised
	/// with the new skill ID. Any other retcode does nothing.
	/// </summary>
	void OnRefreshReturn(ProtobufCommand comm)
	{
		try
		{
			RefreshCaptainSkillReturn data = (RefreshCaptainSkillReturn) comm.Object;
			if (data.retcode == 0)
			{
				if (RemainRefreshNum > 0)
				{
                    RemainRefreshNum--;
				}
				CSystemEventManager.Invoke(ESystemEventType.RefreshSkill, data.skill_id);
			}
		}
		catch(Exception ex)
		{
            Main.LogException(ex);
		}
	}

	/// <summary>
	/// Reply callback for SendToServerSaveSkill. The request carries no hero, so the hero is found
	/// by the recruit ID in the reply. When no hero matches, no tip, refresh or event happens.
	/// </summary>
	void OnSaveReturn(ProtobufCommand comm)
	{
		try
		{
			SaveCaptainSkillReturn data = (SaveCaptainSkillReturn) comm.Object;
			Hero hero = GetHero(data.recruit_id);
			if (hero != null)
			{
				hero.headerSkill = data.skill_id;
				
				UITipManager.Instance().ShowTip(14002);
				FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnit(hero.onlyID);
				if (unit != null)
				{
					unit.SetHero(unit.onlyID);
					MonoSingleton<FormationDataManager>.instance.UpdateCurFormationsData();
				}
				CSystemEventManager.Invoke(ESystemEventType.SaveSkill, data.skill_id);
			}
		}
		catch(Exception ex)
		{
            Main.LogException(ex);
		}
	}

	/// <summary>
	/// Only an is_success of 1 has any effect. Here the formation unit's flag is set directly,
	/// without the SetHero and UpdateCurFormationsData refresh that the other handlers use.
	/// </summary>
	void OnFinalSkillReturn(ProtobufCommand comm)
	{
		try
		{
			Learn_Final_skill_Return data = (Learn_Final_skill_Return) comm.Object;
			if (data.is_success == 1)
			{
				Hero hero = GetHero(data.recruit_id);
				if (hero != null)
				{
					hero.finalSkillActive = true;
					FormationUnit unit = MonoSingleton<FormationDataManager>.instance.GetFormationUnit(hero.onlyID);
					if (unit != null)
					{
						unit.finalSkillActive = true;
					}
					CSystemEventManager.Invoke(ESystemEventType.UpdateFinalSkill);
				}
			}
		}
		catch (Exception ex)
		{
			Main.LogException(ex);
		}
	}

    /// <summary>
    /// A value of -1 means no count has arrived from the server yet. ReqSummonCount sends its
    /// request only in that state, and UpdateSummonCount overwrites the value.
    /// </summary>
    private int summonCount = -1;
    public int SummonCount
    {
        get { return summonCount; }
        set
        {
            summonCount = value;
        }
    }

    private void UpdateSummonCount(ProtobufCommand comm)
    {
        try
        {
            UpdateChangerNum data = (UpdateChangerNum)comm.Object;
            // The effect call must come before the assignment, because it needs the old
            // SummonCount next to the new value. If the two lines were swapped, it would receive
            // the new value twice.
            Utils.PlayNumAddEffect(Config.instance.GetTextById(30526), data.item_num, SummonCount);            
            SummonCount = data.item_num;

            CSystemEventManager.Invoke(ESystemEventType.UPDATE_SUMMON_COUNT, SummonCount);
        }
        catch(Exception ex)
        {
            Main.LogException(ex);
        }
    }

    public void ReqSummonCount()
    {
        if (SummonCount == -1)
            CNetworkManager.instance.SendMessage((ushort)CmdMainType.Summon, (ushort)SubTypeId.Update_Change_Times, null, 0, 10);
    }

    public void SendToServerResolveHero(long recruitID)
	{
		HeroResolve ctos = new HeroResolve();
		ctos.recruit_id = (int)recruitID;
		CNetworkManager.Instance().SendMessage(ctos, (ushort) CmdMainType.Hero, (ushort) SubTypeId.Hero_Resolve);
	}

	public void SendToServerEvolveHero(long recruitID)
	{
		HeroEvolveNew heroData = new HeroEvolveNew();
		heroData.recruit_id = (int)recruitID;
        // No second hero is sent with this request; the delete field is always 0.
        heroData.recruit_id_del = 0;
        CNetworkManager.Instance().SendMessage(heroData, (ushort)CmdMainType.Hero, (ushort)SubTypeId.Hero_Evolve);
	}

    List<Hero> upgradeHeros = new List<Hero>();
	/// <summary>
	/// Sends the target hero together with the onlyID of every hero currently in upgradeHeros. The
	/// list and the totals are kept after sending; ClearUpgradeHero is what resets them.
	/// </summary>
	public void SendToServerUpgradeHero(long recruitID)
	{
		HeroSwallow ctos = new HeroSwallow();
		ctos.recruit_id = (int)recruitID;
        foreach (var item in upgradeHeros)
        {
            ctos.req_recruit_id.Add((int)item.onlyID);
        }
		CNetworkManager.Instance().SendMessage(ctos, (ushort)CmdMainType.Hero, (ushort)SubTypeId.Hero_Swallow);
	}

	/// <summary>
	/// Requests the opposite of the hero's current lock state: 0 if it is locked and 1 if it is
	/// not. The local flag changes only when the LockHero handler receives the server's message. An
	/// unknown recruit ID sends nothing.
	/// </summary>
	public void SendToServerLockHero(long recruitID)
	{
		HeroLock protoData = new HeroLock();
		protoData.recruit_id = (int)recruitID;
		Hero hero = GetHero(recruitID);
		if (hero == null)
		{
			return;
		}
		bool locked = hero.locked;
		protoData.isLock = locked == true ? 0 : 1;
		CNetworkManager.Instance().SendMessage(protoData, (ushort)CmdMainType.Hero, (ushort)SubTypeId.Lock_Hero);
	}

    /// <summary>
    /// A null callback returns before anything is sent, and before EnableEffects is changed. The
    /// reply uses an `as` cast, so onRet receives null if the object is not a ClientLotteryToC. A
    /// null comm skips the callback entirely.
    /// </summary>
    public void ReqSummon(LotteryType type,Action<ClientLotteryToC> onRet)
	{
        if (onRet == null) return;

        BagDataManager.EnableEffects = false;
        var toServer = new ClientLotteryToS();
        toServer.types = type;
        CNetworkManager.instance.SendMessage(toServer, (ushort)CmdMainType.Summon, (ushort)SubTypeId.Lottery, (comm) =>
        {
            if (comm == null) return;
            var data =(comm.Object as ClientLotteryToC);
            onRet(data);
        });
	}

	public void SendToServerLearnSkill(long onlyID)
	{
		RefreshCaptainSkillRequest request = new RefreshCaptainSkillRequest();
		request.recruit_id = (int) onlyID;
		CNetworkManager.Instance().SendMessage(request,(ushort) CmdMainType.Hero,(ushort) SubTypeId.Refresh_Captain_Skill,
			OnRefreshReturn, CmdMainType.ROOTFRIEND_SC_UPDATE_FRND_INFO);
	}

	/// <summary>
	/// The request has no fields set; OnSaveReturn takes the hero from the recruit ID in the reply.
	/// </summary>
	public void SendToServerSaveSkill()
	{
		SaveCaptainSkillRequest request = new SaveCaptainSkillRequest();
		CNetworkManager.Instance().SendMessage(request, (ushort) CmdMainType.Hero, (ushort) SubTypeId.Save_Captain_Skill,
			OnSaveReturn, CmdMainType.ROOTFRIEND_SC_RET_CODE);
	}

	public void SendToServerFinalSkill(long onlyID)
	{
		Learn_Final_skill request = new Learn_Final_skill();
		request.recruit_id = (int) onlyID;
	    CNetworkManager.Instance().SendMessage(request, (ushort)CmdMainType.Hero, (ushort)SubTypeId.Learn_Final_skill,
			OnFinalSkillReturn, CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO);
	}
    //-------------------------------------------------------------------------------------------
    private void SortHero()
    {
        // List.Sort with no arguments uses the elements' default comparison, so the hero order is
        // decided by how BagGoods or Hero compares itself.
        List<BagGoods> rawData = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Hero);
        rawData.Sort();
    }
    //-------------------------------------------------------------------------------------------
    public Hero GetHero(long recruitID)
    {
        List<BagGoods> rawData = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Hero);
        foreach (Hero hero in rawData)
        {
            if (hero.onlyID == recruitID)
            {
                return hero;
            }
        }
        return null;
    }
    //-------------------------------------------------------------------------------------------
    public Hero GetHeroByID(int ID)
    {
        // Matches on baseHero.ID rather than onlyID, so when several heroes share that ID, the
        // first one in sorted order is returned.
        List<BagGoods> rawData = MonoSingleton<BagDataManager>.instance.GetBagGoods(BagGoodsType.Hero);
        foreach (Hero hero in rawData)
        {
            if (hero.baseHero.ID == ID)
            {
                return hero;
            }
        }
        return null;
    }
	//-------------------------------------------------------------------------------------------
	public bool CheckFull()
	{
		// The bag counts as full once the hero count reaches max_hero_number, not only when it
		// goes past it.
		if (HerosNum >= MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_hero_number)
		{
            return true;
		}
		return false;
    }

    /// <summary>
    /// Returns true when count more heroes fit. An exact fit is allowed: with a maximum of 50 and
    /// 48 heroes held, a count of 2 gives 50, which is not more than 50, so it is true; a count of
    /// 3 is false. On false, one dialog is shown. If CanBuyHeroNum() is 0 or less, the dialog's
    /// confirm opens the league, main and team windows. Otherwise the dialog has two labelled
    /// buttons: left requests good 2001 with quantity 1, and right opens the same three windows.
    /// Either way the method returns false at once, whatever the player later picks.
    /// </summary>
    public bool CheckAdd(int count)
    {
        if (count + HerosNum > MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_hero_number)
        {
            if (MonoSingleton<ShopDataManager>.instance.CanBuyHeroNum() <= 0)
            {
                UITipManager.Instance().ShowTip(12003, (isSure) => {
                    if (isSure)
                    {
                        UIManager.Instance().OpenWindow(WinID.UILeague);
                        UIManager.Instance().OpenWindow(WinID.UIMain);
                        UIManager.Instance().OpenWindow(WinID.UITeam);
                    }
                });
            }
            else
            {
                UITipManager.Instance().ShowTip(37112, (isLeft) => {
                    if (isLeft)
                    {
                        MonoSingleton<ShopDataManager>.instance.RequstBuyGood(2001, 1);
                    }
                    else
                    {
                        UIManager.Instance().OpenWindow(WinID.UILeague);
                        UIManager.Instance().OpenWindow(WinID.UIMain);
                        UIManager.Instance().OpenWindow(WinID.UITeam);
                    }
                }, Config.instance.GetTextById(30502), Config.instance.GetTextById(13147));
            }
            return false;
        }
        return true;
    }
    public Dictionary<int, Property> HeroEvolutionConfig
    {
        get
        {
            if (heroEvolutionConfig == null)
            {
                // The table is read from Config only once; later changes to the config are not
                // picked up.
                heroEvolutionConfig = Config.Instance.GetTable(Config.Table.HeroEvolution);
            }
            return heroEvolutionConfig;
        }
    }

    /// <summary>
    /// 进化英雄
    /// </summary>
    public Hero EvolveHero
    {
        get
        {
            return evolveHero;
        }
    }

    /// <summary>
    /// 设置当前进化的英雄
    /// </summary>
    /// <param name="hero"></param>
    public void SetEvolveHero(Hero hero)
    {
        // Null is logged and ignored, so the previous evolve hero stays set; ClearEvolveHero is
        // the way to unset it.
        if (hero != null)
        {
            evolveHero = hero;
        }
        else
        {
            Main.LogError("不能设置英雄为空！");
        }
    }

    /// <summary>
    /// 清除当前进化英雄
    /// </summary>
    public void ClearEvolveHero()
    {
        evolveHero = null;
    }

    /// <summary>
    /// A consume candidate is rejected if it is the active hero, is locked, is the same hero as
    /// curHero, has a different qualityID, or is in a formation. The formation lookup runs last,
    /// only after the cheaper field checks have passed.
    /// </summary>
    public bool JudgeHeroCanUseEvolve(Hero curHero, Hero consumeHero)
    {
        if (consumeHero.ActiveHero || consumeHero.locked)
        {
            return false;
        }

        //是同一个英雄
        if (curHero.onlyID == consumeHero.onlyID)
        {
            return false;
        }

        //不在考虑范围内
        if (curHero.qualityID != consumeHero.qualityID)
        {
            return false;
        }

        //不能是上阵英雄
        return !MonoSingleton<FormationDataManager>.instance.OnFormation(consumeHero.onlyID);
    }

    /// <summary>
    /// Returns the first failing reason in a fixed order: active hero, maximum quality, level below
    /// maximum, not enough gold, not enough materials. For example, a hero at maximum level with
    /// enough gold but too few stones gets LackMaterial. CheckEvolutionCondition, which fills
    /// evolutionMaterial, runs only when every earlier check passes.
    /// </summary>
    public HeroItemTips GetHeroEvolveCondition(Hero hero)
    {
        //首先是否为英雄本体 
        if (hero.ActiveHero)
        {
            return HeroItemTips.ActiveHero;
        }

        //判定是否为满阶
        if (hero.qualityID >= hero.MaxQualityID)
        {
            return HeroItemTips.MaxQuality;
        }

        //是否为满级
        if (hero.lev < hero.MaxLev)
        {
            return HeroItemTips.LackLevel;
        }

        //金币是否足够
        if (hero.baseHero.evolveGold > MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.gold)
        {
            return HeroItemTips.LackGold;
        }

        //是否达到进化条件 若不满足,是道具还是碎片不够 tips的内容不同
        if (CheckEvolutionCondition(hero))
        {
            return HeroItemTips.None;
        }
        else
        {
            return HeroItemTips.LackMaterial;    
        }
    }

    public bool CheckEvolveHero(Hero curHero, Hero newHero)
    {
        if (curHero == null || newHero == null)
        {
            return false;
        }
        // Treats curHero as replaced by newHero: TeamCommand − curHero.Command + newHero.Command
        // must not exceed CommandMax. For example, a TeamCommand of 90, a curHero of 10, a newHero
        // of 25 and a max of 100 give 105, so the result is false.
        if(MonoSingleton<CPlayerDataManger>.instance.CommandMax < MonoSingleton<FormationDataManager>.instance.TeamCommand-curHero.Command+newHero.Command)
        {
            return false; //上阵后，能量超过上限
        }
        return true;
    }

    //进化条件
    public int[] evolutionMaterial = new int[2];
    /// <summary>
    /// Both arrays are filled by CheckEvolutionCondition. Index 0 holds the material ID and its
    /// required count. Index 1 holds the soul ID and count, or stays 0 when the config row needs no
    /// soul.
    /// </summary>
    public int[] evolutionMaterialCount = new int[2];
    /// <summary>
    /// Both arrays are cleared first, so values from an earlier hero do not remain. Every config
    /// row is scanned for one matching the hero's templateID and qualityID. The arrays are filled
    /// before the counts are checked, so they describe the requirement even when the result is
    /// false. For example, with materialNum 5 and 3 stones held, the result is false and index 0
    /// still holds the material and 5. A matching row that fails the count check does not end the
    /// scan, so a later matching row can overwrite the arrays.
    /// </summary>
    public bool CheckEvolutionCondition(Hero curHero)
    {
        Array.Clear(evolutionMaterial, 0, evolutionMaterial.Length);
        Array.Clear(evolutionMaterialCount, 0, evolutionMaterialCount.Length);

        foreach (var item in HeroEvolutionConfig)
        {
            Property prop = item.Value;
            // A row that lacks these columns reads them as -1.
            int heroID = prop.GetProperty<int>(PID.Hero, -1);
            int quality = prop.GetProperty<int>(PID.Quality, -1);

            if (curHero.templateID == heroID && curHero.qualityID == quality)
            {
                //获得汉字石或碎片的唯一ID 和 所需的数目
                int material = prop.GetProperty<int>(PID.Material);
                int materialNum = prop.GetProperty<int>(PID.MaterialNum);
                int soulID = prop.GetProperty<int>(PID.SoulID);
                int soulNum = prop.GetProperty<int>(PID.SoulNum);

                // A matching row whose material ID or material count is 0 is logged and ends the
                // check with false.
                if (material == 0 || materialNum == 0)
                {
                    Main.LogError("HeroEvolution Material Config Error!");
                    return false;
                }

                //获得汉字石的数量
                Prop item_stone = Prop.GetProp(material);

                evolutionMaterial[0] = material;
                evolutionMaterialCount[0] = materialNum;

                // The soul requirement is optional, and it applies only when both the soul ID and
                // the soul count are nonzero.
                if (soulID != 0 && soulNum != 0)
                {
                    evolutionMaterial[1] = soulID;
                    evolutionMaterialCount[1] = soulNum;
                }

                if (item_stone != null && item_stone.count >= materialNum)
                {
                    if (soulID != 0 && soulNum != 0)
                    {
                        Soul soul = Soul.GetSoul(soulID);
                        if (soul != null && soul.count >= soulNum)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 升级英雄素材列表
    /// </summary>
    public List<Hero> UpgradeHeros
    {
        get
        {
            return upgradeHeros;
        }
    }

    /// <summary>
    /// 英雄升级消耗的总金币数量
    /// </summary>
    public int TotalMoney
    {
        get
        {
            return totalMoney;
        }
    }

    /// <summary>
    /// 英雄升级总经验数量
    /// </summary>
    public int TotalExp
    {
        get
        {
            return totalExp;
        }
    }

    /// <summary>
    /// 英雄升级后的最高等级
    /// </summary>
    public int TopLev { get; private set; }

    /// <summary>
    /// 当前英雄吞噬之前的经验进度
    /// </summary>
    /// <value>The pre rate.</value>
    public float preRate { get; private set; }

    /// <summary>
    /// 当前英雄吞噬之后的经验进度
    /// </summary>
    /// <value>The cur rate.</value>
    public float curRate { get; private set; }
    /// <summary>
    /// 清空升级英雄列表
    /// </summary>
    public void ClearUpgradeHero()
    {
        // Clears the selection and both totals; TopLev, preRate and curRate keep their last
        // values.
        upgradeHeros.Clear();
        totalMoney = 0;
        totalExp = 0;
    }

    /// <summary>
    /// 移除素材英雄
    /// </summary>
    /// <param name="hero"></param>
    public void RemoveUpgradeHero(Hero hero)
    {
        // Removes the hero from the list only. The totals must be reduced separately through
        // TotalExpAndMoney with add set to false. A hero that is not in the list leaves everything
        // unchanged.
        if (upgradeHeros != null)
        {
            upgradeHeros.Remove(hero);
        }
    }

    /// <summary>
    /// 更新素材英雄信息
    /// </summary>
    /// <param name="hero"></param>
    public void AddUpgradeHero(Hero hero)
    {
        // The hero is added without a duplicate check, and the totals are not changed here.
        upgradeHeros.Add(hero);
    }

    /// <summary>
    /// 计算吞噬这个英雄之后所获得的经验和消耗的金币的总和/ 执行吞噬命令的时候 就需要移除这个英雄
    /// </summary>
    /// <param name="hero">需要进行计算的英雄</param>
    /// <param name="add">如果是true 就是计算这个英雄能够带来的经验 否则是正数</param>
    public void TotalExpAndMoney(Hero hero, bool add)
    {
        // Both values come from the HeroLevel row at the consumed hero's own level. Exp is scaled
        // by ProduceRate and truncated by the int cast, while gold is not scaled. For example, a
        // SwallowGainExp of 301 with a rate of 1.25 gives 376.25, which becomes 376. A subtraction
        // cancels an earlier addition only if the hero's level and ProduceRate have not changed
        // between the two calls.
        int exp = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, hero.lev, PID.SwallowGainExp);
		exp = (int)(exp*MonoSingleton<CPlayerDataManger>.instance.ProduceRate);
        int money = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, hero.lev, PID.SwallowNeedGold);

        if (add)
        {
            totalExp += exp;
            totalMoney += money;
        }
        else
        {
            //计算当前经验和金币的时候 还没有移除该英雄 所以在计算的时候就需要减去这个英雄消耗的经验
            totalExp -= exp;
            totalMoney -= money;
        }
    }

    /// <summary>
    /// Relies on the QualityType enum order: any selected hero ranked at SSR or above counts.
    /// </summary>
    public bool CheckHighQualityHero()
    {
        foreach (var hero in upgradeHeros)
        {
            if (hero != null && hero.qualityType >= QualityType.SSR)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 计算将当前英雄升级到最大等级所需要的经验
    /// </summary>
    /// <param name="hero"></param>
    public void CountUpgradeLevel(Hero hero)
	{
        // curExp and maxExp are cumulative exp totals at the current level and at the maximum
        // level; targetExp is the hero's exp within its level plus the selected totalExp. If
        // targetExp reaches maxExp − curExp, the projection is the maximum level with a full bar.
        // Otherwise each level's LevelUpExp is subtracted in turn until the rest fits. For
        // example, level 3 with exp 40, totalExp 100, LevelUpExp 80 at level 3 and 120 at level 4
        // gives 140 − 80 = 60, and 60 < 120, so TopLev is 4 and curRate is 0.5. preRate is written
        // only while totalExp ≤ 0, so it holds the progress from before any material was chosen.
        int curExp = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, hero.lev, PID.UpGradeAllExp);
        int maxExp = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, hero.MaxLev, PID.UpGradeAllExp);
        int targetExp = hero.exp + totalExp;

        if (targetExp >= maxExp - curExp)
        {
            TopLev = hero.MaxLev;
            if (totalExp <= 0)
            {
                preRate = 1;
            }
            curRate = 1;
            return;
        }
        else
        {
            for (int i = hero.lev; i < hero.MaxLev; i++)
            {
                int curLevelExp = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, i, PID.LevelUpExp);
                if (targetExp < curLevelExp)
                {
                    TopLev = i;
                    if (totalExp <= 0)
                        preRate = (float) targetExp/(float) curLevelExp;
                    curRate = (float) targetExp/(float) curLevelExp;
                    return;
                }
                else
                {
                    targetExp -= curLevelExp;
                }
            }
        }
    }

    /// <summary>
    /// Returns maxExp − curExp − hero.exp, raised to 0 if negative; a null hero or a hero at
    /// maximum level gives 0. For example, cumulative values of 500 and 2000 with an exp of 40 give
    /// 1460.
    /// </summary>
    public int CountHeroFullLevNeedExp(Hero hero)
    {
        if (hero == null) return 0;
        if (hero.lev >= hero.MaxLev) return 0;

        int curExp = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, hero.lev, PID.UpGradeAllExp);
        int maxExp = Config.Instance.GetColumn<int>(Config.Table.HeroLevel, hero.MaxLev, PID.UpGradeAllExp);

        int needExp = maxExp - curExp - hero.exp;

        return needExp >= 0 ? needExp : 0;
    }

    /// <summary>
    /// 是否可以选择进化英雄
    /// </summary>
    /// <returns></returns>
    public bool CanUpdate(Hero hero)
    {
        // Allowed only when the selected exp is nonzero, totalMoney is within the player's gold,
        // the hero is below maximum level, and it is not the active hero.
        bool isEnough = totalExp == 0 ? false : true; //吞噬的英雄没有经验 或者 金币不足
        bool isEnoughMoney = totalMoney <= MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.gold; //如果选择吞噬为0的英雄 会导致 totalExp 为0
        bool isMaxLev = hero.lev >= hero.MaxLev; // 等级已满
        bool isMainHero = hero.ActiveHero;

        return isEnough && isEnoughMoney && !isMaxLev && !isMainHero;
    }


    /// <summary>
    /// 剩余可以吞噬的英雄
    /// </summary>
    /// <returns></returns>
    public int GetEatHeroNum()
    {
        // Counts heroes that are neither locked nor in a formation. Unlike JudgeHeroCanUseEvolve,
        // the active hero is not excluded here.
        int count = 0;
        foreach (Hero hero in HeroList)
        {
            if (hero.locked || MonoSingleton<FormationDataManager>.instance.OnFormation(hero.onlyID)) { }
            else
                count++;
        }
        return count;
    }

    /// <summary>
    /// 获得英雄的面板战力
    /// </summary>
    /// <param name="formationUnit">传入阵型信息,读取阵型上英雄的战力; 如果为空,读取玩家收集的英雄战力</param>
    /// <returns></returns>
    public int GetPower(Hero hero, FormationUnit formationUnit = null)
    {
        // A non-null formationUnit always supplies the value; hero is only checked for null.
        if (hero == null) return 0;
        return formationUnit == null ? hero.power : formationUnit.power;
    }

    /// <summary>
    /// 获得英雄HP
    /// </summary>
    /// <param name="formationUnit"></param>
    /// <returns></returns>
    public string GetHP(Hero hero, FormationUnit formationUnit = null)
    {
        if (hero == null) return string.Empty;
        int hp = formationUnit == null ? hero.hp : formationUnit.hp;
        // The result is the label text, a full-width colon and the number; a null hero gives an
        // empty string.
        return Config.Instance.GetTextById(13008) + "：" + hp;
    }

    /// <summary>
    /// 获得英雄伤害
    /// </summary>
    /// <param name="hero"></param>
    /// <param name="formationUnit"></param>
    /// <returns></returns>
    public string GetAttack(Hero hero, FormationUnit formationUnit = null)
    {
        if (hero == null) return string.Empty;
        string attack = string.Empty;
        // A hero whose attack type is Phy shows physical attack under one label; every other
        // attack type shows magic attack under another label.
        if (hero.AttackType == HeroAttackType.Phy)
        {
            int phy_def = formationUnit == null ? hero.phyAttack : formationUnit.phyAttack;
            attack = Config.Instance.GetTextById(13009) + "：" + phy_def;
        }
        else
        {
            int mag_def = formationUnit == null ? hero.magAttack : formationUnit.magAttack;
            attack = Config.Instance.GetTextById(13010) + "：" + mag_def;
        }
        return attack;
    }

    /// <summary>
    /// 获得英雄物防
    /// </summary>
    /// <param name="formationUnit"></param>
    /// <returns></returns>
    public string GetPhyDefence(Hero hero, FormationUnit formationUnit = null)
    {
        if (hero == null) return string.Empty;
        int phy_def = formationUnit == null ? hero.phyDefence : formationUnit.phyDefence;
        return Config.Instance.GetTextById(13011) + "：" + phy_def;
    }

    /// <summary>
    /// Same pattern as GetPhyDefence, using magic defence values and their own label.
    /// </summary>
    public string GetMagDefence(Hero hero, FormationUnit formationUnit = null)
    {
        if (hero == null) return string.Empty;
        int mag_def = formationUnit == null ? hero.magDefence : formationUnit.magDefence;
        return Config.Instance.GetTextById(13012) + "：" + mag_def;
    }

    /// <summary>
    /// Counts exact matches only, unlike the at-or-above check in CheckHighQualityHero. HeroList is
    /// a property, so each loop step fetches the list from BagDataManager again.
    /// </summary>
    public int HeroCountWithQualityType(QualityType qualityType)
    {
        int count = 0;
        for (int i = 0; i < HeroList.Count; i++)
        {
            if (qualityType == HeroList[i].qualityType)
            {
                count++;
            }
        }
        return count;
    }

}
