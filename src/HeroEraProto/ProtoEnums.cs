/*
 * Declares the enums of the HeroEraProto namespace. Each enum is marked with protobuf-net's
 * ProtoContract, and each member with ProtoEnum. The types hold no logic and share no state. What
 * they fix is the mapping from each member to the integer put on the wire, and a sender and a
 * receiver must use the same mapping for a value to come back as the same member. In every member,
 * the Name string repeats the identifier and Value repeats the C# constant, so the wire number
 * equals the enum's integer value.
 */
namespace HeroEraProto {
	/// <summary>
	/// Members run without gaps from 1 to 28, and none of them is 0. So default(LeagueInfoType) is
	/// the unnamed value 0, not league_basic_info_type_LeagueName.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"LeagueInfoType")]
	public enum LeagueInfoType
	{
		
		/// <summary>
		/// Value is the number protobuf-net writes for this member. Under the default varint
		/// encoding, 1 becomes the single byte 0x01, and since every value in this file is under
		/// 128, each one encodes in one byte.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_LeagueName", Value=1)]
		league_basic_info_type_LeagueName = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_LeagueID", Value=2)]
		league_basic_info_type_LeagueID = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_LeagueLevel", Value=3)]
		league_basic_info_type_LeagueLevel = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_Prestige", Value=4)]
		league_basic_info_type_Prestige = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_Gold", Value=5)]
		league_basic_info_type_Gold = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_PVEEnergy", Value=6)]
		league_basic_info_type_PVEEnergy = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_PVPEnergy", Value=7)]
		league_basic_info_type_PVPEnergy = 7,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_FirstStrike", Value=8)]
		league_basic_info_type_FirstStrike = 8,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_Title", Value=9)]
		league_basic_info_type_Title = 9,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_FactionID", Value=10)]
		league_basic_info_type_FactionID = 10,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_Contribution", Value=11)]
		league_basic_info_type_Contribution = 11,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_VIPLevel", Value=12)]
		league_basic_info_type_VIPLevel = 12,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_VIPExp", Value=13)]
		league_basic_info_type_VIPExp = 13,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_PayDiamond", Value=14)]
		league_basic_info_type_PayDiamond = 14,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_Diamond", Value=15)]
		league_basic_info_type_Diamond = 15,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_PVECDTime", Value=16)]
		league_basic_info_type_PVECDTime = 16,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_PVPCDTime", Value=17)]
		league_basic_info_type_PVPCDTime = 17,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_MaxHeroNumber", Value=18)]
		league_basic_info_type_MaxHeroNumber = 18,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_MaxFriendNumber", Value=19)]
		league_basic_info_type_MaxFriendNumber = 19,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_MaxEnemyNumber", Value=20)]
		league_basic_info_type_MaxEnemyNumber = 20,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_MaxBlackListNumber", Value=21)]
		league_basic_info_type_MaxBlackListNumber = 21,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_TitleLevel", Value=22)]
		league_basic_info_type_TitleLevel = 22,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_LeagueIcon", Value=23)]
		league_basic_info_type_LeagueIcon = 23,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_FreeVipEnd", Value=24)]
		league_basic_info_type_FreeVipEnd = 24,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_FreeVipLev", Value=25)]
		league_basic_info_type_FreeVipLev = 25,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_MonthVipEnd", Value=26)]
		league_basic_info_type_MonthVipEnd = 26,
		
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_GmLevel", Value=27)]
		league_basic_info_type_GmLevel = 27,
		
		/// <summary>
		/// Max is 28, one above GmLevel at 27, the highest other member, so the members before it
		/// cover 1 through 27. A member added after GmLevel needs a number of its own, because
		/// reusing 28 would give it the same wire number as Max.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"league_basic_info_type_Max", Value=28)]
		league_basic_info_type_Max = 28
	}

	/// <summary>
	/// Two members, 1 and 2. As with most enums here there is no 0 member, so an unset LimitType
	/// field holds a value that matches neither name.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"LimitType")]
	public enum LimitType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"QUANFU_LIMIT", Value=1)]
		QUANFU_LIMIT = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MYSELF_LIMIT", Value=2)]
		MYSELF_LIMIT = 2
	}

	/// <summary>
	/// Five members numbered 1 to 5. A trailing 1 or 10 in a name is part of the identifier, not
	/// its value, so Lottery_Friend_10 is sent as 2 and Lottery_GOLD_1 as 5.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"LotteryType")]
	public enum LotteryType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"Lottery_Friend_1", Value=1)]
		Lottery_Friend_1 = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"Lottery_Friend_10", Value=2)]
		Lottery_Friend_10 = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"Lottery_Diamond_1", Value=3)]
		Lottery_Diamond_1 = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"Lottery_Diamond_10", Value=4)]
		Lottery_Diamond_10 = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"Lottery_GOLD_1", Value=5)]
		Lottery_GOLD_1 = 5
	}

	/// <summary>
	/// Seven members numbered 1 to 7 in declaration order. The Name strings copy each identifier
	/// exactly, including MAIL_SYSYTEM and SYSYTEM_TYPE, which are distinct members with values 1
	/// and 2.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MailType")]
	public enum MailType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAIL_SYSYTEM", Value=1)]
		MAIL_SYSYTEM = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"SYSYTEM_TYPE", Value=2)]
		SYSYTEM_TYPE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PLAYER_TYPE", Value=3)]
		PLAYER_TYPE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAIL_PLAYER", Value=4)]
		MAIL_PLAYER = 4,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAIL_COMMON", Value=5)]
		MAIL_COMMON = 5,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAIL_IMAGE", Value=6)]
		MAIL_IMAGE = 6,
		
		[global::ProtoBuf.ProtoEnum(Name=@"MAIL_VOICE", Value=7)]
		MAIL_VOICE = 7
	}

	/// <summary>
	/// Unlike most enums in this file it starts at 0, so default(NetOwner) is net_owner_NO; the
	/// other three members take 1 to 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"NetOwner")]
	public enum NetOwner
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_owner_NO", Value=0)]
		net_owner_NO = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_owner_China_Mobile", Value=1)]
		net_owner_China_Mobile = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_owner_China_Unicom", Value=2)]
		net_owner_China_Unicom = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_owner_China_Telecom", Value=3)]
		net_owner_China_Telecom = 3
	}

	/// <summary>
	/// Numbered 0 to 4, and the digit in each name equals its value: net_type_3G is 3, and
	/// default(NetType) is net_type_0G.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"NetType")]
	public enum NetType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_type_0G", Value=0)]
		net_type_0G = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_type_1G", Value=1)]
		net_type_1G = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_type_2G", Value=2)]
		net_type_2G = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_type_3G", Value=3)]
		net_type_3G = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"net_type_4G", Value=4)]
		net_type_4G = 4
	}

	/// <summary>
	/// Starts at 0, so default(PVPWarResult) is pvp_war_result_Fingting; Win is 1 and Fail is 2.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PVPWarResult")]
	public enum PVPWarResult
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"pvp_war_result_Fingting", Value=0)]
		pvp_war_result_Fingting = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"pvp_war_result_Win", Value=1)]
		pvp_war_result_Win = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"pvp_war_result_Fail", Value=2)]
		pvp_war_result_Fail = 2
	}

	/// <summary>
	/// default(PvpShopItemState) is pvp_shop_state_exchange, the 0 member; pvp_shop_state_sell_out
	/// is 1.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"PvpShopItemState")]
	public enum PvpShopItemState
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"pvp_shop_state_exchange", Value=0)]
		pvp_shop_state_exchange = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"pvp_shop_state_sell_out", Value=1)]
		pvp_shop_state_sell_out = 1
	}

	/// <summary>
	/// Two members, 1 and 2, with no 0 member, the same layout as ReqType below.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ReplyType")]
	public enum ReplyType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"REPLY_TYPE_AGREE", Value=1)]
		REPLY_TYPE_AGREE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"REPLY_TYPE_REFUSE", Value=2)]
		REPLY_TYPE_REFUSE = 2
	}

	/// <summary>
	/// REQ_TYPE_FROM is 1 and REQ_TYPE_TO is 2; no member is 0.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ReqType")]
	public enum ReqType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"REQ_TYPE_FROM", Value=1)]
		REQ_TYPE_FROM = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"REQ_TYPE_TO", Value=2)]
		REQ_TYPE_TO = 2
	}

	/// <summary>
	/// Numbered 0 to 3, with the digit in each name equal to its value, so default(RewardStep) is
	/// reward_step_0.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"RewardStep")]
	public enum RewardStep
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"reward_step_0", Value=0)]
		reward_step_0 = 0,
		
		[global::ProtoBuf.ProtoEnum(Name=@"reward_step_1", Value=1)]
		reward_step_1 = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"reward_step_2", Value=2)]
		reward_step_2 = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"reward_step_3", Value=3)]
		reward_step_3 = 3
	}

	/// <summary>
	/// ITEM_SELL_TYPE_HERO is 1 and ITEM_SELL_TYPE_PACKITEM is 2; no member is 0.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SellItemType")]
	public enum SellItemType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_SELL_TYPE_HERO", Value=1)]
		ITEM_SELL_TYPE_HERO = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"ITEM_SELL_TYPE_PACKITEM", Value=2)]
		ITEM_SELL_TYPE_PACKITEM = 2
	}

	/// <summary>
	/// Three members numbered 1 to 3; the identifiers stand as written, and none of them is 0.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ShuZhiType")]
	public enum ShuZhiType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"PROP_HUANGJIN", Value=1)]
		PROP_HUANGJIN = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PROP_TILI", Value=2)]
		PROP_TILI = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"PROP_YUANQI", Value=3)]
		PROP_YUANQI = 3
	}

	/// <summary>
	/// Damage is 1, Buff 2 and Effect 3; no member is 0.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"SkillEffectType")]
	public enum SkillEffectType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"skill_effect_type_Damage", Value=1)]
		skill_effect_type_Damage = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"skill_effect_type_Buff", Value=2)]
		skill_effect_type_Buff = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"skill_effect_type_Effect", Value=3)]
		skill_effect_type_Effect = 3
	}

	/// <summary>
	/// Copper is 1, Silver 2 and Gold 3; there is no 0 member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"StrengthChestType")]
	public enum StrengthChestType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"strength_chest_type_Copper", Value=1)]
		strength_chest_type_Copper = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"strength_chest_type_Silver", Value=2)]
		strength_chest_type_Silver = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"strength_chest_type_Gold", Value=3)]
		strength_chest_type_Gold = 3
	}

	/// <summary>
	/// doing is 1, finish 2 and commit 3, in declaration order, with no 0 member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"TaskPropType")]
	public enum TaskPropType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"task_prop_type_doing", Value=1)]
		task_prop_type_doing = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"task_prop_type_finish", Value=2)]
		task_prop_type_finish = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"task_prop_type_commit", Value=3)]
		task_prop_type_commit = 3
	}

	/// <summary>
	/// Four members numbered 1 to 4; UPDATE_REQ_TYPE_CLEAR is 4, and no member is 0.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"UpdateType")]
	public enum UpdateType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"UPDATE_REQ_TYPE_ADD", Value=1)]
		UPDATE_REQ_TYPE_ADD = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"UPDATE_REQ_TYPE_UPDATE", Value=2)]
		UPDATE_REQ_TYPE_UPDATE = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"UPDATE_REQ_TYPE_DELETE", Value=3)]
		UPDATE_REQ_TYPE_DELETE = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"UPDATE_REQ_TYPE_CLEAR", Value=4)]
		UPDATE_REQ_TYPE_CLEAR = 4
	}

	/// <summary>
	/// Two members, 1 and 2, with no 0 member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"VipFetchType")]
	public enum VipFetchType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"VIP_LVL_REWARD_TYPE", Value=1)]
		VIP_LVL_REWARD_TYPE = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"VIP_EVERY_DAY_REWARD_TYPE", Value=2)]
		VIP_EVERY_DAY_REWARD_TYPE = 2
	}

	/// <summary>
	/// Numbered 1 to 4, separately from StrengthChestType: war_type_Strength_Chest is 4 here, while
	/// StrengthChestType only goes up to 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"WarType")]
	public enum WarType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"war_type_FB", Value=1)]
		war_type_FB = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"war_type_Arena", Value=2)]
		war_type_Arena = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"war_type_Dialy_Kill", Value=3)]
		war_type_Dialy_Kill = 3,
		
		[global::ProtoBuf.ProtoEnum(Name=@"war_type_Strength_Chest", Value=4)]
		war_type_Strength_Chest = 4
	}

	/// <summary>
	/// Numbered 1 to 3, with the digit in each name equal to its value, so yesterday_type_2 is sent
	/// as 2 and default(YesterdayType) matches no member.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"YesterdayType")]
	public enum YesterdayType
	{
		
		[global::ProtoBuf.ProtoEnum(Name=@"yesterday_type_1", Value=1)]
		yesterday_type_1 = 1,
		
		[global::ProtoBuf.ProtoEnum(Name=@"yesterday_type_2", Value=2)]
		yesterday_type_2 = 2,
		
		[global::ProtoBuf.ProtoEnum(Name=@"yesterday_type_3", Value=3)]
		yesterday_type_3 = 3
	}

}
