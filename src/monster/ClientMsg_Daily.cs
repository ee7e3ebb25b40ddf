/*
 * Declares the protobuf-net message contracts for mail, daily sign-in and tasks. Client requests
 * carry one id and need one server reply. The reply echoes a result code and usually that same id.
 * Push messages come from the server unasked and reuse oMailInfo and oTaskInfo from the shared
 * contracts. Every class keeps an extension object so that fields it does not declare survive a
 * read and a later write. The numbers in ProtoMember, not the property names, decide how a field
 * is read back on the other side.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace monster
{
	/// <summary>
	/// Every mail of the player.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_MAIL_LIST_PUSH")]
	[Serializable]
	public class oSERVER_MSG_MAIL_LIST_PUSH : IExtensible
	{
		/// <summary>
		/// Created here and exposed without a setter, so the list is never null. Deserialization
		/// fills this instance in place. An empty list writes nothing and reads back as an empty
		/// list.
		/// </summary>
		private readonly List<oMailInfo> _MailList = new List<oMailInfo>();

		/// <summary>
		/// Created lazily by the GetExtensionObject call below. protobuf-net stores here any field
		/// number this class does not declare, so a newer peer's extra fields are written out again
		/// unchanged.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// No IsRequired here: a repeated field simply has zero or more entries. Renaming the
		/// property is harmless on the wire, but changing the number 1 breaks every peer that still
		/// uses it.
		/// </summary>
		[ProtoMember(1, Name = "MailList", DataFormat = DataFormat.Default)]
		public List<oMailInfo> MailList
		{
			get
			{
				return this._MailList;
			}
		}

		/// <summary>
		/// Passes the backing field by reference so the helper can allocate it on first use when
		/// createIfMissing is true. A false argument leaves a message with no unknown fields
		/// without any allocation.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Opens a mail and takes its attachment.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_MAIL_OPEN_REQ")]
	[Serializable]
	public class oCLIENT_MSG_MAIL_OPEN_REQ : IExtensible
	{
		private long _MailID;

		private IExtension extensionObject;

		/// <summary>
		/// Required, so it is written even when it is 0. TwosComplement encodes it as a plain
		/// varint: 300 takes the two bytes 0xAC 0x02, and any negative id takes ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "MailID", DataFormat = DataFormat.TwosComplement)]
		public long MailID
		{
			get
			{
				return this._MailID;
			}
			set
			{
				this._MailID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Open reply.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_MAIL_OPEN_AWS")]
	[Serializable]
	public class oSERVER_MSG_MAIL_OPEN_AWS : IExtensible
	{
		private int _code;

		/// <summary>
		/// Carries the id so the reply names the mail it answers on its own, whatever the code
		/// says.
		/// </summary>
		private long _MailID;

		private IExtension extensionObject;

		/// <summary>
		/// ErrorCode value; 1 (ERROR_NO_ERROR) is success.
		/// </summary>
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

		[ProtoMember(2, IsRequired = true, Name = "MailID", DataFormat = DataFormat.TwosComplement)]
		public long MailID
		{
			get
			{
				return this._MailID;
			}
			set
			{
				this._MailID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A new mail.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_MAIL_NEW_PUSH")]
	[Serializable]
	public class oSERVER_MSG_MAIL_NEW_PUSH : IExtensible
	{
		private oMailInfo _NewMail;

		private IExtension extensionObject;

		/// <summary>
		/// A null NewMail is not written at all, so a reader of a message sent without it gets null
		/// here and must check before use.
		/// </summary>
		[DefaultValue(null), ProtoMember(1, IsRequired = false, Name = "NewMail", DataFormat = DataFormat.Default)]
		public oMailInfo NewMail
		{
			get
			{
				return this._NewMail;
			}
			set
			{
				this._NewMail = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A mail was deleted.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_MAIL_DEL_PUSH")]
	[Serializable]
	public class oSERVER_MSG_MAIL_DEL_PUSH : IExtensible
	{
		private long _MailID;

		private IExtension extensionObject;

		/// <summary>
		/// Same encoding as the open request's MailID: written even when 0, varint, and ten bytes
		/// if negative.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "MailID", DataFormat = DataFormat.TwosComplement)]
		public long MailID
		{
			get
			{
				return this._MailID;
			}
			set
			{
				this._MailID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Daily sign-in; no fields.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_SIGN_REQ")]
	[Serializable]
	public class oCLIENT_MSG_SIGN_REQ : IExtensible
	{
		/// <summary>
		/// With no declared fields this message encodes to zero bytes, and only its type tells the
		/// server what is asked.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Sign-in reply.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_SIGN_AWS")]
	[Serializable]
	public class oSERVER_MSG_SIGN_AWS : IExtensible
	{
		private int _code;

		private IExtension extensionObject;

		/// <summary>
		/// ErrorCode value; 1 (ERROR_NO_ERROR) is success.
		/// </summary>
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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Every task of the player.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_TASK_LIST_PUSH")]
	[Serializable]
	public class oSERVER_MSG_TASK_LIST_PUSH : IExtensible
	{
		/// <summary>
		/// Carries the whole task set in one message, one oTaskInfo per task, and fills in place
		/// like the mail list above.
		/// </summary>
		private readonly List<oTaskInfo> _tasklist = new List<oTaskInfo>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "tasklist", DataFormat = DataFormat.Default)]
		public List<oTaskInfo> tasklist
		{
			get
			{
				return this._tasklist;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// New tasks; the client reads no field of it.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_TASK_ADD_PUSH")]
	[Serializable]
	public class oSERVER_MSG_TASK_ADD_PUSH : IExtensible
	{
		/// <summary>
		/// Same element type and field number as the update push below, so one oTaskInfo layout
		/// serves both new tasks and changed ones.
		/// </summary>
		private readonly List<oTaskInfo> _taskinfo = new List<oTaskInfo>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "taskinfo", DataFormat = DataFormat.Default)]
		public List<oTaskInfo> taskinfo
		{
			get
			{
				return this._taskinfo;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Progress of known tasks.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_TASK_UPDATE_PUSH")]
	[Serializable]
	public class oSERVER_MSG_TASK_UPDATE_PUSH : IExtensible
	{
		/// <summary>
		/// Each entry carries the task's id, rate and flag in full, not a change against an earlier
		/// value.
		/// </summary>
		private readonly List<oTaskInfo> _taskinfo = new List<oTaskInfo>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "taskinfo", DataFormat = DataFormat.Default)]
		public List<oTaskInfo> taskinfo
		{
			get
			{
				return this._taskinfo;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Takes the reward of a completed task.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_TASK_REWARD_REQ")]
	[Serializable]
	public class oCLIENT_MSG_TASK_REWARD_REQ : IExtensible
	{
		private int _taskid;

		private IExtension extensionObject;

		/// <summary>
		/// int, not long like the mail ids, so task ids must stay within Int32.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "taskid", DataFormat = DataFormat.TwosComplement)]
		public int taskid
		{
			get
			{
				return this._taskid;
			}
			set
			{
				this._taskid = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Task reward reply.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_TASK_REWARD_AWS")]
	[Serializable]
	public class oSERVER_MSG_TASK_REWARD_AWS : IExtensible
	{
		private int _code;

		private int _taskid;

		private IExtension extensionObject;

		/// <summary>
		/// ErrorCode value; 1 (ERROR_NO_ERROR) is success.
		/// </summary>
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
		/// Echoes the requested task id beside the code, as the mail open reply does with MailID.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "taskid", DataFormat = DataFormat.TwosComplement)]
		public int taskid
		{
			get
			{
				return this._taskid;
			}
			set
			{
				this._taskid = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Midnight: daily tasks start over; no fields.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_NEW_DAY_COMING_PUSH")]
	[Serializable]
	public class oSERVER_MSG_NEW_DAY_COMING_PUSH : IExtensible
	{
		/// <summary>
		/// Empty like the sign-in request: only the type carries meaning, so the message is zero
		/// bytes long.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
