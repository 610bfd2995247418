/*
 * Protocol Buffers message holding an item uid, an index and a stone id. All three are required
 * and written as tags 1 to 3 on every serialize.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="UpdateGemStoneInfoInEquip")]
    public class UpdateGemStoneInfoInEquip : IExtensible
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
        /// The class accepts any int here. Tag 2 matches the index tag in the fill, unfill and
        /// level-up requests.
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

        private int _stone_id;

        /// <summary>
        /// An int, unlike the long uid fields, so it cannot carry a value outside the 32-bit range.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="stone_id", DataFormat=DataFormat.TwosComplement)]
        public int stone_id
        {
            get
            {
                return this._stone_id;
            }
            set
            {
                this._stone_id = value;
            }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
