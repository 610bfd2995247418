/*
 * Declares an activity request message with no fields, so it serializes to an empty body; any
 * unknown incoming fields land in the extension object.
 */
using System;
using ProtoBuf;

namespace HeroEraProto
{
    [ProtoContract(Name = @"ActiveInfoRequest")]
    [global::System.Serializable]
    public partial class ActiveInfoRequest : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
