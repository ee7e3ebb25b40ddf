/*
 * Protobuf-net contract with five required fields, numbered 1 to 5 in this order: long id, an
 * eMove type, int angle, a nested oPosition pos and long tick. Because each field is marked
 * IsRequired, it is written even when it holds its default value.
 */
using ProtoBuf;
using System;

namespace monster
{
	[ProtoContract(Name = "oSERVER_MSG_MOVE_PUSH")]
	[Serializable]
	public class oSERVER_MSG_MOVE_PUSH : IExtensible
	{
		private long _id;

		private eMove _type;

		private int _angle;

		private oPosition _pos;

		private long _tick;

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

		/// <summary>
		/// The enum goes on the wire as its underlying integer, so eMove members must keep their
		/// numbers for both ends to agree.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
		public eMove type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		/// <summary>
		/// A negative angle is sign-extended and takes a ten-byte varint.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = "angle", DataFormat = DataFormat.TwosComplement)]
		public int angle
		{
			get
			{
				return this._angle;
			}
			set
			{
				this._angle = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "pos", DataFormat = DataFormat.Default)]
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

		[ProtoMember(5, IsRequired = true, Name = "tick", DataFormat = DataFormat.TwosComplement)]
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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
