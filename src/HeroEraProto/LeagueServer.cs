/*
 * Protocol Buffers contracts for league messages, serialized with protobuf-net: a login request,
 * its reply, a create reply, a single-value update, and the LeagueBasicInfo record that the login
 * reply can embed as field 3. Required members are always written. The optional ints of
 * LeagueBasicInfo pair IsRequired=false with a DefaultValue of 0, so a 0 is left off the wire and
 * a reader that finds the field absent also gets 0; a sent 0 and a missing value therefore look
 * the same. Every type keeps an extension object, so fields it does not know survive a read and
 * rewrite.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
    /// <summary>
    /// Only league_name (tag 1) is required; the other 26 members are optional ints with tags 2 to
    /// 27. A new member needs a tag above 27, because reusing a tag would make older peers read the
    /// new value as the old field.
    /// </summary>
    [Serializable, ProtoContract(Name="LeagueBasicInfo")]
    public class LeagueBasicInfo : IExtensible
    {

        private string _league_name;
        /// <summary>
        /// Written as length-prefixed UTF-8 bytes. Being required, it is emitted on every
        /// serialize.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="league_name", DataFormat=DataFormat.Default)]
        public string league_name
        {
            get { return this._league_name; }
            set { this._league_name = value; }
        }  

        /// <summary>
        /// The field initializer and the DefaultValue attribute must stay equal. protobuf-net skips
        /// the value when it matches the attribute, and the reader then keeps the initializer. For
        /// example, with an initializer of 5, a league_id of 0 would be skipped on write and read
        /// back as 5.
        /// </summary>
        private int  _league_id = default(int);
        [ProtoMember(2, IsRequired = false, Name="league_id", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int league_id
        {
            get { return this._league_id; }
            set { this._league_id = value; }
        }

        private int  _league_level = default(int);
        [ProtoMember(3, IsRequired = false, Name="league_level", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int league_level
        {
            get { return this._league_level; }
            set { this._league_level = value; }
        }

        private int  _prestige = default(int);
        [ProtoMember(4, IsRequired = false, Name="prestige", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int prestige
        {
            get { return this._prestige; }
            set { this._prestige = value; }
        }

        /// <summary>
        /// A TwosComplement int32 is a varint: values from 0 to 127 take one byte, while a negative
        /// value such as -1 takes ten.
        /// </summary>
        private int  _gold = default(int);
        [ProtoMember(5, IsRequired = false, Name="gold", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int gold
        {
            get { return this._gold; }
            set { this._gold = value; }
        }

        private int  _pve_energy = default(int);
        [ProtoMember(6, IsRequired = false, Name="pve_energy", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pve_energy
        {
            get { return this._pve_energy; }
            set { this._pve_energy = value; }
        }

        private int  _pvp_energy = default(int);
        [ProtoMember(7, IsRequired = false, Name="pvp_energy", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pvp_energy
        {
            get { return this._pvp_energy; }
            set { this._pvp_energy = value; }
        }

        private int  _first_strike = default(int);
        [ProtoMember(8, IsRequired = false, Name="first_strike", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int first_strike
        {
            get { return this._first_strike; }
            set { this._first_strike = value; }
        }

        private int  _title = default(int);
        [ProtoMember(9, IsRequired = false, Name="title", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        private int  _faction_id = default(int);
        [ProtoMember(10, IsRequired = false, Name="faction_id", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int faction_id
        {
            get { return this._faction_id; }
            set { this._faction_id = value; }
        }

        private int  _contribution = default(int);
        [ProtoMember(11, IsRequired = false, Name="contribution", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int contribution
        {
            get { return this._contribution; }
            set { this._contribution = value; }
        }

        private int  _vip_level = default(int);
        [ProtoMember(12, IsRequired = false, Name="vip_level", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int vip_level
        {
            get { return this._vip_level; }
            set { this._vip_level = value; }
        }

        private int  _vip_exp = default(int);
        [ProtoMember(13, IsRequired = false, Name="vip_exp", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int vip_exp
        {
            get { return this._vip_exp; }
            set { this._vip_exp = value; }
        }

        private int  _pay_diamond = default(int);
        [ProtoMember(14, IsRequired = false, Name="pay_diamond", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pay_diamond
        {
            get { return this._pay_diamond; }
            set { this._pay_diamond = value; }
        }

        private int  _diamond = default(int);
        [ProtoMember(15, IsRequired = false, Name="diamond", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int diamond
        {
            get { return this._diamond; }
            set { this._diamond = value; }
        }

        /// <summary>
        /// Stored in a 32-bit int, so the largest value that can travel is 2147483647; a larger
        /// figure cannot be carried in this field.
        /// </summary>
        private int  _pve_cd_time = default(int);
        [ProtoMember(16, IsRequired = false, Name="pve_cd_time", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pve_cd_time
        {
            get { return this._pve_cd_time; }
            set { this._pve_cd_time = value; }
        }

        private int  _pvp_cd_time = default(int);
        [ProtoMember(17, IsRequired = false, Name="pvp_cd_time", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pvp_cd_time
        {
            get { return this._pvp_cd_time; }
            set { this._pvp_cd_time = value; }
        }

        private int  _max_hero_number = default(int);
        [ProtoMember(18, IsRequired = false, Name="max_hero_number", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int max_hero_number
        {
            get { return this._max_hero_number; }
            set { this._max_hero_number = value; }
        }

        private int  _max_friend_number = default(int);
        [ProtoMember(19, IsRequired = false, Name="max_friend_number", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int max_friend_number
        {
            get { return this._max_friend_number; }
            set { this._max_friend_number = value; }
        }

        private int  _max_enemy_number = default(int);
        [ProtoMember(20, IsRequired = false, Name="max_enemy_number", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int max_enemy_number
        {
            get { return this._max_enemy_number; }
            set { this._max_enemy_number = value; }
        }

        private int  _max_black_list_number = default(int);
        [ProtoMember(21, IsRequired = false, Name="max_black_list_number", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int max_black_list_number
        {
            get { return this._max_black_list_number; }
            set { this._max_black_list_number = value; }
        }

        private int  _title_level = default(int);
        [ProtoMember(22, IsRequired = false, Name="title_level", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int title_level
        {
            get { return this._title_level; }
            set { this._title_level = value; }
        }

        private int  _league_icon = default(int);
        [ProtoMember(23, IsRequired = false, Name="league_icon", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int league_icon
        {
            get { return this._league_icon; }
            set { this._league_icon = value; }
        }

        private int  _freevip_lev = default(int);
        [ProtoMember(24, IsRequired = false, Name="freevip_lev", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int freevip_lev
        {
            get { return this._freevip_lev; }
            set { this._freevip_lev = value; }
        }

        /// <summary>
        /// Same 32-bit limit as the other ints. The unit of this value is not fixed anywhere in
        /// this type.
        /// </summary>
        private int  _freevip_endtime = default(int);
        [ProtoMember(25, IsRequired = false, Name="freevip_endtime", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int freevip_endtime
        {
            get { return this._freevip_endtime; }
            set { this._freevip_endtime = value; }
        }

        private int  _mouthvip_endtime = default(int);
        [ProtoMember(26, IsRequired = false, Name="mouthvip_endtime", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int mouthvip_endtime
        {
            get { return this._mouthvip_endtime; }
            set { this._mouthvip_endtime = value; }
        }

        private int  _gm_level = default(int);
        [ProtoMember(27, IsRequired = false, Name="gm_level", DataFormat=DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int gm_level
        {
            get { return this._gm_level; }
            set { this._gm_level = value; }
        }

        /// <summary>
        /// Extensible.GetExtensionObject creates the holder lazily, only when createIfMissing is
        /// true. It keeps unknown fields read from the wire, for example from a peer that uses tag
        /// 28, so they are written back on the next serialize.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a LeagueInfoType selector with one int, so each message changes a single quantity.
    /// Several changes need one message each. Both members are required and are written even when
    /// the value is 0.
    /// </summary>
    [Serializable, ProtoContract(Name="UpdateLeagueInfo")]
    public class UpdateLeagueInfo : IExtensible
    {
        private LeagueInfoType _type_id;
        /// <summary>
        /// An enum member goes on the wire as the varint of its underlying integer. Renumbering
        /// LeagueInfoType entries therefore changes what peers receive, while renaming them does
        /// not.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="type_id", DataFormat=DataFormat.TwosComplement)]
        public LeagueInfoType type_id
        {
            get { return this._type_id; }
            set { this._type_id = value; }
        }

        private int _value;
        [ProtoMember(2, IsRequired = true, Name="value", DataFormat=DataFormat.TwosComplement)]
        public int value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }

    /// <summary>
    /// All four members are required, so each one is written on every serialize, including a
    /// user_id or random_key of 0.
    /// </summary>
    [Serializable, ProtoContract(Name="LeagueLoginRequest")]
    public class LeagueLoginRequest : IExtensible
    {

        private string _user_name;
        [ProtoMember(1, IsRequired = true, Name="user_name", DataFormat=DataFormat.Default)]
        public string user_name
        {
            get { return this._user_name; }
            set { this._user_name = value; }
        }  

        private string _password;
        /// <summary>
        /// Encoded exactly like user_name, as a length-prefixed UTF-8 string under its own tag 2.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="password", DataFormat=DataFormat.Default)]
        public string password
        {
            get { return this._password; }
            set { this._password = value; }
        }

        private int _user_id;
        [ProtoMember(3, IsRequired = true, Name="user_id", DataFormat=DataFormat.TwosComplement)]
        public int user_id
        {
            get { return this._user_id; }
            set { this._user_id = value; }
        }

        private long _random_key;
        /// <summary>
        /// A 64-bit TwosComplement value, so the whole long range can travel; a negative key takes
        /// ten bytes.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name="random_key", DataFormat=DataFormat.TwosComplement)]
        public long random_key
        {
            get { return this._random_key; }
            set { this._random_key = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }

    /// <summary>
    /// retcode and if_have_league are always written. league_basic_info appears only when the
    /// sender set it to a non-null object.
    /// </summary>
    [Serializable, ProtoContract(Name="LeagueLoginReturn")]
    public class LeagueLoginReturn : IExtensible
    {

        private int _retcode;
        /// <summary>
        /// The meaning of each value is not defined in this type. A 0 is still written because the
        /// member is required.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }  

        private bool _if_have_league;
        /// <summary>
        /// DataFormat.Default for a bool is a one-byte varint holding 0 or 1.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="if_have_league", DataFormat=DataFormat.Default)]
        public bool if_have_league
        {
            get { return this._if_have_league; }
            set { this._if_have_league = value; }
        }

        /// <summary>
        /// Null until it is set or read from the wire, and a null member is skipped on write. A
        /// reader must therefore test it for null before use, because nothing in this class ties it
        /// to if_have_league. The null DefaultValue matches the null initializer.
        /// </summary>
        private LeagueBasicInfo _league_basic_info = default(LeagueBasicInfo);
        [ProtoMember(3, IsRequired = false, Name="league_basic_info", DataFormat=DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public LeagueBasicInfo league_basic_info
        {
            get { return this._league_basic_info; }
            set { this._league_basic_info = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds only a required result code, which is written even when it is 0.
    /// </summary>
    [Serializable, ProtoContract(Name="CreateLeagueReturn")]
    public class CreateLeagueReturn : IExtensible
    {

        private int _retcode;
        [ProtoMember(1, IsRequired = true, Name="retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }  

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
