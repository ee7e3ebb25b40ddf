/*
 * Protobuf-net contract with a required long tick as field 1 and a required oPosition pos as field
 * 2. Pos is a nested message, so it is written length-prefixed inside this one.
 */
using ProtoBuf;
using System;

namespace monster
{
	[ProtoContract(Name = "oCLIENT_MSG_POINT_MOVE")]
	[Serializable]
	public class oCLIENT_MSG_POINT_MOVE : IExtensible
	{
		private long _tick;

		private oPosition _pos;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "tick", DataFormat = DataFormat.TwosComplement)]
		public long tick
		{
			get
			{
				return this._tick;
			}
			set
			{
				this._tick = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "pos", DataFormat = DataFormat.Default)]
		public oPosition pos
		{
			get
			{
				return this._pos;
			}
			set
			{
				this._pos = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
