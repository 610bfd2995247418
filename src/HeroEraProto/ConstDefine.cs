/*
 * Declares the enumerations of the HeroEraProto namespace, each marked for protobuf-net so that a
 * field of one of these types is written as its integer value and read back into the matching
 * member. Every ProtoEnum attribute repeats its member's name and number, so the attribute Value
 * and the C# value must be changed together or the serializer and the rest of the code will
 * disagree. The types hold no behaviour or shared state. The numbers are what travels between the
 * two ends, so existing values should not be renumbered or reused. Only FetchState, GetStatus and
 * CampType define a member for 0, which matters because C# initialises every enum field to 0.
 */
using UnityEngine;
using ProtoBuf;

namespace HeroEraProto
{

/// <summary>
/// GM command codes run from 1 through 11 with no gaps. default(GmCmd) is 0, which names no
/// command, so a GmCmd field that was never assigned equals none of these members.
/// </summary>
[ProtoContract(Name=@"GmCmd")]
public enum GmCmd
{
            
  [ProtoEnum(Name=@"gm_cmd_Add_LeagueLevel", Value=1)]
  gm_cmd_Add_LeagueLevel = 1,
        
  [ProtoEnum(Name=@"gm_cmd_Add_LeaguePrestige", Value=2)]
  gm_cmd_Add_LeaguePrestige = 2,
        
  [ProtoEnum(Name=@"gm_cmd_Add_Good", Value=3)]
  gm_cmd_Add_Good = 3,
        
  [ProtoEnum(Name=@"gm_cmd_Add_Diamond", Value=4)]
  gm_cmd_Add_Diamond = 4,
        
  [ProtoEnum(Name=@"gm_cmd_Add_VipLevel", Value=5)]
  gm_cmd_Add_VipLevel = 5,
        
  [ProtoEnum(Name=@"gm_cmd_Add_VipExp", Value=6)]
  gm_cmd_Add_VipExp = 6,
        
  [ProtoEnum(Name=@"gm_cmd_Add_Hero", Value=7)]
  gm_cmd_Add_Hero = 7,
        
  [ProtoEnum(Name=@"gm_cmd_Add_Item", Value=8)]
  gm_cmd_Add_Item = 8,
        
  [ProtoEnum(Name=@"gm_cmd_Add_PVEEnergy", Value=9)]
  gm_cmd_Add_PVEEnergy = 9,
        
  [ProtoEnum(Name=@"gm_cmd_Add_FriendPoint", Value=10)]
  gm_cmd_Add_FriendPoint = 10,
        
  /// <summary>
  /// MouthVip is the highest value, so the next free command number is 12, which keeps the sequence
  /// contiguous.
  /// </summary>
  [ProtoEnum(Name=@"gm_cmd_Add_MouthVip", Value=11)]
  gm_cmd_Add_MouthVip = 11
}

/// <summary>
/// Three formation kinds are numbered 1 to 3. There is no member for 0, so an unassigned
/// FormationType holds a value outside the declared set.
/// </summary>
[ProtoContract(Name=@"FormationType")]
public enum FormationType
{
            
  [ProtoEnum(Name=@"formation_type_team", Value=1)]
  formation_type_team = 1,
        
  [ProtoEnum(Name=@"formation_type_FB", Value=2)]
  formation_type_FB = 2,
        
  [ProtoEnum(Name=@"formation_type_battle", Value=3)]
  formation_type_battle = 3
}

/// <summary>
/// Gift kinds are numbered 1 to 3 with no zero member. A default-initialised GiftType therefore
/// matches none of the three names.
/// </summary>
[ProtoContract(Name=@"GiftType")]
public enum GiftType
{
            
  [ProtoEnum(Name=@"GIFT_TYPE_CDN_FETCH", Value=1)]
  GIFT_TYPE_CDN_FETCH = 1,
        
  [ProtoEnum(Name=@"GIFT_TYPE_HAD_FETCH", Value=2)]
  GIFT_TYPE_HAD_FETCH = 2,
        
  [ProtoEnum(Name=@"GIFT_TYPE_PRESENT", Value=3)]
  GIFT_TYPE_PRESENT = 3
}

/// <summary>
/// There are only two update modes, Add as 1 and Cover as 2. Any other integer read into this type
/// matches neither name.
/// </summary>
[ProtoContract(Name=@"InviteUpdateType")]
public enum InviteUpdateType
{
            
  [ProtoEnum(Name=@"invite_update_type_Add", Value=1)]
  invite_update_type_Add = 1,
        
  [ProtoEnum(Name=@"invite_update_type_Cover", Value=2)]
  invite_update_type_Cover = 2
}

/// <summary>
/// The three relation kinds are sequential numbers, not bit flags, and the type has no Flags
/// attribute. Combining them with OR produces another member: FRIEND (1) | ENEMY (2) gives 3, which
/// reads as BLACK.
/// </summary>
[ProtoContract(Name=@"FriendType")]
public enum FriendType
{
            
  [ProtoEnum(Name=@"FRIEND_TYPE_FRIEND", Value=1)]
  FRIEND_TYPE_FRIEND = 1,
        
  [ProtoEnum(Name=@"FRIEND_TYPE_ENEMY", Value=2)]
  FRIEND_TYPE_ENEMY = 2,
        
  [ProtoEnum(Name=@"FRIEND_TYPE_BLACK", Value=3)]
  FRIEND_TYPE_BLACK = 3
}

/// <summary>
/// The channels follow the same sequential pattern as FriendType, so each value names exactly one
/// channel. WORLD | GUILD evaluates to 3, which is BROAD, not a pair of channels.
/// </summary>
[ProtoContract(Name=@"ChatChannel")]
public enum ChatChannel
{
            
  [ProtoEnum(Name=@"CHAT_CHANNEL_WORLD", Value=1)]
  CHAT_CHANNEL_WORLD = 1,
        
  [ProtoEnum(Name=@"CHAT_CHANNEL_GUILD", Value=2)]
  CHAT_CHANNEL_GUILD = 2,
        
  [ProtoEnum(Name=@"CHAT_CHANNEL_BROAD", Value=3)]
  CHAT_CHANNEL_BROAD = 3
}

/// <summary>
/// The purchase kinds are numbered 1 to 3, and each value names a single thing to buy. None of them
/// can be combined with the others.
/// </summary>
[ProtoContract(Name=@"BuyType")]
public enum BuyType
{
            
  [ProtoEnum(Name=@"BUY_FRIEND_MAX_LIMIT", Value=1)]
  BUY_FRIEND_MAX_LIMIT = 1,
        
  [ProtoEnum(Name=@"BUY_ENEMY_MAX_LIMIT", Value=2)]
  BUY_ENEMY_MAX_LIMIT = 2,
        
  [ProtoEnum(Name=@"BUY_REVENGE_NUM", Value=3)]
  BUY_REVENGE_NUM = 3
}

/// <summary>
/// Values fall into two numbered blocks: 1 to 29 for the Basic stats and 51 to 89 for the Cur stats
/// and the other effects, with 30 to 50 left unused. In 1 to 10 and 51 to 60, each odd value is a
/// flat change and the even value after it is its _Percent variant. For example, Phy_Attack is 1
/// and Phy_Attack_Percent is 2.
/// </summary>
[ProtoContract(Name=@"BuffEffectType")]
public enum BuffEffectType
{
            
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Phy_Attack", Value=1)]
  buff_effect_type_Change_Basic_Phy_Attack = 1,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Phy_Attack_Percent", Value=2)]
  buff_effect_type_Change_Basic_Phy_Attack_Percent = 2,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Phy_Defence", Value=3)]
  buff_effect_type_Change_Basic_Phy_Defence = 3,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Phy_Defence_Percent", Value=4)]
  buff_effect_type_Change_Basic_Phy_Defence_Percent = 4,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Mag_Attack", Value=5)]
  buff_effect_type_Change_Basic_Mag_Attack = 5,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Mag_Attack_Percent", Value=6)]
  buff_effect_type_Change_Basic_Mag_Attack_Percent = 6,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Mag_Defence", Value=7)]
  buff_effect_type_Change_Basic_Mag_Defence = 7,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Mag_Defence_Percent", Value=8)]
  buff_effect_type_Change_Basic_Mag_Defence_Percent = 8,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Max_HP", Value=9)]
  buff_effect_type_Change_Basic_Max_HP = 9,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Max_HP_Percent", Value=10)]
  buff_effect_type_Change_Basic_Max_HP_Percent = 10,
        
  /// <summary>
  /// From Hit (11) to Parry (16), the Basic members have no _Percent partner. The flat-then-percent
  /// pairing resumes only for the damage and treatment percentages, which are all _Percent members.
  /// </summary>
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Hit", Value=11)]
  buff_effect_type_Change_Basic_Hit = 11,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Dodge", Value=12)]
  buff_effect_type_Change_Basic_Dodge = 12,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Bash", Value=13)]
  buff_effect_type_Change_Basic_Bash = 13,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_DeBash", Value=14)]
  buff_effect_type_Change_Basic_DeBash = 14,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_DeParry", Value=15)]
  buff_effect_type_Change_Basic_DeParry = 15,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Parry", Value=16)]
  buff_effect_type_Change_Basic_Parry = 16,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Bash_Damage_Percent", Value=17)]
  buff_effect_type_Change_Basic_Bash_Damage_Percent = 17,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Bash_Treatment_Percent", Value=18)]
  buff_effect_type_Change_Basic_Bash_Treatment_Percent = 18,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Parry_Damage_Percent", Value=19)]
  buff_effect_type_Change_Basic_Parry_Damage_Percent = 19,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_PVP_Output_Damage_Percent", Value=20)]
  buff_effect_type_Change_Basic_PVP_Output_Damage_Percent = 20,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_PVP_Input_Damage_Percent", Value=21)]
  buff_effect_type_Change_Basic_PVP_Input_Damage_Percent = 21,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_PVE_Output_Damage_Percent", Value=22)]
  buff_effect_type_Change_Basic_PVE_Output_Damage_Percent = 22,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_PVE_Input_Damage_Percent", Value=23)]
  buff_effect_type_Change_Basic_PVE_Input_Damage_Percent = 23,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Treatment_Output_Percent", Value=24)]
  buff_effect_type_Change_Basic_Treatment_Output_Percent = 24,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Treatment_Input_Percent", Value=25)]
  buff_effect_type_Change_Basic_Treatment_Input_Percent = 25,
        
  /// <summary>
  /// The combined physical-and-magical stats at 26 to 29 keep the flat/percent alternation. Here 26
  /// and 28 are flat, and 27 and 29 are percentages.
  /// </summary>
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Phy_Mag_Attack", Value=26)]
  buff_effect_type_Change_Basic_Phy_Mag_Attack = 26,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Phy_Mag_Attack_Percent", Value=27)]
  buff_effect_type_Change_Basic_Phy_Mag_Attack_Percent = 27,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Phy_Mag_Defence", Value=28)]
  buff_effect_type_Change_Basic_Phy_Mag_Defence = 28,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Basic_Phy_Mag_Defence_Percent", Value=29)]
  buff_effect_type_Change_Basic_Phy_Mag_Defence_Percent = 29,
        
  /// <summary>
  /// For 1 through 25, each Cur member equals its Basic counterpart plus 50. For example,
  /// Basic_Parry 16 pairs with Cur_Parry 66, and Basic_Treatment_Input_Percent 25 pairs with
  /// Cur_Treatment_Input_Percent 75. The offset stops there: Basic_Phy_Mag_Attack (26) lines up by
  /// name with Cur_Phy_And_Mag_Attack (86), which is sixty apart.
  /// </summary>
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Phy_Attack", Value=51)]
  buff_effect_type_Change_Cur_Phy_Attack = 51,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Phy_Attack_Percent", Value=52)]
  buff_effect_type_Change_Cur_Phy_Attack_Percent = 52,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Phy_Defence", Value=53)]
  buff_effect_type_Change_Cur_Phy_Defence = 53,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Phy_Defence_Percent", Value=54)]
  buff_effect_type_Change_Cur_Phy_Defence_Percent = 54,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Mag_Attack", Value=55)]
  buff_effect_type_Change_Cur_Mag_Attack = 55,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Mag_Attack_Percent", Value=56)]
  buff_effect_type_Change_Cur_Mag_Attack_Percent = 56,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Mag_Defence", Value=57)]
  buff_effect_type_Change_Cur_Mag_Defence = 57,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Mag_Defence_Percent", Value=58)]
  buff_effect_type_Change_Cur_Mag_Defence_Percent = 58,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Max_HP", Value=59)]
  buff_effect_type_Change_Cur_Max_HP = 59,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Max_HP_Percent", Value=60)]
  buff_effect_type_Change_Cur_Max_HP_Percent = 60,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Hit", Value=61)]
  buff_effect_type_Change_Cur_Hit = 61,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Dodge", Value=62)]
  buff_effect_type_Change_Cur_Dodge = 62,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Bash", Value=63)]
  buff_effect_type_Change_Cur_Bash = 63,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_DeBash", Value=64)]
  buff_effect_type_Change_Cur_DeBash = 64,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_DeParry", Value=65)]
  buff_effect_type_Change_Cur_DeParry = 65,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Parry", Value=66)]
  buff_effect_type_Change_Cur_Parry = 66,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Bash_Damage_Percent", Value=67)]
  buff_effect_type_Change_Cur_Bash_Damage_Percent = 67,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Bash_Treatment_Percent", Value=68)]
  buff_effect_type_Change_Cur_Bash_Treatment_Percent = 68,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Parry_Damage_Percent", Value=69)]
  buff_effect_type_Change_Cur_Parry_Damage_Percent = 69,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_PVP_Output_Damage_Percent", Value=70)]
  buff_effect_type_Change_Cur_PVP_Output_Damage_Percent = 70,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_PVP_Input_Damage_Percent", Value=71)]
  buff_effect_type_Change_Cur_PVP_Input_Damage_Percent = 71,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_PVE_Output_Damage_Percent", Value=72)]
  buff_effect_type_Change_Cur_PVE_Output_Damage_Percent = 72,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_PVE_Input_Damage_Percent", Value=73)]
  buff_effect_type_Change_Cur_PVE_Input_Damage_Percent = 73,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Treatment_Output_Percent", Value=74)]
  buff_effect_type_Change_Cur_Treatment_Output_Percent = 74,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Treatment_Input_Percent", Value=75)]
  buff_effect_type_Change_Cur_Treatment_Input_Percent = 75,
        
  /// <summary>
  /// The members from 76 to 85 have no Basic counterpart in 1 to 29. Adding 50 to any Basic value
  /// lands on one of these only by position, not by meaning.
  /// </summary>
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_HP_Suck_Blood", Value=76)]
  buff_effect_type_Change_Cur_HP_Suck_Blood = 76,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_HP_Bleed_Poisoning_Recover", Value=77)]
  buff_effect_type_Change_Cur_HP_Bleed_Poisoning_Recover = 77,
        
  /// <summary>
  /// Revive, Beat_Back, Fixed and Vertigo carry no Change_ prefix, unlike the stat members around
  /// them. They sit in the same numeric range as the Cur block.
  /// </summary>
  [ProtoEnum(Name=@"buff_effect_type_Revive", Value=78)]
  buff_effect_type_Revive = 78,
        
  [ProtoEnum(Name=@"buff_effect_type_Beat_Back", Value=79)]
  buff_effect_type_Beat_Back = 79,
        
  [ProtoEnum(Name=@"buff_effect_type_Fixed", Value=80)]
  buff_effect_type_Fixed = 80,
        
  [ProtoEnum(Name=@"buff_effect_type_Vertigo", Value=81)]
  buff_effect_type_Vertigo = 81,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Beauty_Love", Value=82)]
  buff_effect_type_Change_Beauty_Love = 82,
        
  [ProtoEnum(Name=@"buff_effect_type_Play_Optical_Efficiency", Value=83)]
  buff_effect_type_Play_Optical_Efficiency = 83,
        
  [ProtoEnum(Name=@"buff_effect_type_Add_Lost_HP_Damage_Percent", Value=84)]
  buff_effect_type_Add_Lost_HP_Damage_Percent = 84,
        
  [ProtoEnum(Name=@"buff_effect_type_Add_Anger", Value=85)]
  buff_effect_type_Add_Anger = 85,
        
  /// <summary>
  /// The last four members repeat the Basic block's 26 to 29 pattern, with 86 and 88 flat and 87
  /// and 89 percentages. They spell the combined stat Phy_And_Mag, while the Basic block spells it
  /// Phy_Mag. Searching by name alone will miss one of the pair.
  /// </summary>
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Phy_And_Mag_Attack", Value=86)]
  buff_effect_type_Change_Cur_Phy_And_Mag_Attack = 86,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Phy_And_Mag_Attack_Percent", Value=87)]
  buff_effect_type_Change_Cur_Phy_And_Mag_Attack_Percent = 87,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Phy_And_Mag_Defence", Value=88)]
  buff_effect_type_Change_Cur_Phy_And_Mag_Defence = 88,
        
  [ProtoEnum(Name=@"buff_effect_type_Change_Cur_Phy_And_Mag_Defence_Percent", Value=89)]
  buff_effect_type_Change_Cur_Phy_And_Mag_Defence_Percent = 89
}

/// <summary>
/// One number is assigned per hero property, 1 to 11, with TemplateID first and HeaderSkill last.
/// There is no zero member.
/// </summary>
[ProtoContract(Name=@"HeroPropType")]
public enum HeroPropType
{
            
  [ProtoEnum(Name=@"hero_prop_type_TemplateID", Value=1)]
  hero_prop_type_TemplateID = 1,
        
  [ProtoEnum(Name=@"hero_prop_type_Level", Value=2)]
  hero_prop_type_Level = 2,
        
  [ProtoEnum(Name=@"hero_prop_type_Exp", Value=3)]
  hero_prop_type_Exp = 3,
        
  [ProtoEnum(Name=@"hero_prop_type_Quality", Value=4)]
  hero_prop_type_Quality = 4,
        
  [ProtoEnum(Name=@"hero_prop_type_Hp", Value=5)]
  hero_prop_type_Hp = 5,
        
  [ProtoEnum(Name=@"hero_prop_type_PhyAttack", Value=6)]
  hero_prop_type_PhyAttack = 6,
        
  [ProtoEnum(Name=@"hero_prop_type_PhyDefence", Value=7)]
  hero_prop_type_PhyDefence = 7,
        
  [ProtoEnum(Name=@"hero_prop_type_MagAttack", Value=8)]
  hero_prop_type_MagAttack = 8,
        
  [ProtoEnum(Name=@"hero_prop_type_MagDefence", Value=9)]
  hero_prop_type_MagDefence = 9,
        
  [ProtoEnum(Name=@"hero_prop_type_Power", Value=10)]
  hero_prop_type_Power = 10,
        
  [ProtoEnum(Name=@"hero_prop_type_HeaderSkill", Value=11)]
  hero_prop_type_HeaderSkill = 11
}

/// <summary>
/// The type has a single member, so cd_type_FB_End (1) is the only named value. Any other integer
/// read into a CDType has no name.
/// </summary>
[ProtoContract(Name=@"CDType")]
public enum CDType
{
            
  [ProtoEnum(Name=@"cd_type_FB_End", Value=1)]
  cd_type_FB_End = 1
}

/// <summary>
/// The only member at 0 is ACTIVITY_NO_FETCH, so a FetchState that was never set reads as that
/// state. Values 0 to 2 run parallel to GetStatus by number, but the two are distinct types and
/// converting needs an explicit cast. ACTIVITY_OUT_DATE_FETCH (3) has no GetStatus counterpart.
/// </summary>
[ProtoContract(Name=@"FetchState")]
public enum FetchState
{
            
  [ProtoEnum(Name=@"ACTIVITY_NO_FETCH", Value=0)]
  ACTIVITY_NO_FETCH = 0,
        
  [ProtoEnum(Name=@"ACTIVITY_CAN_FETCH", Value=1)]
  ACTIVITY_CAN_FETCH = 1,
        
  [ProtoEnum(Name=@"ACTIVITY_ALREADY_FETCH", Value=2)]
  ACTIVITY_ALREADY_FETCH = 2,
        
  [ProtoEnum(Name=@"ACTIVITY_OUT_DATE_FETCH", Value=3)]
  ACTIVITY_OUT_DATE_FETCH = 3
}

/// <summary>
/// The investment kinds are numbered 1 to 4 with no zero member. Each value names one kind.
/// </summary>
[ProtoContract(Name=@"InvestActType")]
public enum InvestActType
{
            
  [ProtoEnum(Name=@"Invest_type_diamond", Value=1)]
  Invest_type_diamond = 1,
        
  [ProtoEnum(Name=@"Invest_type_beauty", Value=2)]
  Invest_type_beauty = 2,
        
  [ProtoEnum(Name=@"Invest_type_gem", Value=3)]
  Invest_type_gem = 3,
        
  [ProtoEnum(Name=@"Invest_type_hero", Value=4)]
  Invest_type_hero = 4
}

/// <summary>
/// Three values are numbered 1 to 3, one for each name. A default HappyWorldType (0) matches none
/// of them.
/// </summary>
[ProtoContract(Name=@"HappyWorldType")]
public enum HappyWorldType
{
            
  [ProtoEnum(Name=@"Happy_World_Type_PhyStren", Value=1)]
  Happy_World_Type_PhyStren = 1,
        
  [ProtoEnum(Name=@"Happy_World_Type_Gold", Value=2)]
  Happy_World_Type_Gold = 2,
        
  [ProtoEnum(Name=@"Happy_World_Type_Exp", Value=3)]
  Happy_World_Type_Exp = 3
}

/// <summary>
/// The condition kinds are numbered 1 to 4. The type name keeps its underscore and lowercase
/// spelling both in C# and in the ProtoContract Name.
/// </summary>
[ProtoContract(Name=@"Condition_type")]
public enum Condition_type
{
            
  [ProtoEnum(Name=@"Spread_Friend_num", Value=1)]
  Spread_Friend_num = 1,
        
  [ProtoEnum(Name=@"Spread_Friend_Lev", Value=2)]
  Spread_Friend_Lev = 2,
        
  [ProtoEnum(Name=@"Spread_Friend_Vip", Value=3)]
  Spread_Friend_Vip = 3,
        
  [ProtoEnum(Name=@"Spread_Friend_PayRMB", Value=4)]
  Spread_Friend_PayRMB = 4
}

/// <summary>
/// Each member's value equals the digit in its name, so Condition_Small_3 is 3. The range stops at
/// 5, and there is no member for 0.
/// </summary>
[ProtoContract(Name=@"Condition_Branch")]
public enum Condition_Branch
{
            
  [ProtoEnum(Name=@"Condition_Small_1", Value=1)]
  Condition_Small_1 = 1,
        
  [ProtoEnum(Name=@"Condition_Small_2", Value=2)]
  Condition_Small_2 = 2,
        
  [ProtoEnum(Name=@"Condition_Small_3", Value=3)]
  Condition_Small_3 = 3,
        
  [ProtoEnum(Name=@"Condition_Small_4", Value=4)]
  Condition_Small_4 = 4,
        
  [ProtoEnum(Name=@"Condition_Small_5", Value=5)]
  Condition_Small_5 = 5
}

/// <summary>
/// The zero member get_status_Can_Not_Get is the default for any unassigned GetStatus. Values 1 and
/// 2 mark the can-get and already-got states in the same order as FetchState's 1 and 2.
/// </summary>
[ProtoContract(Name=@"GetStatus")]

public enum GetStatus
{
            
  [ProtoEnum(Name=@"get_status_Can_Not_Get", Value=0)]
  get_status_Can_Not_Get = 0,
        
  [ProtoEnum(Name=@"get_status_Can_Get", Value=1)]
  get_status_Can_Get = 1,
        
  [ProtoEnum(Name=@"get_status_Had_Get", Value=2)]
  get_status_Had_Get = 2
}

/// <summary>
/// Each value is an ordinal, not the count in its name. EVERY_DAY_TWENTY_ONE_REWARD is sent as 3,
/// not 21, and EVERY_DAY_ALL_REWARD is 4.
/// </summary>
[ProtoContract(Name=@"EveryDaySignFetchType")]
public enum EveryDaySignFetchType
{
            
  [ProtoEnum(Name=@"EVERY_DAY_FIVE_REWARD", Value=1)]
  EVERY_DAY_FIVE_REWARD = 1,
        
  [ProtoEnum(Name=@"EVERY_DAY_TEN_REWARD", Value=2)]
  EVERY_DAY_TEN_REWARD = 2,
        
  [ProtoEnum(Name=@"EVERY_DAY_TWENTY_ONE_REWARD", Value=3)]
  EVERY_DAY_TWENTY_ONE_REWARD = 3,
        
  [ProtoEnum(Name=@"EVERY_DAY_ALL_REWARD", Value=4)]
  EVERY_DAY_ALL_REWARD = 4
}

/// <summary>
/// Only two sweep modes exist. fb_sweep_type_ten has the value 2, not 10, so the value cannot stand
/// in for the count it names.
/// </summary>
[ProtoContract(Name=@"FBSweepType")]
public enum FBSweepType
{
            
  [ProtoEnum(Name=@"fb_sweep_type_one", Value=1)]
  fb_sweep_type_one = 1,
        
  [ProtoEnum(Name=@"fb_sweep_type_ten", Value=2)]
  fb_sweep_type_ten = 2
}

/// <summary>
/// The two pass states are numbered 1 and 2 with no zero member. A default FBPassType (0) is
/// therefore neither not-passed nor already-passed.
/// </summary>
[ProtoContract(Name=@"FBPassType")]
public enum FBPassType
{
            
  [ProtoEnum(Name=@"fb_not_pass", Value=1)]
  fb_not_pass = 1,
        
  [ProtoEnum(Name=@"fb_already_pass", Value=2)]
  fb_already_pass = 2
}

/// <summary>
/// camp_type_NO is 0, so an unassigned CampType reads as that member. My_Army is 1 and Enemy is 2.
/// </summary>
[ProtoContract(Name=@"CampType")]
public enum CampType
{
            
  [ProtoEnum(Name=@"camp_type_NO", Value=0)]
  camp_type_NO = 0,
        
  [ProtoEnum(Name=@"camp_type_My_Army", Value=1)]
  camp_type_My_Army = 1,
        
  [ProtoEnum(Name=@"camp_type_Enemy", Value=2)]
  camp_type_Enemy = 2
}

/// <summary>
/// The outcome kinds are numbered 1 to 4, with Common first. A DamageType of 0 matches no outcome.
/// </summary>
[ProtoContract(Name=@"DamageType")]
public enum DamageType
{
            
  [ProtoEnum(Name=@"damage_type_Common", Value=1)]
  damage_type_Common = 1,
        
  [ProtoEnum(Name=@"damage_type_Dodge", Value=2)]
  damage_type_Dodge = 2,
        
  [ProtoEnum(Name=@"damage_type_Bash", Value=3)]
  damage_type_Bash = 3,
        
  [ProtoEnum(Name=@"damage_type_Parry", Value=4)]
  damage_type_Parry = 4
}

/// <summary>
/// The kinds are numbered 1 to 3, with Common first. There is no zero member, in line with most
/// types here.
/// </summary>
[ProtoContract(Name=@"FBType")]
public enum FBType
{
            
  [ProtoEnum(Name=@"fb_type_Common", Value=1)]
  fb_type_Common = 1,
        
  [ProtoEnum(Name=@"fb_type_Elite", Value=2)]
  fb_type_Elite = 2,
        
  [ProtoEnum(Name=@"fb_type_Activity", Value=3)]
  fb_type_Activity = 3
}

    
}
