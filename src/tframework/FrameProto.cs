/*
 * Declares the protobuf-net framework messages for connection and login, heartbeat, and the
 * generic server object model. A load balancer pushes a gate address, and login by device id
 * returns a token that a later quick login sends back. Heartbeat request and reply both wrap one
 * oTickSync. An oObject carries its id, a list of named attributes, each holding an oAttrvalue,
 * and an int-keyed string map. The game messages nest these objects and read their attributes from
 * either form. Unknown fields are kept through each class's extension object, as in the game
 * contracts.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace tframework
{
	/// <summary>
	/// Address of the gate that the load balancer hands out.
	/// </summary>
	[ProtoContract(Name = "oGateInfo")]
	[Serializable]
	public class oGateInfo : IExtensible
	{
		/// <summary>
		/// Optional and skipped when empty, so an oGateInfo decoded without it holds "".
		/// </summary>
		private string _ip = "";

		/// <summary>
		/// Required, so port 0 is still written. The int range exceeds the 0–65535 of a TCP port.
		/// </summary>
		private int _port;

		private IExtension extensionObject;

		[DefaultValue(""), ProtoMember(1, IsRequired = false, Name = "ip", DataFormat = DataFormat.Default)]
		public string ip
		{
			get
			{
				return this._ip;
			}
			set
			{
				this._ip = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "port", DataFormat = DataFormat.TwosComplement)]
		public int port
		{
			get
			{
				return this._port;
			}
			set
			{
				this._port = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Sent by the load balancer right after connect: the gate to use next.
	/// </summary>
	[ProtoContract(Name = "oSFPID_GATE_INFO_PUSH")]
	[Serializable]
	public class oSFPID_GATE_INFO_PUSH : IExtensible
	{
		/// <summary>
		/// Optional; a push sent without info decodes with null here, so the reader must check it
		/// before using the address.
		/// </summary>
		private oGateInfo _info;

		private IExtension extensionObject;

		[DefaultValue(null), ProtoMember(1, IsRequired = false, Name = "info", DataFormat = DataFormat.Default)]
		public oGateInfo info
		{
			get
			{
				return this._info;
			}
			set
			{
				this._info = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Login reply; rapidtoken is what a quick login sends back.
	/// </summary>
	[ProtoContract(Name = "oSFPID_LOGIN_AWS")]
	[Serializable]
	public class oSFPID_LOGIN_AWS : IExtensible
	{
		/// <summary>
		/// Skipped when empty, so a reply sent without a token decodes to "", which a quick login
		/// would then send back as is.
		/// </summary>
		private string _rapidtoken = "";

		private IExtension extensionObject;

		[DefaultValue(""), ProtoMember(1, IsRequired = false, Name = "rapidtoken", DataFormat = DataFormat.Default)]
		public string rapidtoken
		{
			get
			{
				return this._rapidtoken;
			}
			set
			{
				this._rapidtoken = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Changed attributes of one known object.
	/// </summary>
	[ProtoContract(Name = "oSFPID_ATTR_SYNC")]
	[Serializable]
	public class oSFPID_ATTR_SYNC : IExtensible
	{
		private oObject _obj;

		private IExtension extensionObject;

		[DefaultValue(null), ProtoMember(1, IsRequired = false, Name = "obj", DataFormat = DataFormat.Default)]
		public oObject obj
		{
			get
			{
				return this._obj;
			}
			set
			{
				this._obj = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Heartbeat clocks in milliseconds since the Unix epoch (UTC).
	/// </summary>
	[ProtoContract(Name = "oTickSync")]
	[Serializable]
	public class oTickSync : IExtensible
	{
		/// <summary>
		/// Since the client value returns unchanged, the time elapsed on the client gives the round
		/// trip: a request stamped 1000 whose reply is read at 1080 took 80 ms there and back.
		/// </summary>
		private long _client_tick;

		/// <summary>
		/// Required and a long, like client_tick. The two values come from different clocks and can
		/// only be compared after allowing for that offset.
		/// </summary>
		private long _server_tick;

		private IExtension extensionObject;

		/// <summary>
		/// Set by the client and echoed back unchanged.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "client_tick", DataFormat = DataFormat.TwosComplement)]
		public long client_tick
		{
			get
			{
				return this._client_tick;
			}
			set
			{
				this._client_tick = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "server_tick", DataFormat = DataFormat.TwosComplement)]
		public long server_tick
		{
			get
			{
				return this._server_tick;
			}
			set
			{
				this._server_tick = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Heartbeat reply.
	/// </summary>
	[ProtoContract(Name = "oSFPID_TICK_SYNC_AWS")]
	[Serializable]
	public class oSFPID_TICK_SYNC_AWS : IExtensible
	{
		/// <summary>
		/// Optional like the request's sync, so a reply without it decodes to null.
		/// </summary>
		private oTickSync _sync;

		private IExtension extensionObject;

		[DefaultValue(null), ProtoMember(1, IsRequired = false, Name = "sync", DataFormat = DataFormat.Default)]
		public oTickSync sync
		{
			get
			{
				return this._sync;
			}
			set
			{
				this._sync = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Server broadcast; the client reads no field of it.
	/// </summary>
	[ProtoContract(Name = "oSFPID_BROADCAST_MSG")]
	[Serializable]
	public class oSFPID_BROADCAST_MSG : IExtensible
	{
		/// <summary>
		/// Declares no fields, so any content the server sends ends up only in this extension
		/// object.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Login by device id; the id is the account key.
	/// </summary>
	[ProtoContract(Name = "oCFPID_LOGIN_REQ")]
	[Serializable]
	public class oCFPID_LOGIN_REQ : IExtensible
	{
		/// <summary>
		/// Skipped on the wire when empty, so an empty guid and a missing one read the same.
		/// </summary>
		private string _guid = "";

		/// <summary>
		/// Required, so the enum's zero value is sent rather than left out.
		/// </summary>
		private ePlatform _platform;

		private IExtension extensionObject;

		[DefaultValue(""), ProtoMember(1, IsRequired = false, Name = "guid", DataFormat = DataFormat.Default)]
		public string guid
		{
			get
			{
				return this._guid;
			}
			set
			{
				this._guid = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "platform", DataFormat = DataFormat.TwosComplement)]
		public ePlatform platform
		{
			get
			{
				return this._platform;
			}
			set
			{
				this._platform = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Quick login with the token of an earlier login reply.
	/// </summary>
	[ProtoContract(Name = "oCFPID_RAPID_LOGIN_REQ")]
	[Serializable]
	public class oCFPID_RAPID_LOGIN_REQ : IExtensible
	{
		/// <summary>
		/// Same field number and encoding as the token in the login reply, so it can be copied
		/// across unchanged.
		/// </summary>
		private string _rapidtoken = "";

		private IExtension extensionObject;

		[DefaultValue(""), ProtoMember(1, IsRequired = false, Name = "rapidtoken", DataFormat = DataFormat.Default)]
		public string rapidtoken
		{
			get
			{
				return this._rapidtoken;
			}
			set
			{
				this._rapidtoken = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Heartbeat request.
	/// </summary>
	[ProtoContract(Name = "oCFPID_TICK_SYNC_REQ")]
	[Serializable]
	public class oCFPID_TICK_SYNC_REQ : IExtensible
	{
		/// <summary>
		/// A null sync is not written, giving an empty request.
		/// </summary>
		private oTickSync _sync;

		private IExtension extensionObject;

		[DefaultValue(null), ProtoMember(1, IsRequired = false, Name = "sync", DataFormat = DataFormat.Default)]
		public oTickSync sync
		{
			get
			{
				return this._sync;
			}
			set
			{
				this._sync = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A server object: its id, its named typed attributes and its int-keyed string attributes.
	/// </summary>
	[ProtoContract(Name = "oObject")]
	[Serializable]
	public class oObject : IExtensible
	{
		/// <summary>
		/// Required long; a sync message names its object only through this id.
		/// </summary>
		private long _id;

		/// <summary>
		/// No setter, so decoding adds entries to this list. The same name may appear more than
		/// once, and nothing here merges such entries.
		/// </summary>
		private readonly List<oAttribute> _attrs = new List<oAttribute>();

		/// <summary>
		/// Has a setter, unlike attrs, so the whole map can be replaced by assignment as well as
		/// filled in place.
		/// </summary>
		private oc2list _attr_str_map = new oc2list();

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

		[ProtoMember(2, Name = "attrs", DataFormat = DataFormat.Default)]
		public List<oAttribute> attrs
		{
			get
			{
				return this._attrs;
			}
		}

		/// <summary>
		/// Never null, so the int-keyed getters also work on an object sent without the map.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = "attr_str_map", DataFormat = DataFormat.Default)]
		public oc2list attr_str_map
		{
			get
			{
				return this._attr_str_map;
			}
			set
			{
				this._attr_str_map = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Int-keyed string attributes, keyed by eEntityAttr.
	/// </summary>
	[ProtoContract(Name = "oc2list")]
	[Serializable]
	public class oc2list : IExtensible
	{
		/// <summary>
		/// Unlike a List, a Dictionary holds at most one value per key, so code building the map
		/// must decide what a repeated key means.
		/// </summary>
		private readonly Dictionary<int, string> _c2list_pair = new Dictionary<int, string>();

		private IExtension extensionObject;

		/// <summary>
		/// Each entry travels as an oc2list_pair (key 1, value 2).
		/// </summary>
		[ProtoMember(1, Name = "c2list_pair", DataFormat = DataFormat.Default)]
		public Dictionary<int, string> c2list_pair
		{
			get
			{
				return this._c2list_pair;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// One int-keyed string attribute.
	/// </summary>
	[ProtoContract(Name = "oc2list_pair")]
	[Serializable]
	public class oc2list_pair : IExtensible
	{
		/// <summary>
		/// An int rather than eEntityAttr, so keys outside that enum are carried too.
		/// </summary>
		private int _key;

		private string _value = "";

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "key", DataFormat = DataFormat.TwosComplement)]
		public int key
		{
			get
			{
				return this._key;
			}
			set
			{
				this._key = value;
			}
		}

		[DefaultValue(""), ProtoMember(2, IsRequired = false, Name = "value", DataFormat = DataFormat.Default)]
		public string value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// One named attribute.
	/// </summary>
	[ProtoContract(Name = "oAttribute")]
	[Serializable]
	public class oAttribute : IExtensible
	{
		private string _name = "";

		/// <summary>
		/// Optional; an attribute decoded without a value holds null here even when its name is
		/// set.
		/// </summary>
		private oAttrvalue _value;

		private IExtension extensionObject;

		[DefaultValue(""), ProtoMember(1, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		[DefaultValue(null), ProtoMember(2, IsRequired = false, Name = "value", DataFormat = DataFormat.Default)]
		public oAttrvalue value
		{
			get
			{
				return this._value;
			}
			set
			{
				this._value = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A typed value; type is an oAttrtype and names the field that carries it.
	/// </summary>
	[ProtoContract(Name = "oAttrvalue")]
	[Serializable]
	public class oAttrvalue : IExtensible
	{
		/// <summary>
		/// A plain int rather than an enum, so readers must compare it against the oAttrtype
		/// numbers themselves.
		/// </summary>
		private int _type;

		private long _value_int64;

		private float _value_float;

		/// <summary>
		/// The only optional value field: it is skipped when empty, while the int64, float and bool
		/// fields are always written.
		/// </summary>
		private string _value_string = "";

		private bool _value_bool;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "type", DataFormat = DataFormat.TwosComplement)]
		public int type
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
		/// Required, so every attribute sends it even when type selects another field. An attribute
		/// holding a string still carries value_int64 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "value_int64", DataFormat = DataFormat.TwosComplement)]
		public long value_int64
		{
			get
			{
				return this._value_int64;
			}
			set
			{
				this._value_int64 = value;
			}
		}

		/// <summary>
		/// FixedSize stores the float as four bytes every time, since protobuf has no varint form
		/// for float.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = "value_float", DataFormat = DataFormat.FixedSize)]
		public float value_float
		{
			get
			{
				return this._value_float;
			}
			set
			{
				this._value_float = value;
			}
		}

		[DefaultValue(""), ProtoMember(4, IsRequired = false, Name = "value_string", DataFormat = DataFormat.Default)]
		public string value_string
		{
			get
			{
				return this._value_string;
			}
			set
			{
				this._value_string = value;
			}
		}

		/// <summary>
		/// Required, so false is written as a one-byte 0 on every attribute.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = "value_bool", DataFormat = DataFormat.Default)]
		public bool value_bool
		{
			get
			{
				return this._value_bool;
			}
			set
			{
				this._value_bool = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
