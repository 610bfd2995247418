/*
 * Defines a numbered set of command categories and fixes each member's schema name and wire number
 * with protobuf-net attributes. The first block numbers the CMD_ROOT_ members 1 through 31 without
 * gaps. The second block, from CMD_NONE on, reuses many of those numbers under other names, so two
 * names can denote one value. C# compares enums by value, so either name of a pair matches the
 * same number. A switch cannot list both names of a pair as case labels, and ToString on a shared
 * value may return either name.
 */
using ProtoBuf;

namespace cmd
{
    /// <summary>
    /// The Name here sets the schema name that protobuf-net uses for this enum, apart from the C#
    /// type name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"CmdRootType")]
    public enum CmdRootType
    {
        /// <summary>
        /// Keep each attribute Value equal to its C# constant so that the schema number and the
        /// in-memory number agree.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_LOGIN", Value=1)]
        CMD_ROOT_LOGIN = 1,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_TIPS", Value=2)]
        CMD_ROOT_TIPS = 2,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_LEAGUE", Value=3)]
        CMD_ROOT_LEAGUE = 3,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_CHAT", Value=4)]
        CMD_ROOT_CHAT = 4,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_MANAGER", Value=5)]
        CMD_ROOT_MANAGER = 5,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_THING", Value=6)]
        CMD_ROOT_THING = 6,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_SWITCH", Value=7)]
        CMD_ROOT_SWITCH = 7,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_ERROR", Value=8)]
        CMD_ROOT_ERROR = 8,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_FRIEND", Value=9)]
        CMD_ROOT_FRIEND = 9,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_TEAM", Value=10)]
        CMD_ROOT_TEAM = 10,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_CLAN", Value=11)]
        CMD_ROOT_CLAN = 11,
        /// <summary>
        /// Values 5 to 8 and 10 to 13 have no second name in the block below, so only their
        /// first-block names reach them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CM_ROOT_SIEGE", Value=12)]
        CM_ROOT_SIEGE = 12,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_CHESS", Value=13)]
        CMD_ROOT_CHESS = 13,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_PAIHANG", Value=14)]
        CMD_ROOT_PAIHANG = 14,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_BEAUTY", Value=15)]
        CMD_ROOT_BEAUTY = 15,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_HERO", Value=16)]
        CMD_ROOT_HERO = 16,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_FORMATION", Value=17)]
        CMD_ROOT_FORMATION = 17,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_PACKETITEM", Value=18)]
        CMD_ROOT_PACKETITEM = 18,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_FB", Value=19)]
        CMD_ROOT_FB = 19,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_TASK", Value=20)]
        CMD_ROOT_TASK = 20,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_WAR", Value=21)]
        CMD_ROOT_WAR = 21,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_MAIL", Value=22)]
        CMD_ROOT_MAIL = 22,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_MAINSYSTEM", Value=23)]
        CMD_ROOT_MAINSYSTEM = 23,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_CD", Value=24)]
        CMD_ROOT_CD = 24,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_DISCONNECT", Value=25)]
        CMD_ROOT_DISCONNECT = 25,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_SHOP", Value=26)]
        CMD_ROOT_SHOP = 26,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_ACTIVE", Value=27)]
        CMD_ROOT_ACTIVE = 27,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_PVP", Value=28)]
        CMD_ROOT_PVP = 28,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_TITLE", Value=29)]
        CMD_ROOT_TITLE = 29,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_ACTIVITY", Value=30)]
        CMD_ROOT_ACTIVITY = 30,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ROOT_INVEST", Value=31)]
        CMD_ROOT_INVEST = 31,
        /// <summary>
        /// The names the network manager uses: CMD_NONE (0) marks no category, the others are
        /// second names of the categories above.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_NONE", Value=0)]
        CMD_NONE = 0,
        /// <summary>
        /// CMD_LOGIN through CMD_CHAT repeat values 1 to 4, so for example CMD_LOGIN ==
        /// CMD_ROOT_LOGIN is true.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_LOGIN", Value=1)]
        CMD_LOGIN = 1,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_TIPS", Value=2)]
        CMD_TIPS = 2,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_LEAGUE", Value=3)]
        CMD_LEAGUE = 3,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_CHAT", Value=4)]
        CMD_CHAT = 4,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_FRIEND", Value=9)]
        CMD_FRIEND = 9,
        /// <summary>
        /// CMD_TOP carries value 14, the same number as CMD_ROOT_PAIHANG, so changing a number in
        /// this block changes which first-block category it matches.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_TOP", Value=14)]
        CMD_TOP = 14,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_BEAUTY", Value=15)]
        CMD_BEAUTY = 15,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_HERO", Value=16)]
        CMD_HERO = 16,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_HEROFORMATION", Value=17)]
        CMD_HEROFORMATION = 17,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_BAG", Value=18)]
        CMD_BAG = 18,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_DUNGEON", Value=19)]
        CMD_DUNGEON = 19,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_TASK", Value=20)]
        CMD_TASK = 20,
        /// <summary>
        /// CMD_BATTLE shares 21 with CMD_ROOT_WAR; every value from 14 through 31 has a name in
        /// both blocks.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_BATTLE", Value=21)]
        CMD_BATTLE = 21,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_MAIL", Value=22)]
        CMD_MAIL = 22,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_MAINSYSTEM", Value=23)]
        CMD_MAINSYSTEM = 23,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_CD", Value=24)]
        CMD_CD = 24,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_DISCONNECT", Value=25)]
        CMD_DISCONNECT = 25,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_SHOP", Value=26)]
        CMD_SHOP = 26,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_ACTIVE", Value=27)]
        CMD_ACTIVE = 27,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_PVP", Value=28)]
        CMD_PVP = 28,
        /// <summary>
        /// CMD_NOBILITY and CMD_EXT_ACTIVITY hold 29 and 30, the same numbers as CMD_ROOT_TITLE and
        /// CMD_ROOT_ACTIVITY, although the words differ.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_NOBILITY", Value=29)]
        CMD_NOBILITY = 29,
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_EXT_ACTIVITY", Value=30)]
        CMD_EXT_ACTIVITY = 30,
        /// <summary>
        /// CMD_INVEST equals CMD_ROOT_INVEST at 31, the highest value in either block.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"CMD_INVEST", Value=31)]
        CMD_INVEST = 31
    }
}
