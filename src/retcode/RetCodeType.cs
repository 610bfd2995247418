#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using scm = System.ComponentModel;

namespace retcode {
  /// <summary>
  /// ProtoContract marks the enum for protobuf-net, and its Name is the enum name used in the
  /// protobuf schema. The underlying type is the default int. Every declared value lies between 0
  /// and 37150, which fits easily in the 32-bit range protobuf uses for enum fields.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RetCodeType")]
  public enum RetCodeType {
    
    /// <summary>
    /// Each ProtoEnum Name here repeats the C# identifier, and each Value repeats the constant.
    /// Keeping both pairs identical means the schema name, the wire number and the number that C#
    /// comparisons use all agree. RET_SUCCESS is the only member with value 0, so
    /// default(RetCodeType), a fresh array element and an unassigned field all read as RET_SUCCESS.
    /// On the wire, 0 is the single varint byte 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_SUCCESS", Value=0)]
    RET_SUCCESS = 0,
    
    /// <summary>
    /// RET_FAIL at 1 through RET_CD_TIME at 10 are consecutive. Every value below 128 fits in one
    /// varint byte; for example, 10 is written as 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FAIL", Value=1)]
    RET_FAIL = 1,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GOLD_NOT_ENOUGH", Value=2)]
    RET_GOLD_NOT_ENOUGH = 2,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEVEL_NOT_ENOUGH", Value=3)]
    RET_LEVEL_NOT_ENOUGH = 3,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_SERVER_IS_CLOSED", Value=4)]
    RET_SERVER_IS_CLOSED = 4,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DB_RET_DATA_ERROR", Value=5)]
    RET_DB_RET_DATA_ERROR = 5,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DB_RET_FAIL", Value=6)]
    RET_DB_RET_FAIL = 6,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_REQUEST_DATA_ERROR", Value=7)]
    RET_REQUEST_DATA_ERROR = 7,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_SC_MAIN_PRARM_TIPS", Value=8)]
    RET_SC_MAIN_PRARM_TIPS = 8,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAMAND_NOT_ENOUGH", Value=9)]
    RET_DIAMAND_NOT_ENOUGH = 9,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CD_TIME", Value=10)]
    RET_CD_TIME = 10,
    
    /// <summary>
    /// No member carries 11 or 12, so RET_ILLEGAL_HEART_BEAT follows RET_CD_TIME with a gap.
    /// Casting 11 to RetCodeType still compiles and yields an unnamed value, whose ToString() is
    /// "11" and for which Enum.IsDefined returns false.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ILLEGAL_HEART_BEAT", Value=13)]
    RET_ILLEGAL_HEART_BEAT = 13,
    
    /// <summary>
    /// Values 100 through 108 are contiguous and all carry the RET_DISCONNECT_ prefix. A range
    /// check such as code &gt;= 100 &amp;&amp; code &lt;= 108 therefore selects exactly these nine
    /// members of the current list.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_SERVER_STOP", Value=100)]
    RET_DISCONNECT_SERVER_STOP = 100,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_OTHER_LOGIN", Value=101)]
    RET_DISCONNECT_OTHER_LOGIN = 101,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_LOCK_STATUS", Value=102)]
    RET_DISCONNECT_LOCK_STATUS = 102,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_SERVER_LIMIT", Value=103)]
    RET_DISCONNECT_SERVER_LIMIT = 103,
    
    /// <summary>
    /// RET_DISCONNECT_DB_RET_FAIL at 104 and RET_DB_RET_FAIL at 6 are separate codes despite
    /// sharing a name part. A text match on DB_RET_FAIL finds both, while a numeric range finds
    /// only one of them.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_DB_RET_FAIL", Value=104)]
    RET_DISCONNECT_DB_RET_FAIL = 104,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_DATA_GET_FAIL", Value=105)]
    RET_DISCONNECT_DATA_GET_FAIL = 105,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_SYSTEM_KICK", Value=106)]
    RET_DISCONNECT_SYSTEM_KICK = 106,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_SERVER_SCLOSING", Value=107)]
    RET_DISCONNECT_SERVER_SCLOSING = 107,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DISCONNECT_ILLEGAL_REQ_NUM", Value=108)]
    RET_DISCONNECT_ILLEGAL_REQ_NUM = 108,
    
    /// <summary>
    /// The four-digit bands start here, and 1001 through 1028 are contiguous. Values of 128 or more
    /// need two varint bytes. For example, 1001 is 0b1111101001 and is written low seven bits
    /// first, as 0xE9 0x07.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LOGIN_WAIT", Value=1001)]
    RET_LOGIN_WAIT = 1001,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_VERSION_DIFFERENCE", Value=1002)]
    RET_VERSION_DIFFERENCE = 1002,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LOGIN_DATA_ERROR", Value=1003)]
    RET_LOGIN_DATA_ERROR = 1003,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_USER_NAME_NO_EMPTY", Value=1004)]
    RET_USER_NAME_NO_EMPTY = 1004,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_USER_NAME_NOT_EXIST", Value=1005)]
    RET_USER_NAME_NOT_EXIST = 1005,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_USER_NAME_LENGTH_ERROR", Value=1006)]
    RET_USER_NAME_LENGTH_ERROR = 1006,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_USER_NAME_HAS_BEEN_USED", Value=1007)]
    RET_USER_NAME_HAS_BEEN_USED = 1007,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_USER_PASSWORD_NO_EMPTY", Value=1008)]
    RET_USER_PASSWORD_NO_EMPTY = 1008,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_PASSWORD_LENGTH_ERROR", Value=1009)]
    RET_PASSWORD_LENGTH_ERROR = 1009,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_PASSWORD_ERROR", Value=1010)]
    RET_PASSWORD_ERROR = 1010,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_USER_FORBID", Value=1011)]
    RET_USER_FORBID = 1011,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LOGIN_LIMIT", Value=1012)]
    RET_LOGIN_LIMIT = 1012,
    
    /// <summary>
    /// RET_USER_, RET_LEAGUE_ and RET_ACTIVATION_ names are interleaved within the 1001–1028 run.
    /// The league codes sit at 1013–1019 and again at 1026–1028, so no single subrange covers them
    /// all.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_USER_ALREADY_CREATE_LEAGUE", Value=1013)]
    RET_USER_ALREADY_CREATE_LEAGUE = 1013,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_NAME_NO_ALLOW_GM", Value=1014)]
    RET_LEAGUE_NAME_NO_ALLOW_GM = 1014,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_NAME_NO_ALLOW", Value=1015)]
    RET_LEAGUE_NAME_NO_ALLOW = 1015,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_NAME_LENGTH_ERROR", Value=1016)]
    RET_LEAGUE_NAME_LENGTH_ERROR = 1016,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_NAME_HAS_BEEN_USED", Value=1017)]
    RET_LEAGUE_NAME_HAS_BEEN_USED = 1017,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_NUM_ERROR", Value=1018)]
    RET_LEAGUE_NUM_ERROR = 1018,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_GET_ERROR", Value=1019)]
    RET_LEAGUE_GET_ERROR = 1019,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVATION_STATE_GET_ERROR", Value=1020)]
    RET_ACTIVATION_STATE_GET_ERROR = 1020,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_NOT_ACTIVATION_STATE", Value=1021)]
    RET_NOT_ACTIVATION_STATE = 1021,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVATION_CODE_ERROR", Value=1022)]
    RET_ACTIVATION_CODE_ERROR = 1022,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVATION_USER_ERROR", Value=1023)]
    RET_ACTIVATION_USER_ERROR = 1023,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVATION_ALREDY", Value=1024)]
    RET_ACTIVATION_ALREDY = 1024,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVATION_CODE_USED", Value=1025)]
    RET_ACTIVATION_CODE_USED = 1025,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_CREATE_ERROR", Value=1026)]
    RET_LEAGUE_CREATE_ERROR = 1026,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_LOGIN_TIMEOUT", Value=1027)]
    RET_LEAGUE_LOGIN_TIMEOUT = 1027,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEAGUE_ICON_ERROR", Value=1028)]
    RET_LEAGUE_ICON_ERROR = 1028,
    
    /// <summary>
    /// 1100 through 1119 are contiguous. Nineteen of these twenty values carry the RET_FB_ prefix;
    /// the exception is RET_NO_BUY_COUNT at 1113. A prefix-based lookup and a range-based lookup
    /// over this band therefore return different sets.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_HAS_IN_BATTLE", Value=1100)]
    RET_FB_HAS_IN_BATTLE = 1100,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_PVE_ENERGY_NOT_ENOUGH", Value=1101)]
    RET_FB_PVE_ENERGY_NOT_ENOUGH = 1101,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_PVP_ENERGY_NOT_ENOUGH", Value=1102)]
    RET_FB_PVP_ENERGY_NOT_ENOUGH = 1102,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_PVP_CONDITION_FB_LIMIT", Value=1103)]
    RET_FB_PVP_CONDITION_FB_LIMIT = 1103,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_PVP_NO_ENTER_TIME", Value=1104)]
    RET_FB_PVP_NO_ENTER_TIME = 1104,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_NO_PVE_ENERGY_BUY_COUNT", Value=1105)]
    RET_FB_NO_PVE_ENERGY_BUY_COUNT = 1105,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_NO_PVP_ENERGY_BUY_COUNT", Value=1106)]
    RET_FB_NO_PVP_ENERGY_BUY_COUNT = 1106,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_END_FB_BATTLE_CD", Value=1107)]
    RET_FB_END_FB_BATTLE_CD = 1107,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_NOT_OPEN_TIME", Value=1108)]
    RET_FB_NOT_OPEN_TIME = 1108,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_ALREADY_CLOSE", Value=1109)]
    RET_FB_ALREADY_CLOSE = 1109,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_LIMIT_OPEN_POKER_COUNT", Value=1110)]
    RET_FB_LIMIT_OPEN_POKER_COUNT = 1110,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_FETCH_POKER_LACK_STAR", Value=1111)]
    RET_FB_FETCH_POKER_LACK_STAR = 1111,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_NO_BUY_ELITE_COUNT", Value=1112)]
    RET_FB_NO_BUY_ELITE_COUNT = 1112,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_NO_BUY_COUNT", Value=1113)]
    RET_NO_BUY_COUNT = 1113,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_BIG_AREA_STAR_LACK", Value=1114)]
    RET_FB_BIG_AREA_STAR_LACK = 1114,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_BIG_AREA_ALL_FINISH", Value=1115)]
    RET_FB_BIG_AREA_ALL_FINISH = 1115,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_LESS_PACK_SPACE", Value=1116)]
    RET_FB_LESS_PACK_SPACE = 1116,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_LESS_HERO_PACK_SPACE", Value=1117)]
    RET_FB_LESS_HERO_PACK_SPACE = 1117,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_LESS_PVEENERGY", Value=1118)]
    RET_FB_LESS_PVEENERGY = 1118,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FB_SWEEP_LACK_STAR", Value=1119)]
    RET_FB_SWEEP_LACK_STAR = 1119,
    
    /// <summary>
    /// RET_FORMATION_ names appear in two separate bands, 1200–1203 and 1300–1302, so no single
    /// hundred-band holds every RET_FORMATION_ member. RET_LEADER_NOT_OUT_FORMATION at 1202 sits in
    /// the first band without that prefix.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FORMATION_COMAND_NOT_ENOUGH", Value=1200)]
    RET_FORMATION_COMAND_NOT_ENOUGH = 1200,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FORMATION_NOT_ON_SAME", Value=1201)]
    RET_FORMATION_NOT_ON_SAME = 1201,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LEADER_NOT_OUT_FORMATION", Value=1202)]
    RET_LEADER_NOT_OUT_FORMATION = 1202,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FORMATION_ALREADY_LEADER", Value=1203)]
    RET_FORMATION_ALREADY_LEADER = 1203,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FORMATION_UPDATELEV_MAX", Value=1300)]
    RET_FORMATION_UPDATELEV_MAX = 1300,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FORMATION_EQUIP_NOT_ON", Value=1301)]
    RET_FORMATION_EQUIP_NOT_ON = 1301,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FORMATION_EQUIP_IS_POS", Value=1302)]
    RET_FORMATION_EQUIP_IS_POS = 1302,
    
    /// <summary>
    /// The 1400 band runs from 1400 to 1406 and then jumps to 1409–1410; no member has 1407 or
    /// 1408. The band mixes the RET_BEAUTY_, RET_PACKET_, RET_CHAT_ and RET_FLORVER_ prefixes, so
    /// it is not tied to one prefix.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_BEAUTY_TIAODOU", Value=1400)]
    RET_BEAUTY_TIAODOU = 1400,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_BEAUTY_CHANMIAN_ID", Value=1401)]
    RET_BEAUTY_CHANMIAN_ID = 1401,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_BEAUTY_CHANMIAN_LEVEL", Value=1402)]
    RET_BEAUTY_CHANMIAN_LEVEL = 1402,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_BEAUTY_CHONGXING_FAIL", Value=1403)]
    RET_BEAUTY_CHONGXING_FAIL = 1403,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_BEAUTY_GOODS_FLOWER", Value=1404)]
    RET_BEAUTY_GOODS_FLOWER = 1404,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_PACKET_SPACE_LESS", Value=1405)]
    RET_PACKET_SPACE_LESS = 1405,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CHAT_ISTOO_LENTH", Value=1406)]
    RET_CHAT_ISTOO_LENTH = 1406,
    
    /// <summary>
    /// The digits in RET_FLORVER_99 and RET_FLORVER_999 belong only to the names; the values are
    /// 1409 and 1410. A comparison must use the members rather than the literals 99 or 999.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FLORVER_99", Value=1409)]
    RET_FLORVER_99 = 1409,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FLORVER_999", Value=1410)]
    RET_FLORVER_999 = 1410,
    
    /// <summary>
    /// 1500–1504 hold the RET_HERO_ members within the four-digit bands. More RET_HERO_ members
    /// appear further down with values from 12002 to 12018, outside this band.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_NOT_RESOLVE", Value=1500)]
    RET_HERO_NOT_RESOLVE = 1500,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_NOT_COMPOSE", Value=1501)]
    RET_HERO_NOT_COMPOSE = 1501,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_NOT_COMPOSENUM", Value=1502)]
    RET_HERO_NOT_COMPOSENUM = 1502,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_PINZI_MAX", Value=1503)]
    RET_HERO_PINZI_MAX = 1503,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_EVOLVE_LESS", Value=1504)]
    RET_HERO_EVOLVE_LESS = 1504,
    
    /// <summary>
    /// 1600 through 1627 are contiguous, and every member in that range starts with RET_FRIEND_. At
    /// 28 values it is the longest unbroken band. RET_FRIEND_POINT_LESS shares the prefix but sits
    /// far away at 20001.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_QUERY_SELF", Value=1600)]
    RET_FRIEND_QUERY_SELF = 1600,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_QUERY_LEAGUE_NOT_EXIST", Value=1601)]
    RET_FRIEND_QUERY_LEAGUE_NOT_EXIST = 1601,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_ALREADY_FRIEND", Value=1602)]
    RET_FRIEND_ALREADY_FRIEND = 1602,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_SELF_MAX_FRIEND_NUM", Value=1603)]
    RET_FRIEND_SELF_MAX_FRIEND_NUM = 1603,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_OPPOSITE_MAX_FRIEND_NUM", Value=1604)]
    RET_FRIEND_OPPOSITE_MAX_FRIEND_NUM = 1604,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_OPPOSITE_MAX_REQ_NUM", Value=1605)]
    RET_FRIEND_OPPOSITE_MAX_REQ_NUM = 1605,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_REQ_TIME_OUT", Value=1606)]
    RET_FRIEND_REQ_TIME_OUT = 1606,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_ALREAAY_ENEMY_LIST", Value=1607)]
    RET_FRIEND_ALREAAY_ENEMY_LIST = 1607,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_MAX_ENEMY_NUM", Value=1608)]
    RET_FRIEND_MAX_ENEMY_NUM = 1608,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_ALREADY_BLACK_LIST", Value=1609)]
    RET_FRIEND_ALREADY_BLACK_LIST = 1609,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_MAX_BLACK_NUM", Value=1610)]
    RET_FRIEND_MAX_BLACK_NUM = 1610,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_OPPOSITE_NOT_FRIEND", Value=1611)]
    RET_FRIEND_OPPOSITE_NOT_FRIEND = 1611,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_OPPOSITE_NOT_ENEMY", Value=1612)]
    RET_FRIEND_OPPOSITE_NOT_ENEMY = 1612,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_OPPOSITE_NOT_BLACK", Value=1613)]
    RET_FRIEND_OPPOSITE_NOT_BLACK = 1613,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_LACK_PRESENT_NUM", Value=1614)]
    RET_FRIEND_LACK_PRESENT_NUM = 1614,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_LACK_PRESENT_ONE_NUM", Value=1615)]
    RET_FRIEND_LACK_PRESENT_ONE_NUM = 1615,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_OPPOSITE_LACK_ACCEPT_NUM", Value=1616)]
    RET_FRIEND_OPPOSITE_LACK_ACCEPT_NUM = 1616,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_LACK_FETCH_NUM", Value=1617)]
    RET_FRIEND_LACK_FETCH_NUM = 1617,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_NO_ENERGY_FETCH", Value=1618)]
    RET_FRIEND_NO_ENERGY_FETCH = 1618,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_ALREADY_MAX_BUY_FRIEND", Value=1619)]
    RET_FRIEND_ALREADY_MAX_BUY_FRIEND = 1619,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_ALREADY_MAX_BUY_ENEMY", Value=1620)]
    RET_FRIEND_ALREADY_MAX_BUY_ENEMY = 1620,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_MAX_BUY_REVENGE_NUM", Value=1621)]
    RET_FRIEND_MAX_BUY_REVENGE_NUM = 1621,
    
    /// <summary>
    /// 1622, 1623 and 1624 have SUCCESS in their names but are nonzero. A test of the form result
    /// == RetCodeType.RET_SUCCESS is false for them, and any check that treats every nonzero code
    /// as a failure counts them as failures too.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_REFUSE_FRIEND_SUCCESS", Value=1622)]
    RET_FRIEND_REFUSE_FRIEND_SUCCESS = 1622,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_ADD_FRIEND_SUCCESS", Value=1623)]
    RET_FRIEND_ADD_FRIEND_SUCCESS = 1623,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_REQ_ADD_FRIEND_SUCCESS", Value=1624)]
    RET_FRIEND_REQ_ADD_FRIEND_SUCCESS = 1624,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_REQ_ADD_FRIEND_ALREADY", Value=1625)]
    RET_FRIEND_REQ_ADD_FRIEND_ALREADY = 1625,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_REQ_ADD_FRIEND_NO_TIMES", Value=1626)]
    RET_FRIEND_REQ_ADD_FRIEND_NO_TIMES = 1626,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_OBJECT_REQ_ADD_FRIEND_ALREADY", Value=1627)]
    RET_FRIEND_OBJECT_REQ_ADD_FRIEND_ALREADY = 1627,
    
    /// <summary>
    /// 1700 through 1726 are contiguous and mix several prefixes, among them RET_ACTIVITY_,
    /// RET_VIP_, RET_LVL_ and RET_ACT_. A prefix test and a range test select different sets here
    /// as well.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVITY_OUT_DATE", Value=1700)]
    RET_ACTIVITY_OUT_DATE = 1700,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TODAY_ALREADY_SIGN", Value=1701)]
    RET_TODAY_ALREADY_SIGN = 1701,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ALREADY_FETCH_REWARD", Value=1702)]
    RET_ALREADY_FETCH_REWARD = 1702,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_REWARD_ALREADY_OUT_DATE", Value=1703)]
    RET_REWARD_ALREADY_OUT_DATE = 1703,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_REWARD_CAN_NOT_FETCH", Value=1704)]
    RET_REWARD_CAN_NOT_FETCH = 1704,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CAN_NOT_ADD_SIGN", Value=1705)]
    RET_CAN_NOT_ADD_SIGN = 1705,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_NO_ONLINE_REWARD", Value=1706)]
    RET_NO_ONLINE_REWARD = 1706,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ONLINE_REWARD_NOT_FETCH_TIME", Value=1707)]
    RET_ONLINE_REWARD_NOT_FETCH_TIME = 1707,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_VIP_LVL_REWARD_CAN_NOT_FETCH", Value=1708)]
    RET_VIP_LVL_REWARD_CAN_NOT_FETCH = 1708,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_VIP_EVERY_DAY_FETCH_OVER", Value=1709)]
    RET_VIP_EVERY_DAY_FETCH_OVER = 1709,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_VIP_FETCH_NOT_VIP", Value=1710)]
    RET_VIP_FETCH_NOT_VIP = 1710,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_VIP_LVL_REWARD_FETCH_OVER", Value=1711)]
    RET_VIP_LVL_REWARD_FETCH_OVER = 1711,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LVL_REWARD_FETCH_OVER", Value=1712)]
    RET_LVL_REWARD_FETCH_OVER = 1712,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LVL_REWARD_FETCH_LACK_LVL", Value=1713)]
    RET_LVL_REWARD_FETCH_LACK_LVL = 1713,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_EVERY_LOGIN_FETCH_OVER", Value=1714)]
    RET_EVERY_LOGIN_FETCH_OVER = 1714,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FIRST_RECHARGE_FETCH_OVER", Value=1715)]
    RET_FIRST_RECHARGE_FETCH_OVER = 1715,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LVL_RANK_FETCH_OVER", Value=1716)]
    RET_LVL_RANK_FETCH_OVER = 1716,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LVL_RANK_CAN_NOT_FETCH", Value=1717)]
    RET_LVL_RANK_CAN_NOT_FETCH = 1717,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACT_NOT_START", Value=1718)]
    RET_ACT_NOT_START = 1718,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACT_ALREADY_FINISH", Value=1719)]
    RET_ACT_ALREADY_FINISH = 1719,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FIRST_RECHARGE_FETCH_NO_PAY", Value=1720)]
    RET_FIRST_RECHARGE_FETCH_NO_PAY = 1720,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_RAND_FB_TRRIGER_NUM_LACK", Value=1721)]
    RET_RAND_FB_TRRIGER_NUM_LACK = 1721,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_PRAY_ALREADY_SIGN", Value=1722)]
    RET_PRAY_ALREADY_SIGN = 1722,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HAS_NO_CAN_FETCH", Value=1723)]
    RET_HAS_NO_CAN_FETCH = 1723,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TODAY_ALREADY_FETCH", Value=1724)]
    RET_TODAY_ALREADY_FETCH = 1724,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LACK_FETCH_NUM", Value=1725)]
    RET_LACK_FETCH_NUM = 1725,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_LACK_BET_NUM", Value=1726)]
    RET_LACK_BET_NUM = 1726,
    
    /// <summary>
    /// 1800–1801 and 1900–1903 are two small adjacent bands with nothing between them. For example,
    /// no member has 1802 or 1899.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TASK_UN_FINISHED", Value=1800)]
    RET_TASK_UN_FINISHED = 1800,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TASK_REWARD_ALREADY_FETCH", Value=1801)]
    RET_TASK_REWARD_ALREADY_FETCH = 1801,
    
    /// <summary>
    /// RET_ACTIVE_ at 1900, RET_ACTIVITY_ at 1700 and RET_ACTIVATION_ at 1020 are three distinct
    /// prefixes. A StartsWith("RET_ACTIV") test on the names would match all three groups.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVE_REWARD_CAN_NOT_FETHC", Value=1900)]
    RET_ACTIVE_REWARD_CAN_NOT_FETHC = 1900,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVE_REWARD_ALREADY_FETCH", Value=1901)]
    RET_ACTIVE_REWARD_ALREADY_FETCH = 1901,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVE_TASK_CAN_NOT_FETCH", Value=1902)]
    RET_ACTIVE_TASK_CAN_NOT_FETCH = 1902,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ACTIVE_TASK_ALREADY_FETCH", Value=1903)]
    RET_ACTIVE_TASK_ALREADY_FETCH = 1903,
    
    /// <summary>
    /// 2001–2006 begin the next thousand. No member lies between 1903 and 2001, and 2000 itself has
    /// no name.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TITLE_ALREADY_FETCH", Value=2001)]
    RET_TITLE_ALREADY_FETCH = 2001,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TITLE_LEVEL_LIMIT", Value=2002)]
    RET_TITLE_LEVEL_LIMIT = 2002,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TITLE_FEATS_LACK", Value=2003)]
    RET_TITLE_FEATS_LACK = 2003,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TITLE_NO_PVP_SHOP_ITEM", Value=2004)]
    RET_TITLE_NO_PVP_SHOP_ITEM = 2004,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TITLE_PVP_SHOP_SELL_OUT", Value=2005)]
    RET_TITLE_PVP_SHOP_SELL_OUT = 2005,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_TITLE_PVP_SHOP_CONQUEST_LACK", Value=2006)]
    RET_TITLE_PVP_SHOP_CONQUEST_LACK = 2006,
    
    /// <summary>
    /// 2101–2104 close the ascending run. Every member declared up to this point has a larger value
    /// than the one before it, from 0 to 2104.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_INVEST_ALREADY_BUY", Value=2101)]
    RET_INVEST_ALREADY_BUY = 2101,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_NOT_BUY_INVEST", Value=2102)]
    RET_NOT_BUY_INVEST = 2102,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_ALREAY_FETCH_INVEST", Value=2103)]
    RET_ALREAY_FETCH_INVEST = 2103,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_REWARD_FETCH_FINISH", Value=2104)]
    RET_REWARD_FETCH_FINISH = 2104,
    
    /// <summary>
    /// From RET_QUEIP_COMPOSE on, declaration order no longer follows value: 18002 is followed by
    /// 20001, 22009 and then 15004. Enum.GetValues and Enum.GetNames return members sorted by
    /// value, so a list built from them puts 15004 before 18002, unlike the source order.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_QUEIP_COMPOSE", Value=18002)]
    RET_QUEIP_COMPOSE = 18002,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_FRIEND_POINT_LESS", Value=20001)]
    RET_FRIEND_POINT_LESS = 20001,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_MAIL_ADD_LESS", Value=22009)]
    RET_MAIL_ADD_LESS = 22009,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GOODS_BUY_LESS", Value=15004)]
    RET_GOODS_BUY_LESS = 15004,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_MAIL_GET_FULL", Value=22001)]
    RET_MAIL_GET_FULL = 22001,
    
    /// <summary>
    /// The later RET_HERO_ members take 12002, 12003, 12004, 12017 and 12018. They are declared as
    /// 12017, 12018, 12004, and then 12002 and 12003 much further down. No other member falls
    /// between 12002 and 12018.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_IS_LOCK", Value=12017)]
    RET_HERO_IS_LOCK = 12017,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_NOT_LOCK", Value=12018)]
    RET_HERO_NOT_LOCK = 12018,
    
    /// <summary>
    /// As with 1622–1624, a success-like name does not mean value 0. Value 12004 encodes as the two
    /// varint bytes 0xE4 0x5D, and a check against RET_SUCCESS does not match it.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_BUY_SUCCUSS", Value=12004)]
    RET_HERO_BUY_SUCCUSS = 12004,
    
    /// <summary>
    /// The RET_DIAN_SHI_GONGGAO members are suffixed 1 to 18, but the suffix is not an offset: 1–3
    /// map to 35001–35003, 4 jumps to 35011 and 18 ends at 35113. Values of 16384 or more take
    /// three varint bytes; for example, 35001 is written as 0xB9 0x91 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO1", Value=35001)]
    RET_DIAN_SHI_GONGGAO1 = 35001,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO2", Value=35002)]
    RET_DIAN_SHI_GONGGAO2 = 35002,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO3", Value=35003)]
    RET_DIAN_SHI_GONGGAO3 = 35003,
    
    /// <summary>
    /// Within this series, values sharing the same thousands-to-tens digits stay together:
    /// 35001–35003, 35021–35022, 35051–35052 and 35111–35113. The rest stand alone. No member has
    /// 35004, so (int)RET_DIAN_SHI_GONGGAO4 is 35011.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO4", Value=35011)]
    RET_DIAN_SHI_GONGGAO4 = 35011,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO5", Value=35021)]
    RET_DIAN_SHI_GONGGAO5 = 35021,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO6", Value=35022)]
    RET_DIAN_SHI_GONGGAO6 = 35022,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO7", Value=35031)]
    RET_DIAN_SHI_GONGGAO7 = 35031,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO8", Value=35041)]
    RET_DIAN_SHI_GONGGAO8 = 35041,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO9", Value=35051)]
    RET_DIAN_SHI_GONGGAO9 = 35051,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO10", Value=35052)]
    RET_DIAN_SHI_GONGGAO10 = 35052,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO11", Value=35061)]
    RET_DIAN_SHI_GONGGAO11 = 35061,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO12", Value=35071)]
    RET_DIAN_SHI_GONGGAO12 = 35071,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO13", Value=35081)]
    RET_DIAN_SHI_GONGGAO13 = 35081,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO14", Value=35091)]
    RET_DIAN_SHI_GONGGAO14 = 35091,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO15", Value=35101)]
    RET_DIAN_SHI_GONGGAO15 = 35101,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO16", Value=35111)]
    RET_DIAN_SHI_GONGGAO16 = 35111,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO17", Value=35112)]
    RET_DIAN_SHI_GONGGAO17 = 35112,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_DIAN_SHI_GONGGAO18", Value=35113)]
    RET_DIAN_SHI_GONGGAO18 = 35113,
    
    /// <summary>
    /// The members with PACK in their names are spread across 1116, 1405, 12002, 12003, 16001,
    /// 17004 and 32001. No single numeric range selects them.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_PACK_FULLTOBUY", Value=12002)]
    RET_HERO_PACK_FULLTOBUY = 12002,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_PACK_FULLTOTUNSHI", Value=12003)]
    RET_HERO_PACK_FULLTOTUNSHI = 12003,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_EQUIP_PACK_FULL", Value=16001)]
    RET_EQUIP_PACK_FULL = 16001,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_HERO_PACK_FULLTOSWALLOW", Value=17004)]
    RET_HERO_PACK_FULLTOSWALLOW = 17004,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_EQUIP_PACK_FULL_TO_MAIL", Value=32001)]
    RET_EQUIP_PACK_FULL_TO_MAIL = 32001,
    
    /// <summary>
    /// RET_BUY_DIAMOND_NO_EXIT at 37036 is the only member between 35116 and 37082. It is declared
    /// before the 35114–35116 group, even though its value is larger.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_BUY_DIAMOND_NO_EXIT", Value=37036)]
    RET_BUY_DIAMOND_NO_EXIT = 37036,
    
    /// <summary>
    /// RET_MEIREN_TIANFU50 at 35114 continues directly after RET_DIAN_SHI_GONGGAO18 at 35113 in
    /// value, although it is declared after the pack codes. The 50 and the 9 in these three names
    /// are not their values.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_MEIREN_TIANFU50", Value=35114)]
    RET_MEIREN_TIANFU50 = 35114,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_MEIREN_TIANFU_MANJI", Value=35115)]
    RET_MEIREN_TIANFU_MANJI = 35115,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_MEIREN_TIANFU_MANJI_9", Value=35116)]
    RET_MEIREN_TIANFU_MANJI_9 = 35116,
    
    /// <summary>
    /// The RET_CDK_ members are split. 27004 stands apart, while 37082–37086 are contiguous, so a
    /// range test over 37082–37086 misses RET_CDK_CUWU.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CDK_CUWU", Value=27004)]
    RET_CDK_CUWU = 27004,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CDK_WUXIAO", Value=37082)]
    RET_CDK_WUXIAO = 37082,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CDK_USER_BY_MYSELF", Value=37083)]
    RET_CDK_USER_BY_MYSELF = 37083,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CDK_USER_BY_OTHER", Value=37084)]
    RET_CDK_USER_BY_OTHER = 37084,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CDK_USER_SAME", Value=37085)]
    RET_CDK_USER_SAME = 37085,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_CDK_NOT_USE", Value=37086)]
    RET_CDK_NOT_USE = 37086,
    
    /// <summary>
    /// 37121 and 37123 are named, but 37122 is not. The members from here to the end are the only
    /// ones above 37086, and they ascend in declaration order.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_BUY_INVEST_GONGGAO", Value=37121)]
    RET_BUY_INVEST_GONGGAO = 37121,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_BUY_WEALTH_GONGGAO", Value=37123)]
    RET_BUY_WEALTH_GONGGAO = 37123,
    
    /// <summary>
    /// Each name from RET_GONGGAO_37126 to RET_GONGGAO_37150 ends with its own value. Changing only
    /// the name or only the number leaves the two out of step. The numbers skip 37131–37133, 37136,
    /// 37141–37142 and 37144–37148.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37126", Value=37126)]
    RET_GONGGAO_37126 = 37126,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37127", Value=37127)]
    RET_GONGGAO_37127 = 37127,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37128", Value=37128)]
    RET_GONGGAO_37128 = 37128,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37129", Value=37129)]
    RET_GONGGAO_37129 = 37129,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37130", Value=37130)]
    RET_GONGGAO_37130 = 37130,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37134", Value=37134)]
    RET_GONGGAO_37134 = 37134,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37135", Value=37135)]
    RET_GONGGAO_37135 = 37135,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37137", Value=37137)]
    RET_GONGGAO_37137 = 37137,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37138", Value=37138)]
    RET_GONGGAO_37138 = 37138,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37139", Value=37139)]
    RET_GONGGAO_37139 = 37139,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37140", Value=37140)]
    RET_GONGGAO_37140 = 37140,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37143", Value=37143)]
    RET_GONGGAO_37143 = 37143,
    
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37149", Value=37149)]
    RET_GONGGAO_37149 = 37149,
    
    /// <summary>
    /// 37150 is the largest value in the enum and encodes as the three varint bytes 0x9E 0xA2 0x02.
    /// Every value in the enum is currently unique. C# would accept two names on one number, but
    /// Enum.ToString would then return either name, so converting a number back to a name would be
    /// ambiguous.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"RET_GONGGAO_37150", Value=37150)]
    RET_GONGGAO_37150 = 37150,
  }

}

#endregion
