/*
 * Protocol Buffers request with the same tags 1 and 2 as RequsetFillGemStoneInEquip, an item uid
 * and an index, but with no stone uid. Both members are required.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="RequsetUnFillGemStoneInEquip")]
    public class RequsetUnFillGemStoneInEquip : IExtensible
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

        private int _index;

        /// <summary>
        /// The class accepts any int here. Tag 2 matches the index tag of the fill request, so the
        /// two requests encode an index identically.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
