/*
 * Protobuf-net contract with a required int configid, a required long objectid and a repeated list
 * of long targets. The list is created with the object and has no setter. Protobuf-net therefore
 * fills it by appending while deserializing, and callers add to it rather than assigning a new
 * one.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace monster
{
	[ProtoContract(Name = "oSERVER_MSG_BUFF_APPLY_PUSH")]
	[Serializable]
	public class oSERVER_MSG_BUFF_APPLY_PUSH : IExtensible
	{
		private int _configid;

		private long _objectid;

		private readonly List<long> _targets = new List<long>();

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "configid", DataFormat = DataFormat.TwosComplement)]
		public int configid
		{
			get
			{
				return this._configid;
			}
			set
			{
				this._configid = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "objectid", DataFormat = DataFormat.TwosComplement)]
		public long objectid
		{
			get
			{
				return this._objectid;
			}
			set
			{
				this._objectid = value;
			}
		}

		/// <summary>
		/// Not packed, so each target is written as its own tagged varint, and an empty list writes
		/// nothing.
		/// </summary>
		[ProtoMember(3, Name = "targets", DataFormat = DataFormat.TwosComplement)]
		public List<long> targets
		{
			get
			{
				return this._targets;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
