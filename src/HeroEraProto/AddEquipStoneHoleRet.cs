/*
 * Protocol Buffers reply holding the equipment uid as field 1 and an int result as field 2. The
 * uid uses the same tag and encoding as in AddEquipStoneHole.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="AddEquipStoneHoleRet")]
    public class AddEquipStoneHoleRet : IExtensible
    {

        private long _equip_uid;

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

        private int _is_success;

        /// <summary>
        /// A plain int rather than a bool, so values other than 0 and 1 can be carried. Being
        /// required, it is written even when 0.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="is_success", DataFormat=DataFormat.TwosComplement)]
        public int is_success
        {
            get
            {
                return this._is_success;
            }
            set
            {
                this._is_success = value;
            }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Extensible.GetExtensionObject creates the holder lazily, only when createIfMissing is
        /// true. The holder keeps unknown fields read from the wire so they are written back out.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
