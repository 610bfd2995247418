/*
 * Keeps the list of helpers who can join a battle: friends, whose data comes from the friend data
 * manager, and mercenaries from the risker list, whose data comes with each invite entry.
 * BattleHelperData fills friendBattleList from the invite-list reply and from server push
 * notifications. It creates or refreshes one BattleHelper per league ID, then sorts the list with
 * BattleHelper.CompareTo so that higher favour comes first and favour -1 entries come after
 * non-negative ones. SelectRandFriendBattle stores a pick in CurFriendLeagueID.
 * SendQuestFriendBattlToServer then sends that pick and keeps it only if the server accepts it.
 */
using System;
using System.Collections.Generic;
using HeroEraProto;

/// <summary>
/// One helper candidate: league identity, hero stats, and relation data derived from favour.
/// friendSize holds the favour, and -1 (kInvalidID in BattleHelperData) marks a mercenary.
/// </summary>
public class BattleHelper : IComparable
{
	public int leagueID;
	public string leagueName;

	public int leagueLevel;
	public int heroTemplateID;
	public int heroLevel;
	public int heroQualityID;
	public QualityType heroQualityType;
	public int resouceID;
	public int qualityShow;
	public int leagueIcon;
	public int friendSize;
	public int friendShip;
	public int relationName;
	public int relationLevel;

	/// <summary>
	/// Filled in from the server reply once this helper is sent for a battle.
	/// </summary>
	public int gridIndex;
	public bool final_skill_flag;
	public int classID;

	public BattleHelper(int id, string name, int leagueLev, int templateID, int heroLev, int qualiteID, int favour, int leagueIcon)
	{
		this.SetFriendOutBattle(id, name, leagueLev, templateID, heroLev, qualiteID, favour, leagueIcon);
	}

	/// <summary>
	/// Overwrites the identity and hero fields from the arguments, then reads the quality type and
	/// show level from the HeroQuality row and the resource and class from the HeroTemplate row. If
	/// the template row is missing, it logs and returns early, so resouceID, classID, friendSize
	/// and the relation fields keep their previous values.
	/// </summary>
	public void SetFriendOutBattle(int id, string name, int leagueLev, int templateID, int heroLev, int qualiteID, int favour, int league_Icon)
	{
		leagueID = id;
		leagueName = name;
		leagueLevel = leagueLev;
		heroTemplateID = templateID;
		heroLevel = heroLev;
		heroQualityID = qualiteID;
		leagueIcon = league_Icon;
		
		Property columns = Config.Instance.GetRow (Config.Table.HeroQuality, heroQualityID);
		// With no quality row, heroQualityType and qualityShow keep their old values, which on a
		// new object are the defaults.
		if (columns != null) {
			heroQualityType = (QualityType)columns.GetProperty<int> (PID.Type, 1);
			qualityShow = columns.GetProperty<int> (PID.LevelShow, 0);
		}

		Dictionary<int, Property> dic = Config.Instance.GetTable (Config.Table.HeroTemplate);
		Property templateRow;
		if (!dic.TryGetValue(heroTemplateID, out templateRow)) {
			Main.LogError("Data Missing! Template ID: " + heroTemplateID);
			return;
		}
        resouceID = templateRow.GetProperty<int>(PID.Resource);
        classID = templateRow.GetProperty<int>(PID.Class);
        
        friendSize = favour;
        // Favour -1 (mercenary) maps straight to relation level 1; any other favour is turned into
        // a relation level by the friend data manager.
        relationLevel = (friendSize == -1) ? 1 : (int)FriendDataManager.Instance().GetFriendFavourState(friendSize);
        var attribute = FriendConfig.Instance().GetFriendAttribute(relationLevel);
        // With no config entry for that level, relationName and friendShip are left unchanged.
        if (attribute != null)
        {
            this.relationName = attribute.name;
            this.friendShip = attribute.battleFriendShipPonit_;
        }
	}

	/// <summary>
	/// Sorts in descending order: higher friendSize first, then higher leagueLevel, then higher
	/// leagueID, and 0 only when all three match. Example: favour 50 against 20 gives
	/// 50.CompareTo(20) = 1, which is negated to -1, so the favour 50 entry sorts first. A
	/// non-BattleHelper argument returns 1.
	/// </summary>
	public int CompareTo(object obj)
	{
		try {
			BattleHelper m = obj as BattleHelper;
			if( m == null){
				return 1;
			}
			
			if (this.friendSize == m.friendSize) {
				if (leagueLevel == m.leagueLevel) {
					return (this.leagueID != m.leagueID) ? (-1 * this.leagueID.CompareTo (m.leagueID)) : 0;
				}
				
				return -1 * this.leagueLevel.CompareTo (m.leagueLevel);
			} else {              
				return -1 * this.friendSize.CompareTo (m.friendSize);
			}
		} catch (Exception ex) {
			throw new Exception (ex.Message);
		}
	}
}
public class BattleHelperData :  MonoSingleton<BattleHelperData>
{
    public const int kInvalidID = -1;
	/// <summary>
	/// League ID of the helper picked for the next battle, or kInvalidID when none is picked.
	/// </summary>
	public int CurFriendLeagueID = kInvalidID;
	/// <summary>
	/// Kept sorted after bulk changes so that friends lead; GetBattleIsFriendCount and
	/// SelectRandFriendBattle depend on that order.
	/// </summary>
	public List<BattleHelper> friendBattleList = new List<BattleHelper> ();
    /// <summary>
    /// Subscribes to the invite push and to league-delete and friend-list-update events; OnDestroy
    /// removes the two event listeners.
    /// </summary>
    protected override void Init() {
        RegistCallbackOnServer();
        CSystemEventManager.AddListener(ESystemEventType.EN_DELETE_LEAGUE, OnLeagueDelete);
        CSystemEventManager.AddListener(ESystemEventType.EN_FRIEND_LIST_UPDATE, UpdateFriendInfo);
    }
    private void OnLeagueDelete(object obj) {
        DeleteReturn r = (DeleteReturn)obj;
        // Only removals of friend-type relations drop a helper; other delete types are ignored.
        if (r.del_type == FriendType.FRIEND_TYPE_FRIEND) {
            DeleteFriend(r.league_id);
        }
    }
	private void OnDestroy()
	{
		CSystemEventManager.RemoveListener (ESystemEventType.EN_DELETE_LEAGUE, OnLeagueDelete);
		CSystemEventManager.RemoveListener (ESystemEventType.EN_FRIEND_LIST_UPDATE, UpdateFriendInfo);
	}
    /// <summary>
    /// For each friend entry, copies four fields from the matching friend record and skips
    /// mercenaries. Derived fields such as resouceID, classID and heroQualityType are not
    /// recomputed, and the list is not re-sorted. Afterwards it raises EN_BATTLE_HELPER_UPDATE.
    /// </summary>
    private void UpdateFriendInfo(object o = null) {
        foreach (BattleHelper item in friendBattleList)
		{
		    if (item.friendSize != -1)
		    {
                foreach (CFriend cf in FriendDataManager.instance.friendList_) {
                    if (cf.iLeagueId_ == item.leagueID) {
                        item.heroTemplateID = cf.iTemplateId_;
                        item.heroLevel = cf.iLevel_;
                        item.heroQualityID = cf.iQuality_;
                        item.leagueLevel = cf.iLeagueLV_;
                    }
                }
		    }
		}
        CSystemEventManager.Invoke(ESystemEventType.EN_BATTLE_HELPER_UPDATE, null);
    }

    private void RegistCallbackOnServer()
    {
		MonoSingleton<CNetworkManager>.Instance().RegistMessageEventHandle(19, 18, this.FriendBattleDataAdd, -1f, null);
    }
	
	/// <summary>
	/// Asks for the friend list, then the invite list. On retcode 0 it rebuilds the list, friends
	/// first and mercenaries second, and sorts it. The callback runs on both success and error
	/// retcodes, but not when the reply is null.
	/// </summary>
	public void RequestBattleHelperList(System.Action cb) {
        MonoSingleton<FriendDataManager>.Instance().RequstFriendList();
        GetInviteListRequest inviteReq = new GetInviteListRequest ();
		MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD<GetInviteListRequest>(inviteReq, cmd.CmdRootType.CMD_ROOT_FB, cmd.CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO, 3, delegate(Sellelio.Unity.Net.Client.ProtobufCommand data)
		{
			if (data != null) {
				GetInviteListReturn ackData = (GetInviteListReturn)data.Object;
				if (ackData.retcode == 0) {
					// Clearing first drops helpers absent from the reply. If a league ID appears
					// in both lists, the mercenary pass updates that entry with favour -1.
					friendBattleList.Clear();
					SetFriendBattleData(ackData.friend_list);
					SetFriendBattleData(ackData.risker_list, false);
					friendBattleList.Sort();
				} else {
                    UITipManager.Instance().ShowTip((int)ackData.retcode);
				}
				Main.Log("cb : {0}", cb);
				if (cb != null) {
					cb();
				}
			} else {
				Main.LogError("Get Invite list data return null");
			}
		},cmd.CmdMainType.ROOTFRIEND_CS_LOOK_DETAIL_INFO,4);
	}

	/// <summary>
	/// With nothing picked, only the callback runs. The pick is cleared before sending and restored
	/// only on retcode 0 with the helper still listed, so any other outcome leaves no selection.
	/// </summary>
	public void SendQuestFriendBattlToServer(System.Action cb)
    {
        if (!IsValidFriendLeagueID)
        {
            if (cb != null)
                cb();
            return;
        }
		int tempID = this.CurFriendLeagueID;
        this.CurFriendLeagueID = kInvalidID;
        InviteFriendRequest require = new InviteFriendRequest();
		require.league_id = tempID;

		MonoSingleton<CNetworkManager>.Instance().SendMessageWithCD<InviteFriendRequest>(require, cmd.CmdRootType.CMD_ROOT_FB, cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE, 3, delegate(Sellelio.Unity.Net.Client.ProtobufCommand data)
		{
			InviteFriendReturn ackData = (InviteFriendReturn) data.Object;
			if (ackData.retcode == 0) {
				// The accepted helper records its grid slot and final-skill flag from the reply.
				int index = this.FindPosFriendOutBattle(tempID);
				if(index != -1) {
					this.CurFriendLeagueID = tempID;
					this.friendBattleList[index].gridIndex = ackData.index;
					this.friendBattleList[index].final_skill_flag = ackData.final_skill_flag;
				} else {
					Main.LogError("Fatal error. Can't find : {0}", new object[] { tempID });
				}
			}

			if (cb != null) {
				cb();
			}
		}, cmd.CmdMainType.ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE, 10);
	}

	/// <summary>
	/// Cover replaces the whole list. Add merges into it, updating matching league IDs and
	/// appending new ones. Any other type is ignored.
	/// </summary>
	private void FriendBattleDataAdd(Sellelio.Unity.Net.Client.ProtobufCommand comm){
		AddInviteListNotify noti = (AddInviteListNotify)comm.Object;
        if (noti.type == InviteUpdateType.invite_update_type_Cover) {
            friendBattleList.Clear();
            SetFriendBattleData(noti.friend_list);
            SetFriendBattleData(noti.risker_list, false);
            friendBattleList.Sort();
        }
        else if (noti.type == InviteUpdateType.invite_update_type_Add) {
			SetFriendBattleData(noti.friend_list);
			SetFriendBattleData(noti.risker_list, false);
			friendBattleList.Sort();
		}
	}

    #region Friend
    /// <summary>
    /// Re-runs SetFriendOutBattle for each listed friend with a current record, so the
    /// config-derived fields are recomputed too. Mercenaries and friends without a record stay as
    /// they are, and the list is not re-sorted.
    /// </summary>
    public void UpdateFriendBattleInfo() {
        CFriend item;
        foreach (BattleHelper battleItem in friendBattleList)
		{
		    if (battleItem.friendSize != kInvalidID)
		    {
		        item = FriendDataManager.Instance().GetFriendInfo(battleItem.leagueID);
		        if (item != null)
		        {
                    battleItem.SetFriendOutBattle( item.iLeagueId_, item.strLeagueName_, item.iLeagueLV_, item.iTemplateId_ , item.iLevel_ , item.iQuality_ , item.iFavour_, item.leagueIcon);
		        }
		    }
		}
    }

    /// <summary>
    /// Entries are matched by league ID, so repeated IDs update one entry instead of adding
    /// duplicates. Friends missing from the friend manager are logged and skipped. Mercenaries take
    /// their data from the invite object, with favour kInvalidID.
    /// </summary>
    private void SetFriendBattleData(List<InviteObject> friendList, bool isFriend = true)
    {
		if (friendList == null || friendList.Count == 0)
		{
            return;
		}
		if (isFriend) {
			foreach (InviteObject obj in friendList) {
				BattleHelper friendOutBattle = FindFriendOutBattle (obj.league_id);
				CFriend info = FriendDataManager.Instance ().GetFriendInfo(obj.league_id);
			    if (info == null)
			    {
			        Main.LogError("friend is empty!!!!of friend system!!! obj.league_id ==" + obj.league_id);
			        continue;
			    }
				if (friendOutBattle == null) {
					friendOutBattle = new BattleHelper (obj.league_id, info.strLeagueName_, info.iLeagueLV_, info.iTemplateId_ , info.iLevel_ , info.iQuality_ , info.iFavour_, info.leagueIcon);
					friendBattleList.Add (friendOutBattle);
				} else {
					friendOutBattle.SetFriendOutBattle(obj.league_id, info.strLeagueName_, info.iLeagueLV_, info.iTemplateId_ , info.iLevel_ , info.iQuality_ , info.iFavour_, info.leagueIcon);
				}
			}
		} else {
	         // mercenary
	        foreach (InviteObject obj in friendList)
	        {
	            BattleHelper friendOutBattle = FindFriendOutBattle(obj.league_id);
	            if (friendOutBattle == null)
	            {
	                friendOutBattle = new BattleHelper(obj.league_id, obj.league_name, (int)obj.league_level, (int)obj.hero_template, (int)obj.hero_level, (int)obj.hero_quality, kInvalidID, obj.league_icon);
	                friendBattleList.Add(friendOutBattle);
	            }
	            else
	            {
	                friendOutBattle.SetFriendOutBattle(obj.league_id, obj.league_name, (int)obj.league_level, (int)obj.hero_template, (int)obj.hero_level, (int)obj.hero_quality, kInvalidID, obj.league_icon);
	            }
	        }
		}           
    }

	/// <summary>
	/// Linear search by league ID; returns null for kInvalidID or when nothing matches.
	/// </summary>
	public BattleHelper FindFriendOutBattle(int leagueID) 
	{
		if (leagueID == kInvalidID) {
			//para error
			return null;
		}

		foreach (BattleHelper item in friendBattleList)
		{
			if (item.leagueID == leagueID)
			{
				return item;
			}
		}
		return null;
    }

	/// <summary>
	/// Returns the index of the entry with that league ID, or kInvalidID if none is found; ID 0
	/// returns kInvalidID without searching.
	/// </summary>
	private int FindPosFriendOutBattle(int leagueID)
	{
		if(leagueID == 0)
			return kInvalidID;

		for (int i = 0; i < friendBattleList.Count; i++) 
		{
			if(friendBattleList[i].leagueID == leagueID) {
				return i;
			}
		}
		return kInvalidID;
    }
    #endregion
    #region Time Out
	/// <summary>
	/// Clears the pick when the player's league level is below the level read from the SystemLev
	/// config, or when the list is empty.
	/// </summary>
	public void SelectRandFriendBattle(){
		int LeagueLv = Config.Instance.GetColumn<int>(Config.Table.SystemLev, 35 , PID.Level ,0);
		if (MonoSingleton<CPlayerDataManger>.Instance ().leagueBasicInfo.league_level < LeagueLv) {
			this.CurFriendLeagueID = kInvalidID;
			return;
		}
		if (friendBattleList.Count > 0) {
			// The pick is limited to the leading friend entries; when the first entry is a
			// mercenary, the whole list is used.
			int battleIsFriendCount = GetBattleIsFriendCount();
			if(battleIsFriendCount == 0){
				battleIsFriendCount = friendBattleList.Count;
			}
			// The upper bound is exclusive, so the roll falls in 0..battleIsFriendCount-1.
			int randNum = UnityEngine.Random.Range(0, battleIsFriendCount);
            // A roll of 0 becomes 1 whenever there are at least two entries. Example: with three
            // friends, Range(0,3) yields 0, 1 or 2, and the pick lands on index 1 or 2.
            if (randNum == 0 && friendBattleList.Count > 1)
            {
                randNum = 1;
            }
			CurFriendLeagueID = friendBattleList[randNum].leagueID;
		} else {
			this.CurFriendLeagueID = kInvalidID;
		}
    }
    
    /// <summary>
    /// Returns the index of the first favour -1 entry, which with friends sorted first equals the
    /// friend count; with no mercenary it returns the list size.
    /// </summary>
    public int GetBattleIsFriendCount(){
		for (int i = 0; i < friendBattleList.Count; i++) {
			if(friendBattleList[i].friendSize == kInvalidID){
				return i;
			}
		}
        
		return friendBattleList.Count;
    }

    public BattleHelper GetCurFriendBattle() {
        return FindFriendOutBattle(CurFriendLeagueID);
	}
	/// <summary>
	/// Removes the picked helper if it is listed and always clears the pick.
	/// </summary>
	public void DeleteCurFriendBattle(){
		DeleteFriend( CurFriendLeagueID );
		CurFriendLeagueID = kInvalidID;
	}
	public bool IsValidFriendLeagueID {
		get {
			return CurFriendLeagueID != kInvalidID;
		}
	}
	#endregion
	/// <summary>
	/// Unknown IDs are ignored.
	/// </summary>
	public void DeleteFriend( int leagueID ){
		int pos = FindPosFriendOutBattle( leagueID );
		if( pos == kInvalidID ){
            return;
		}
		friendBattleList.RemoveAt( pos );
	}

	/// <summary>
	/// Refreshes an already listed entry from the new friend record and re-sorts so it moves up by
	/// favour; no entry is created for an unlisted league.
	/// </summary>
	public void ListenAddFriendEvent(int friendLeagueID){
		BattleHelper battleItem = FindFriendOutBattle (friendLeagueID); 
		if(battleItem != null){
			CFriend friend_ = FriendDataManager.Instance().GetFriendInfo( friendLeagueID );
            if (friend_ != null)
			{
                battleItem.SetFriendOutBattle(friendLeagueID, friend_.strLeagueName_, friend_.iLeagueLV_, friend_.iTemplateId_, friend_.iLevel_, friend_.iQuality_, friend_.iFavour_, friend_.leagueIcon);

                friendBattleList.Sort();
			}
		}
	}
	/// <summary>
	/// Re-applies the entry's own data with favour kInvalidID, which turns it into a mercenary with
	/// relation level 1, then re-sorts it among the favour -1 entries.
	/// </summary>
	public void ListenDeleteFriendEvent(int friendLeagueID){
		BattleHelper battleItem = FindFriendOutBattle( friendLeagueID );
		if (battleItem != null) {
			battleItem.SetFriendOutBattle(friendLeagueID, (String)battleItem.leagueName, (int)battleItem.leagueLevel, (int)battleItem.heroTemplateID, (int)battleItem.heroLevel, (int)battleItem.heroQualityID, kInvalidID, battleItem.leagueIcon);
			friendBattleList.Sort();
		}
	}
}
