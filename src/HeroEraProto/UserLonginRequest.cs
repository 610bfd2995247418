/*
 * Defines the protobuf-net contract for a login request: two required strings, then optional
 * strings, an int and two enum fields. Each optional member carries a DefaultValue, and
 * protobuf-net writes it only when its value differs from that default, so unset fields add
 * nothing to the message. Unknown field numbers are kept in an extension object and round-trip
 * through decode and encode.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserLonginRequest")]
    public class UserLonginRequest : global::ProtoBuf.IExtensible
    {
        public UserLonginRequest() { }

        /// <summary>
        /// Unlike the optional strings, these two start as null rather than string.Empty and carry
        /// no DefaultValue; being marked required, they are meant to appear on the wire in every
        /// message.
        /// </summary>
        private string _user_name;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string user_name
        {
            get { return _user_name; }
            set { _user_name = value; }
        }
        private string _password;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// Initialising to string.Empty keeps a fresh value equal to DefaultValue(""), so an unset
        /// accountid is omitted from the output. The same pattern holds for fields 4 through 9 and
        /// field 13.
        /// </summary>
        private string _accountid = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string accountid
        {
            get { return _accountid; }
            set { _accountid = value; }
        }
        private string _token = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        private string _phone_ime = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"phone_ime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string phone_ime
        {
            get { return _phone_ime; }
            set { _phone_ime = value; }
        }
        private string _phone_memory = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"phone_memory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string phone_memory
        {
            get { return _phone_memory; }
            set { _phone_memory = value; }
        }
        private string _phone_os_ver = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"phone_os_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string phone_os_ver
        {
            get { return _phone_os_ver; }
            set { _phone_os_ver = value; }
        }
        private string _phone_brand = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"phone_brand", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string phone_brand
        {
            get { return _phone_brand; }
            set { _phone_brand = value; }
        }
        private string _phone_brand_ver = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"phone_brand_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string phone_brand_ver
        {
            get { return _phone_brand_ver; }
            set { _phone_brand_ver = value; }
        }
        /// <summary>
        /// A plat_id of 0 equals the default and is not written. A negative value is encoded as a
        /// ten-byte varint under TwosComplement.
        /// </summary>
        private int _plat_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"plat_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int plat_id
        {
            get { return _plat_id; }
            set { _plat_id = value; }
        }
        /// <summary>
        /// A fresh object holds the enum's zero value. It is skipped on write only if net_owner_NO
        /// is that zero value; otherwise the field is written every time until it is set to
        /// net_owner_NO.
        /// </summary>
        private NetOwner _net_owner;
        [global::System.ComponentModel.DefaultValue(NetOwner.net_owner_NO)]
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"net_owner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetOwner net_owner
        {
            get { return _net_owner; }
            set { _net_owner = value; }
        }
        /// <summary>
        /// Same rule as net_owner, with net_type_0G as the value that is omitted.
        /// </summary>
        private NetType _net_type;
        [global::System.ComponentModel.DefaultValue(NetType.net_type_0G)]
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"net_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetType net_type
        {
            get { return _net_type; }
            set { _net_type = value; }
        }
        /// <summary>
        /// Field 13 follows the optional string pattern: an empty value is not sent, and a decoded
        /// message without field 13 leaves it empty.
        /// </summary>
        private string _chanal_id = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"chanal_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string chanal_id
        {
            get { return _chanal_id; }
            set { _chanal_id = value; }
        }
        /// <summary>
        /// Keeps fields whose numbers this contract does not declare, so a request from a newer
        /// schema can be decoded and re-encoded without losing them. The object is created lazily,
        /// only when asked for with createIfMissing.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
