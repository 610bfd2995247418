/*
 * Protocol Buffers message, serialized with protobuf-net, that pairs an item_id with an item_num.
 * Both are required ints, so both are written on every serialize, even when 0.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="PlayEffect")]
    public class PlayEffect : IExtensible
    {
        private int _item_id;
        [ProtoMember(1, IsRequired = true, Name="item_id", DataFormat=DataFormat.TwosComplement)]
        public int item_id
        {
            get { return this._item_id; }
            set { this._item_id = value; }
        }

        private int _item_num;
        /// <summary>
        /// A TwosComplement varint: a count from 0 to 127 takes one byte, and any negative count
        /// takes ten.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="item_num", DataFormat=DataFormat.TwosComplement)]
        public int item_num
        {
            get { return this._item_num; }
            set { this._item_num = value; }
        }

        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
