/*
 * Three protobuf-net contracts. The first has one required int dan_lv. The second has a required
 * int code plus an optional dan_lv. EmptyBody has no fields, so it serializes to nothing beyond
 * any unknown fields it kept. Each class holds unrecognised fields through
 * Extensible.GetExtensionObject.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace monster
{
	[ProtoContract(Name = "oCLIENT_MSG_LADDER_REWARD_REQ")]
	[Serializable]
	public class oCLIENT_MSG_LADDER_REWARD_REQ : IExtensible
	{
		private int _dan_lv;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "dan_lv", DataFormat = DataFormat.TwosComplement)]
		public int dan_lv
		{
			get
			{
				return this._dan_lv;
			}
			set
			{
				this._dan_lv = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[ProtoContract(Name = "oSERVER_MSG_LADDER_REWARD_AWS")]
	[Serializable]
	public class oSERVER_MSG_LADDER_REWARD_AWS : IExtensible
	{
		private int _code;

		private int _dan_lv;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "code", DataFormat = DataFormat.TwosComplement)]
		public int code
		{
			get
			{
				return this._code;
			}
			set
			{
				this._code = value;
			}
		}

		/// <summary>
		/// Being optional with DefaultValue(0), dan_lv is left out when it is 0 and reads as 0 when
		/// absent, so a sent 0 and a missing field look the same to the reader.
		/// </summary>
		[DefaultValue(0), ProtoMember(2, IsRequired = false, Name = "dan_lv", DataFormat = DataFormat.TwosComplement)]
		public int dan_lv
		{
			get
			{
				return this._dan_lv;
			}
			set
			{
				this._dan_lv = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[ProtoContract(Name = "EmptyBody")]
	[Serializable]
	public class EmptyBody : IExtensible
	{
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
