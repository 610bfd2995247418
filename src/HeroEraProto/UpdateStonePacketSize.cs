/*
 * Protocol Buffers message holding a single required packet_size int as tag 1.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="UpdateStonePacketSize")]
    public class UpdateStonePacketSize : IExtensible
    {

        private int _packet_size;

        /// <summary>
        /// Written even when 0. Its tag and encoding match the packet_size member of
        /// SendAllStoneItemInfo.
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

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
