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
