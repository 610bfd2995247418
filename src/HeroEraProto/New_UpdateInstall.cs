/*
 * Declares a client request and a server reply for the two music settings. Both types carry the
 * same two required ints under the same tags, so their wire layouts match and the reply can mirror
 * the values sent.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
//这个文件是协议自动生成的，不建议修改
//生成时间:2014-09-03 14:32:32
namespace HeroEraProto
{
	/// <summary>
	/// 10106 改变背景音乐 
	/// </summary>
	[ProtoContract(Name=@"UpdateInstallCtoS")]
	[Serializable]
	public class UpdateInstallCtoS : IExtensible
	{
		public UpdateInstallCtoS() {}
		
		private int _beijing_music = default(int);
		/// <summary>
		/// Required, so a value of 0 is still written. Tags 1 and 2 must stay aligned with
		/// UpdateInstallStoC to keep the two messages interchangeable on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"beijing_music", DataFormat = DataFormat.TwosComplement)]
		public int beijing_music
		{
			get { return _beijing_music; }
			set { _beijing_music = value; }
		}

		private int _game_music = default(int);
		[ProtoMember(2, IsRequired = true, Name=@"game_music", DataFormat = DataFormat.TwosComplement)]
		public int game_music
		{
			get { return _game_music; }
			set { _game_music = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}


	[ProtoContract(Name=@"UpdateInstallStoC")]
	[Serializable]
	public class UpdateInstallStoC : IExtensible
	{
		public UpdateInstallStoC() {}
		
		private int _beijing_music = default(int);
		/// <summary>
		/// Uses the same tag numbers and types as the request, so a UpdateInstallCtoS payload
		/// decodes into this type field for field.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"beijing_music", DataFormat = DataFormat.TwosComplement)]
		public int beijing_music
		{
			get { return _beijing_music; }
			set { _beijing_music = value; }
		}

		private int _game_music = default(int);
		[ProtoMember(2, IsRequired = true, Name=@"game_music", DataFormat = DataFormat.TwosComplement)]
		public int game_music
		{
			get { return _game_music; }
			set { _game_music = value; }
		}

		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); } 
	}

}
