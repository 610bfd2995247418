/*
 * Defines one int-backed enum of named command numbers, tagged with protobuf-net contract
 * attributes so its values can be carried in serialized messages. Members come in runs that share
 * a name prefix such as ROOTLOGIN, ROOTFRIEND, ROOTPACKETITEM or ROOTPVP, and each run numbers
 * itself again from 1. As a result most values carry many names from different runs, and inside a
 * run a CS name and an SC name often share one number. The type holds no state and no logic.
 * Because equal numbers are equal values, which run a value belongs to has to come from context
 * outside the value itself.
 */
namespace cmd
{
	/// <summary>
	/// The contract name equals the C# type name, and every ProtoEnum attribute below repeats both
	/// its member's name and its number. The attribute and the constant are two separate copies of
	/// the same number, so renumbering a member means editing both, or the serialized number and
	/// the C# constant will no longer agree.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name = @"CmdMainType")]
	public enum CmdMainType
	{
		
		/// <summary>
		/// ROOTLOGIN_CS_MAIN_CLIENTVER and ROOTLOGIN_SC_MAIN_SERVERVER are both 1, so they are one
		/// value under two names. A switch over CmdMainType cannot list both as case labels, since
		/// C# rejects duplicate case constants. A value of 1 also compares equal to
		/// CHAT_BROADCAST_MSG, ROOTFRIEND_CS_FRIEND_LIST and every other member numbered 1.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLOGIN_CS_MAIN_CLIENTVER", Value = 1)]
		ROOTLOGIN_CS_MAIN_CLIENTVER = 1,
		
		/// <summary>
		/// Because it is the same constant, passing this name where ROOTLOGIN_CS_MAIN_CLIENTVER was
		/// meant changes nothing at run time, and the type system cannot flag a swap between the
		/// two.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLOGIN_SC_MAIN_SERVERVER", Value = 1)]
		ROOTLOGIN_SC_MAIN_SERVERVER = 1,
		
		/// <summary>
		/// The login run counts 1, 1, 2, 2, 3, 4. The CS and SC user-login names share 2, then
		/// FORBID_ENDTIME takes 3 and MAIN_LISTNUM takes 4, and both of those have only an SC name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLOGIN_CS_MAIN_USERLOGIN", Value = 2)]
		ROOTLOGIN_CS_MAIN_USERLOGIN = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLOGIN_SC_MAIN_USERLOGIN", Value = 2)]
		ROOTLOGIN_SC_MAIN_USERLOGIN = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLOGIN_SC_FORBID_ENDTIME", Value = 3)]
		ROOTLOGIN_SC_FORBID_ENDTIME = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLOGIN_SC_MAIN_LISTNUM", Value = 4)]
		ROOTLOGIN_SC_MAIN_LISTNUM = 4,
		
		/// <summary>
		/// ROOTTIPS has a single member, numbered 1, which makes it equal to the first member of
		/// every other run that starts at 1. Only the prefix in the source sets it apart; nothing
		/// in the value does.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTIPS_SC_MAIN_ERRORINFO", Value = 1)]
		ROOTTIPS_SC_MAIN_ERRORINFO = 1,
		
		/// <summary>
		/// The league run pairs a CS and an SC name at 1, 2 and 5, while 3, 4 and 6 carry only an
		/// SC name. Its numbers still run without a gap from 1 to 6, so a missing side does not
		/// leave a hole in the sequence.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_CS_MAIN_LOGIN_GAME", Value = 1)]
		ROOTLEAGUE_CS_MAIN_LOGIN_GAME = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_SC_MAIN_LOGIN_GAME", Value = 1)]
		ROOTLEAGUE_SC_MAIN_LOGIN_GAME = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_CS_MAIN_CREATE_LEAGUE", Value = 2)]
		ROOTLEAGUE_CS_MAIN_CREATE_LEAGUE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_SC_MAIN_CREATE_LEAGUE", Value = 2)]
		ROOTLEAGUE_SC_MAIN_CREATE_LEAGUE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_SC_MAIN_CHANGE_INFO", Value = 3)]
		ROOTLEAGUE_SC_MAIN_CHANGE_INFO = 3,
		
		/// <summary>
		/// Despite the shared words, SC_MAIN_INPUT_ACTIVATION_CODE is 4 while the CS and SC
		/// ACTIVATION_CODE pair is 5. Matching members by a fragment of their names would give the
		/// wrong number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_SC_MAIN_INPUT_ACTIVATION_CODE", Value = 4)]
		ROOTLEAGUE_SC_MAIN_INPUT_ACTIVATION_CODE = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE", Value = 5)]
		ROOTLEAGUE_CS_MAIN_ACTIVATION_CODE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_SC_MAIN_ACTIVATION_CODE", Value = 5)]
		ROOTLEAGUE_SC_MAIN_ACTIVATION_CODE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTLEAGUE_SC_MAIN_UNADULT_INFO", Value = 6)]
		ROOTLEAGUE_SC_MAIN_UNADULT_INFO = 6,
		
		/// <summary>
		/// The chat run uses only 1 and 4, and no CHAT_ name has 2 or 3. Both of those numbers are
		/// defined by other runs, so Enum.IsDefined returns true for them and cannot reveal the gap
		/// in this run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"CHAT_BROADCAST_MSG", Value = 1)]
		CHAT_BROADCAST_MSG = 1,
		
		/// <summary>
		/// CHAT_CHANNAL_MSG at 4 is the same value as ROOTLOGIN_SC_MAIN_LISTNUM,
		/// ROOTLEAGUE_SC_MAIN_INPUT_ACTIVATION_CODE and ROOTFRIEND_CS_REQ_LIST. Any lookup keyed on
		/// the enum merges them into one entry.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"CHAT_CHANNAL_MSG", Value = 4)]
		CHAT_CHANNAL_MSG = 4,
		
		/// <summary>
		/// The friend run numbers 1 to 21 without a gap. Most numbers carry both a CS and an SC
		/// name, but 5, 15, 16, 18, 19 and 20 have only an SC name, and 7 and 8 have only a CS
		/// name, so the two sides do not cover the same set of numbers.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_FRIEND_LIST", Value = 1)]
		ROOTFRIEND_CS_FRIEND_LIST = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_FRIEND_LIST", Value = 1)]
		ROOTFRIEND_SC_FRIEND_LIST = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_ENEMY_LIST", Value = 2)]
		ROOTFRIEND_CS_ENEMY_LIST = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_ENEMY_LIST", Value = 2)]
		ROOTFRIEND_SC_ENEMY_LIST = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_BLACK_LIST", Value = 3)]
		ROOTFRIEND_CS_BLACK_LIST = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_BLACK_LIST", Value = 3)]
		ROOTFRIEND_SC_BLACK_LIST = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_REQ_LIST", Value = 4)]
		ROOTFRIEND_CS_REQ_LIST = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_REQ_LIST", Value = 4)]
		ROOTFRIEND_SC_REQ_LIST = 4,
		
		/// <summary>
		/// ROOTFRIEND_SC_REQ_NUM takes 5 on its own. The next CS/SC pair, FIND_FRIEND, resumes at
		/// 6.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_REQ_NUM", Value = 5)]
		ROOTFRIEND_SC_REQ_NUM = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_FIND_FRIEND", Value = 6)]
		ROOTFRIEND_CS_FIND_FRIEND = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_FIND_FRIEND", Value = 6)]
		ROOTFRIEND_SC_FIND_FRIEND = 6,
		
		/// <summary>
		/// ROOTFRIEND_CS_REQ_FRIEND at 7 and ROOTFRIEND_CS_REPLY_REQ at 8 have no SC counterpart.
		/// Calling ToString on 7 or 8 returns whichever of the many names for that number the
		/// runtime picks, which need not be a friend name, so logs should not rely on it.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_REQ_FRIEND", Value = 7)]
		ROOTFRIEND_CS_REQ_FRIEND = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_REPLY_REQ", Value = 8)]
		ROOTFRIEND_CS_REPLY_REQ = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_ADD_ENEMY", Value = 9)]
		ROOTFRIEND_CS_ADD_ENEMY = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_ADD_ENEMY", Value = 9)]
		ROOTFRIEND_SC_ADD_ENEMY = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_ADD_BLACK", Value = 10)]
		ROOTFRIEND_CS_ADD_BLACK = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_ADD_BLACK", Value = 10)]
		ROOTFRIEND_SC_ADD_BLACK = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_DEL", Value = 11)]
		ROOTFRIEND_CS_DEL = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_DEL", Value = 11)]
		ROOTFRIEND_SC_DEL = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_PRESENT", Value = 12)]
		ROOTFRIEND_CS_PRESENT = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_PRESENT", Value = 12)]
		ROOTFRIEND_SC_PRESENT = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_FETCH", Value = 13)]
		ROOTFRIEND_CS_FETCH = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_FETCH", Value = 13)]
		ROOTFRIEND_SC_FETCH = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_BUY_MAX_LIMIT", Value = 14)]
		ROOTFRIEND_CS_BUY_MAX_LIMIT = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_BUY_MAX_LIMIT", Value = 14)]
		ROOTFRIEND_SC_BUY_MAX_LIMIT = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_UPDATE_FRND_INFO", Value = 15)]
		ROOTFRIEND_SC_UPDATE_FRND_INFO = 15,
		
		/// <summary>
		/// ROOTFRIEND_SC_RET_CODE is 16, the same number as Hero in the last group and as
		/// ROOTSYSTEM_CS_HEART_BEAT. A Dictionary keyed by CmdMainType cannot hold these as
		/// separate keys.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_RET_CODE", Value = 16)]
		ROOTFRIEND_SC_RET_CODE = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_LOOK_DETAIL_INFO", Value = 17)]
		ROOTFRIEND_CS_LOOK_DETAIL_INFO = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_LOOK_DETAIL_INFO", Value = 17)]
		ROOTFRIEND_SC_LOOK_DETAIL_INFO = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_UPDATE_REQ_INFO", Value = 18)]
		ROOTFRIEND_SC_UPDATE_REQ_INFO = 18,
		
		/// <summary>
		/// ROOTFRIEND_SC_UPDATE_FRIEND_POINT is 19, whereas the similarly named
		/// ROOTSYSTEM_SC_UPDATE_FRIEND_POINT is 7. The two are different constants, and one cannot
		/// be used in place of the other.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_UPDATE_FRIEND_POINT", Value = 19)]
		ROOTFRIEND_SC_UPDATE_FRIEND_POINT = 19,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_UPDATE_LIKE_LEV", Value = 20)]
		ROOTFRIEND_SC_UPDATE_LIKE_LEV = 20,
		
		/// <summary>
		/// AGREE_ALL_APP closes the run at 21 with a CS/SC pair. The number 21 is also
		/// ROOTSYSTEM_CS_GET_SPREADAWARDINFO and ROOTSYSTEM_SC_FIRST_RECHARGE_MORE_INFO.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_CS_AGREE_ALL_APP", Value = 21)]
		ROOTFRIEND_CS_AGREE_ALL_APP = 21,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFRIEND_SC_AGREE_ALL_APP", Value = 21)]
		ROOTFRIEND_SC_AGREE_ALL_APP = 21,
		
		/// <summary>
		/// The rank run is three CS/SC pairs at 1, 2 and 3. Each pair joins a REQ name with a RET
		/// name of the same stem.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTRANK_CS_LEAGUELEV_REQ", Value = 1)]
		ROOTRANK_CS_LEAGUELEV_REQ = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTRANK_SC_LEAGUELEV_RET", Value = 1)]
		ROOTRANK_SC_LEAGUELEV_RET = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTRANK_CS_LEAGUEMEIREN_REQ", Value = 2)]
		ROOTRANK_CS_LEAGUEMEIREN_REQ = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTRANK_SC_LEAGUEMEIREN_RET", Value = 2)]
		ROOTRANK_SC_LEAGUEMEIREN_RET = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTRANK_CS_LEAGUEARENA_REQ", Value = 3)]
		ROOTRANK_CS_LEAGUEARENA_REQ = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTRANK_SC_LEAGUEARENA_RET", Value = 3)]
		ROOTRANK_SC_LEAGUEARENA_RET = 3,
		
		/// <summary>
		/// The beauty run starts with ROOTBEAUTY_SC_SEND_INFO alone at 1. In this run, a CS name
		/// and an SC name with the same stem do not always share a number.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_SC_SEND_INFO", Value = 1)]
		ROOTBEAUTY_SC_SEND_INFO = 1,
		
		/// <summary>
		/// Here the stems are offset: CHANMIAN is 2 for SC and 3 for CS, TIAODOU is 4 for CS and 6
		/// for SC, and CHONGXING is 5 for CS and 7 for SC. Pairing names by equal numbers would
		/// mismatch all three; only 8, 9 and 10 share one number across CS and SC.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_SC_CHANMIAN", Value = 2)]
		ROOTBEAUTY_SC_CHANMIAN = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_CS_CHANMIAN", Value = 3)]
		ROOTBEAUTY_CS_CHANMIAN = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_CS_TIAODOU", Value = 4)]
		ROOTBEAUTY_CS_TIAODOU = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_CS_CHONGXING", Value = 5)]
		ROOTBEAUTY_CS_CHONGXING = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_SC_TIAODOU", Value = 6)]
		ROOTBEAUTY_SC_TIAODOU = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_SC_CHONGXING", Value = 7)]
		ROOTBEAUTY_SC_CHONGXING = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_CS_LEARN_TIANFU", Value = 8)]
		ROOTBEAUTY_CS_LEARN_TIANFU = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_SC_LEARN_TIANFU_RET", Value = 8)]
		ROOTBEAUTY_SC_LEARN_TIANFU_RET = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_CS_RELEARN_TIANFU", Value = 9)]
		ROOTBEAUTY_CS_RELEARN_TIANFU = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_SC_RELEARN_TIANFU_RET", Value = 9)]
		ROOTBEAUTY_SC_RELEARN_TIANFU_RET = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_CS_JINJIE", Value = 10)]
		ROOTBEAUTY_CS_JINJIE = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_SC_JINJIE_RET", Value = 10)]
		ROOTBEAUTY_SC_JINJIE_RET = 10,
		
		/// <summary>
		/// The run ends with one side each, SC_UPDATE_NUM at 11 and CS_BUY_PLAY_NUM at 12, and
		/// neither has a counterpart.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_SC_UPDATE_NUM", Value = 11)]
		ROOTBEAUTY_SC_UPDATE_NUM = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTBEAUTY_CS_BUY_PLAY_NUM", Value = 12)]
		ROOTBEAUTY_CS_BUY_PLAY_NUM = 12,
		
		/// <summary>
		/// The hero run opens with four SC-only members, 1 to 4, before its first CS/SC pair at 5
		/// (SALE_HERO). CS_HERO_RESOLVE at 7, EVOLVE at 9, SWALLOW at 10 and RATE_CHANGE at 11 have
		/// no SC name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_SEND_ALL_HERO", Value = 1)]
		ROOTHERO_SC_SEND_ALL_HERO = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_UPDATE_HERO", Value = 2)]
		ROOTHERO_SC_UPDATE_HERO = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_ADD_HERO", Value = 3)]
		ROOTHERO_SC_ADD_HERO = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_SUB_HERO", Value = 4)]
		ROOTHERO_SC_SUB_HERO = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_SALE_HERO", Value = 5)]
		ROOTHERO_CS_SALE_HERO = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_SALE_HERO", Value = 5)]
		ROOTHERO_SC_SALE_HERO = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_UPDATE_HERO_PROP", Value = 6)]
		ROOTHERO_SC_UPDATE_HERO_PROP = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_HERO_RESOLVE", Value = 7)]
		ROOTHERO_CS_HERO_RESOLVE = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_HERO_COMPOSE", Value = 8)]
		ROOTHERO_CS_HERO_COMPOSE = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_HERO_COMPOSE_RET", Value = 8)]
		ROOTHERO_SC_HERO_COMPOSE_RET = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_HERO_EVOLVE", Value = 9)]
		ROOTHERO_CS_HERO_EVOLVE = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_HERO_SWALLOW", Value = 10)]
		ROOTHERO_CS_HERO_SWALLOW = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_HERO_RATE_CHANGE", Value = 11)]
		ROOTHERO_CS_HERO_RATE_CHANGE = 11,
		
		/// <summary>
		/// HERO_LOCK is split across two numbers, CS at 12 and SC at 13, so the CS and SC lock
		/// names are not equal values. COMPSUCCUSS at 14 follows as an SC-only member.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_HERO_LOCK", Value = 12)]
		ROOTHERO_CS_HERO_LOCK = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_HERO_LOCK", Value = 13)]
		ROOTHERO_SC_HERO_LOCK = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_HERO_COMPSUCCUSS", Value = 14)]
		ROOTHERO_SC_HERO_COMPSUCCUSS = 14,
		
		/// <summary>
		/// From 15 to 17 the run returns to CS/SC pairs with the same stem: refresh captain skill,
		/// save captain skill, then learn final skill.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_REFRESH_CAPTAIN_SKILL", Value = 15)]
		ROOTHERO_CS_REFRESH_CAPTAIN_SKILL = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_REFRESH_CAPTAIN_SKILL", Value = 15)]
		ROOTHERO_SC_REFRESH_CAPTAIN_SKILL = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_SAVE_CAPTAIN_SKILL", Value = 16)]
		ROOTHERO_CS_SAVE_CAPTAIN_SKILL = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_SAVE_CAPTAIN_SKILL", Value = 16)]
		ROOTHERO_SC_SAVE_CAPTAIN_SKILL = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_CS_LEARN_FINAL_SKILL", Value = 17)]
		ROOTHERO_CS_LEARN_FINAL_SKILL = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_LEARN_FINAL_SKILL", Value = 17)]
		ROOTHERO_SC_LEARN_FINAL_SKILL = 17,
		
		/// <summary>
		/// ROOTHERO_SC_HERO_SYSTEMRESOLVE at 18 is the highest hero number and has no CS partner.
		/// The CS resolve name sits back at 7.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTHERO_SC_HERO_SYSTEMRESOLVE", Value = 18)]
		ROOTHERO_SC_HERO_SYSTEMRESOLVE = 18,
		
		/// <summary>
		/// The formation run is SC-only at 1 and 3 and pairs CS with SC at 2, 4, 5 and 6.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_SC_SEND_FORMATION", Value = 1)]
		ROOTFORMATION_SC_SEND_FORMATION = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_CS_CHANGE_TEAM_FORMATION", Value = 2)]
		ROOTFORMATION_CS_CHANGE_TEAM_FORMATION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_SC_CHANGE_TEAM_FORMATION", Value = 2)]
		ROOTFORMATION_SC_CHANGE_TEAM_FORMATION = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_SC_UPDATE_FORMATION", Value = 3)]
		ROOTFORMATION_SC_UPDATE_FORMATION = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_CS_SAVE_FB_FORMATION", Value = 4)]
		ROOTFORMATION_CS_SAVE_FB_FORMATION = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_SC_SAVE_FB_FORMATION", Value = 4)]
		ROOTFORMATION_SC_SAVE_FB_FORMATION = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_CS_OUT_TEAM_FORMATION", Value = 5)]
		ROOTFORMATION_CS_OUT_TEAM_FORMATION = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_SC_OUT_TEAM_FORMATION", Value = 5)]
		ROOTFORMATION_SC_OUT_TEAM_FORMATION = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_CS_SET_TEAM_LEADER", Value = 6)]
		ROOTFORMATION_CS_SET_TEAM_LEADER = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFORMATION_SC_SET_TEAM_LEADER", Value = 6)]
		ROOTFORMATION_SC_SET_TEAM_LEADER = 6,
		
		/// <summary>
		/// The packet-item run reaches 38, the largest value in the enum. Together with the other
		/// runs, every integer from 0 to 38 is defined, so Enum.IsDefined is true for each of those
		/// and false for anything outside. It therefore cannot tell whether a number belongs to a
		/// given run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_SEND_COMMONITEM", Value = 1)]
		ROOTPACKETITEM_SC_SEND_COMMONITEM = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_SEND_EQUIP", Value = 2)]
		ROOTPACKETITEM_SC_SEND_EQUIP = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_SEND_RUNE", Value = 3)]
		ROOTPACKETITEM_SC_SEND_RUNE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_CHANGE_NUM", Value = 4)]
		ROOTPACKETITEM_SC_CHANGE_NUM = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_CHANGE_LEV", Value = 5)]
		ROOTPACKETITEM_SC_CHANGE_LEV = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_CHANGE_EXP", Value = 6)]
		ROOTPACKETITEM_SC_CHANGE_EXP = 6,
		
		/// <summary>
		/// Delete names take three numbers: SC_DELETE_ITEM is 7, CS_DELETE_ITEM is 8, and
		/// SC_DELETE_ARR_ITEM later sits at 25, so none of the three equals another.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_DELETE_ITEM", Value = 7)]
		ROOTPACKETITEM_SC_DELETE_ITEM = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_DELETE_ITEM", Value = 8)]
		ROOTPACKETITEM_CS_DELETE_ITEM = 8,
		
		/// <summary>
		/// USE_ITEM at 9, BUY_ITEM at 10 and SELL_ITEM at 11 exist only as CS names. The SC side of
		/// the run has nothing at those numbers.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_USE_ITEM", Value = 9)]
		ROOTPACKETITEM_CS_USE_ITEM = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_BUY_ITEM", Value = 10)]
		ROOTPACKETITEM_CS_BUY_ITEM = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_SELL_ITEM", Value = 11)]
		ROOTPACKETITEM_CS_SELL_ITEM = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_GAIN_ITEM_TIPS", Value = 12)]
		ROOTPACKETITEM_SC_GAIN_ITEM_TIPS = 12,
		
		/// <summary>
		/// The ADD names at 13, 14 and 15 follow the same order as the SEND names at 1, 2 and 3
		/// (COMMONITEM, EQUIP, RUNE), twelve apart. The chip names break that step, with SEND_CHIP
		/// at 16 and ADD_CHIP at 18.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_ADD_COMMONITEM", Value = 13)]
		ROOTPACKETITEM_SC_ADD_COMMONITEM = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_ADD_EQUIP", Value = 14)]
		ROOTPACKETITEM_SC_ADD_EQUIP = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_ADD_RUNE", Value = 15)]
		ROOTPACKETITEM_SC_ADD_RUNE = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_SEND_CHIP", Value = 16)]
		ROOTPACKETITEM_SC_SEND_CHIP = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_CHANGE_GRABNUM", Value = 17)]
		ROOTPACKETITEM_SC_CHANGE_GRABNUM = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_ADD_CHIP", Value = 18)]
		ROOTPACKETITEM_SC_ADD_CHIP = 18,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_UPDATE_SOUL", Value = 19)]
		ROOTPACKETITEM_SC_UPDATE_SOUL = 19,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_UPDATE_EQUIPPOS", Value = 20)]
		ROOTPACKETITEM_SC_UPDATE_EQUIPPOS = 20,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_USE_EQUIP", Value = 21)]
		ROOTPACKETITEM_CS_USE_EQUIP = 21,
		
		/// <summary>
		/// CS_STREN_EQUIP is 22 and SC_STREN_EQUIP_RET is 23, so these two are different values.
		/// ONE_STREN_EQUIP keeps its CS and SC names together at 26.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_STREN_EQUIP", Value = 22)]
		ROOTPACKETITEM_CS_STREN_EQUIP = 22,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_STREN_EQUIP_RET", Value = 23)]
		ROOTPACKETITEM_SC_STREN_EQUIP_RET = 23,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_CHIP_COMPOSE", Value = 24)]
		ROOTPACKETITEM_SC_CHIP_COMPOSE = 24,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_DELETE_ARR_ITEM", Value = 25)]
		ROOTPACKETITEM_SC_DELETE_ARR_ITEM = 25,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_ONE_STREN_EQUIP", Value = 26)]
		ROOTPACKETITEM_CS_ONE_STREN_EQUIP = 26,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_ONE_STREN_EQUIP", Value = 26)]
		ROOTPACKETITEM_SC_ONE_STREN_EQUIP = 26,
		
		/// <summary>
		/// The gemstone block covers 27 to 35. Numbers 27, 32 and 34 are SC-only, while 28 to 31,
		/// 33 and 35 each carry a CS/SC pair.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_SEND_GEMSTONE", Value = 27)]
		ROOTPACKETITEM_SC_SEND_GEMSTONE = 27,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_UPLEV_GEMSTONE", Value = 28)]
		ROOTPACKETITEM_CS_UPLEV_GEMSTONE = 28,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_UPLEV_GEMSTONE_RET", Value = 28)]
		ROOTPACKETITEM_SC_UPLEV_GEMSTONE_RET = 28,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_UPLEV_GEMSTONE_EQUIP", Value = 29)]
		ROOTPACKETITEM_CS_UPLEV_GEMSTONE_EQUIP = 29,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_UPLEV_GEMSTONE_EQUIP_RET", Value = 29)]
		ROOTPACKETITEM_SC_UPLEV_GEMSTONE_EQUIP_RET = 29,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_FILL_GEMSTONE", Value = 30)]
		ROOTPACKETITEM_CS_FILL_GEMSTONE = 30,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_FILL_GEMSTONE_RET", Value = 30)]
		ROOTPACKETITEM_SC_FILL_GEMSTONE_RET = 30,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_UNFILL_GEMSTONE", Value = 31)]
		ROOTPACKETITEM_CS_UNFILL_GEMSTONE = 31,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_UNFILL_GEMSTONE_RET", Value = 31)]
		ROOTPACKETITEM_SC_UNFILL_GEMSTONE_RET = 31,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_UPDATE_GEMSTONE_INFO", Value = 32)]
		ROOTPACKETITEM_SC_UPDATE_GEMSTONE_INFO = 32,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_ADD_GEMSTONE_PACKET", Value = 33)]
		ROOTPACKETITEM_CS_ADD_GEMSTONE_PACKET = 33,
		
		/// <summary>
		/// At 33 the pair does not share a stem: CS_ADD_GEMSTONE_PACKET and
		/// SC_UPDATE_GEMSTONE_PACKET_NUM are one value, so matching CS and SC names by their text
		/// would not pair them.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_UPDATE_GEMSTONE_PACKET_NUM", Value = 33)]
		ROOTPACKETITEM_SC_UPDATE_GEMSTONE_PACKET_NUM = 33,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_ADD_GEMSTONE", Value = 34)]
		ROOTPACKETITEM_SC_ADD_GEMSTONE = 34,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_CS_ADD_GEMSTONE_HOLE", Value = 35)]
		ROOTPACKETITEM_CS_ADD_GEMSTONE_HOLE = 35,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_ADD_GEMSTONE_HOLE_RET", Value = 35)]
		ROOTPACKETITEM_SC_ADD_GEMSTONE_HOLE_RET = 35,
		
		/// <summary>
		/// The run ends with three SC-only members: PLAY_EFFECT at 36 and the skill-book names at
		/// 37 and 38. The number 37 also equals ROOTSYSTEM_CS_WEALTH_BET, while 38 has no name
		/// outside this run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_PLAY_EFFECT", Value = 36)]
		ROOTPACKETITEM_SC_PLAY_EFFECT = 36,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_SEND_SKILLBOOK", Value = 37)]
		ROOTPACKETITEM_SC_SEND_SKILLBOOK = 37,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPACKETITEM_SC_ADD_SKILLBOOK", Value = 38)]
		ROOTPACKETITEM_SC_ADD_SKILLBOOK = 38,
		
		/// <summary>
		/// The FB run numbers 1 to 19 with no gap. Numbers 4, 6, 7, 10, 11 and 18 are SC-only, and
		/// every other number carries both a CS name and an SC name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_AREA_FB_DATA_GET", Value = 1)]
		ROOTFB_CS_AREA_FB_DATA_GET = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_AREA_FB_DATA_SEND", Value = 1)]
		ROOTFB_SC_AREA_FB_DATA_SEND = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_AREA_FB_DETAIL_DATA_GET", Value = 2)]
		ROOTFB_CS_AREA_FB_DETAIL_DATA_GET = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_AREA_FB_DETAIL_DATA_SEND", Value = 2)]
		ROOTFB_SC_AREA_FB_DETAIL_DATA_SEND = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_FB_BATTLE", Value = 3)]
		ROOTFB_CS_FB_BATTLE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_FB_BATTLE", Value = 3)]
		ROOTFB_SC_FB_BATTLE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_UPDATE_AREA_FB_FIRST_ALL_STAR_WINNER", Value = 4)]
		ROOTFB_SC_UPDATE_AREA_FB_FIRST_ALL_STAR_WINNER = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_INVITE_FRIEND", Value = 5)]
		ROOTFB_CS_INVITE_FRIEND = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_INVITE_FRIEND", Value = 5)]
		ROOTFB_SC_INVITE_FRIEND = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_FB_BATTLE_RESULT", Value = 6)]
		ROOTFB_SC_FB_BATTLE_RESULT = 6,
		
		/// <summary>
		/// POKER_REWARD_ITEM_LIST at 7 and the OPEN_A_POKER pair at 8 share their numbers with
		/// FRIEND_SC_REWARD_RESULT and FRIEND_SC_OPEN_POKER_RETURN at the end of the type. Those
		/// names and these are therefore the same values.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_POKER_REWARD_ITEM_LIST", Value = 7)]
		ROOTFB_SC_POKER_REWARD_ITEM_LIST = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_OPEN_A_POKER_REQUEST", Value = 8)]
		ROOTFB_CS_OPEN_A_POKER_REQUEST = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_OPEN_A_POKER_RETURN", Value = 8)]
		ROOTFB_SC_OPEN_A_POKER_RETURN = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_CLOSE_POKER_REWARD_REQUEST", Value = 9)]
		ROOTFB_CS_CLOSE_POKER_REWARD_REQUEST = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_CLOSE_POKER_REWARD_RETURN", Value = 9)]
		ROOTFB_SC_CLOSE_POKER_REWARD_RETURN = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_UNFINISHED_FB_BATTLE_INFO", Value = 10)]
		ROOTFB_SC_UNFINISHED_FB_BATTLE_INFO = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_RESET_ALL_ELITE_FB_COUNT", Value = 11)]
		ROOTFB_SC_RESET_ALL_ELITE_FB_COUNT = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_BUY_ELITE_FB_COUNT_REQUEST", Value = 12)]
		ROOTFB_CS_BUY_ELITE_FB_COUNT_REQUEST = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_BUY_ELITE_FB_COUNT_RETURN", Value = 12)]
		ROOTFB_SC_BUY_ELITE_FB_COUNT_RETURN = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_BUY_PVE_ENERGY_REQUEST", Value = 13)]
		ROOTFB_CS_BUY_PVE_ENERGY_REQUEST = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_BUY_PVE_ENERGY_RETURN", Value = 13)]
		ROOTFB_SC_BUY_PVE_ENERGY_RETURN = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_QUIT_FB_BATTLE_REQUEST", Value = 14)]
		ROOTFB_CS_QUIT_FB_BATTLE_REQUEST = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_QUIT_FB_BATTLE_RETURN", Value = 14)]
		ROOTFB_SC_QUIT_FB_BATTLE_RETURN = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_USE_CD_FB_BATTLE_REQUEST", Value = 15)]
		ROOTFB_CS_USE_CD_FB_BATTLE_REQUEST = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_USE_CD_FB_BATTLE_RETURN", Value = 15)]
		ROOTFB_SC_USE_CD_FB_BATTLE_RETURN = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_GET_BIG_AREA_BOX_REWARD", Value = 16)]
		ROOTFB_CS_GET_BIG_AREA_BOX_REWARD = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_GET_BIG_AREA_BOX_REWARD", Value = 16)]
		ROOTFB_SC_GET_BIG_AREA_BOX_REWARD = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_GET_INVITE_LIST_REQUEST", Value = 17)]
		ROOTFB_CS_GET_INVITE_LIST_REQUEST = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_GET_INVITE_LIST_RETURN", Value = 17)]
		ROOTFB_SC_GET_INVITE_LIST_RETURN = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_ADD_INVITE_LIST_NOTIFY", Value = 18)]
		ROOTFB_SC_ADD_INVITE_LIST_NOTIFY = 18,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_CS_BIG_AREA_FB_DETAIL_DATA_GET", Value = 19)]
		ROOTFB_CS_BIG_AREA_FB_DETAIL_DATA_GET = 19,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTFB_SC_BIG_AREA_FB_DETAIL_DATA_SEND", Value = 19)]
		ROOTFB_SC_BIG_AREA_FB_DETAIL_DATA_SEND = 19,
		
		/// <summary>
		/// The task run is short: a CS/SC pair at 1, FETCH_TASK_REWARD at 2 with only a CS name,
		/// and UPDATE_TASK_INFO at 3 with only an SC name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_CS_ALL_TASK_DATA_GET", Value = 1)]
		ROOTTASK_CS_ALL_TASK_DATA_GET = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_SC_ALL_TASK_DATA_SEND", Value = 1)]
		ROOTTASK_SC_ALL_TASK_DATA_SEND = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_CS_FETCH_TASK_REWARD", Value = 2)]
		ROOTTASK_CS_FETCH_TASK_REWARD = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_SC_UPDATE_TASK_INFO", Value = 3)]
		ROOTTASK_SC_UPDATE_TASK_INFO = 3,
		
		/// <summary>
		/// The war run pairs CS and SC at 1, 2, 3 and 6, with SC-only STEP_WIN at 4 and NPC_DROP at
		/// 5. Enum.Parse is case-sensitive by default, so parsing these by name needs the exact
		/// text as declared.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_CS_START_FB_WAR_REQUEST", Value = 1)]
		ROOTWAR_CS_START_FB_WAR_REQUEST = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_SC_START_FB_WAR_RETURN", Value = 1)]
		ROOTWAR_SC_START_FB_WAR_RETURN = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_CS_WAR_OPERATE_REQUEST", Value = 2)]
		ROOTWAR_CS_WAR_OPERATE_REQUEST = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_SC_WAR_OPERATE_RETURN", Value = 2)]
		ROOTWAR_SC_WAR_OPERATE_RETURN = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_CS_WAR_REVIVE_HERO", Value = 3)]
		ROOTWAR_CS_WAR_REVIVE_HERO = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_SC_WAR_REVIVE_HERO", Value = 3)]
		ROOTWAR_SC_WAR_REVIVE_HERO = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_SC_WAR_STEP_WIN", Value = 4)]
		ROOTWAR_SC_WAR_STEP_WIN = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_SC_WAR_NPC_DROP", Value = 5)]
		ROOTWAR_SC_WAR_NPC_DROP = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_CS_WAR_GET_MAX_HP_REQUSET", Value = 6)]
		ROOTWAR_CS_WAR_GET_MAX_HP_REQUSET = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTWAR_SC_WAR_GET_MAX_HP_RETURN", Value = 6)]
		ROOTWAR_SC_WAR_GET_MAX_HP_RETURN = 6,
		
		/// <summary>
		/// The mail names reuse the ROOTTASK prefix but number themselves again from 1. As a
		/// result, ROOTTASK_SC_MAIL_LIST equals both ROOTTASK_CS_ALL_TASK_DATA_GET and
		/// ROOTTASK_SC_ALL_TASK_DATA_SEND, and the prefix alone does not separate the mail members
		/// from the task members above.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_SC_MAIL_LIST", Value = 1)]
		ROOTTASK_SC_MAIL_LIST = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_SC_MAIL_NOTICE", Value = 2)]
		ROOTTASK_SC_MAIL_NOTICE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_SC_MAIL_NOREAD", Value = 3)]
		ROOTTASK_SC_MAIL_NOREAD = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_SC_MAIL_ADDONE", Value = 4)]
		ROOTTASK_SC_MAIL_ADDONE = 4,
		
		/// <summary>
		/// MAIL_DELETE lists its SC name before its CS name, both at 5. Declaration order has no
		/// effect on the values, because each one is set explicitly.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_SC_MAIL_DELETE", Value = 5)]
		ROOTTASK_SC_MAIL_DELETE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_CS_MAIL_DELETE", Value = 5)]
		ROOTTASK_CS_MAIL_DELETE = 5,
		
		/// <summary>
		/// READ at 6, GETATTACH at 7, SEND at 8, REQUEST_LIST at 9 and REQUEST_READ at 10 are
		/// CS-only, and UPDATE_NUM at 11 is SC-only.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_CS_MAIL_READ", Value = 6)]
		ROOTTASK_CS_MAIL_READ = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_CS_MAIL_GETATTACH", Value = 7)]
		ROOTTASK_CS_MAIL_GETATTACH = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_CS_MAIL_SEND", Value = 8)]
		ROOTTASK_CS_MAIL_SEND = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_CS_MAIL_REQUEST_LIST", Value = 9)]
		ROOTTASK_CS_MAIL_REQUEST_LIST = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_CS_MAIL_REQUEST_READ", Value = 10)]
		ROOTTASK_CS_MAIL_REQUEST_READ = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTASK_SC_MAIL_UPDATE_NUM", Value = 11)]
		ROOTTASK_SC_MAIL_UPDATE_NUM = 11,
		
		/// <summary>
		/// The first ROOTSYSTEM run covers 1 to 22. EXCHANGE_CDK at 1, GUIDE_UPDATE_STEP at 10 and
		/// FETCH_DOWN_REWARD at 13 are CS-only, and 3, 4, 7, 8 and 9 are SC-only. Every other
		/// number carries both a CS and an SC name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_EXCHANGE_CDK", Value = 1)]
		ROOTSYSTEM_CS_EXCHANGE_CDK = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_UPDATE_INSTALL", Value = 2)]
		ROOTSYSTEM_CS_UPDATE_INSTALL = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_SEND_INSTALL", Value = 2)]
		ROOTSYSTEM_SC_SEND_INSTALL = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_SEND_GETONEHEROTEMP", Value = 3)]
		ROOTSYSTEM_SC_SEND_GETONEHEROTEMP = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_SEND_GETALLHEROTEMP", Value = 4)]
		ROOTSYSTEM_SC_SEND_GETALLHEROTEMP = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_SERVER_TIME", Value = 5)]
		ROOTSYSTEM_CS_SERVER_TIME = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_SERVER_TIME", Value = 5)]
		ROOTSYSTEM_SC_SERVER_TIME = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_LOTTERY", Value = 6)]
		ROOTSYSTEM_CS_LOTTERY = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_LOTTERY", Value = 6)]
		ROOTSYSTEM_SC_LOTTERY = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_UPDATE_FRIEND_POINT", Value = 7)]
		ROOTSYSTEM_SC_UPDATE_FRIEND_POINT = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_UPDATE_FREE_TIMER", Value = 8)]
		ROOTSYSTEM_SC_UPDATE_FREE_TIMER = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_GUIDE_STEP_INFO", Value = 9)]
		ROOTSYSTEM_SC_GUIDE_STEP_INFO = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_GUIDE_UPDATE_STEP", Value = 10)]
		ROOTSYSTEM_CS_GUIDE_UPDATE_STEP = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_VIP_REWARD_INFO", Value = 11)]
		ROOTSYSTEM_CS_VIP_REWARD_INFO = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_VIP_REWARD_INFO", Value = 11)]
		ROOTSYSTEM_SC_VIP_REWARD_INFO = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_VIP_REWARD", Value = 12)]
		ROOTSYSTEM_CS_FETCH_VIP_REWARD = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_VIP_REWARD", Value = 12)]
		ROOTSYSTEM_SC_FETCH_VIP_REWARD = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_DOWN_REWARD", Value = 13)]
		ROOTSYSTEM_CS_FETCH_DOWN_REWARD = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_QUEST_CHANGE_HERO", Value = 14)]
		ROOTSYSTEM_CS_QUEST_CHANGE_HERO = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_QUEST_CHANGE_HERO_RET", Value = 14)]
		ROOTSYSTEM_SC_QUEST_CHANGE_HERO_RET = 14,
		
		/// <summary>
		/// At 15 the SC name comes first and the stems differ, UPDATE_CHANGEER_NUM for SC and
		/// GET_CHANGEER_NUM for CS, yet they are one value.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_UPDATE_CHANGEER_NUM", Value = 15)]
		ROOTSYSTEM_SC_UPDATE_CHANGEER_NUM = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_GET_CHANGEER_NUM", Value = 15)]
		ROOTSYSTEM_CS_GET_CHANGEER_NUM = 15,
		
		/// <summary>
		/// HEART_BEAT is 16 on both sides, the same value as Hero and ROOTFRIEND_SC_RET_CODE. A
		/// comparison such as cmd == CmdMainType.Hero is therefore also true for either heartbeat
		/// name.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_HEART_BEAT", Value = 16)]
		ROOTSYSTEM_CS_HEART_BEAT = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_HEART_BEAT", Value = 16)]
		ROOTSYSTEM_SC_HEART_BEAT = 16,
		
		/// <summary>
		/// From 17 to 22 every number carries a CS/SC pair: promotion code, promotion code reward,
		/// promotion count, GM command and the two spread-award names.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_GET_PROMOTION_CODE", Value = 17)]
		ROOTSYSTEM_CS_GET_PROMOTION_CODE = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_GET_PROMOTION_CODE_RET", Value = 17)]
		ROOTSYSTEM_SC_GET_PROMOTION_CODE_RET = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_PROMOTION_CODE_REWARD", Value = 18)]
		ROOTSYSTEM_CS_PROMOTION_CODE_REWARD = 18,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_PROMOTION_CODE_REWARD", Value = 18)]
		ROOTSYSTEM_SC_PROMOTION_CODE_REWARD = 18,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_PROMOTION_COUNT_REQ", Value = 19)]
		ROOTSYSTEM_CS_PROMOTION_COUNT_REQ = 19,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_PROMOTION_COUNT_RET", Value = 19)]
		ROOTSYSTEM_SC_PROMOTION_COUNT_RET = 19,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_GM_CMD_REQ", Value = 20)]
		ROOTSYSTEM_CS_GM_CMD_REQ = 20,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_GM_CMD_RET", Value = 20)]
		ROOTSYSTEM_SC_GM_CMD_RET = 20,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_GET_SPREADAWARDINFO", Value = 21)]
		ROOTSYSTEM_CS_GET_SPREADAWARDINFO = 21,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_RET_SPREADAWARDINFO", Value = 21)]
		ROOTSYSTEM_SC_RET_SPREADAWARDINFO = 21,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_GET_SPREADAWARD", Value = 22)]
		ROOTSYSTEM_CS_GET_SPREADAWARD = 22,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_RET_SPREADAWARD", Value = 22)]
		ROOTSYSTEM_SC_RET_SPREADAWARD = 22,
		
		/// <summary>
		/// The CD run is two CS/SC pairs, get at 1 and delete at 2.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTCD_CS_GET_CD_TIME_REQUEST", Value = 1)]
		ROOTCD_CS_GET_CD_TIME_REQUEST = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTCD_SC_GET_CD_TIME_RETURN", Value = 1)]
		ROOTCD_SC_GET_CD_TIME_RETURN = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTCD_CS_DELETE_CD_TIME_REQUEST", Value = 2)]
		ROOTCD_CS_DELETE_CD_TIME_REQUEST = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTCD_SC_DELETE_CD_TIME_RETURN", Value = 2)]
		ROOTCD_SC_DELETE_CD_TIME_RETURN = 2,
		
		/// <summary>
		/// ROOTDISCONNECT has one SC-only member at 1, equal in value to the first member of every
		/// other run that starts at 1.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTDISCONNECT_SC_MAIN_DISCONNECT", Value = 1)]
		ROOTDISCONNECT_SC_MAIN_DISCONNECT = 1,
		
		/// <summary>
		/// The shop run gives each number a single name and never shares one between CS and SC.
		/// CS_SHOPINFO_REQUEST is 1 with SC_SHOPINFO_SEND at 2, and 3 and 4 are SC updates.
		/// CS_REQUEST_BUYGOODS is 5 with SC_RET_BUYGOODS at 6, and CS_REQUEST_BUYDIAMOND is 7 with
		/// SC_RET_BUYDIAMOND at 8.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSHOP_CS_SHOPINFO_REQUEST", Value = 1)]
		ROOTSHOP_CS_SHOPINFO_REQUEST = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSHOP_SC_SHOPINFO_SEND", Value = 2)]
		ROOTSHOP_SC_SHOPINFO_SEND = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSHOP_SC_UPDATE_BUYNUM", Value = 3)]
		ROOTSHOP_SC_UPDATE_BUYNUM = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSHOP_SC_UPDATE_LIMITNUM", Value = 4)]
		ROOTSHOP_SC_UPDATE_LIMITNUM = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSHOP_CS_REQUEST_BUYGOODS", Value = 5)]
		ROOTSHOP_CS_REQUEST_BUYGOODS = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSHOP_SC_RET_BUYGOODS", Value = 6)]
		ROOTSHOP_SC_RET_BUYGOODS = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSHOP_CS_REQUEST_BUYDIAMOND", Value = 7)]
		ROOTSHOP_CS_REQUEST_BUYDIAMOND = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSHOP_SC_RET_BUYDIAMOND", Value = 8)]
		ROOTSHOP_SC_RET_BUYDIAMOND = 8,
		
		/// <summary>
		/// The active run pairs CS and SC at 1 and 3, has the SC-only UPDATE_ACTIVEINFO at 2, and
		/// ends with the CS-only FETCH_ACTIVE_TASK_REQ at 4.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTACTIVE_CS_ACTIVEINFO_REQ", Value = 1)]
		ROOTACTIVE_CS_ACTIVEINFO_REQ = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTACTIVE_SC_ACTIVEINFO_RETURN", Value = 1)]
		ROOTACTIVE_SC_ACTIVEINFO_RETURN = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTACTIVE_SC_UPDATE_ACTIVEINFO", Value = 2)]
		ROOTACTIVE_SC_UPDATE_ACTIVEINFO = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTACTIVE_CS_FETCH_ACTIVE_REQ", Value = 3)]
		ROOTACTIVE_CS_FETCH_ACTIVE_REQ = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTACTIVE_SC_FETCH_ACTIVE_RETURN", Value = 3)]
		ROOTACTIVE_SC_FETCH_ACTIVE_RETURN = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTACTIVE_CS_FETCH_ACTIVE_TASK_REQ", Value = 4)]
		ROOTACTIVE_CS_FETCH_ACTIVE_TASK_REQ = 4,
		
		/// <summary>
		/// Every number in the PVP run, 1 to 16, carries both a CS name ending in REQ and an SC
		/// name ending in RETURN, so each CS member here equals exactly one SC member of the same
		/// run.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_MAININFO_REQ", Value = 1)]
		ROOTPVP_CS_MAININFO_REQ = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_MAININFO_RETURN", Value = 1)]
		ROOTPVP_SC_MAININFO_RETURN = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_ARENACHALLENGELIST_REQ", Value = 2)]
		ROOTPVP_CS_ARENACHALLENGELIST_REQ = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_ARENACHALLENGELIST_RETURN", Value = 2)]
		ROOTPVP_SC_ARENACHALLENGELIST_RETURN = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_ARENACHALLENGE_REQ", Value = 3)]
		ROOTPVP_CS_ARENACHALLENGE_REQ = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_ARENACHALLENGE_RETURN", Value = 3)]
		ROOTPVP_SC_ARENACHALLENGE_RETURN = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_BUYARENACOUNT_REQ", Value = 4)]
		ROOTPVP_CS_BUYARENACOUNT_REQ = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_BUYARENACOUNT_RETURN", Value = 4)]
		ROOTPVP_SC_BUYARENACOUNT_RETURN = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_GETARENAAWARD_REQ", Value = 5)]
		ROOTPVP_CS_GETARENAAWARD_REQ = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_GETARENAAWARD_RETURN", Value = 5)]
		ROOTPVP_SC_GETARENAAWARD_RETURN = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_GETARENACHEST_REQ", Value = 6)]
		ROOTPVP_CS_GETARENACHEST_REQ = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_GETARENACHEST_RETURN", Value = 6)]
		ROOTPVP_SC_GETARENACHEST_RETURN = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_DAILYKILLLIST_REQ", Value = 7)]
		ROOTPVP_CS_DAILYKILLLIST_REQ = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_DAILYKILLLIST_RETURN", Value = 7)]
		ROOTPVP_SC_DAILYKILLLIST_RETURN = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_DAILYKILLCHALLENGE_REQ", Value = 8)]
		ROOTPVP_CS_DAILYKILLCHALLENGE_REQ = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_DAILYKILLCHALLENGE_RETURN", Value = 8)]
		ROOTPVP_SC_DAILYKILLCHALLENGE_RETURN = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_PVPOPERATE_REQ", Value = 9)]
		ROOTPVP_CS_PVPOPERATE_REQ = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_PVPOPERATE_RETURN", Value = 9)]
		ROOTPVP_SC_PVPOPERATE_RETURN = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_UPDATEDAILYKILLLIST_REQ", Value = 10)]
		ROOTPVP_CS_UPDATEDAILYKILLLIST_REQ = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_UPDATEDAILYKILLLIST_RETURN", Value = 10)]
		ROOTPVP_SC_UPDATEDAILYKILLLIST_RETURN = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_GETDAILYKILLAWARD_REQ", Value = 11)]
		ROOTPVP_CS_GETDAILYKILLAWARD_REQ = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_GETDAILYKILLAWARD_RETURN", Value = 11)]
		ROOTPVP_SC_GETDAILYKILLAWARD_RETURN = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_STRENGTHCHESTLIST_REQ", Value = 12)]
		ROOTPVP_CS_STRENGTHCHESTLIST_REQ = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_STRENGTHCHESTLIST_RETURN", Value = 12)]
		ROOTPVP_SC_STRENGTHCHESTLIST_RETURN = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_STRENGTHCHESTCHALLENGE_REQ", Value = 13)]
		ROOTPVP_CS_STRENGTHCHESTCHALLENGE_REQ = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_STRENGTHCHESTCHALLENGE_RETURN", Value = 13)]
		ROOTPVP_SC_STRENGTHCHESTCHALLENGE_RETURN = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_STRENGTHCHESTINSPIRE_REQ", Value = 14)]
		ROOTPVP_CS_STRENGTHCHESTINSPIRE_REQ = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_STRENGTHCHESTINSPIRET_RETURN", Value = 14)]
		ROOTPVP_SC_STRENGTHCHESTINSPIRET_RETURN = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_GETSTRENGTHCHESTAWARD_REQ", Value = 15)]
		ROOTPVP_CS_GETSTRENGTHCHESTAWARD_REQ = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_GETSTRENGTHCHESTAWARD_RETURN", Value = 15)]
		ROOTPVP_SC_GETSTRENGTHCHESTAWARD_RETURN = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_CS_GET_RANK_WAR_REPORT_REQ", Value = 16)]
		ROOTPVP_CS_GET_RANK_WAR_REPORT_REQ = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTPVP_SC_GET_RANK_WAR_REPORT_RETURN", Value = 16)]
		ROOTPVP_SC_GET_RANK_WAR_REPORT_RETURN = 16,
		
		/// <summary>
		/// The title run pairs CS and SC at 1 to 5 and ends with the SC-only UPDATE_CONQUEST at 6.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_CS_TITLE_INFO", Value = 1)]
		ROOTTITLE_CS_TITLE_INFO = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_SC_TITLE_INFO", Value = 1)]
		ROOTTITLE_SC_TITLE_INFO = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_CS_FETCH_EVERY_DAY", Value = 2)]
		ROOTTITLE_CS_FETCH_EVERY_DAY = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_SC_FETCH_EVERY_DAY", Value = 2)]
		ROOTTITLE_SC_FETCH_EVERY_DAY = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_CS_UPGRADE_TITLE", Value = 3)]
		ROOTTITLE_CS_UPGRADE_TITLE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_SC_UPGRADE_TITLE", Value = 3)]
		ROOTTITLE_SC_UPGRADE_TITLE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_CS_PVP_SHOP_FRESH", Value = 4)]
		ROOTTITLE_CS_PVP_SHOP_FRESH = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_SC_PVP_SHOP_FRESH", Value = 4)]
		ROOTTITLE_SC_PVP_SHOP_FRESH = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_CS_PVP_SHOP_EXCHANGE", Value = 5)]
		ROOTTITLE_CS_PVP_SHOP_EXCHANGE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_SC_PVP_SHOP_EXCHANGE", Value = 5)]
		ROOTTITLE_SC_PVP_SHOP_EXCHANGE = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTTITLE_SC_UPDATE_CONQUEST", Value = 6)]
		ROOTTITLE_SC_UPDATE_CONQUEST = 6,
		
		/// <summary>
		/// A second ROOTSYSTEM run starts again at 1, so ROOTSYSTEM_CS_EVERYDAY_SIGN_INFO equals
		/// ROOTSYSTEM_CS_EXCHANGE_CDK from the first run: same prefix, same CS mark, same value.
		/// This run is also the one that defines every number from 1 to 37 without a gap.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_EVERYDAY_SIGN_INFO", Value = 1)]
		ROOTSYSTEM_CS_EVERYDAY_SIGN_INFO = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_EVERYDAY_SIGN_INFO", Value = 1)]
		ROOTSYSTEM_SC_EVERYDAY_SIGN_INFO = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_EVERYDAY_TODAY_SIGN", Value = 2)]
		ROOTSYSTEM_CS_EVERYDAY_TODAY_SIGN = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_EVERYDAY_TODAY_SIGN", Value = 2)]
		ROOTSYSTEM_SC_EVERYDAY_TODAY_SIGN = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_EVERYDAY_FETCH_REWARD", Value = 3)]
		ROOTSYSTEM_CS_EVERYDAY_FETCH_REWARD = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_EVERYDAY_FETCH_REWARD", Value = 3)]
		ROOTSYSTEM_SC_EVERYDAY_FETCH_REWARD = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_EVERYDAY_ADD_SIGN", Value = 4)]
		ROOTSYSTEM_CS_EVERYDAY_ADD_SIGN = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_EVERYDAY_ADD_SIGN", Value = 4)]
		ROOTSYSTEM_SC_EVERYDAY_ADD_SIGN = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_SEVENDAY_PRSENT_INFO", Value = 5)]
		ROOTSYSTEM_CS_SEVENDAY_PRSENT_INFO = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_SEVENDAY_PRESNT_INFO", Value = 5)]
		ROOTSYSTEM_SC_SEVENDAY_PRESNT_INFO = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_SEVENDAY_PRESNT_FETCH", Value = 6)]
		ROOTSYSTEM_CS_SEVENDAY_PRESNT_FETCH = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_SEVENDAY_PRESNT_FETCH", Value = 6)]
		ROOTSYSTEM_SC_SEVENDAY_PRESNT_FETCH = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_CONTINUE_SIGN_INFO", Value = 7)]
		ROOTSYSTEM_CS_CONTINUE_SIGN_INFO = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_CONTINUE_SIGN_INFO", Value = 7)]
		ROOTSYSTEM_SC_CONTINUE_SIGN_INFO = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_CONTINUE_TODAY_SIGN", Value = 8)]
		ROOTSYSTEM_CS_CONTINUE_TODAY_SIGN = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_CONTINUE_TODAY_SIGN", Value = 8)]
		ROOTSYSTEM_SC_CONTINUE_TODAY_SIGN = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_ONLINE_REWARD_INFO", Value = 9)]
		ROOTSYSTEM_CS_ONLINE_REWARD_INFO = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_ONLINE_REWARD_INFO", Value = 9)]
		ROOTSYSTEM_SC_ONLINE_REWARD_INFO = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_ONLINE_REWARD_FETCH", Value = 10)]
		ROOTSYSTEM_CS_ONLINE_REWARD_FETCH = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_ONLINE_REWARD_FETCH", Value = 10)]
		ROOTSYSTEM_SC_ONLINE_REWARD_FETCH = 10,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_LVL_REWARD_INFO", Value = 11)]
		ROOTSYSTEM_CS_LVL_REWARD_INFO = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_LVL_REWARD_INFO", Value = 11)]
		ROOTSYSTEM_SC_LVL_REWARD_INFO = 11,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_LVL_REWARD", Value = 12)]
		ROOTSYSTEM_CS_FETCH_LVL_REWARD = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_LVL_REWARD", Value = 12)]
		ROOTSYSTEM_SC_FETCH_LVL_REWARD = 12,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_LOGIN_REWARD_INFO", Value = 13)]
		ROOTSYSTEM_CS_LOGIN_REWARD_INFO = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_LOGIN_REWARD_INFO", Value = 13)]
		ROOTSYSTEM_SC_LOGIN_REWARD_INFO = 13,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_LOGIN_REWARD", Value = 14)]
		ROOTSYSTEM_CS_FETCH_LOGIN_REWARD = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_LOGIN_REWARD", Value = 14)]
		ROOTSYSTEM_SC_FETCH_LOGIN_REWARD = 14,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_RANK_REWARD_INFO", Value = 15)]
		ROOTSYSTEM_CS_RANK_REWARD_INFO = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_RANK_REWARD_INFO", Value = 15)]
		ROOTSYSTEM_SC_RANK_REWARD_INFO = 15,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_RANK_REWARD", Value = 16)]
		ROOTSYSTEM_CS_FETCH_RANK_REWARD = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_RANK_REWARD", Value = 16)]
		ROOTSYSTEM_SC_FETCH_RANK_REWARD = 16,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FIRST_RECHARGE_INFO", Value = 17)]
		ROOTSYSTEM_CS_FIRST_RECHARGE_INFO = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FIRST_RECHARGE_INFO", Value = 17)]
		ROOTSYSTEM_SC_FIRST_RECHARGE_INFO = 17,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_FIRST_REWARD", Value = 18)]
		ROOTSYSTEM_CS_FETCH_FIRST_REWARD = 18,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_FIRST_REWARD", Value = 18)]
		ROOTSYSTEM_SC_FETCH_FIRST_REWARD = 18,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_RAND_FB_INFO", Value = 19)]
		ROOTSYSTEM_CS_RAND_FB_INFO = 19,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_RAND_FB_INFO", Value = 19)]
		ROOTSYSTEM_SC_RAND_FB_INFO = 19,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_HAPPY_WORLD_INFO", Value = 20)]
		ROOTSYSTEM_CS_HAPPY_WORLD_INFO = 20,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_HAPPY_WORLD_INFO", Value = 20)]
		ROOTSYSTEM_SC_HAPPY_WORLD_INFO = 20,
		
		/// <summary>
		/// From 21 to 26 this run has only SC INFO names. From 27 to 31, each FETCH name has a
		/// CS/SC pair.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FIRST_RECHARGE_MORE_INFO", Value = 21)]
		ROOTSYSTEM_SC_FIRST_RECHARGE_MORE_INFO = 21,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_SINGLE_RECHARGE_INFO", Value = 22)]
		ROOTSYSTEM_SC_SINGLE_RECHARGE_INFO = 22,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_TOTAL_RECHARGE_INFO", Value = 23)]
		ROOTSYSTEM_SC_TOTAL_RECHARGE_INFO = 23,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_MORE_RECHARGE_INFO", Value = 24)]
		ROOTSYSTEM_SC_MORE_RECHARGE_INFO = 24,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_CONTINUE_RECHARGE_INFO", Value = 25)]
		ROOTSYSTEM_SC_CONTINUE_RECHARGE_INFO = 25,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_TOTAL_CONSUME_INFO", Value = 26)]
		ROOTSYSTEM_SC_TOTAL_CONSUME_INFO = 26,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_SINGLE_RECHARGE", Value = 27)]
		ROOTSYSTEM_CS_FETCH_SINGLE_RECHARGE = 27,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_SINGLE_RECHARGE", Value = 27)]
		ROOTSYSTEM_SC_FETCH_SINGLE_RECHARGE = 27,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_TOTAL_RECHARGE", Value = 28)]
		ROOTSYSTEM_CS_FETCH_TOTAL_RECHARGE = 28,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_TOTAL_RECHARGE", Value = 28)]
		ROOTSYSTEM_SC_FETCH_TOTAL_RECHARGE = 28,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_CONTINUE_RECHARGE", Value = 29)]
		ROOTSYSTEM_CS_FETCH_CONTINUE_RECHARGE = 29,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_CONTINUE_RECHARGE", Value = 29)]
		ROOTSYSTEM_SC_FETCH_CONTINUE_RECHARGE = 29,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_TOTAL_CONSUME", Value = 30)]
		ROOTSYSTEM_CS_FETCH_TOTAL_CONSUME = 30,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_TOTAL_CONSUME", Value = 30)]
		ROOTSYSTEM_SC_FETCH_TOTAL_CONSUME = 30,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_FIRST_MORE_RECHARGE", Value = 31)]
		ROOTSYSTEM_CS_FETCH_FIRST_MORE_RECHARGE = 31,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_FIRST_MORE_RECHARGE", Value = 31)]
		ROOTSYSTEM_SC_FETCH_FIRST_MORE_RECHARGE = 31,
		
		/// <summary>
		/// The tail alternates between SC-only info names at 32, 34 and 36 and CS/SC pairs at 33,
		/// 35 and 37.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_CYCLE_RECHARGE_INFO", Value = 32)]
		ROOTSYSTEM_SC_CYCLE_RECHARGE_INFO = 32,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_CYCLE_RECHARGE", Value = 33)]
		ROOTSYSTEM_CS_FETCH_CYCLE_RECHARGE = 33,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_CYCLE_RECHARGE", Value = 33)]
		ROOTSYSTEM_SC_FETCH_CYCLE_RECHARGE = 33,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_CYCLE_CONSUME_INFO", Value = 34)]
		ROOTSYSTEM_SC_CYCLE_CONSUME_INFO = 34,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_CYCLE_CONSUME", Value = 35)]
		ROOTSYSTEM_CS_FETCH_CYCLE_CONSUME = 35,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_CYCLE_CONSUME", Value = 35)]
		ROOTSYSTEM_SC_FETCH_CYCLE_CONSUME = 35,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_WEALTH_INFO", Value = 36)]
		ROOTSYSTEM_SC_WEALTH_INFO = 36,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_WEALTH_BET", Value = 37)]
		ROOTSYSTEM_CS_WEALTH_BET = 37,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_WEALTH_BET", Value = 37)]
		ROOTSYSTEM_SC_WEALTH_BET = 37,
		
		/// <summary>
		/// A third ROOTSYSTEM run restarts at 1 yet again, so ROOTSYSTEM_CS_DIAMOND_INVEST_INFO
		/// equals both ROOTSYSTEM_CS_EXCHANGE_CDK and ROOTSYSTEM_CS_EVERYDAY_SIGN_INFO. All nine
		/// numbers here carry a CS/SC pair.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_DIAMOND_INVEST_INFO", Value = 1)]
		ROOTSYSTEM_CS_DIAMOND_INVEST_INFO = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_DIAMOND_INVEST_INFO", Value = 1)]
		ROOTSYSTEM_SC_DIAMOND_INVEST_INFO = 1,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_DIAMOND_INVEST", Value = 2)]
		ROOTSYSTEM_CS_FETCH_DIAMOND_INVEST = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_DIAMOND_INVEST", Value = 2)]
		ROOTSYSTEM_SC_FETCH_DIAMOND_INVEST = 2,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_BEAUTY_INVEST_INFO", Value = 3)]
		ROOTSYSTEM_CS_BEAUTY_INVEST_INFO = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_BEAUTY_INVEST_INFO", Value = 3)]
		ROOTSYSTEM_SC_BEAUTY_INVEST_INFO = 3,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_BEAUTY_INVEST", Value = 4)]
		ROOTSYSTEM_CS_FETCH_BEAUTY_INVEST = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_BEAUTY_INVEST", Value = 4)]
		ROOTSYSTEM_SC_FETCH_BEAUTY_INVEST = 4,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_GEM_INVEST_INFO", Value = 5)]
		ROOTSYSTEM_CS_GEM_INVEST_INFO = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_GEM_INVEST_INFO", Value = 5)]
		ROOTSYSTEM_SC_GEM_INVEST_INFO = 5,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_GEM_INVEST", Value = 6)]
		ROOTSYSTEM_CS_FETCH_GEM_INVEST = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_GEM_INVEST", Value = 6)]
		ROOTSYSTEM_SC_FETCH_GEM_INVEST = 6,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_HERO_INVEST_INFO", Value = 7)]
		ROOTSYSTEM_CS_HERO_INVEST_INFO = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_HERO_INVEST_INFO", Value = 7)]
		ROOTSYSTEM_SC_HERO_INVEST_INFO = 7,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_FETCH_HERO_INVEST", Value = 8)]
		ROOTSYSTEM_CS_FETCH_HERO_INVEST = 8,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_FETCH_HERO_INVEST", Value = 8)]
		ROOTSYSTEM_SC_FETCH_HERO_INVEST = 8,
		
		/// <summary>
		/// BUY_INVEST at 9 closes the invest run. The number 9 is also ROOTFRIEND_CS_ADD_ENEMY and
		/// ROOTPACKETITEM_CS_USE_ITEM.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_CS_BUY_INVEST", Value = 9)]
		ROOTSYSTEM_CS_BUY_INVEST = 9,
		
		[global::ProtoBuf.ProtoEnum(Name = @"ROOTSYSTEM_SC_BUY_INVEST", Value = 9)]
		ROOTSYSTEM_SC_BUY_INVEST = 9,
		
		/// <summary>
		/// Names used by the network manager and some data managers. CMD_NONE (0) means no reply
		/// command; CMD_MAIN and CMT_ACE are only passed with no reply handler. Hero, Summon and
		/// CMD_HERO_ERA hold module numbers (hero 16, main system 23). The two FRIEND_ names are
		/// commands of the dungeon module.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"CMD_NONE", Value = 0)]
		CMD_NONE = 0,
		
		/// <summary>
		/// CMD_MAIN and CMT_ACE are the same value as CMD_NONE. Zero is also default(CmdMainType),
		/// so an unset field, a fresh array element and the out value of a failed Enum.TryParse all
		/// equal these three names. No prefixed run uses 0.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"CMD_MAIN", Value = 0)]
		CMD_MAIN = 0,
		
		[global::ProtoBuf.ProtoEnum(Name = @"CMT_ACE", Value = 0)]
		CMT_ACE = 0,
		
		/// <summary>
		/// Hero at 16 equals ROOTFRIEND_SC_RET_CODE, ROOTPACKETITEM_SC_SEND_CHIP and the ROOTSYSTEM
		/// heartbeat pair, among others, so a comparison against Hero matches those values too.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"Hero", Value = 16)]
		Hero = 16,
		
		/// <summary>
		/// Summon and CMD_HERO_ERA are both 23, as are ROOTPACKETITEM_SC_STREN_EQUIP_RET and
		/// ROOTSYSTEM_SC_TOTAL_RECHARGE_INFO. ToString on 23 may return any one of these names.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"Summon", Value = 23)]
		Summon = 23,
		
		[global::ProtoBuf.ProtoEnum(Name = @"CMD_HERO_ERA", Value = 23)]
		CMD_HERO_ERA = 23,
		
		/// <summary>
		/// FRIEND_SC_REWARD_RESULT at 7 equals ROOTFB_SC_POKER_REWARD_ITEM_LIST. It also equals
		/// ROOTFRIEND_CS_REQ_FRIEND, even though both carry the word FRIEND in different places.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"FRIEND_SC_REWARD_RESULT", Value = 7)]
		FRIEND_SC_REWARD_RESULT = 7,
		
		/// <summary>
		/// This is the last member and has no trailing comma. Every member sets its number
		/// explicitly; a new member added without one would take the previous value plus one, here
		/// 9, and would need a matching ProtoEnum attribute like the others.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name = @"FRIEND_SC_OPEN_POKER_RETURN", Value = 8)]
		FRIEND_SC_OPEN_POKER_RETURN = 8
	}
	
}
