public enum AttackType
{
    Enemies = 1,
    Projectile = 2,
    Dynamic = 3,
    Fix = 4,
    Ally = 5,
    Spon = 6,
    /// <summary>
    /// Max stays one past the last real value and can size arrays indexed by attack type.
    /// </summary>
    Max = 7,
}

public enum ButtonDelegate
{
    btnLeft = 0,
    btnRight = 1,
    btnMidle = 2,
    btnClose = 3,
    /// <summary>
    /// Max is the button count; keep it last when adding buttons.
    /// </summary>
    Max = 4,
}

public enum ChanceType
{
    Hero = 1,
    Equip = 2,
}

public enum Channel
{
    /// <summary>
    /// The values run 0 to 8 by position; reordering changes the number each channel maps to.
    /// </summary>
    A99991010000001 = 0,
    A99991010000002 = 1,
    A99991010000003 = 2,
    A9999101000 = 3,
    A99991510000001 = 4,
    A99991510000002 = 5,
    A99991510000003 = 6,
    A99991510000004 = 7,
    A99991510000005 = 8,
}

public enum CheckResult
{
    OK = 0,
    GoodsNotExist = 1,
    TimesIsUP = 2,
    Full = 3,
    // Older names of OK that callers of ShopDataManager.CheckBuy use.
    SUCCUSS = OK,
    Yes = OK,
}

internal enum Condition
{
    InArray = 0,
    InObject = 1,
    NotAProperty = 2,
    Property = 3,
    Value = 4,
}

public enum ConnectServerURL
{
    RenveLix = 0,
    GarnoZo = 1,
    SelmeRa = 2,
    WelriRex = 3,
    NormalPublish = 4,
}

public enum DataType
{
    Unknown = 0,
    Long = 1,
    Int = 2,
    UInt = 3,
    Short = 4,
    Float = 5,
    String = 6,
    Bool = 7,
    Byte = 8,
    Color = 9,
    Enum = 10,
    UserData = 11,
    ArrayStart = 12,
    LongArray = 13,
    IntArray = 14,
    ShortArray = 15,
    FloatArray = 16,
    StrArray = 17,
    BoolArray = 18,
    ByteArray = 19,
    ColorArray = 20,
    EnumArray = 21,
    Vector3 = 22,
    Vector2 = 23,
    UserDataArray = 24,
    IntArray2D = 25,
}

internal enum DayGuideTaskState
{
    /// <summary>
    /// UnShow is -1 so it never collides with the two task states.
    /// </summary>
    UnShow = -1,
    BRISK_TASK_UNFINISH = 0,
    BRISK_TASK_FINISH = 1,
}

internal enum DayGuideType
{
    DayGuid_FriendPoint = 1,
    DayGuid_Diamond = 2,
    DayGuid_PresentPve = 3,
    DayGuid_FetchOnline = 4,
    DayGuid_NormalFB = 5,
    DayGuid_EliteFb = 6,
    DayGuid_ExpFb = 7,
    DayGuid_GoldFb = 8,
    DayGuid_BuyPve = 9,
    DayGuid_BuyPvp = 10,
    DayGuid_EverySign = 11,
    DayGuid_ContinueSign = 12,
    DayGuid_EquipStren = 13,
    DayGuid_HeroEvolve = 14,
    DayGuid_HeroSwallow = 15,
}

public enum DunState
{
    EN_CSDS_NO_OPEN = 0,
    EN_CSDS_OPEN = 1,
    EN_CSDS_EQUIP_FULL = 2,
    EN_CSDS_HERO_FULL = 3,
    EN_CSDS_NO_PVE = 4,
    EN_CSDS_DUN_TIMES = 5,
    EN_CSDS_NO_TIME = 6,
}

public enum DunType
{
    EN_EACT_NORMAL_COPY = 1,
    EN_EACT_ELITE_COPY = 2,
    EN_EACT_ACTIVE_COPY = 3,
    EN_EACT_ATHLETIC_COPY = 4,
    EN_EACT_OTHER_COPY = 5,
}

public enum EAnimationClip
{
    idle1 = 0,
    run1 = 1,
    attack1 = 2,
    hit1 = 3,
    flirt1 = 4,
    patronize1 = 5,
    win1 = 6,
    fury1 = 7,
    /// <summary>
    /// max counts the clips and can size per-clip arrays, so new clips go before it.
    /// </summary>
    max = 8,
}

public enum EBattleElitePrizeType
{
    EN_PRIZE_BEFORE = 1,
    EN_PRIZE_START = 2,
    EN_PRIZE_AFTER = 3,
}

public enum EBattleWinShowPanelType
{
    EN_INVALID = 0,
    EN_BATTLE_FAIL_TYPE = 1,
    EN_BATTLE_LEAGUE_UPGRADE_TYPE = 2,
    EN_BATTLE_NORMAL_WIN_TYPE = 3,
    EN_BATTLE_ELITE_WIN_TYPE = 4,
    EN_BATTLE_COUNT_FRIEND_TYPE = 5,
}

/// <summary>
/// Kinds of skill effect in EffectData.skill_effect_type that CBattleSpecialEffectAction looks at.
/// A player attribute change comes as the effect kind (HeroEraProto.SkillEffectType 3), as
/// Entity.ExecuteSkillEffect reads it too.
/// </summary>
public enum BattleEffectType
{
    BET_PLAYER_ATTR = 3,
}

/// <summary>
/// Buff effect ids of the Buff table's Effect column and of the effect ids the server sends with
/// skill_effect_type_Effect (Entity.ExecuteSkillEffect).
/// </summary>
public enum EBuffEffectType
{
    INCREASE_HP = 1,
    ADD_HP_PER_ROUND = 2,
    BAN_MOVE = 3,
    END_MOVE = 4,
    ADD_CHARM_RATIO = 5,
    WAVE_TO_ANOTHER = 6,
    CHANME_OCCUP = 7,
}

/// <summary>
/// Kind of a dungeon open condition: the first number of a condition pair in the dungeon tables.
/// </summary>
public enum EConditionType
{
    EN_CT_LEAGUE_LEVEL = 1,
    EN_CT_NORMAL_DUPLICATE = 2,
    EN_CT_ELITE_DUPLICATE = 3,
}

public enum EDonateVitalityType
{
    EN_VITALITY_DONATE_AVAILABLE = 0,
    EN_VITALITY_DONATE_OVER = 1,
    EN_VITALITY_DONATE_TIMES_FULL = 2,
}

/// <summary>
/// State of a count-down (CDownTimeData): not shown, not started yet, running, hidden.
/// </summary>
public enum EDownTimeType
{
    ETimeNoShow = 0,
    ETimeNoStart = 1,
    ETimeStarting = 2,
    ETimeNoVisible = 3,
}

public enum EEnemyHatredType
{
    NONE = 0,
    EN_ENEMY_HATRED_FIRST = 1,
}

/// <summary>
/// Favour band of a friend (FriendDataManager.GetFriendFavourState): ZERO below the first band,
/// FIRST to FIFTH the bands of the friend config ids 2 to 6, NONE at or above id 7.
/// </summary>
public enum EFriendFavourType
{
    EN_FRIEND_FAVOUR_ZERO = 0,
    EN_FRIEND_FAVOUR_FIRST = 1,
    EN_FRIEND_FAVOUR_SECOND = 2,
    EN_FRIEND_FAVOUR_THIRD = 3,
    EN_FRIEND_FAVOUR_FOURTH = 4,
    EN_FRIEND_FAVOUR_FIFTH = 5,
    NONE = 6,
}

public enum EGetVitalityType
{
    EN_GRAY = 0,
    EN_VITALITY_GET_AVAILABLE = 1,
    EN_VITALITY_GET_OVER = 2,
    EN_VITALITY_GET_TIMES_FULL = 3,
}

public enum ERelationShipType
{
    EN_FRIEND = 0,
    EN_ENEMY = 1,
    EN_BLACKLIST = 2,
}

/// <summary>
/// Player attributes sent as EffectData.id with BattleEffectType.BET_PLAYER_ATTR. Charisma is the
/// effect id that Entity.ExecuteSkillEffect takes as EBuffEffectType.ADD_CHARM_RATIO: both store
/// cur_hp as the camp's charisma.
/// </summary>
public enum eRoleAttr
{
    eRoleAttrCharismatic = 5,
}

/// <summary>
/// A hero's skill slots in the order of the "Skills" children of HeroProperty: slot 2 is the fury
/// skill.
/// </summary>
public enum ESkillType
{
    HeroSkill = 0,
    HeaderSkill = 1,
    FurySkill = 2,
}

/// <summary>
/// Tabs of UIHeroExchange, parsed from the tab panels' names; Max stands for no tab.
/// </summary>
public enum ExchangeType
{
    Hero = 0,
    Derbris = 1,
    Max = 2,
}

/// <summary>
/// Formation kinds as the server numbers formation_id, the numbers of HeroEraProto.FormationType
/// (formation_type_team = 1); FormationData keeps the ids below 3.
/// </summary>
public enum FormationsType
{
    Team = 1,
}

/// <summary>
/// Slot codes of Equip.Gems that are not gem ids: 0 an open empty slot, -1 a slot not yet opened,
/// -2 no slot at all.
/// </summary>
public enum GemStatus
{
    Lock = -2,
    Disable = -1,
    Empty = 0,
}

/// <summary>
/// Gem kinds of the Gem table's Type column; Max is past every kind.
/// </summary>
public enum GemType
{
    BashDamage = 1,
    DeBash = 2,
    PVPOutput = 3,
    PVPInput = 4,
    Max = 5,
}

/// <summary>
/// Goods ids that UITabSeries passes where an int is expected.
/// </summary>
public static class GoodsType
{
    public const int GOLD = 600001;
    public const int TITLE = 600005;
}

/// <summary>
/// A hero's attack kind, set from the profession (BaseHero): physical or magical.
/// </summary>
public enum HeroAttackType
{
    Phy = 0,
    Mag = 1,
}

/// <summary>
/// Why a hero can or cannot evolve (HeroDataManager.GetHeroEvolveCondition); None means it can.
/// </summary>
public enum HeroItemTips
{
    None = 0,
    ActiveHero,
    MaxQuality,
    LackLevel,
    LackGold,
    LackMaterial,
}

/// <summary>
/// Hero quality grades compared with a hero's QualityType; UR is the grade above SSR.
/// </summary>
public static class HeroQualityType
{
    public const QualityType UR = QualityType.Orange;
}

/// <summary>
/// Summon kinds of UIHeroSummon, passed as its first open argument.
/// </summary>
public enum HeroSummon
{
    None = 0,
    Diamond = 1,
    Friend = 2,
}

public enum MailUnitType
{
    EN_MAIL_UNIT_NONE = 0,
    EN_MAIL_UNIT_ATTACH,
    EN_MAIL_UNIT_CHECK,
    EN_MAIL_UNIT_ENEMY,
    EN_MAIL_UNIT_GET_PACK,
}

/// <summary>
/// Model roots of ModelView, which indexes an array of 9 roots by these values and parses the
/// roots' names: Team0 to Team4 are the formation members (member i is Team0 + i), Team the whole
/// formation after them, Max the count and the "no view" value.
/// </summary>
public enum ModelViewType
{
    Team0 = 0,
    Team1 = 1,
    Team2 = 2,
    Team3 = 3,
    Team4 = 4,
    Team = 5,
    Hero = 6,
    Beauty = 7,
    Summon = 8,
    Max = 9,
}

/// <summary>
/// Grids a unit covers, as the Size column of its table gives it.
/// </summary>
public enum OccupyType
{
    One = 1,
    Four = 4,
    Nine = 9,
}

/// <summary>
/// Sweep kinds opened in UIDunPassFight: once or ten times.
/// </summary>
public enum PassFightType
{
    ONE_PASS = 1,
    TEN_PASS = 10,
}

public enum PieceState
{
    NoCombine = 0,
    Combine = 1,
    CanRob = 2,
}

public enum PlatformCode
{
    FAILED = 1,
}

/// <summary>
/// Prompt table's Type column.
/// </summary>
public enum PromptType
{
    Elemental = 1,
}

/// <summary>
/// Second open argument of UITop: PvpRank (0) opens it in PVP mode.
/// </summary>
public enum PVPRank
{
    PvpRank = 0,
}

public enum RandomCopyState
{
    Begin = 0,
    End = 1,
}

/// <summary>
/// Rows of the SystemLev table, each a system's unlock level.
/// </summary>
public enum SystemLevel
{
    SystemEquipInSer = 32,
}

/// <summary>
/// Rows of the SystemLev table, each a system's unlock level.
/// </summary>
public enum SystemModuleType
{
    HeroActive = 5,
    DayGuide = 8,
}

/// <summary>
/// Rows of the SystemLev table, passed where an int row id is expected.
/// </summary>
public static class SystemSwitch
{
    public const int UntradeMissing = 9;
}

/// <summary>
/// Equip.teamPos values: 0 means the item is not worn.
/// </summary>
public static class TeamPos
{
    public const int Null = 0;
}

/// <summary>
/// Resource goods ids passed where an int is expected.
/// </summary>
public static class ZiYuanType
{
    public const int EN_ZY_DIAMOND = 600002;
}

/// <summary>
/// Button text ids of a chest reward window (ShowBagOpenInfo.btnNameID), passed as ints: None is
/// no text.
/// </summary>
public static class kChest
{
    public const int None = 0;
}
