/*
 * Protocol Buffers message, serialized with protobuf-net, that carries a single equipment uid as
 * field 1. Any other fields found on the wire are kept in the extension object, so they survive a
 * read and rewrite.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="AddEquipStoneHole")]
    public class AddEquipStoneHole : IExtensible
    {

        private long _equip_uid;

        /// <summary>
        /// Required, so protobuf-net writes it even when it is 0. TwosComplement is a plain varint,
        /// so a negative uid takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="equip_uid", DataFormat=DataFormat.TwosComplement)]
        public long equip_uid
        {
            get
            {
                return this._equip_uid;
            }
            set
            {
                this._equip_uid = value;
            }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
