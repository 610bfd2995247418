/*
 * Protocol Buffers wrapper around one required long uid. It lets a repeated field carry uids as
 * messages.
 */
using ProtoBuf;
using System;

namespace HeroEraProto
{
    [Serializable, ProtoContract(Name="StoneItemArr")]
    public class StoneItemArr : IExtensible
    {

        private long _item_uid;

        /// <summary>
        /// Always written, even when 0. Its tag 1 is the same as the item_uid tag in the request
        /// types that embed this message.
        /// </summary>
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

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}
