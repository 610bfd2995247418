/*
 * Protocol Buffers request naming an equipment item uid, an int index and a stone uid, all
 * required. protobuf-net writes them under tags 1 to 3 in every message, so a 0 is sent rather
 * than omitted.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="RequsetFillGemStoneInEquip")]
    public class RequsetFillGemStoneInEquip : IExtensible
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
        /// The class accepts any int here. Which index values are valid is decided by whoever reads
        /// the message.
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

        private long _stone_uid;

        /// <summary>
        /// Held as a long, like item_uid, so both uids share the same 64-bit range and the same
        /// varint encoding.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="stone_uid", DataFormat=DataFormat.TwosComplement)]
        public long stone_uid
        {
            get
            {
                return this._stone_uid;
            }
            set
            {
                this._stone_uid = value;
            }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
