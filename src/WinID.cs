/// <summary>
/// Every id has an explicit value, and the values run without gaps from 0 to Max. A new window
/// takes Max's value, and Max then moves up by one. Reordering lines here changes no numbers.
/// </summary>
public enum WinID
{
	/// <summary>
	/// Zero, so a WinID that was never set reads as EN_UIWID_NONE.
	/// </summary>
	EN_UIWID_NONE = 0,
	// Names of the same "no window" value that callers bound their checks with.
	Null = EN_UIWID_NONE,
	Unknown = EN_UIWID_NONE,

	UIFriend = 1,			//好友 1
	UIHome = 2,				//首页	2
	UIDun = 3,				//副本	3
    UIGuide = 4,            //guide
    UIPVP = 5,              //pvp
    UIDunBar = 6,            //副本菜单
    UIBattleStartConfirm = 7,    //接受好友挑战
    UIBattleStartFriends = 8,    //发送挑战请求
    UIActivityDun = 9,           //活动副本 9
    UITeam = 10,              //编队

    //活动类界面
    UIAct = 11,  //活动
    UIActInfo = 12, //活动详情
    UIExplain = 13, //玩法介绍

    UILeague = 14,	//联盟	14
    UIHero = 15,	//武将界面 15
    UITop = 16, // 上方公用信息界面
    UILoading = 17, // 加载界面
    UIUpdate = 18, // 更新界面
    UILeagueInfo = 19,

    //武将模块
    UITeamChange = 20, //武将修改
    UIHeroShow = 21, //武将展示
    UIHeroDepot = 22, //武将仓库

    UIHeroUE = 23,  //武将强化/进化
    UIHeroSummon = 24, //武将召唤
    UITenHeroEffect = 25, //十连抽特效

    UIBag = 26, //背包
	UIGoods = 27, //道具
    UIPreview = 28, //奖励预览

    UISale = 29,    //拆解

    UISkillInfo = 30,  //技能详情

    UIFurySkill = 31,  //怒气技能详情
    UIHeroIntroduce = 32,  //武将紹介
    UIGM = 33, //管理员选项
    UIDetail = 34,  //详细界面

    // equip module
    UIEquip = 35, //equip ui
    UIDress = 36,
    UIEquipStength = 37, // strenghten
    UIEquipResult = 38, // strenghten result
    UIEquipShow = 39, // equip info
    UIGemCombine = 40, // gem compose
    UIGemSelect = 41, // gem select
    UIEquipInsert = 42, // gem insert
    UIEquipSelect = 43, // equip select

    UIChat = 44, // 聊天界面
    UIPlayerInfo = 45, // 玩家信息
    UIFace = 46, // 表情界面

    UITabSeriesReward = 47, // 系列赛奖励界面
    UITenSummonReward = 48, //明细奖励界面

    UIMail = 49, //邮件界面

    //战斗系统
    UIBattleInterface = 50, //战斗UI界面

    UIPVPRank = 51, // pvp rank
    UIPVPRecord = 52, // pvp record

    UIBeauty = 53, // beauty
    UIBeautyUpgrade = 54, // beauty upgrade
    UIBeautyInfo = 55, // beauty info

    // create user role
    UICreateRole = 56, // create role

    // dungeon
    UIDunFinish = 57,
    UIInteract = 58,
    UIFriendQuery = 59,

    // friend select
    UIFriendSelect = 60,
    UIFriendHero = 61,

    UILeagueHero = 62,

    // missions
    UITask = 63,
    // activities
    UIActive = 64,
    UIMain = 65,
    UIServer = 66,
    UIHeroMap = 67,
    UICredits = 68,
    UIGift = 69,
    UINotice = 70,
    UINoticeHTML = 71,
    UIHeroRank = 72,
    UISound = 73,
    UIShowLog = 74,
    UIDunFriendshipCount = 75,
    // dungeon
    UIDunLevelUpgrade = 76,
    UIDunWin = 77,
    UIDunFail = 78,
    UIDunEliteReward = 79,

    //充值购买
    UIShop = 80,
    UICharge = 81,
    UIBuy = 82,
    UIStoryMode = 83,

    //新手引导
    UIShortcut = 84,
    UIDayGuide = 85,

    //VIP
    UIVip = 86,
    UIMonthVip = 87,
    UILoadPackage = 88,

    //武将图鉴
    UIHeroRelation = 89,

    //技能界面
    UICaptainSkill = 90,

    //女神天赋
    UIGoddessTalent = 91,
    UITalentProperty = 92,
    UITalentUpgrade = 93,

    //下载红包
    UIDownloadReward = 94,
	
	//武将复刻
	UIHeroExchange = 95,
	UIHeroPreView = 96,

    //一次性充值
    UIFirstCharge = 97,
    UINobilityInfo = 98,
    UINobilityInfoNextLevel = 99,
    UINobilityShop = 100,       //贵族商城

    UIRandomCopy = 101,         //龙之庭
    UIRandomCopyFinsh = 102,    //龙之庭完成界面
    UITaskShortCut = 103,
    UIPVPFinsh = 104,           //武神战胜利


    UITabRankDailyReward = 105,
    UITabRank = 106,
    UITabSeries = 107,
    UITabCup = 108,

    UISociaty = 109,  //社团

    UITipText = 110,   //文字提示
    UITipDialog = 111,  //提示对话框

    // Collect
    UICollect = 112,

    // PVE通关奖励
    UIDunPassFight = 113,

    // treasure box
    UITreasureBox = 114,
    UIInvite = 115,
    UIInvestment = 116, // 投资计划
    UIGuideItem = 117, // 普通道具引导
    UIChargeReward = 118, // 充值回馈2015-02-28
    UIQuitAnim = 119, // quit animation
    UIWinStone = 120, // 胜点基金
    /// <summary>
    /// Unsupported sits at 121, among ordinary ids, not at the end.
    /// </summary>
    Unsupported = 121,
    UIExtStart = 122,

    Flirt = 123,	//调情
    Potronize = 124, // 光顾

    /// <summary>
    /// Max is one above the highest id, Potronize at 124.
    /// </summary>
    Max = 125,
}
