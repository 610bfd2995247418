/*
 * Protocol Buffers request holding a required item uid plus a repeated list of StoneItemArr
 * messages, each of which wraps one uid.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="RequsetUpLevGemStone")]
    public class RequsetUpLevGemStone : IExtensible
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

        /// <summary>
        /// Read-only with no setter: protobuf-net adds decoded elements to this existing list.
        /// Deserializing into an already filled instance appends to it, and an empty list writes
        /// nothing for tag 2.
        /// </summary>
        private readonly List<StoneItemArr> _item_arr = new List<StoneItemArr>();
        [ProtoMember(2, Name="item_arr", DataFormat=DataFormat.Default)]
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
