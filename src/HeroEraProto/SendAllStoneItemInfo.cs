/*
 * Protocol Buffers message holding a required packet_size and a repeated list of StoneItemInfo
 * entries, serialized by protobuf-net.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="SendAllStoneItemInfo")]
    public class SendAllStoneItemInfo : IExtensible
    {

        private int _packet_size;

        /// <summary>
        /// Independent of the list: nothing in this class keeps it equal to stone_item.Count.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="packet_size", DataFormat=DataFormat.TwosComplement)]
        public int packet_size
        {
            get
            {
                return this._packet_size;
            }
            set
            {
                this._packet_size = value;
            }
        }

        /// <summary>
        /// Read-only list that protobuf-net appends to on read. An empty list writes nothing, and a
        /// reader then receives no entries under tag 2.
        /// </summary>
        private readonly List<StoneItemInfo> _stone_item = new List<StoneItemInfo>();
        [ProtoMember(2, Name="stone_item", DataFormat=DataFormat.Default)]
        public List<StoneItemInfo> stone_item
        {
            get
            {
                return this._stone_item;
            }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
