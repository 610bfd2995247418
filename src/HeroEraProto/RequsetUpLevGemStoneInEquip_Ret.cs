/*
 * Protocol Buffers reply holding a single required int result as tag 1.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="RequsetUpLevGemStoneInEquip_Ret")]
    public class RequsetUpLevGemStoneInEquip_Ret : IExtensible
    {

        private int _is_seccuss;

        /// <summary>
        /// An int rather than a bool, so more than two outcomes can be carried. It is written even
        /// when 0.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="is_seccuss", DataFormat=DataFormat.TwosComplement)]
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
