/*
 * Defines protobuf-net message contracts for mail. MailSystem holds one mail's integer header
 * fields, optional content and a repeated list of MailAttach entries. MailListStoC groups a
 * mail_type with repeated MailSystem and MailPlayer entries. The ProtoMember attributes alone
 * drive serialization, so the field numbers, not the property names, fix the wire layout. Both
 * classes keep unknown fields in an extension object, so data from a newer schema survives a
 * decode and re-encode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailSystem")]
    public class MailSystem : global::ProtoBuf.IExtensible
    {
        public MailSystem() { }

        /// <summary>
        /// Required fields are written on every serialize, even when the value is 0. TwosComplement
        /// is a plain varint, so a negative id costs ten bytes on the wire.
        /// </summary>
        private int _mail_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mail_id
        {
            get { return _mail_id; }
            set { _mail_id = value; }
        }
        private int _mail_type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"mail_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mail_type
        {
            get { return _mail_type; }
            set { _mail_type = value; }
        }
        private int _sender_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"sender_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int sender_id
        {
            get { return _sender_id; }
            set { _sender_id = value; }
        }
        private int _title;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int title
        {
            get { return _title; }
            set { _title = value; }
        }
        private int _create_time;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }
        /// <summary>
        /// is_read is an int rather than a bool, so any integer passes through unchanged; nothing
        /// here gives particular values a meaning.
        /// </summary>
        private int _is_read;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"is_read", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int is_read
        {
            get { return _is_read; }
            set { _is_read = value; }
        }
        /// <summary>
        /// This field is optional with DefaultValue 0, so protobuf-net omits it when it equals 0
        /// and a receiver cannot tell an explicit 0 from an absent field.
        /// </summary>
        private int _content_id;
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"content_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int content_id
        {
            get { return _content_id; }
            set { _content_id = value; }
        }
        /// <summary>
        /// Starting at string.Empty matches DefaultValue(""), so a fresh object writes no content
        /// field, and an empty string assigned later is omitted the same way.
        /// </summary>
        private string _content = string.Empty;
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        /// <summary>
        /// The list is read-only: deserializing appends decoded items to this existing instance
        /// instead of replacing it, and an empty list writes nothing. Callers add items to it
        /// rather than assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MailAttach> _mail_attach = new global::System.Collections.Generic.List<MailAttach>();
        [global::ProtoBuf.ProtoMember(9, Name = @"mail_attach", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MailAttach> mail_attach
        {
            get { return _mail_attach; }
        }

        /// <summary>
        /// Holds fields whose numbers this contract does not declare; GetExtensionObject creates it
        /// lazily, and only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MailListStoC")]
    public class MailListStoC : global::ProtoBuf.IExtensible
    {
        public MailListStoC() { }

        private int _mail_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"mail_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mail_type
        {
            get { return _mail_type; }
            set { _mail_type = value; }
        }
        /// <summary>
        /// Fields 2 and 3 are independent repeated fields, so either or both may be empty in a
        /// given message, and each decodes by appending to its own list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MailSystem> _mail_system = new global::System.Collections.Generic.List<MailSystem>();
        [global::ProtoBuf.ProtoMember(2, Name = @"mail_system", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MailSystem> mail_system
        {
            get { return _mail_system; }
        }

        private readonly global::System.Collections.Generic.List<MailPlayer> _mail_player = new global::System.Collections.Generic.List<MailPlayer>();
        [global::ProtoBuf.ProtoMember(3, Name = @"mail_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MailPlayer> mail_player
        {
            get { return _mail_player; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
