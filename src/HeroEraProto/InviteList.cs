/*
 * Message contracts for fetching the invite list and for pushing changes to it. The empty request
 * asks for the list. The reply and the notify each carry two separate InviteObject lists,
 * friend_list and risker_list, under field numbers 2 and 3. The notify puts an InviteUpdateType in
 * field 1 where the reply has a result code. The lists are get-only, so callers fill them with Add
 * rather than by assignment.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace HeroEraProto
{
	/// <summary>
	/// Declares no fields, so a fresh instance serializes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GetInviteListRequest")]
	public class GetInviteListRequest : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GetInviteListReturn")]
	public class GetInviteListReturn : global::ProtoBuf.IExtensible
	{
		
		private int _retcode;
		/// <summary>
		/// Required, so the result code is written even when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="retcode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int retcode
		{
			get { return _retcode; }
			set { _retcode = value; }
		}
		
		/// <summary>
		/// Created once by its initializer and only appended to while reading. An empty list writes
		/// nothing, so a reply with no entries and one whose field 2 is absent both decode as an
		/// empty list, never null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.InviteObject> _friend_list = new global::System.Collections.Generic.List<global::HeroEraProto.InviteObject>();
		[global::ProtoBuf.ProtoMember(2, Name="friend_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.InviteObject> friend_list
		{
			get { return _friend_list; }
		}
		
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.InviteObject> _risker_list = new global::System.Collections.Generic.List<global::HeroEraProto.InviteObject>();
		[global::ProtoBuf.ProtoMember(3, Name="risker_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.InviteObject> risker_list
		{
			get { return _risker_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
	/// <summary>
	/// Uses the same field numbers 2 and 3 as GetInviteListReturn for the same two lists, so
	/// InviteObject entries are read the same way from either message. Field 1 here is the required
	/// update type instead of a result code.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="AddInviteListNotify")]
	public class AddInviteListNotify : global::ProtoBuf.IExtensible
	{
		
		/// <summary>
		/// The enum is sent as its numeric value. Being required, it is written even when it holds
		/// the enum's zero value.
		/// </summary>
		private global::HeroEraProto.InviteUpdateType _type;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::HeroEraProto.InviteUpdateType type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.InviteObject> _friend_list = new global::System.Collections.Generic.List<global::HeroEraProto.InviteObject>();
		[global::ProtoBuf.ProtoMember(2, Name="friend_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.InviteObject> friend_list
		{
			get { return _friend_list; }
		}
		
		private readonly global::System.Collections.Generic.List<global::HeroEraProto.InviteObject> _risker_list = new global::System.Collections.Generic.List<global::HeroEraProto.InviteObject>();
		[global::ProtoBuf.ProtoMember(3, Name="risker_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<global::HeroEraProto.InviteObject> risker_list
		{
			get { return _risker_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	
	}
	
}
