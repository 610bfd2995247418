/*
 * Protocol Buffers request holding an item uid, an index and a repeated list of StoneItemArr. The
 * first two members are required; the list is written only when it has elements.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="RequsetUpLevGemStoneInEquip")]
    public class RequsetUpLevGemStoneInEquip : IExtensible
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
        /// The class accepts any int here. Tag 2 matches the index tag used by the fill and unfill
        /// requests.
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

        /// <summary>
        /// Read-only list that protobuf-net appends to on read; each element is written as its own
        /// tag 3 entry. Clearing it before reuse avoids mixing in old entries.
        /// </summary>
        private readonly List<StoneItemArr> _item_arr = new List<StoneItemArr>();
        [ProtoMember(3, Name="item_arr", DataFormat=DataFormat.Default)]
        public List<StoneItemArr> item_arr
        {
            get
            {
                return this._item_arr;
            }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
