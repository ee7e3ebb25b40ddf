/*
 * Protobuf-net contract with a required long objectid and a repeated long targets list. The list
 * is created up front with no setter, so deserializing appends into it.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace monster
{
	[ProtoContract(Name = "oSERVER_MSG_BUFF_REMOVE_PUSH")]
	[Serializable]
	public class oSERVER_MSG_BUFF_REMOVE_PUSH : IExtensible
	{
		private long _objectid;

		private readonly List<long> _targets = new List<long>();

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "objectid", DataFormat = DataFormat.TwosComplement)]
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
		/// An empty list sends no targets field at all.
		/// </summary>
		[ProtoMember(2, Name = "targets", DataFormat = DataFormat.TwosComplement)]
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
