/*
 * Protobuf-net contracts for battle voice messages. The first holds one required content string as
 * field 1. The second pairs a long account (field 1) with content (field 2). The wire identifies
 * values by field number, so content has a different tag in each message. Each class keeps unknown
 * fields in its extension object.
 */
using ProtoBuf;
using System;

namespace monster
{
	[ProtoContract(Name = "oCLIENT_MSG_BATTLE_VOICE_REQ")]
	[Serializable]
	public class oCLIENT_MSG_BATTLE_VOICE_REQ : IExtensible
	{
		private string _content;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "content", DataFormat = DataFormat.Default)]
		public string content
		{
			get
			{
				return this._content;
			}
			set
			{
				this._content = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[ProtoContract(Name = "oSERVER_MSG_BATTLE_VOICE_PUSH")]
	[Serializable]
	public class oSERVER_MSG_BATTLE_VOICE_PUSH : IExtensible
	{
		private long _account;

		private string _content;

		private IExtension extensionObject;

		/// <summary>
		/// A TwosComplement long is written as a plain varint, so a negative account takes ten
		/// bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "account", DataFormat = DataFormat.TwosComplement)]
		public long account
		{
			get
			{
				return this._account;
			}
			set
			{
				this._account = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "content", DataFormat = DataFormat.Default)]
		public string content
		{
			get
			{
				return this._content;
			}
			set
			{
				this._content = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
