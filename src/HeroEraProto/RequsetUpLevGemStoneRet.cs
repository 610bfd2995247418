/*
 * Protocol Buffers reply that returns the item uid as tag 1 alongside an int result as tag 2. Both
 * members are required.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="RequsetUpLevGemStoneRet")]
    public class RequsetUpLevGemStoneRet : IExtensible
    {

        private long _item_uid;

        [ProtoMember(1, IsRequired=true, Name="item_uid", DataFormat=DataFormat.TwosComplement)]
        public long item_uid
        {
            get
            {
                return this._item_uid;
            }
            set
            {
                this._item_uid = value;
            }
        }

        private int _is_seccuss;

        /// <summary>
        /// Unlike RequsetUpLevGemStoneInEquip_Ret, the result here sits at tag 2, because tag 1 is
        /// taken by item_uid. A peer that decodes the wrong reply type would read the uid as the
        /// result.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="is_seccuss", DataFormat=DataFormat.TwosComplement)]
        public int is_seccuss
        {
            get
            {
                return this._is_seccuss;
            }
            set
            {
                this._is_seccuss = value;
            }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
