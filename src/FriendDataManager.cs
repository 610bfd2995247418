/*
 * Keeps the client's copy of the player's social data and updates it from server messages:
 * friends, enemies, blacklist, received and sent friend applications, daily gift and fetch state,
 * friendship points and cached detail info. Init binds one handler to each message pair. The
 * Requst/Request methods send messages, and the matching Init handler runs when the reply arrives.
 * Each handler rewrites the shared lists and raises a CSystemEventManager event so listeners can
 * refresh. The first full list reply sets a flag that stops later full-list requests; incremental
 * update messages then add, remove or replace single entries. applyNum_ follows the pending
 * received applications and drives the friend window tip through CheckFriendTipCondition. The
 * remaining helpers turn config thresholds and timestamps into display states and text.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using Sellelio.Common;
using cmd;
using Sellelio.Unity.Net.Client;
using System.Text.RegularExpressions;
using UnityEngine;

using HeroEraProto;
public class FriendDataManager : MonoSingleton<FriendDataManager>
{
	/// <summary>
	/// League IDs from the reply's can_fetch_list. InitFriendData replaces this reference with the
	/// reply's list, InitDonatedVitality appends to it, and ClearPresentAndFetch empties it at the
	/// day boundary.
	/// </summary>
	public List<int> canFetchList = new List<int>();

	/// <summary>
	/// League IDs from had_fetch_list, appended to by both InitDonatedVitality and InitGetVitality.
	/// GetVitalityState compares its Count with a config limit.
	/// </summary>
	public List<int> hadFetchList = new List<int>();

	/// <summary>
	/// League IDs from present_list, appended to on a present reply. GetDonateVitalityState
	/// compares its Count with a config limit.
	/// </summary>
	public List<int> presentList = new List<int>();

	/// <summary>
	/// Rebuilt and sorted on each full friend list reply. Lookups below scan it linearly by
	/// iLeagueId_.
	/// </summary>
	public List<CFriend> friendList_ = new List<CFriend>();

	/// <summary>
	/// Set when a full friend list arrives. After that RequstFriendList sends nothing, and nothing
	/// in this class sets it back to false.
	/// </summary>
	private bool requstedFriendList = false;

	public int revengeTotalNum_;

	/// <summary>
	/// Set from the enemy list reply and added to a config value in GetRevengeLimit.
	/// </summary>
	public int buyAddRevengeNum_;

	public List<CEnemy> enemyList_ = new List<CEnemy>();

	private bool requstedEnemyList = false;

	/// <summary>
	/// The enemy from the latest add-enemy reply. InitAddEnemy stores it here without inserting it
	/// into enemyList_.
	/// </summary>
	public EnemyInfoProp addEnemyInfo_;

	public List<CBlackList> blackList_ = new List<CBlackList>();

	private bool requstedBlackList = false;

	public BlackInfoProp addBlackInfo_;

	/// <summary>
	/// Number of pending received applications. It is either set straight from the server count or
	/// recomputed from omApplyList.Count, and CheckFriendTipCondition reads it.
	/// </summary>
	public int applyNum_;

	/// <summary>
	/// Received applications, filled from req_info and from REQ_TYPE_FROM updates. A full load
	/// keeps only entries whose pass_time is 0.
	/// </summary>
	public List<CPlayer> omApplyList = new List<CPlayer>();

	/// <summary>
	/// Sent applications, filled from req_to_info and from REQ_TYPE_TO updates. RequstInviteFriend
	/// checks it before sending.
	/// </summary>
	public List<CPlayer> moApplyList = new List<CPlayer>();

	private bool requstedApplyList = false;

	/// <summary>
	/// Holds at most one player, because InitQueryPlayerData clears it before adding the single
	/// result.
	/// </summary>
	public List<CPlayer> queryList_ = new List<CPlayer>();

	/// <summary>
	/// Copy of the last delete reply, passed as the argument of EN_DELETE_LEAGUE.
	/// </summary>
	public DeleteReturn deleLeagueInfo_;

	public ReqPresentReturn presentReturn;

	public ReqFetchReturn fetchReturn;

	/// <summary>
	/// Last buy reply. The two limit getters return its buy_num only when buy_type matches the one
	/// they ask for.
	/// </summary>
	private ReqBuyMaxLimitReturn buyMaxLimitReturn;

	/// <summary>
	/// Detail info cached by league ID. InitFormation fills it, ReqFormation reads it and
	/// ClearLeagueInfo empties it.
	/// </summary>
	private Dictionary<int, LeagueInfoProp> dictLeagueFriendInfo = new Dictionary<int, LeagueInfoProp>();

	private int _friendShip = 0;

	/// <summary>
	/// Callback from the latest ReqFormation that missed the cache. A later miss replaces it, and
	/// it stays set after use, so it also runs for each later detail reply.
	/// </summary>
	private Action<LeagueInfoProp> recallLeagueInfoProp = null;

	private float cutdownTime = 0f;

	public FriendDataManager()
	{
		// Started by name so that ClearPresentAndFetch can stop and restart itself under the same
		// name.
		StartCoroutine("ClearPresentAndFetch");
		StartCoroutine("ClearApplyData");
	}

	protected override void Init()
	{
		// Each handler is keyed by a root and sub pair. The direct sends below use the same pairs,
		// for example RequestAddEnemy sends 9, 9 and InitAddEnemy handles 9, 9.
		CNetworkManager.Instance().RegistMessageEventHandle(9, 1, InitFriendData);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 2, InitEnemyData);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 3, InitBlackListData);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 4, InitApplyPlayerData);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 5, InitApplyNum);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 21, AgreeAll);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 6, InitQueryPlayerData);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 9, InitAddEnemy);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 10, InitAddBlackList);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 11, InitDeleteLeague);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 12, InitDonatedVitality);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 13, InitGetVitality);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 14, InitBuyMaxLimit);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 15, InitUpdateFriendInfo);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 18, InitUpdateApplyInfo);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 17, InitFormation);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 19, InitFriendShip);
		// Uses a different root value from the others. It has the same message body as
		// InitFriendShip but raises a different event.
		CNetworkManager.Instance().RegistMessageEventHandle(23, 7, UpdateFriendShip);
		CNetworkManager.Instance().RegistMessageEventHandle(9, 20, InitLikeLevel);
	}

	private void InitFriendData(ProtobufCommand comm)
	{
		requstedFriendList = true;
		friendList_.Clear();
		// The cast throws InvalidCastException if the message object is of another type.
		FriendListReturn friendListRet = (FriendListReturn)comm.Object;
		// The reply's list objects are stored as they are, so later Add and Clear calls in this
		// class act on those same lists. The getters below guard against them being null.
		canFetchList = friendListRet.can_fetch_list;
		hadFetchList = friendListRet.had_fetch_list;
		presentList = friendListRet.present_list;
		for (int i = 0; i < friendListRet.friend_info.Count; i++)
		{
			friendList_.Add(new CFriend(friendListRet.friend_info[i]));
		}
		// Sort uses CFriend's default comparer. Later additions through InitUpdateFriendInfo sort
		// again.
		friendList_.Sort();
		CSystemEventManager.Invoke(ESystemEventType.EN_FRIEND_LIST_UPDATE, null);
	}

	public void RequstFriendList()
	{
		if (requstedFriendList)
		{
			return;
		}

		CNetworkManager.Instance().SendMessageWithCD(new ReqFriendList(), CmdRootType.CMD_ROOT_FRIEND, CmdMainType.ROOTLOGIN_CS_MAIN_CLIENTVER);
	}

	/// <summary>
	/// Returns 1 when the ID is listed and 0 otherwise, including when the list is null or empty.
	/// For example, with canFetchList [5, 8], ID 8 gives 1 and ID 3 gives 0.
	/// </summary>
	public int GetCanFetchNum(int leagueID)
	{
		if (canFetchList == null || canFetchList.Count == 0)

		{
			return 0;
		}
		return (canFetchList.Contains(leagueID)) ? 1 : 0;
	}

	public int GetHadFetchNum(int leagueID)
	{
		if (hadFetchList == null || hadFetchList.Count == 0)
		{
			return 0;
		}
		return (hadFetchList.Contains(leagueID)) ? 1 : 0;
	}

	public int GetPresentNum(int leagueID)
	{
		if (presentList == null || presentList.Count == 0)
		{
			return 0;
		}
		return (presentList.Contains(leagueID)) ? 1 : 0;
	}

	/// <summary>
	/// The totals return the list size, or 0 for a null list.
	/// </summary>
	public int GetPresentTotal()
	{
		if (presentList == null || presentList.Count == 0)
		{
			return 0;
		}
		return presentList.Count;
	}

	public int GetHadFetchTotal()
	{
		if (hadFetchList == null || hadFetchList.Count == 0)
		{
			return 0;
		}
		return hadFetchList.Count;
	}

	public int GetCanFetchTotal()
	{
		if (canFetchList == null || canFetchList.Count == 0)
		{
			return 0;
		}
		return canFetchList.Count;
	}

	private void InitEnemyData(ProtobufCommand comm)
	{
		requstedEnemyList = true;
		enemyList_.Clear();
		EnemyListReturn enemyListRet = (EnemyListReturn)comm.Object;
		revengeTotalNum_ = enemyListRet.revenge_total;
		buyAddRevengeNum_ = enemyListRet.buy_revenge_num;
		for (int i = 0; i < enemyListRet.enemy_info.Count; i++)
		{
			enemyList_.Add(new CEnemy(enemyListRet.enemy_info[i]));
		}
		enemyList_.Sort();
		CSystemEventManager.Invoke(ESystemEventType.EN_ENEMY_LIST_UPDATE, null);
	}

	public void RequstEnemyList()
	{
		if (requstedEnemyList)
		{
			return;
		}
		CNetworkManager.Instance().SendMessageWithCD(new ReqEnemyList(), CmdRootType.CMD_ROOT_FRIEND, CmdMainType.ROOTLOGIN_CS_MAIN_USERLOGIN);
	}

	/// <summary>
	/// Only stores the reply and passes league_id with the event; enemyList_ is left unchanged.
	/// </summary>
	private void InitAddEnemy(ProtobufCommand comm)
	{
		AddEnemyReturn addEnemyRet = (AddEnemyReturn)comm.Object;
		addEnemyInfo_ = addEnemyRet.enemy_info;
		CSystemEventManager.Invoke(ESystemEventType.EN_ADD_ENEMY_EVENT, addEnemyInfo_.league_id);
	}

	public void RequestAddEnemy(int enemyLeagueId)
	{
		ReqAddEnemy reqMsg = new ReqAddEnemy();
		reqMsg.league_id = enemyLeagueId;
		CNetworkManager.Instance().SendMessage(reqMsg, 9, 9);
	}

	private void InitBlackListData(ProtobufCommand comm)
	{
		requstedBlackList = true;
		blackList_.Clear();
		BlackListReturn blackListRet = (BlackListReturn)comm.Object;
		for (int i = 0; i < blackListRet.black_info.Count; i++)
		{
			blackList_.Add(new CBlackList(blackListRet.black_info[i]));
		}
		blackList_.Sort();
		CSystemEventManager.Invoke(ESystemEventType.EN_BLACK_LIST_UPDATE, null);
	}

	public void RequstBlackList()
	{
		if (requstedBlackList)
		{
			return;
		}
		CNetworkManager.Instance().SendMessageWithCD(new ReqBlackList(), CmdRootType.CMD_ROOT_FRIEND, CmdMainType.ROOTLOGIN_SC_FORBID_ENDTIME);
	}

	private void InitAddBlackList(ProtobufCommand comm)
	{
		AddBlackReturn addBlackRet = (AddBlackReturn)comm.Object;
		addBlackInfo_ = addBlackRet.black_info;
		// Adds the entry only if the ID is not already blacklisted, so a repeated reply leaves one
		// entry. The list is sorted either way.
		if (GetBlackInfo(addBlackRet.black_info.league_id) == null)
		{
			blackList_.Add(new CBlackList(addBlackRet.black_info));
		}
		blackList_.Sort();
		CSystemEventManager.Invoke(ESystemEventType.EN_ADD_BLACK_LIST_EVENT, addBlackInfo_.league_id);
	}

	public void RequstAddBlackList(int blackLeagueId)
	{
		ReqAddBlack reqMsg = new ReqAddBlack();
		reqMsg.league_id = blackLeagueId;
		CNetworkManager.Instance().SendMessage(reqMsg, 9, 10);
	}

	private void InitApplyNum(ProtobufCommand comm)
	{
		// Takes the count from the server without touching omApplyList.
		ReqNumReturn reqNumRet = (ReqNumReturn)comm.Object;
		applyNum_ = reqNumRet.req_num;
		CheckFriendTipCondition();
	}

	private void AgreeAll(ProtobufCommand comm)
	{
		AgreeAllAppReturn agreeAllAppRet = (AgreeAllAppReturn)comm.Object;
		int acceptedCount = agreeAllAppRet.nSucNum;
		// When nothing was accepted, no tip is shown. Otherwise tip 1628 is shown for 3 seconds
		// with the accepted count as its format argument.
		if (acceptedCount == 0)
		{
			return;
		}
		UITipManager.Instance().ShowTip(1628, null, null, null, null, 3f, new object[1]
		{
			acceptedCount
		});
	}

	private void InitApplyPlayerData(ProtobufCommand comm)
	{
		requstedApplyList = true;
		omApplyList.Clear();
		ReqListReturn reqListRet = (ReqListReturn)comm.Object;
		for (int i = 0; i < reqListRet.req_info.Count; i++)
		{
			// Only received applications with pass_time 0 are kept.
			if (reqListRet.req_info[i].pass_time == 0)
			{
				omApplyList.Add(new CPlayer(reqListRet.req_info[i]));
			}
		}
		for (int j = 0; j < reqListRet.req_to_info.Count; j++)
		{
			moApplyList.Add(new CPlayer(reqListRet.req_to_info[j]));
		}
		omApplyList.Sort();
		moApplyList.Sort();
		// The count comes from the filtered list. For example, 5 received entries with 2 nonzero
		// pass_time values give applyNum_ 3.
		applyNum_ = omApplyList.Count;
		CheckFriendTipCondition();
		CSystemEventManager.Invoke(ESystemEventType.EN_APPLY_LIST_UPDATE, null);
	}

	public void RequstApplyList()
	{
		if (requstedApplyList)
		{
			return;
		}
		CNetworkManager.Instance().SendMessageWithCD(new ReqRequestList(), CmdRootType.CMD_ROOT_FRIEND, CmdMainType.ROOTLOGIN_SC_MAIN_LISTNUM);
	}

	public void RequstReplyInviteFriend(int intviteLeagueId, ReplyType eReply)
	{
		ReqReplyBecomeFriend reqMsg = new ReqReplyBecomeFriend();
		reqMsg.league_id = intviteLeagueId;
		reqMsg.reply = eReply;
		CNetworkManager.Instance().SendMessage(reqMsg, 9, 8);
	}

	public void RequstAgreeAll()
	{
		ReqAgreeAllApp reqAgreeAllMsg = new ReqAgreeAllApp();
		CNetworkManager.Instance().SendMessage(reqAgreeAllMsg, 9, 21);
	}

	public void RequstInviteFriend(int leagueId)
	{
		// Skips the send when the player already has a sent application.
		if (GetMOApplyInfo(leagueId) != null)
		{
			Main.Log("this player was already applied!(ID:" + leagueId + ")");
			return;
		}
		ReqBecomeFriend reqMsg = new ReqBecomeFriend();
		reqMsg.league_id = leagueId;
		CNetworkManager.Instance().SendMessage(reqMsg, 9, 7);
	}

	private void InitQueryPlayerData(ProtobufCommand comm)
	{
		queryList_.Clear();
		FindFriendReturn findFriendRet = (FindFriendReturn)comm.Object;
		ReqInfoProp tempInfo = findFriendRet.find_info;
		queryList_.Add(new CPlayer(tempInfo));
		CSystemEventManager.Invoke(ESystemEventType.EN_QUERY_PLAYER_INFO, null);
		Main.Log("[SC]查找返回(ID)" + tempInfo.league_id + ", (Name)" + tempInfo.league_name);
	}

	public void RequstQueryList(string inputStr)
	{
		ReqFindFriend reqMsg = new ReqFindFriend();
		// The pattern also matches an empty string. An empty string or a digit string too long
		// for int is sent as a name search instead.
		int parsedId;
		if (Regex.IsMatch(inputStr, "^[0-9]*$") && int.TryParse(inputStr, out parsedId))
		{
			// For input "0042", TryParse gives 42, so the search is by ID 42 and league_name is
			// left unset.
			reqMsg.league_id = parsedId;
		}
		else
		{
			// ID 0 is sent together with the raw input as the name to search for.
			reqMsg.league_id = 0;
			reqMsg.league_name = inputStr;
		}
		CNetworkManager.Instance().SendMessageWithCD(reqMsg, CmdRootType.CMD_ROOT_FRIEND, CmdMainType.ROOTLEAGUE_SC_MAIN_UNADULT_INFO);
		Main.Log("[CS]查找:" + inputStr + "(ID)" + reqMsg.league_id + ", (Name)" + reqMsg.league_name);
	}

	private void InitDeleteLeague(ProtobufCommand comm)
	{
		DeleteReturn delRet = (DeleteReturn)comm.Object;
		// Copies only del_type and league_id into a new object that the event carries.
		deleLeagueInfo_ = new DeleteReturn();
		deleLeagueInfo_.del_type = delRet.del_type;
		deleLeagueInfo_.league_id = delRet.league_id;
		// The ID is removed from both application lists and from the list that del_type chooses.
		// RemoveOMApplyInfo also recomputes applyNum_ and the tip.
		RemoveMOApplyInfo(deleLeagueInfo_.league_id);
		RemoveOMApplyInfo(deleLeagueInfo_.league_id);
		RemoveLeagueInfo(deleLeagueInfo_.league_id, deleLeagueInfo_.del_type);
		CSystemEventManager.Invoke(ESystemEventType.EN_DELETE_LEAGUE, deleLeagueInfo_);
		Main.Log("[SC]删除返回(ID)" + delRet.league_id);
	}

	public void RequstDeleteLeague(FriendType type, int deleteLeagueId)
	{
		ReqDelete reqMsg = new ReqDelete();
		reqMsg.del_type = type;
		reqMsg.league_id = deleteLeagueId;
		CNetworkManager.Instance().SendMessage(reqMsg, 9, 11);
		Main.Log("[CS]请求删除(ID)" + deleteLeagueId);
	}

	private void InitDonatedVitality(ProtobufCommand comm)
	{
		ReqPresentReturn ret = (ReqPresentReturn)comm.Object;
		// presentReturn is replaced before the friend lookup. If the ID is not a friend, it still
		// changes, but no list is touched and no event fires.
		presentReturn = new ReqPresentReturn();
		presentReturn.gift_type = ret.gift_type;
		presentReturn.update_type = ret.update_type;
		presentReturn.league_id = ret.league_id;
		presentReturn.add_like_lvl = ret.add_like_lvl;
		CFriend friendInfo = GetFriendInfo(ret.league_id);
		if (friendInfo == null)
		{
			return;
		}
		switch (ret.gift_type)
		{
		// Records that this friend's gift can now be fetched, without duplicating the ID.
		case GiftType.GIFT_TYPE_CDN_FETCH:
			if (!canFetchList.Contains(friendInfo.iLeagueId_))
			{
				canFetchList.Add(friendInfo.iLeagueId_);
			}
			CSystemEventManager.Invoke(ESystemEventType.EN_CDN_FETCH_UPDATE, presentReturn);
			break;
		// Records the fetch in hadFetchList, the same list InitGetVitality updates.
		case GiftType.GIFT_TYPE_HAD_FETCH:
			if (!hadFetchList.Contains(friendInfo.iLeagueId_))
			{
				hadFetchList.Add(friendInfo.iLeagueId_);
			}
			CSystemEventManager.Invoke(ESystemEventType.EN_GET_VITALITY_EVENT, null);
			break;
		case GiftType.GIFT_TYPE_PRESENT:
			// Raises the local favour by the amount the server reports, then marks the friend as
			// presented today.
			friendInfo.iFavour_ += ret.add_like_lvl;
			if (!presentList.Contains(ret.league_id))
			{
				presentList.Add(ret.league_id);
			}
			CSystemEventManager.Invoke(ESystemEventType.EN_PRESENT_UPDATE, presentReturn);
			break;
		}
		Main.Log("[SC]增元气返回(ID)" + ret.league_id + ", (LikeLV)" + ret.add_like_lvl + ", (UpdateType)" + ret.update_type + ", (GiftType)" + ret.gift_type);
	}

	public void RequstDonatedVitality(int leagueId)
	{
		ReqPresent reqMsg = new ReqPresent();
		reqMsg.league_id = leagueId;
		CNetworkManager.Instance().SendMessage(reqMsg, 9, 12);
		Main.Log("[CS]增元气(ID)" + leagueId);
	}

	private void InitGetVitality(ProtobufCommand comm)
	{
		ReqFetchReturn ret = (ReqFetchReturn)comm.Object;
		fetchReturn = new ReqFetchReturn();
		fetchReturn.league_id = ret.league_id;
		// The duplicate guard keeps each ID once, so GetHadFetchTotal counts distinct friends.
		if (!hadFetchList.Contains(ret.league_id))
		{
			hadFetchList.Add(ret.league_id);
		}
		CSystemEventManager.Invoke(ESystemEventType.EN_GET_VITALITY_EVENT, fetchReturn);
		Main.Log("[SC]领元气返回(ID)" + ret.league_id);
	}

	public void RequstGetVitality(int leagueId)
	{
		ReqFetch reqMsg = new ReqFetch();
		reqMsg.league_id = leagueId;
		CNetworkManager.Instance().SendMessage(reqMsg, 9, 13);
		Main.Log("[CS]领元气(ID)" + leagueId);
	}

	private void InitBuyMaxLimit(ProtobufCommand comm)
	{
		ReqBuyMaxLimitReturn ret = (ReqBuyMaxLimitReturn)comm.Object;
		buyMaxLimitReturn = new ReqBuyMaxLimitReturn();
		buyMaxLimitReturn.buy_type = ret.buy_type;
		buyMaxLimitReturn.buy_num = ret.buy_num;
		CSystemEventManager.Invoke(ESystemEventType.EN_BUY_MAX_LIMIT_EVENT, null);
		Main.Log("[SC]购买上限返回(Type)" + ret.buy_type + ", (Num)" + ret.buy_num);
	}

	public void RequstBuyMaxLimit(BuyType type)
	{
		ReqBuyMaxLimit reqMsg = new ReqBuyMaxLimit();
		reqMsg.buy_type = type;
		CNetworkManager.Instance().SendMessage(reqMsg, 9, 14);
		Main.Log("[CS]购买上限(Type)" + type);
	}

	private void InitUpdateFriendInfo(ProtobufCommand comm)
	{
		UpdateFriendInfoReturn ret = (UpdateFriendInfoReturn)comm.Object;
		List<FriendInfoProp> info = ret.friend_info;
		// A null friend_info returns before any event or log.
		if (info == null)
		{
			return;
		}
		switch (ret.type)
		{
		case UpdateType.UPDATE_REQ_TYPE_ADD:
			for (int i = 0; i < info.Count; i++)
			{
				// Only unknown IDs are added, and BattleHelperData hears only about those newly
				// added.
				if (GetFriendInfo(info[i].league_id) == null)
				{
					friendList_.Add(new CFriend(info[i]));
					MonoSingleton<BattleHelperData>.Instance().ListenAddFriendEvent(info[i].league_id);
				}
			}
			friendList_.Sort();
			CSystemEventManager.Invoke(ESystemEventType.EN_FRIEND_LIST_UPDATE, null);
			break;
		case UpdateType.UPDATE_REQ_TYPE_CLEAR:
			break;
		case UpdateType.UPDATE_REQ_TYPE_DELETE:
			for (int i = 0; i < info.Count; i++)
			{
				// Removes the friend and any sent application to them, then notifies
				// BattleHelperData. The event carries the last delete reply object.
				if (GetFriendInfo(info[i].league_id) != null)
				{
					RemoveMOApplyInfo(info[i].league_id);
					RemoveLeagueInfo(info[i].league_id, FriendType.FRIEND_TYPE_FRIEND);
					MonoSingleton<BattleHelperData>.Instance().ListenDeleteFriendEvent(info[i].league_id);
				}
			}
			CSystemEventManager.Invoke(ESystemEventType.EN_DELETE_LEAGUE, deleLeagueInfo_);
			break;
		case UpdateType.UPDATE_REQ_TYPE_UPDATE:
			for (int i = 0; i < info.Count; i++)
			{
				// A new CFriend built from the prop and the old entry replaces the old one in
				// place. The list is not sorted again here.
				CFriend oldInfo = GetFriendInfo(info[i].league_id);
				if (oldInfo != null)
				{
					UpdateFriendInfo(new CFriend(info[i], oldInfo));
				}
			}
			CSystemEventManager.Invoke(ESystemEventType.EN_FRIEND_LIST_UPDATE, null);
			break;
		}
		Main.Log("[SC]更新好友(Type)" + ret.type + ", (Count)" + info.Count + ")");
	}

	private void InitUpdateApplyInfo(ProtobufCommand comm)
	{
		UpdateReqInfo ret = (UpdateReqInfo)comm.Object;
		List<ReqInfoProp> info = ret.info;
		switch (ret.type)
		{
		case UpdateType.UPDATE_REQ_TYPE_ADD:
			// REQ_TYPE_FROM adds received applications and updates the count. REQ_TYPE_TO adds
			// sent ones, and any other req_type leaves this case with no change.
			if (ret.req_type == ReqType.REQ_TYPE_FROM)
			{
				for (int i = 0; i < info.Count; i++)
				{
					if (GetOMApplyInfo(info[i].league_id) == null)
					{
						omApplyList.Add(new CPlayer(info[i]));
					}
				}
				applyNum_ = omApplyList.Count;
				CheckFriendTipCondition();
				CSystemEventManager.Invoke(ESystemEventType.EN_APPLY_LIST_UPDATE, null);
			}
			else
			{
				if (ret.req_type != ReqType.REQ_TYPE_TO)
				{
					break;
				}
				for (int j = 0; j < info.Count; j++)
				{
					if (GetMOApplyInfo(info[j].league_id) == null)
					{
						moApplyList.Add(new CPlayer(info[j]));
						// When a sent application is added for a blacklisted player, that player
						// is taken off blackList_.
						if (GetBlackInfo(info[j].league_id) != null)
						{
							RemoveLeagueInfo(info[j].league_id, FriendType.FRIEND_TYPE_BLACK);
						}
					}
				}
			}
			break;
		case UpdateType.UPDATE_REQ_TYPE_CLEAR:
			break;
		case UpdateType.UPDATE_REQ_TYPE_DELETE:
			if (ret.req_type == ReqType.REQ_TYPE_FROM)
			{
				// A FROM delete removes the ID from both application lists. The count is then set
				// from what remains.
				for (int k = 0; k < info.Count; k++)
				{
					CPlayer omInfo = GetOMApplyInfo(info[k].league_id);
					if (omInfo != null)
					{
						RemoveOMApplyInfo(omInfo.iLeagueId_);
					}
					CPlayer moInfo = GetMOApplyInfo(info[k].league_id);
					if (moInfo != null)
					{
						RemoveMOApplyInfo(moInfo.iLeagueId_);
					}
				}
				// The count follows the pending list size after the removals.
				applyNum_ = omApplyList.Count;
				CheckFriendTipCondition();
				CSystemEventManager.Invoke(ESystemEventType.EN_APPLY_AGREE_OR_CONFUSE, null);
			}
			else
			{
				if (ret.req_type != ReqType.REQ_TYPE_TO)
				{
					break;
				}
				for (int m = 0; m < info.Count; m++)
				{
					CPlayer tempInfo = GetMOApplyInfo(info[m].league_id);
					if (tempInfo != null)
					{
						RemoveMOApplyInfo(tempInfo.iLeagueId_);
					}
				}
			}
			break;
		case UpdateType.UPDATE_REQ_TYPE_UPDATE:
			if (ret.req_type == ReqType.REQ_TYPE_FROM)
			{
				for (int i = 0; i < info.Count; i++)
				{
					CPlayer tempInfo2 = GetOMApplyInfo(info[i].league_id);
					if (tempInfo2 != null)
					{
						UpdateOMApplyInfo(tempInfo2);
						Main.Log("PassTime:" + info[i].pass_time);
						// A pass_time above 0, or -1, means the received application is finished
						// and is removed; 0 keeps it. For example, pass_time 120 removes the entry
						// and raises EN_APPLY_AGREE_OR_CONFUSE.
						if (info[i].pass_time > 0 || info[i].pass_time == -1)
						{
							RemoveOMApplyInfo(info[i].league_id);
							CSystemEventManager.Invoke(ESystemEventType.EN_APPLY_AGREE_OR_CONFUSE, null);
						}
					}
				}
			}
			else
			{
				if (ret.req_type != ReqType.REQ_TYPE_TO)
				{
					break;
				}
				for (int j = 0; j < info.Count; j++)
				{
					CPlayer tempInfo3 = GetMOApplyInfo(info[j].league_id);
					if (tempInfo3 != null)
					{
						UpdateMOApplyInfo(tempInfo3);
					}
				}
			}
			break;
		}
		// Raised for every REQ_TYPE_FROM message, including CLEAR, which changes nothing.
		if (ret.req_type == ReqType.REQ_TYPE_FROM)
		{
			CSystemEventManager.Invoke(ESystemEventType.EN_APPLY_LIST_UPDATE, null);
		}
		Main.Log("[SC]更新好友申请(" + info.Count + "), (type)" + ret.type + ", (ReqType)" + ret.req_type);
	}

	public int FriendShip
	{
		get
		{
			return _friendShip;
		}
		set
		{
			_friendShip = value;
		}
	}

	/// <summary>
	/// If the balance is too small, shows tip 20001 and returns the negative remainder without
	/// changing the balance. For example, with a balance of 30, a cost of 50 returns -20 and the
	/// balance stays 30, while a cost of 20 returns 10 and the balance becomes 10. Callers can test
	/// for a result below 0.
	/// </summary>
	public int CostFriendShip(int value)
	{
		int curValue = _friendShip;
		int restValue = curValue - value;
		if (restValue < 0)
		{
			UITipManager.Instance().ShowTip(20001, null, null, null, null, 3f);
			return restValue;
		}
		_friendShip = restValue;
		return restValue;
	}

	private void InitFriendShip(ProtobufCommand comm)
	{
		UpdateFriendPointToC ret = (UpdateFriendPointToC)comm.Object;
		FriendShip = ret.point;
		CSystemEventManager.Invoke(ESystemEventType.EN_MODEL_TIP_INFORM, null);
	}

	private void UpdateFriendShip(ProtobufCommand comm)
	{
		try
		{
			// The catch logs any exception from the cast or from event listeners instead of
			// letting it reach the network dispatcher.
			UpdateFriendPointToC updateFriendPointToC = (UpdateFriendPointToC)comm.Object;
			FriendShip = updateFriendPointToC.point;
			CSystemEventManager.Invoke(ESystemEventType.EN_FRIEND_SHIP, null);
		}
		catch (Exception exception)
		{
			Main.LogException(exception);
		}
	}

	private void InitLikeLevel(ProtobufCommand comm)
	{
		UpdateLikeLev ret = (UpdateLikeLev)comm.Object;
		// Sets the favour on every entry with the ID. The event fires even when no entry matched.
		for (int i = 0; i < friendList_.Count; i++)
		{
			if (friendList_[i].iLeagueId_ == ret.league_id)
			{
				friendList_[i].iFavour_ = ret.value;
			}
		}
		CSystemEventManager.Invoke(ESystemEventType.EN_FRIEND_FAVOUR_UPDATE, null);
		Main.Log("[SC]好感度" + ret.value);
	}

	private void InitFormation(ProtobufCommand comm)
	{
		LookDetailInfoReturn ret = (LookDetailInfoReturn)comm.Object;
		if (recallLeagueInfoProp != null)
		{
			// The pending callback runs before caching, so it also receives replies for IDs that
			// are already cached.
			recallLeagueInfoProp(ret.info);
		}
		// The first reply for an ID is kept, and later replies for the same ID do not replace the
		// cached value.
		if (!dictLeagueFriendInfo.ContainsKey(ret.info.league_id))
		{
			dictLeagueFriendInfo.Add(ret.info.league_id, ret.info);
		}
	}

	public void ReqFormation(int leagueID, string name, Action<LeagueInfoProp> recall)
	{
		// On a cache hit the callback runs at once and nothing is sent. A null callback is
		// skipped.
		if (dictLeagueFriendInfo.ContainsKey(leagueID))
		{
			if (recall != null)
			{
				recall(dictLeagueFriendInfo[leagueID]);
			}
		}
		else
		{
			recallLeagueInfoProp = recall;
			ReqLookDetailInfo reqMsg = new ReqLookDetailInfo();
			reqMsg.league_id = leagueID;
			reqMsg.league_name = name;
			CNetworkManager.Instance().SendMessageWithCD(reqMsg, CmdRootType.CMD_ROOT_FRIEND, CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO);
		}
	}

	public void ClearLeagueInfo()
	{
		dictLeagueFriendInfo.Clear();
	}

	public int GetUpAddFriendLimit()
	{
		return 0;
	}

	public int GetBuyAddEnemyLimit()
	{
		if (buyMaxLimitReturn == null)
		{
			return 0;
		}
		if (buyMaxLimitReturn.buy_type != BuyType.BUY_ENEMY_MAX_LIMIT)
		{
			return 0;
		}
		return buyMaxLimitReturn.buy_num;
	}

	public int GetBuyRevengeNum()
	{
		if (buyMaxLimitReturn == null)
		{
			return 0;
		}
		if (buyMaxLimitReturn.buy_type != BuyType.BUY_REVENGE_NUM)
		{
			return 0;
		}
		return buyMaxLimitReturn.buy_num;
	}

	public int GetRevengeLimit()
	{
		// Purchased revenge count plus the value of FriendValueConfig attribute 13. For example, 2
		// purchased plus a config value of 5 gives 7.
		return buyAddRevengeNum_ + MonoSingleton<FriendValueConfig>.Instance().GetFriendValueAttribute(13).iParamValue_;
	}

	public int GetCurrentNum(ERelationShipType type)
	{
		switch (type)
		{
		case ERelationShipType.EN_FRIEND:
			return friendList_.Count;
		case ERelationShipType.EN_ENEMY:
			return enemyList_.Count;
		case ERelationShipType.EN_BLACKLIST:
			return blackList_.Count;
		default:
			return 0;
		}
	}

    public int GetMaxLimit(ERelationShipType eShipType)
    {
        switch (eShipType)
        {
            case ERelationShipType.EN_FRIEND:
                // Limits come from the player's basic info held by CPlayerDataManger. Any other
                // type gives 0.
                return MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_friend_number;
            case ERelationShipType.EN_ENEMY:
                return MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_enemy_number;
            case ERelationShipType.EN_BLACKLIST:
                return MonoSingleton<CPlayerDataManger>.Instance().leagueBasicInfo.max_black_list_number;
            default:
                return 0;
        }
    }

	/// <summary>
	/// -1 returns text 25049 alone, and 0 returns the prefix with text 25050. Otherwise the
	/// game-time gap since utc picks minutes, hours or days. For example, 30 seconds shows 1 minute
	/// because of the floor at 1, 5000 seconds shows 1 hour (83 minutes), 3 days uses text 25013
	/// with 3, and 10 days uses text 25050 with 10.
	/// </summary>
	public string GetLoginTime(int utc)
	{
		if (utc == -1)
		{
			return Config.Instance.GetTextById(25049);
		}
		string str = Config.Instance.GetTextById(25010) + ":";
		if (utc == 0)
		{
			return str + Config.Instance.GetTextById(25050);
		}
		TimeSpan ts = MonoSingleton<CGameTimer>.instance.GameCurrentDateTime - MonoSingleton<CGameTimer>.instance.ConvertUtcToLocalTime(utc);
		// Integer division truncates, so 119 seconds counts as 1 minute.
		int minute = (int)ts.TotalSeconds / 60;
		if (minute < 60)
		{
			return str + string.Format(Config.Instance.GetTextById(25011), (minute >= 1) ? minute : 1);
		}
		int hour = (int)ts.TotalSeconds / 3600;
		if (hour < 24)
		{
			return str + string.Format(Config.Instance.GetTextById(25012), (hour >= 1) ? hour : 1);
		}
		int sday = (int)ts.TotalSeconds / 86400;
		return str + string.Format(Config.Instance.GetTextById((sday <= 7) ? 25013 : 25050), sday);
	}

	/// <summary>
	/// Uses the same sentinels as GetLoginTime: -1 gives false, and 0 gives true, matching the text
	/// that GetLoginTime uses for gaps of more than 7 days.
	/// </summary>
	public bool IsOverOneWeek(int utc)
	{
		if (utc == -1)
		{
			return false;
		}
		if (utc == 0)
		{
			return true;
		}
		TimeSpan ts = MonoSingleton<CGameTimer>.instance.GameCurrentDateTime - MonoSingleton<CGameTimer>.instance.ConvertUtcToLocalTime(utc);
		int sday = (int)ts.TotalSeconds / 86400;
		return sday > 7;
	}

	public EDonateVitalityType GetDonateVitalityState(int cur)
	{
		int presentMaxLimit = MonoSingleton<FriendValueConfig>.Instance().GetFriendValueAttribute(6).iParamValue_;
		// The daily present total is checked first, so a full day reports TIMES_FULL whatever cur
		// is.
		if (GetPresentTotal() >= presentMaxLimit)
		{
			return EDonateVitalityType.EN_VITALITY_DONATE_TIMES_FULL;
		}
		int maxLimit = MonoSingleton<FriendValueConfig>.Instance().GetFriendValueAttribute(10).iParamValue_;
		if (cur >= maxLimit)
		{
			return EDonateVitalityType.EN_VITALITY_DONATE_OVER;
		}
		return EDonateVitalityType.EN_VITALITY_DONATE_AVAILABLE;
	}

	public EGetVitalityType GetVitalityState(int cur, int maxGet)
	{
		int getMaxLimit = MonoSingleton<FriendValueConfig>.Instance().GetFriendValueAttribute(8).iParamValue_;
		// The fetch total is checked before maxGet, so a full day wins over EN_GRAY. A maxGet of 0
		// is reported before cur is compared.
		if (GetHadFetchTotal() >= getMaxLimit)
		{
			return EGetVitalityType.EN_VITALITY_GET_TIMES_FULL;
		}
		if (maxGet == 0)
		{
			return EGetVitalityType.EN_GRAY;
		}
		if (cur >= maxGet)
		{
			return EGetVitalityType.EN_VITALITY_GET_OVER;
		}
		return EGetVitalityType.EN_VITALITY_GET_AVAILABLE;
	}

	public EFriendFavourType GetFriendFavourState(int cur)
	{
		// FriendAttribute entries 2 to 7 supply iFavourMinLimit_ values used as ascending band
		// edges. Below entry 2 gives ZERO, and at or above entry 7 gives NONE. For example, with
		// edges 10, 20, 30, 40, 50 and 60, cur 25 falls in [20, 30) and gives SECOND.
		if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(2).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(3).iFavourMinLimit_)
		{
			return EFriendFavourType.EN_FRIEND_FAVOUR_FIRST;
		}
		if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(3).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(4).iFavourMinLimit_)
		{
			return EFriendFavourType.EN_FRIEND_FAVOUR_SECOND;
		}
		if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(4).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(5).iFavourMinLimit_)
		{
			return EFriendFavourType.EN_FRIEND_FAVOUR_THIRD;
		}
		if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(5).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(6).iFavourMinLimit_)
		{
			return EFriendFavourType.EN_FRIEND_FAVOUR_FOURTH;
		}
		if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(6).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(7).iFavourMinLimit_)
		{
			return EFriendFavourType.EN_FRIEND_FAVOUR_FIFTH;
		}
		if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(7).iFavourMinLimit_)
		{
			return EFriendFavourType.NONE;
		}
		return EFriendFavourType.EN_FRIEND_FAVOUR_ZERO;
	}

	private bool CanAddEnemy()
	{
		bool isInIDList = false;
		bool overMaxLimit = false;
		bool overBuyLimit = false;
		if (isInIDList && overMaxLimit && overBuyLimit)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Linear scan that returns the first match, or null.
	/// </summary>
	public CFriend GetFriendInfo(int leagueId)
	{
		foreach (CFriend item in friendList_)
		{
			if (item.iLeagueId_ == leagueId)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces every entry with the same ID by the given object. A null argument is ignored.
	/// </summary>
	public void UpdateFriendInfo(CFriend info)
	{
		if (info == null)
		{
			return;
		}
		for (int i = 0; i < friendList_.Count; i++)
		{
			if (friendList_[i].iLeagueId_ == info.iLeagueId_)
			{
				friendList_[i] = info;
			}
		}
	}

	public CEnemy GetEnemyInfo(int leagueId)
	{
		foreach (CEnemy item in enemyList_)
		{
			if (item.iLeagueId_ == leagueId)
			{
				return item;
			}
		}
		return null;
	}

	public CBlackList GetBlackInfo(int leagueID)
	{
		foreach (CBlackList item in blackList_)
		{
			if (item.iLeagueId_ == leagueID)
			{
				return item;
			}
		}
		return null;
	}

	public CPlayer GetQueryFriendInfo(int leagueId)
	{
		foreach (CPlayer item in queryList_)
		{
			if (item.iLeagueId_ == leagueId)
			{
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// Removes entries with the ID from the list that fType chooses. Other FriendType values change
	/// nothing.
	/// </summary>
	public void RemoveLeagueInfo(int leagueId, FriendType fType)
	{
		switch (fType)
		{
		case FriendType.FRIEND_TYPE_FRIEND:
			for (int j = 0; j < friendList_.Count; j++)
			{
				if (friendList_[j].iLeagueId_ == leagueId)
				{
					friendList_.Remove(friendList_[j]);
				}
			}
			break;
		case FriendType.FRIEND_TYPE_ENEMY:
			for (int i = 0; i < enemyList_.Count; i++)
			{
				if (enemyList_[i].iLeagueId_ == leagueId)
				{
					enemyList_.Remove(enemyList_[i]);
				}
			}
			break;
		case FriendType.FRIEND_TYPE_BLACK:
			for (int k = 0; k < blackList_.Count; k++)
			{
				if (blackList_[k].iLeagueId_ == leagueId)
				{
					blackList_.Remove(blackList_[k]);
				}
			}
			break;
		}
	}

	public CPlayer GetOMApplyInfo(int leagueId)
	{
		foreach (CPlayer item in omApplyList)
		{
			if (item.iLeagueId_ == leagueId)
			{
				return item;
			}
		}
		return null;
	}

	public CPlayer GetMOApplyInfo(int leagueId)
	{
		foreach (CPlayer item in moApplyList)
		{
			if (item.iLeagueId_ == leagueId)
			{
				return item;
			}
		}
		return null;
	}

	private void UpdateOMApplyInfo(CPlayer info)
	{
		if (info == null)
		{
			return;
		}
		for (int i = 0; i < omApplyList.Count; i++)
		{
			if (omApplyList[i].iLeagueId_ == info.iLeagueId_)
			{
				omApplyList[i] = info;
			}
		}
	}

	private void UpdateMOApplyInfo(CPlayer info)
	{
		if (info == null)
		{
			return;
		}
		for (int i = 0; i < moApplyList.Count; i++)
		{
			if (moApplyList[i].iLeagueId_ == info.iLeagueId_)
			{
				moApplyList[i] = info;
			}
		}
	}

	private void RemoveOMApplyInfo(int leagueID)
	{
		for (int i = 0; i < omApplyList.Count; i++)
		{
			if (omApplyList[i].iLeagueId_ == leagueID)
			{
				omApplyList.Remove(omApplyList[i]);
			}
		}
		// Recomputed on every call, even when nothing was removed, so the tip always matches the
		// list.
		applyNum_ = omApplyList.Count;
		CheckFriendTipCondition();
	}

	private void RemoveMOApplyInfo(int leagueID)
	{
		for (int i = 0; i < moApplyList.Count; i++)
		{
			if (moApplyList[i].iLeagueId_ == leagueID)
			{
				moApplyList.Remove(moApplyList[i]);
			}
		}
	}

	public int GetRelationLevel(int cur)
	{
		// Returns the FriendAttribute ID of the band holding cur, from 2 to 7. Values below entry
		// 2's limit give 0.
		int relationLevel = 0;
		if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(2).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(3).iFavourMinLimit_)
		{
			relationLevel = 2;
		}
		else if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(3).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(4).iFavourMinLimit_)
		{
			relationLevel = 3;
		}
		else if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(4).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(5).iFavourMinLimit_)
		{
			relationLevel = 4;
		}
		else if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(5).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(6).iFavourMinLimit_)
		{
			relationLevel = 5;
		}
		else if (cur >= MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(6).iFavourMinLimit_ && cur < MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(7).iFavourMinLimit_)
		{
			relationLevel = 6;
		}
		else if (cur > MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(7).iFavourMinLimit_)
		{
			relationLevel = 7;
		}
		return relationLevel;
	}

	private int GetRelationConfigKey(int cur)
	{
		int configID = GetRelationLevel(cur);
		CFriendAttribute friendAtt = MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(configID);
		// If the config has no entry for the level ID, the error is logged and -1 is returned.
		// SetFavour then returns an empty string.
		if (friendAtt == null)
		{
			Main.LogError("can't find ID=" + configID + " in config of FriendAttribute, cur:" + cur);
			return -1;
		}
		return friendAtt.name;
	}

	public string SetFavour(int cur, EFriendFavourType favourType)
	{
		int configID = GetRelationConfigKey(cur);
		if (configID == -1)
		{
			return string.Empty;
		}
		// max is the lower limit of the next band. For example, FIRST uses entry 3's limit, so
		// with cur 25 and limit 30 the text ends ":25/30". NONE and FIFTH both use entry 7's
		// limit.
		int max = 0;
		switch (favourType)
		{
		case EFriendFavourType.EN_FRIEND_FAVOUR_ZERO:
			max = MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(2).iFavourMinLimit_;
			break;
		case EFriendFavourType.EN_FRIEND_FAVOUR_FIRST:
			max = MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(3).iFavourMinLimit_;
			break;
		case EFriendFavourType.EN_FRIEND_FAVOUR_SECOND:
			max = MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(4).iFavourMinLimit_;
			break;
		case EFriendFavourType.EN_FRIEND_FAVOUR_THIRD:
			max = MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(5).iFavourMinLimit_;
			break;
		case EFriendFavourType.EN_FRIEND_FAVOUR_FOURTH:
			max = MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(6).iFavourMinLimit_;
			break;
		case EFriendFavourType.EN_FRIEND_FAVOUR_FIFTH:
			max = MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(7).iFavourMinLimit_;
			break;
		case EFriendFavourType.NONE:
		default:
			max = MonoSingleton<FriendConfig>.Instance().GetFriendAttribute(7).iFavourMinLimit_;
			break;
		}
		return Config.Instance.GetTextById(configID) + ":" + cur + "/" + max;
	}

	public string JudgeLoginTime(int minutes)
	{
		// The input is read as minutes since 1970. Both values become seconds, and the difference
		// gives elapsed minutes. For example, an input 45 minutes before now gives 45. Gaps above
		// 60 minutes return null, and gaps under 1 minute show 1.
		long loginSeconds = (long)minutes * 60;
		long tmpTime = (DateTime.Now.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / TimeSpan.TicksPerSecond;
		minutes = (int)((tmpTime - loginSeconds) / 60);
		string timeText = Config.Instance.GetTextById(25010) + ":";
		if (minutes <= 60)
		{
			return (minutes >= 1) ? (timeText + string.Format(Config.Instance.GetTextById(25011), minutes)) : (timeText + string.Format(Config.Instance.GetTextById(25011), 1));
		}
		return null;
	}

	public string SetHatred(int cur, int max)
	{
		// EnemyAttribute entries 1 to 6 supply ascending iHatred_ edges. The text uses the name
		// text of the band's entry plus "cur/max". Below entry 1 returns an empty string, and at
		// or above entry 6 uses entry 6's name.
		if (cur >= ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(1).iHatred_ && cur < ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(2).iHatred_)
		{
			int id2 = ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(1).name;
			return Config.Instance.GetTextById(id2) + ":" + cur + "/" + max;
		}

		if (cur >= ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(2).iHatred_ && cur < ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(3).iHatred_)
		{
			int id2 = ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(2).name;
			return Config.Instance.GetTextById(id2) + ":" + cur + "/" + max;
		}
		if (cur >= ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(3).iHatred_ && cur < ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(4).iHatred_)
		{
			int id2 = ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(3).name;
			return Config.Instance.GetTextById(id2) + ":" + cur + "/" + max;
		}
		if (cur >= ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(4).iHatred_ && cur < ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(5).iHatred_)
		{
			int id2 = ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(4).name;
			return Config.Instance.GetTextById(id2) + ":" + cur + "/" + max;
		}
		if (cur >= ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(5).iHatred_ && cur < ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(6).iHatred_)
		{
			int id2 = ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(5).name;
			return Config.Instance.GetTextById(id2) + ":" + cur + "/" + max;
		}
		if (cur >= ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(6).iHatred_)
		{
			int id2 = ISingleton<EnemyConfig>.Instance().GetEnemyAttribute(6).name;
			return Config.Instance.GetTextById(id2) + ":" + cur + "/" + max;
		}
		return string.Empty;
	}

	private void SetCDTime(float seconds)
	{
		// Returns while a countdown is already repeating, so a running countdown is not restarted.
		if (IsInvoking("CutDownTime"))
		{
			return;
		}
		CancelInvoke("CutDownTime");
		cutdownTime = seconds;
		InvokeRepeating("CutDownTime", 0f, cutdownTime);
	}

	private void CutDownTime(Action<bool> action = null)
	{
		if (cutdownTime > 0f)
		{
			cutdownTime -= 1f;
			action(false);
		}
		else
		{
			CancelInvoke("CutDownTime");
			action(true);
		}
	}

	private IEnumerator ClearPresentAndFetch()
	{
		// Seconds left until the next day boundary. For example, 3600 seconds after today's zero
		// time gives a wait of 82800 seconds.
		int offTime = 86400 - (int)(MonoSingleton<CGameTimer>.instance.GameCurTime - MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime);
		yield return new WaitForSeconds(offTime);
		canFetchList.Clear();
		hadFetchList.Clear();
		presentList.Clear();
		CSystemEventManager.Invoke(ESystemEventType.EN_FRIEND_LIST_UPDATE, null);
		// Stopping and starting by name schedules the next wait, so the lists are cleared once per
		// day.
		StopCoroutine("ClearPresentAndFetch");
		StartCoroutine("ClearPresentAndFetch");
	}

	private IEnumerator ClearApplyData()
	{
		// Waits until the end of the day after today. For example, 3600 seconds into today gives
		// 169200 seconds.
		int offTime = 172800 - (int)(MonoSingleton<CGameTimer>.instance.GameCurTime - MonoSingleton<CGameTimer>.instance.gameCurDayZeroTime);
		yield return new WaitForSeconds(offTime);
		moApplyList.Clear();
		omApplyList.Clear();
		applyNum_ = omApplyList.Count;
		CheckFriendTipCondition();
		CSystemEventManager.Invoke(ESystemEventType.EN_APPLY_LIST_UPDATE, null);
	}

	public bool IsFriendListFull()
	{
		int friendCurLimit = GetMaxLimit(ERelationShipType.EN_FRIEND);
		// A limit of 0, such as when basic info reports none, makes any count, even an empty list,
		// count as full.
		return friendList_.Count >= friendCurLimit;
	}

	public bool IsFriend(int leagueID)
	{
		foreach (CFriend friend in friendList_)
		{
			if (friend.iLeagueId_ == leagueID)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the ID is in either the received or the sent application list.
	/// </summary>
	public bool IsInApplyFriend(int leagueID)
	{
		foreach (CPlayer apply in omApplyList)
		{
			if (apply.iLeagueId_ == leagueID)
			{
				return true;
			}
		}
		foreach (CPlayer invite in moApplyList)
		{
			if (invite.iLeagueId_ == leagueID)
			{
				return true;
			}
		}
		return false;
	}

	private void CheckFriendTipCondition()
	{
		// The friend window tip shows only while at least one received application is pending.
		ModelView.ShowTip(WinID.UIFriend, applyNum_ > 0);
	}
}
