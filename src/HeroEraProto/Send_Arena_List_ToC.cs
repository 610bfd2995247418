/*
 * Wraps a repeated list of RankErena entries in one protobuf-net message. Each entry is written as
 * its own field 1 record, and reading into an existing instance appends to its list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
	[Serializable, ProtoContract(Name=@"Send_Arena_List_ToC")]
	public class Send_Arena_List_ToC : IExtensible
	{
		private readonly List<HeroEraProto.RankErena> _elem = new List<HeroEraProto.RankErena>();
		[ProtoMember(1, DataFormat = DataFormat.Default, Name=@"elem")]
		public List<HeroEraProto.RankErena> elem
		{
			get { return _elem; }
		}
  
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
