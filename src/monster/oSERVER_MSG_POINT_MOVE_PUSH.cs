/*
 * Protobuf-net contract with a required long id, long tick and nested oPosition pos as fields 1 to
 * 3. It carries the same tick and pos as oCLIENT_MSG_POINT_MOVE, but because id comes first they
 * take numbers 2 and 3 here instead of 1 and 2.
 */
using ProtoBuf;
using System;

namespace monster
{
	[ProtoContract(Name = "oSERVER_MSG_POINT_MOVE_PUSH")]
	[Serializable]
	public class oSERVER_MSG_POINT_MOVE_PUSH : IExtensible
	{
		private long _id;

		private long _tick;

		private oPosition _pos;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
		public long id
		{
			get
			{
				return this._id;
			}
			set
			{
				this._id = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "tick", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(3, IsRequired = true, Name = "pos", DataFormat = DataFormat.Default)]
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
