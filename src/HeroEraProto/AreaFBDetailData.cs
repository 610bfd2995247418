/*
 * Declares the protobuf-net message contracts for area instances ("FB"): area progress lists, one
 * area's detail, battle start, result and quit, card-style reward draws, and purchases of elite
 * counts and PVE energy. Most operations come as a Request type, which carries identifiers such as
 * fb_type, area_fb_id and fb_id, paired by name with a Return type, which carries a retcode and
 * any payload. Nested messages form a tree: AreaFBDataReturn holds ActivityAreaFBProp entries,
 * AreaFBDetailDataReturn wraps an AreaFBDetailProp, and every reward list holds PokerItem pairs.
 * Each class keeps an IExtension object, so fields with tags it does not declare are kept through
 * a read and write back out on re-serialization.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace HeroEraProto
{
    /// <summary>
    /// Detail of one area: its id, the FBProp entries for its sub-instances, and an optional
    /// first-winner record. It is sent wrapped in AreaFBDetailDataReturn.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "AreaFBDetailProp")]
    [Serializable]
    public class AreaFBDetailProp : IExtensible
    {
        /// <summary>
        /// Tag 1 is required, so protobuf-net writes it even when it is zero. TwosComplement
        /// encodes the int as a plain varint, so a negative id takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int area_fb_id
        {
            get { return this._area_fb_id; }
            set { this._area_fb_id = value; }
        }
        /// <summary>
        /// Getter-only list: protobuf-net appends decoded items to the list created at
        /// construction. The list is never null, it is empty when no tag-2 entries arrive, and
        /// callers add to it instead of assigning a new list.
        /// </summary>
        [ProtoMember(2, Name = "fb", DataFormat=DataFormat.Default)]
        public List<FBProp> fb
        {
            get { return this._fb; }
        }
        /// <summary>
        /// Optional nested message: with DefaultValue(null) a null winner is not written. A message
        /// without tag 3 leaves the property null, so readers must check it before dereferencing.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "first_winner", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public FirstWinnerInfo first_winner
        {
            get { return this._first_winner; }
            set { this._first_winner = value; }
        }
        /// <summary>
        /// Readonly, so the list the serializer fills is always the same instance the fb getter
        /// returns.
        /// </summary>
        private readonly List<FBProp> _fb = new List<FBProp>();
        private int _area_fb_id;
        private FirstWinnerInfo _first_winner;
        /// <summary>
        /// Holds fields whose tags this contract does not declare. Extensible.GetExtensionObject
        /// creates it lazily, only when createIfMissing is true, and protobuf-net writes its
        /// contents back out so unknown data is not lost on a round trip.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so the method stays off the class's public surface and
        /// protobuf-net reaches it only through IExtensible; every other class here repeats this
        /// pattern.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject,createIfMissing);
        }
    }
    /// <summary>
    /// State of one activity area, as listed in AreaFBDataReturn.activity_area_fb: its sub-instance
    /// list plus a pass flag, a reward step and an entry count.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "ActivityAreaFBProp")]
    [Serializable]
    public class ActivityAreaFBProp : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int area_fb_id
        {
            get { return this._area_fb_id; }
            set { this._area_fb_id = value; }
        }
        /// <summary>
        /// Same FBProp element type as AreaFBDetailProp.fb, and filled in place the same way, so
        /// code that walks one area's sub-instances can read either list.
        /// </summary>
        [ProtoMember(2, Name = "fb_data", DataFormat=DataFormat.Default)]
        public List<FBProp> fb_data
        {
            get { return this._fb_data; }
        }
        /// <summary>
        /// Required int rather than bool, so it is always written, zero included; the contract
        /// itself does not fix which values mean passed.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "is_pass", DataFormat=DataFormat.TwosComplement)]
        public int is_pass
        {
            get { return this._is_pass; }
            set { this._is_pass = value; }
        }
        /// <summary>
        /// DefaultValue(0) matches the field's implicit zero, so a zero step is omitted on write
        /// and an absent tag reads back as zero. A receiver cannot tell an explicit zero from a
        /// value that was never sent.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(4, IsRequired = false, Name = "reward_step", DataFormat=DataFormat.TwosComplement)]
        public int reward_step
        {
            get { return this._reward_step; }
            set { this._reward_step = value; }
        }
        /// <summary>
        /// Same omission rule as reward_step: an entry count of zero produces no bytes on the wire.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = "area_enter_num", DataFormat=DataFormat.TwosComplement)]
        public int area_enter_num
        {
            get { return this._area_enter_num; }
            set { this._area_enter_num = value; }
        }
        private readonly List<FBProp> _fb_data = new List<FBProp>();
        private int _area_fb_id;
        private int _is_pass;
        private int _reward_step;
        private int _area_enter_num;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// One league entry shown in an invitation: a required league id plus optional display data for
    /// the league (name, level, icon) and for a hero (template, level, quality).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "InviteObject")]
    [Serializable]
    public class InviteObject : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "league_id", DataFormat=DataFormat.TwosComplement)]
        public int league_id
        {
            get { return this._league_id; }
            set { this._league_id = value; }
        }
        /// <summary>
        /// The field initializer equals the DefaultValue, so a name left unset is not written and
        /// reads back as that same default string rather than null.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "league_name", DataFormat=DataFormat.Default)]
        public string league_name
        {
            get { return this._league_name; }
            set { this._league_name = value; }
        }
        /// <summary>
        /// Each optional int from here on uses DefaultValue(0), so zero values are never written.
        /// For example, an entry with only league_id set serializes to tag 1 alone.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(3, IsRequired = false, Name = "league_level", DataFormat=DataFormat.TwosComplement)]
        public int league_level
        {
            get { return this._league_level; }
            set { this._league_level = value; }
        }
        [DefaultValue(0)]
        [ProtoMember(4, IsRequired = false, Name = "hero_template", DataFormat=DataFormat.TwosComplement)]
        public int hero_template
        {
            get { return this._hero_template; }
            set { this._hero_template = value; }
        }
        [DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = "hero_level", DataFormat=DataFormat.TwosComplement)]
        public int hero_level
        {
            get { return this._hero_level; }
            set { this._hero_level = value; }
        }
        [DefaultValue(0)]
        [ProtoMember(6, IsRequired = false, Name = "hero_quality", DataFormat=DataFormat.TwosComplement)]
        public int hero_quality
        {
            get { return this._hero_quality; }
            set { this._hero_quality = value; }
        }
        [DefaultValue(0)]
        [ProtoMember(7, IsRequired = false, Name = "league_icon", DataFormat=DataFormat.TwosComplement)]
        public int league_icon
        {
            get { return this._league_icon; }
            set { this._league_icon = value; }
        }
        /// <summary>
        /// The explicit default(int) initializers behave exactly like having no initializer: every
        /// int starts at zero, which matches its DefaultValue(0).
        /// </summary>
        private int _league_id = default(int);
        private string _league_name = "";
        private int _league_level;
        private int _hero_template;
        private int _hero_level = default(int);
        private int _hero_quality = default(int);
        private int _league_icon = default(int);
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Item id and count pair used by every reward list in this file: sweep rewards, battle drops,
    /// the draw list and the single draw result.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "PokerItem")]
    [Serializable]
    public class PokerItem : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "item_id", DataFormat=DataFormat.TwosComplement)]
        public int item_id
        {
            get { return this._item_id; }
            set { this._item_id = value; }
        }
        /// <summary>
        /// Also required, so a count of zero is still written, unlike the optional ints elsewhere.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "num", DataFormat=DataFormat.TwosComplement)]
        public int num
        {
            get { return this._num; }
            set { this._num = value; }
        }
        private int _item_id;
        private int _num;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Wraps the sweep rewards as a repeated PokerItem under tag 1; an empty list writes no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "FBSweepRewardInfo")]
    [Serializable]
    public class FBSweepRewardInfo : IExtensible
    {
        [ProtoMember(1, Name = "fb_sweep_reward", DataFormat=DataFormat.Default)]
        public List<PokerItem> fb_sweep_reward
        {
            get { return this._fb_sweep_reward; }
        }
        private readonly List<PokerItem> _fb_sweep_reward = new List<PokerItem>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Has no fields, so it serializes to an empty payload; the message type alone is the request,
    /// paired by name with AreaFBDataReturn.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "AreaFBDataRequest")]
    [Serializable]
    public class AreaFBDataRequest : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Progress summary: the last won area and sub-instance ids for the common and elite tracks,
    /// plus one ActivityAreaFBProp per activity area.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "AreaFBDataReturn")]
    [Serializable]
    public class AreaFBDataReturn : IExtensible
    {
        /// <summary>
        /// The four ids form two area/sub-instance pairs, one pair for common and one for elite.
        /// All four are required, so a value is sent for each track even when it is zero, and the
        /// contract does not say which value means no win yet.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "last_win_common_area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int last_win_common_area_fb_id
        {
            get { return this._last_win_common_area_fb_id; }
            set { this._last_win_common_area_fb_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = "last_win_common_son_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int last_win_common_son_fb_id
        {
            get { return this._last_win_common_son_fb_id; }
            set { this._last_win_common_son_fb_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = "last_win_elite_area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int last_win_elite_area_fb_id
        {
            get { return this._last_win_elite_area_fb_id; }
            set { this._last_win_elite_area_fb_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = "last_win_elite_son_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int last_win_elite_son_fb_id
        {
            get { return this._last_win_elite_son_fb_id; }
            set { this._last_win_elite_son_fb_id = value; }
        }
        /// <summary>
        /// Filled in place by the serializer. Entries keep wire order, and nothing here
        /// deduplicates them by area_fb_id.
        /// </summary>
        [ProtoMember(5, Name = "activity_area_fb", DataFormat=DataFormat.Default)]
        public List<ActivityAreaFBProp> activity_area_fb
        {
            get { return this._activity_area_fb; }
        }
        private readonly List<ActivityAreaFBProp> _activity_area_fb = new List<ActivityAreaFBProp>();
        private int _last_win_common_area_fb_id;
        private int _last_win_common_son_fb_id;
        private int _last_win_elite_area_fb_id;
        private int _last_win_elite_son_fb_id;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// fb_type and area_fb_id together select the area whose detail is requested; both are
    /// required, so both are always written.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "AreaFBDetailDataRequest")]
    [Serializable]
    public class AreaFBDetailDataRequest : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "fb_type", DataFormat=DataFormat.TwosComplement)]
        public FBType fb_type
        {
            get { return this._fb_type; }
            set { this._fb_type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = "area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int area_fb_id
        {
            get { return this._area_fb_id; }
            set { this._area_fb_id = value; }
        }
        private FBType _fb_type;
        private int _area_fb_id;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Reply carrying the detail of the area chosen by AreaFBDetailDataRequest.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "AreaFBDetailDataReturn")]
    [Serializable]
    public class AreaFBDetailDataReturn : IExtensible
    {
        /// <summary>
        /// Decoding matches on tag 1; the Name string is only the schema-level field name and has
        /// no effect on binary decoding.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "area_fb_detial", DataFormat=DataFormat.Default)]
        public AreaFBDetailProp area_fb_detial
        {
            get { return this._area_fb_detial; }
            set { this._area_fb_detial = value; }
        }
        private AreaFBDetailProp _area_fb_detial;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Names one battle by the triple of track (FBType), area id and sub-instance id. The same
    /// triple appears in UnFinishedFBBattleInfo and, as optional ints, in FBBattleResult.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "FBBattleRequest")]
    [Serializable]
    public class FBBattleRequest : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "fb_type", DataFormat=DataFormat.TwosComplement)]
        public FBType fb_type
        {
            get { return this._fb_type; }
            set { this._fb_type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = "area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int area_fb_id
        {
            get { return this._area_fb_id; }
            set { this._area_fb_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = "fb_id", DataFormat=DataFormat.TwosComplement)]
        public int fb_id
        {
            get { return this._fb_id; }
            set { this._fb_id = value; }
        }
        private FBType _fb_type;
        private int _area_fb_id;
        private int _fb_id;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Carries only a status code; outcome data such as stars and dropped items is held by
    /// FBBattleResult instead.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "FBBattleReturn")]
    [Serializable]
    public class FBBattleReturn : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }
        private int _retcode;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// First-winner record for one area and track. Here first_winner is marked required, whereas
    /// AreaFBDetailProp declares the same type optional with a null default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "UpdateAreaFBAllStarInfo")]
    [Serializable]
    public class UpdateAreaFBAllStarInfo : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "fb_type", DataFormat=DataFormat.TwosComplement)]
        public FBType fb_type
        {
            get { return this._fb_type; }
            set { this._fb_type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = "area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int area_fb_id
        {
            get { return this._area_fb_id; }
            set { this._area_fb_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = "first_winner", DataFormat=DataFormat.Default)]
        public FirstWinnerInfo first_winner
        {
            get { return this._first_winner; }
            set { this._first_winner = value; }
        }
        private FBType _fb_type;
        private int _area_fb_id;
        private FirstWinnerInfo _first_winner;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Identifies the league entry to invite by the same id used in InviteObject.league_id.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "InviteFriendRequest")]
    [Serializable]
    public class InviteFriendRequest : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "league_id", DataFormat=DataFormat.TwosComplement)]
        public int league_id
        {
            get { return this._league_id; }
            set { this._league_id = value; }
        }
        private int _league_id;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Status of an invite, with an optional index and flag beside the required retcode.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "InviteFriendReturn")]
    [Serializable]
    public class InviteFriendReturn : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }
        /// <summary>
        /// Zero is not written under the DefaultValue(0) rule, so an index of zero and an absent
        /// index decode identically.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = "index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return this._index; }
            set { this._index = value; }
        }
        /// <summary>
        /// Optional bool whose default is false, so only true is written; a reader sees false
        /// whenever tag 3 is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "final_skill_flag", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool final_skill_flag
        {
            get { return this._final_skill_flag; }
            set { this._final_skill_flag = value; }
        }
        private int _retcode;
        private int _index = default(int);
        private bool _final_skill_flag = default(bool);
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Outcome of a battle: status, the battle's identifying triple, star count, dropped items and
    /// a fight result code.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "FBBattleResult")]
    [Serializable]
    public class FBBattleResult : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }
        /// <summary>
        /// Declared as a plain int here, unlike the FBType enum in the requests, so comparing it
        /// with an FBType value needs a cast.
        /// </summary>
        [DefaultValue(0)]
        [ProtoMember(2, IsRequired = false, Name = "fb_type", DataFormat=DataFormat.TwosComplement)]
        public int fb_type
        {
            get { return this._fb_type; }
            set { this._fb_type = value; }
        }
        [DefaultValue(0)]
        [ProtoMember(3, IsRequired = false, Name = "area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int area_fb_id
        {
            get { return this._area_fb_id; }
            set { this._area_fb_id = value; }
        }
        [DefaultValue(0)]
        [ProtoMember(4, IsRequired = false, Name = "fb_id", DataFormat=DataFormat.TwosComplement)]
        public int fb_id
        {
            get { return this._fb_id; }
            set { this._fb_id = value; }
        }
        [DefaultValue(0)]
        [ProtoMember(5, IsRequired = false, Name = "star", DataFormat=DataFormat.TwosComplement)]
        public int star
        {
            get { return this._star; }
            set { this._star = value; }
        }
        /// <summary>
        /// Dropped items, appended by the serializer into the readonly list; empty when no tag-6
        /// entries arrive.
        /// </summary>
        [ProtoMember(6, Name = "item", DataFormat=DataFormat.Default)]
        public List<PokerItem> item
        {
            get { return this._item; }
        }
        private int _retcode;
        private int _fb_type = default(int);
        private int _area_fb_id = default(int);
        private int _fb_id = default(int);
        /// <summary>
        /// The battle's result code (100: won without loss).
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = "fight_result", DataFormat=DataFormat.TwosComplement)]
        public int fight_result
        {
            get { return this._fight_result; }
            set { this._fight_result = value; }
        }
        /// <summary>
        /// These fields sit after fight_result's property, but protobuf-net writes members in
        /// tag-number order, not in declaration order.
        /// </summary>
        private int _star = default(int);
        private readonly List<PokerItem> _item = new List<PokerItem>();
        private int _fight_result = default(int);
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// The set of PokerItem entries offered by a card-style reward; repeated under tag 1 and filled
    /// in place.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "FBPokerRewardList")]
    [Serializable]
    public class FBPokerRewardList : IExtensible
    {
        [ProtoMember(1, Name = "item", DataFormat=DataFormat.Default)]
        public List<PokerItem> item
        {
            get { return this._item; }
        }
        private readonly List<PokerItem> _item = new List<PokerItem>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Empty request: it serializes to zero bytes and is paired by name with OpenAPokerReturn.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "OpenAPokerRequest")]
    [Serializable]
    public class OpenAPokerRequest : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Result of opening one card: a required status and at most one PokerItem.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "OpenAPokerReturn")]
    [Serializable]
    public class OpenAPokerReturn : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }
        /// <summary>
        /// Optional single item with a null default: when tag 2 is absent the property stays null,
        /// so readers check it before reading item_id or num.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "item", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PokerItem item
        {
            get { return this._item; }
            set { this._item = value; }
        }
        private int _retcode;
        private PokerItem _item = default(PokerItem);
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Empty request: it serializes to zero bytes and is paired by name with
    /// ClosePokerRewardReturn.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "ClosePokerRewardRequest")]
    [Serializable]
    public class ClosePokerRewardRequest : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Status-only reply to ClosePokerRewardRequest.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "ClosePokerRewardReturn")]
    [Serializable]
    public class ClosePokerRewardReturn : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }
        private int _retcode;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Same track, area and sub-instance triple as FBBattleRequest, all required, naming a battle
    /// that has not finished.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "UnFinishedFBBattleInfo")]
    [Serializable]
    public class UnFinishedFBBattleInfo : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "fb_type", DataFormat=DataFormat.TwosComplement)]
        public FBType fb_type
        {
            get { return this._fb_type; }
            set { this._fb_type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = "area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int area_fb_id
        {
            get { return this._area_fb_id; }
            set { this._area_fb_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = "fb_id", DataFormat=DataFormat.TwosComplement)]
        public int fb_id
        {
            get { return this._fb_id; }
            set { this._fb_id = value; }
        }
        private FBType _fb_type;
        private int _area_fb_id;
        private int _fb_id;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Has no fields, so the message type alone is the signal; it has no Request or Return
    /// counterpart in this file.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "ResetAllEliteFBCount")]
    [Serializable]
    public class ResetAllEliteFBCount : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Names one elite sub-instance by area and sub-instance id only; unlike the other battle
    /// messages it carries no fb_type field.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "BuyEliteFBCountRequest")]
    [Serializable]
    public class BuyEliteFBCountRequest : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "area_fb_id", DataFormat=DataFormat.TwosComplement)]
        public int area_fb_id
        {
            get { return this._area_fb_id; }
            set { this._area_fb_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = "fb_id", DataFormat=DataFormat.TwosComplement)]
        public int fb_id
        {
            get { return this._fb_id; }
            set { this._fb_id = value; }
        }
        private int _area_fb_id;
        private int _fb_id;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Status-only reply to BuyEliteFBCountRequest.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "BuyEliteFBCountReturn")]
    [Serializable]
    public class BuyEliteFBCountReturn : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }
        private int _retcode;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Empty request: it serializes to zero bytes and is paired by name with BuyPVEEnergyReturn.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "BuyPVEEnergyRequest")]
    [Serializable]
    public class BuyPVEEnergyRequest : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Status-only reply to BuyPVEEnergyRequest.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "BuyPVEEnergyReturn")]
    [Serializable]
    public class BuyPVEEnergyReturn : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }
        private int _retcode;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Empty request: it names no battle, so it carries no identifying triple on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "QuitFBBattleRequest")]
    [Serializable]
    public class QuitFBBattleRequest : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    /// <summary>
    /// Status-only reply to QuitFBBattleRequest.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = "QuitFBBattleReturn")]
    [Serializable]
    public class QuitFBBattleReturn : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "retcode", DataFormat=DataFormat.TwosComplement)]
        public int retcode
        {
            get { return this._retcode; }
            set { this._retcode = value; }
        }
        private int _retcode;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
