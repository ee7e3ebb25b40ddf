/*
 * Declares the protobuf-net contracts that the message files nest inside their own messages: map
 * positions, cards and skins, mail and task entries, weapons, objects placed at match start, and
 * end-of-match results. None of these classes is sent on its own here; each is a field or list
 * element of another message. Most fields are marked required, so they are written even at zero or
 * false, while strings and nested objects are optional and skipped when empty or null.
 * oBATTLE_INIT_PLAYER pulls in tframework.oObject, which ties these contracts to the framework
 * contracts.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace monster
{
	/// <summary>
	/// A map position in whole units.
	/// </summary>
	[ProtoContract(Name = "oPosition")]
	[Serializable]
	public class oPosition : IExtensible
	{
		private IExtension extensionObject;

		/// <summary>
		/// Public fields, not properties: callers pass them as out arguments.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "x", DataFormat = DataFormat.TwosComplement)]
		public int x;

		/// <summary>
		/// Required, like x, so both coordinates are written even at 0. A negative coordinate such
		/// as -1 takes ten varint bytes under TwosComplement.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "y", DataFormat = DataFormat.TwosComplement)]
		public int y;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// An owned monster card and the skin it wears.
	/// </summary>
	[ProtoContract(Name = "oCardInfo")]
	[Serializable]
	public class oCardInfo : IExtensible
	{
		private int _CardID;

		private int _SkinID;

		private IExtension extensionObject;

		/// <summary>
		/// Both ids are required, so a card with no skin still sends SkinID, as 0 unless set.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "CardID", DataFormat = DataFormat.TwosComplement)]
		public int CardID
		{
			get
			{
				return this._CardID;
			}
			set
			{
				this._CardID = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "SkinID", DataFormat = DataFormat.TwosComplement)]
		public int SkinID
		{
			get
			{
				return this._SkinID;
			}
			set
			{
				this._SkinID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// An owned skin.
	/// </summary>
	[ProtoContract(Name = "oSkinInfo")]
	[Serializable]
	public class oSkinInfo : IExtensible
	{
		private int _SkinID;

		private IExtension extensionObject;

		/// <summary>
		/// The only declared field. The class exists so a list of owned skins can hold message
		/// elements rather than bare ints.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "SkinID", DataFormat = DataFormat.TwosComplement)]
		public int SkinID
		{
			get
			{
				return this._SkinID;
			}
			set
			{
				this._SkinID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// One mail; Accessory is the attached coin count.
	/// </summary>
	[ProtoContract(Name = "oMailInfo")]
	[Serializable]
	public class oMailInfo : IExtensible
	{
		private long _MailID;

		/// <summary>
		/// A required bool is written as a varint 0 or 1 every time, so an unread mail still sends
		/// the field.
		/// </summary>
		private bool _ReadFlag;

		/// <summary>
		/// Title, Content and Addresser start as "" and are skipped on the wire when they still
		/// equal that default, so a decoded mail that lacked them still returns "" rather than
		/// null.
		/// </summary>
		private string _Title = "";

		private string _Content = "";

		private string _Addresser = "";

		/// <summary>
		/// A long, because milliseconds outgrow Int32 quickly: 2^31 ms is only about 24.8 days
		/// after the epoch.
		/// </summary>
		private long _AuthorTime;

		private int _Accessory;

		private IExtension extensionObject;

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

		[ProtoMember(2, IsRequired = true, Name = "ReadFlag", DataFormat = DataFormat.Default)]
		public bool ReadFlag
		{
			get
			{
				return this._ReadFlag;
			}
			set
			{
				this._ReadFlag = value;
			}
		}

		[DefaultValue(""), ProtoMember(3, IsRequired = false, Name = "Title", DataFormat = DataFormat.Default)]
		public string Title
		{
			get
			{
				return this._Title;
			}
			set
			{
				this._Title = value;
			}
		}

		[DefaultValue(""), ProtoMember(4, IsRequired = false, Name = "Content", DataFormat = DataFormat.Default)]
		public string Content
		{
			get
			{
				return this._Content;
			}
			set
			{
				this._Content = value;
			}
		}

		[DefaultValue(""), ProtoMember(5, IsRequired = false, Name = "Addresser", DataFormat = DataFormat.Default)]
		public string Addresser
		{
			get
			{
				return this._Addresser;
			}
			set
			{
				this._Addresser = value;
			}
		}

		/// <summary>
		/// Milliseconds since the Unix epoch.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name = "AuthorTime", DataFormat = DataFormat.TwosComplement)]
		public long AuthorTime
		{
			get
			{
				return this._AuthorTime;
			}
			set
			{
				this._AuthorTime = value;
			}
		}

		/// <summary>
		/// Required, so a mail with nothing attached still sends 0.
		/// </summary>
		[ProtoMember(7, IsRequired = true, Name = "Accessory", DataFormat = DataFormat.TwosComplement)]
		public int Accessory
		{
			get
			{
				return this._Accessory;
			}
			set
			{
				this._Accessory = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Progress of one task.
	/// </summary>
	[ProtoContract(Name = "oTaskInfo")]
	[Serializable]
	public class oTaskInfo : IExtensible
	{
		private int _taskid;

		private int _rate;

		/// <summary>
		/// An enum sent as its integer value. A number with no matching eTaskFlag member still
		/// reads back, as an unnamed enum value.
		/// </summary>
		private eTaskFlag _taskflag;

		private IExtension extensionObject;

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

		[ProtoMember(2, IsRequired = true, Name = "rate", DataFormat = DataFormat.TwosComplement)]
		public int rate
		{
			get
			{
				return this._rate;
			}
			set
			{
				this._rate = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "taskflag", DataFormat = DataFormat.TwosComplement)]
		public eTaskFlag taskflag
		{
			get
			{
				return this._taskflag;
			}
			set
			{
				this._taskflag = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// The weapon a player holds.
	/// </summary>
	[ProtoContract(Name = "weaponrecord")]
	[Serializable]
	public class weaponrecord : IExtensible
	{
		private int _weaponid;

		/// <summary>
		/// A string, unlike the int weaponid, and skipped when empty, so a record may carry only
		/// weaponid.
		/// </summary>
		private string _serialid = "";

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "weaponid", DataFormat = DataFormat.TwosComplement)]
		public int weaponid
		{
			get
			{
				return this._weaponid;
			}
			set
			{
				this._weaponid = value;
			}
		}

		[DefaultValue(""), ProtoMember(2, IsRequired = false, Name = "serialid", DataFormat = DataFormat.Default)]
		public string serialid
		{
			get
			{
				return this._serialid;
			}
			set
			{
				this._serialid = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A player in a match and where it starts.
	/// </summary>
	[ProtoContract(Name = "oBATTLE_INIT_PLAYER")]
	[Serializable]
	public class oBATTLE_INIT_PLAYER : IExtensible
	{
		/// <summary>
		/// A whole framework object nested inside this message, with its id and attribute lists. It
		/// is optional and not written when null, while X and Y always are.
		/// </summary>
		private tframework.oObject _player;

		/// <summary>
		/// The start coordinates are plain int properties here, not an oPosition, so they sit at
		/// field numbers 2 and 3 of this message.
		/// </summary>
		private int _X;

		private int _Y;

		private IExtension extensionObject;

		[DefaultValue(null), ProtoMember(1, IsRequired = false, Name = "player", DataFormat = DataFormat.Default)]
		public tframework.oObject player
		{
			get
			{
				return this._player;
			}
			set
			{
				this._player = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "X", DataFormat = DataFormat.TwosComplement)]
		public int X
		{
			get
			{
				return this._X;
			}
			set
			{
				this._X = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "Y", DataFormat = DataFormat.TwosComplement)]
		public int Y
		{
			get
			{
				return this._Y;
			}
			set
			{
				this._Y = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A prop lying on the map.
	/// </summary>
	[ProtoContract(Name = "oBATTLE_INIT_ITEM")]
	[Serializable]
	public class oBATTLE_INIT_ITEM : IExtensible
	{
		/// <summary>
		/// Item, food and plot entries share one layout: a long serial id at 1, an int id at 2, and
		/// X and Y at 3 and 4, all required. Code that handles one kind can read the others the
		/// same way.
		/// </summary>
		private long _ItemSerialID;

		private int _ItemID;

		private int _X;

		private int _Y;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "ItemSerialID", DataFormat = DataFormat.TwosComplement)]
		public long ItemSerialID
		{
			get
			{
				return this._ItemSerialID;
			}
			set
			{
				this._ItemSerialID = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "ItemID", DataFormat = DataFormat.TwosComplement)]
		public int ItemID
		{
			get
			{
				return this._ItemID;
			}
			set
			{
				this._ItemID = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "X", DataFormat = DataFormat.TwosComplement)]
		public int X
		{
			get
			{
				return this._X;
			}
			set
			{
				this._X = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "Y", DataFormat = DataFormat.TwosComplement)]
		public int Y
		{
			get
			{
				return this._Y;
			}
			set
			{
				this._Y = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A food lying on the map.
	/// </summary>
	[ProtoContract(Name = "oBATTLE_INIT_FOOD")]
	[Serializable]
	public class oBATTLE_INIT_FOOD : IExtensible
	{
		/// <summary>
		/// Same layout as oBATTLE_INIT_ITEM, with food fields at the same numbers.
		/// </summary>
		private long _FoodSerialID;

		private int _FoodID;

		private int _X;

		private int _Y;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "FoodSerialID", DataFormat = DataFormat.TwosComplement)]
		public long FoodSerialID
		{
			get
			{
				return this._FoodSerialID;
			}
			set
			{
				this._FoodSerialID = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "FoodID", DataFormat = DataFormat.TwosComplement)]
		public int FoodID
		{
			get
			{
				return this._FoodID;
			}
			set
			{
				this._FoodID = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "X", DataFormat = DataFormat.TwosComplement)]
		public int X
		{
			get
			{
				return this._X;
			}
			set
			{
				this._X = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "Y", DataFormat = DataFormat.TwosComplement)]
		public int Y
		{
			get
			{
				return this._Y;
			}
			set
			{
				this._Y = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A plot placed on the map.
	/// </summary>
	[ProtoContract(Name = "oBATTLE_INIT_PLOT")]
	[Serializable]
	public class oBATTLE_INIT_PLOT : IExtensible
	{
		/// <summary>
		/// Same layout again, for plots.
		/// </summary>
		private long _PlotSerialID;

		private int _PlotID;

		private int _X;

		private int _Y;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "PlotSerialID", DataFormat = DataFormat.TwosComplement)]
		public long PlotSerialID
		{
			get
			{
				return this._PlotSerialID;
			}
			set
			{
				this._PlotSerialID = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "PlotID", DataFormat = DataFormat.TwosComplement)]
		public int PlotID
		{
			get
			{
				return this._PlotID;
			}
			set
			{
				this._PlotID = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "X", DataFormat = DataFormat.TwosComplement)]
		public int X
		{
			get
			{
				return this._X;
			}
			set
			{
				this._X = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = "Y", DataFormat = DataFormat.TwosComplement)]
		public int Y
		{
			get
			{
				return this._Y;
			}
			set
			{
				this._Y = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// One player's rank and honor at the end of a match.
	/// </summary>
	[ProtoContract(Name = "oBATTLE_GIVE_REWARDS")]
	[Serializable]
	public class oBATTLE_GIVE_REWARDS : IExtensible
	{
		/// <summary>
		/// A long, matching the long oObject.id in the framework contracts.
		/// </summary>
		private long _Account;

		private int _Rank;

		/// <summary>
		/// Required like Rank, so a player with no honor still sends 0.
		/// </summary>
		private int _Honor;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "Account", DataFormat = DataFormat.TwosComplement)]
		public long Account
		{
			get
			{
				return this._Account;
			}
			set
			{
				this._Account = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "Rank", DataFormat = DataFormat.TwosComplement)]
		public int Rank
		{
			get
			{
				return this._Rank;
			}
			set
			{
				this._Rank = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "Honor", DataFormat = DataFormat.TwosComplement)]
		public int Honor
		{
			get
			{
				return this._Honor;
			}
			set
			{
				this._Honor = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// One team's rank at the end of a team match.
	/// </summary>
	[ProtoContract(Name = "oBATTLE_TEAM_SETTLEMENT")]
	[Serializable]
	public class oBATTLE_TEAM_SETTLEMENT : IExtensible
	{
		/// <summary>
		/// Kept as an int rather than the enum type, so any number passes through unchecked, and
		/// the reader maps it to a team.
		/// </summary>
		private int _Team;

		private int _Rank;

		private IExtension extensionObject;

		/// <summary>
		/// An eTeamTag value.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "Team", DataFormat = DataFormat.TwosComplement)]
		public int Team
		{
			get
			{
				return this._Team;
			}
			set
			{
				this._Team = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "Rank", DataFormat = DataFormat.TwosComplement)]
		public int Rank
		{
			get
			{
				return this._Rank;
			}
			set
			{
				this._Rank = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
