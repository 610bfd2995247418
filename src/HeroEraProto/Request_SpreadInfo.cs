/*
 * Declares Request_SpreadInfo, a field-less protobuf-net message that serializes to zero bytes
 * apart from any extension data it holds.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2015-01-27 15:10:50
namespace HeroEraProto
{
	[ProtoContract(Name=@"Request_SpreadInfo")]
	[Serializable]
	public class Request_SpreadInfo : IExtensible
	{
		public Request_SpreadInfo() {}
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
    }


} 
