/*
 * Defines the protobuf-net contracts for in-match traffic between client and server. Client
 * requests ask to join a scene, revive, eat a role or a food, pick up or use a prop, or show a
 * chat picture. Server replies and pushes report joins, settlement, food and prop spawns, plot
 * triggers and hits, buff immunity and position corrections. Each class is a plain data holder:
 * scalars are varint-encoded under fixed tag numbers, and repeated fields are get-only lists
 * filled in place. Replies add an int code to the ids they carry, and every class keeps an
 * extension object for fields it does not declare.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace monster
{
	/// <summary>
	/// Asks to join a match of a scene.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_ENTER_GAME_REQ")]
	[Serializable]
	public class oCLIENT_ENTER_GAME_REQ : IExtensible
	{
		/// <summary>
		/// Holds the eObjectTag value; protobuf-net writes an enum as its underlying integer, here
		/// as a varint.
		/// </summary>
		private eObjectTag _isrobot;

		private int _scene_config_id;

		/// <summary>
		/// Null until protobuf-net asks for the extension store with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// Required, so the serializer writes tag 1 even when isrobot holds the enum's zero value,
		/// instead of omitting it.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "isrobot", DataFormat = DataFormat.TwosComplement)]
		public eObjectTag isrobot
		{
			get
			{
				return this._isrobot;
			}
			set
			{
				this._isrobot = value;
			}
		}

		/// <summary>
		/// Int config id of the scene; the reply has a field with the same name at the same tag
		/// number 2.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "scene_config_id", DataFormat = DataFormat.TwosComplement)]
		public int scene_config_id
		{
			get
			{
				return this._scene_config_id;
			}
			set
			{
				this._scene_config_id = value;
			}
		}

		/// <summary>
		/// Gives protobuf-net a place for wire fields this contract does not declare, so they are
		/// kept when the message is written again. Extensible allocates the store only when
		/// createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// The joined match: its scene, time left and everything on the map.
	/// </summary>
	[ProtoContract(Name = "oSERVER_ENTER_GAME_AWS")]
	[Serializable]
	public class oSERVER_ENTER_GAME_AWS : IExtensible
	{
		/// <summary>
		/// Starts at 0, and 0 is not ERROR_NO_ERROR, so a reply whose code was never set does not
		/// read as success.
		/// </summary>
		private int _code;

		private int _scene_config_id;

		/// <summary>
		/// Long and kept apart from the int scene_config_id in tag 2. An int converts to long
		/// implicitly, so the compiler would not flag the two being swapped in an assignment.
		/// </summary>
		private long _SceneID;

		private int _LeftTime;

		/// <summary>
		/// Readonly and initialized here, so BattleInitPlayer is never null. protobuf-net fills a
		/// get-only list by adding to it, and a reply with no players leaves it empty.
		/// </summary>
		private readonly List<oBATTLE_INIT_PLAYER> _BattleInitPlayer = new List<oBATTLE_INIT_PLAYER>();

		private readonly List<oBATTLE_INIT_ITEM> _BattleInitItem = new List<oBATTLE_INIT_ITEM>();

		private readonly List<oBATTLE_INIT_FOOD> _BattleInitFood = new List<oBATTLE_INIT_FOOD>();

		/// <summary>
		/// Plot list at tag 8; like the other three lists it is created with the object, so a
		/// reader can iterate it without a null check.
		/// </summary>
		private readonly List<oBATTLE_INIT_PLOT> _BattleInitPlot = new List<oBATTLE_INIT_PLOT>();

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
		/// Required like every scalar here; the reply's scene_config_id sits at tag 2, the same
		/// number it has in the request.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "scene_config_id", DataFormat = DataFormat.TwosComplement)]
		public int scene_config_id
		{
			get
			{
				return this._scene_config_id;
			}
			set
			{
				this._scene_config_id = value;
			}
		}

		/// <summary>
		/// A negative SceneID would take ten bytes as a varint; non-negative ones take one to nine
		/// bytes depending on size.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = "SceneID", DataFormat = DataFormat.TwosComplement)]
		public long SceneID
		{
			get
			{
				return this._SceneID;
			}
			set
			{
				this._SceneID = value;
			}
		}

		/// <summary>
		/// Milliseconds.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = "LeftTime", DataFormat = DataFormat.TwosComplement)]
		public int LeftTime
		{
			get
			{
				return this._LeftTime;
			}
			set
			{
				this._LeftTime = value;
			}
		}

		/// <summary>
		/// Repeated and not packed: each player goes out as its own length-prefixed sub-message
		/// keyed by tag 5. Three players give three tag-5 entries, in list order.
		/// </summary>
		[ProtoMember(5, Name = "BattleInitPlayer", DataFormat = DataFormat.Default)]
		public List<oBATTLE_INIT_PLAYER> BattleInitPlayer
		{
			get
			{
				return this._BattleInitPlayer;
			}
		}

		/// <summary>
		/// Same repeated layout under tag 6. The four lists are independent, so an empty one writes
		/// nothing and reads back as an empty list.
		/// </summary>
		[ProtoMember(6, Name = "BattleInitItem", DataFormat = DataFormat.Default)]
		public List<oBATTLE_INIT_ITEM> BattleInitItem
		{
			get
			{
				return this._BattleInitItem;
			}
		}

		/// <summary>
		/// Food list at tag 7, filled in place like the players list.
		/// </summary>
		[ProtoMember(7, Name = "BattleInitFood", DataFormat = DataFormat.Default)]
		public List<oBATTLE_INIT_FOOD> BattleInitFood
		{
			get
			{
				return this._BattleInitFood;
			}
		}

		/// <summary>
		/// Tag numbers 1 to 8 are taken in this class. A new field needs an unused number, since
		/// reusing one would make old data decode into the wrong member.
		/// </summary>
		[ProtoMember(8, Name = "BattleInitPlot", DataFormat = DataFormat.Default)]
		public List<oBATTLE_INIT_PLOT> BattleInitPlot
		{
			get
			{
				return this._BattleInitPlot;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// Same unknown-field store as the request's. Each message object owns its own
			// extensionObject, so unknown fields do not carry over from one message to another.
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Another player joined the match.
	/// </summary>
	[ProtoContract(Name = "oSERVER_ENTER_GAME_PUSH")]
	[Serializable]
	public class oSERVER_ENTER_GAME_PUSH : IExtensible
	{
		/// <summary>
		/// Required on the wire, so a push whose code is still 0 is sent with a 0 code rather than
		/// without the field.
		/// </summary>
		private int _code;

		private oBATTLE_INIT_PLAYER _BattleInitPlayer;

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
		/// Optional with a null default: a null player is left off the wire, and a push without tag
		/// 2 decodes with BattleInitPlayer null, so readers check it first.
		/// </summary>
		[DefaultValue(null), ProtoMember(2, IsRequired = false, Name = "BattleInitPlayer", DataFormat = DataFormat.Default)]
		public oBATTLE_INIT_PLAYER BattleInitPlayer
		{
			get
			{
				return this._BattleInitPlayer;
			}
			set
			{
				this._BattleInitPlayer = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// End of the match.
	/// </summary>
	[ProtoContract(Name = "oSERVER_GAME_SETTLEMENT_PUSH")]
	[Serializable]
	public class oSERVER_GAME_SETTLEMENT_PUSH : IExtensible
	{
		/// <summary>
		/// Both lists start empty and are filled in place on decode. They may differ in length,
		/// since nothing here links an entry of one to an entry of the other; this push also has no
		/// code field.
		/// </summary>
		private readonly List<oBATTLE_TEAM_SETTLEMENT> _team_settlement = new List<oBATTLE_TEAM_SETTLEMENT>();

		private readonly List<oBATTLE_GIVE_REWARDS> _BattleRewards = new List<oBATTLE_GIVE_REWARDS>();

		private IExtension extensionObject;

		/// <summary>
		/// Repeated fields carry no IsRequired; a settlement with no teams simply has no tag-1
		/// entries.
		/// </summary>
		[ProtoMember(1, Name = "team_settlement", DataFormat = DataFormat.Default)]
		public List<oBATTLE_TEAM_SETTLEMENT> team_settlement
		{
			get
			{
				return this._team_settlement;
			}
		}

		[ProtoMember(2, Name = "BattleRewards", DataFormat = DataFormat.Default)]
		public List<oBATTLE_GIVE_REWARDS> BattleRewards
		{
			get
			{
				return this._BattleRewards;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Revives a dead role.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_PLAYER_REVIVE_REQ")]
	[Serializable]
	public class oCLIENT_MSG_PLAYER_REVIVE_REQ : IExtensible
	{
		/// <summary>
		/// Required long at tag 1; a request built without setting it sends account 0.
		/// </summary>
		private long _Account;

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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A role revived at X, Y.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_PLAYER_REVIVE_AWS")]
	[Serializable]
	public class oSERVER_MSG_PLAYER_REVIVE_AWS : IExtensible
	{
		private int _code;

		/// <summary>
		/// Long account at tag 2, the same type the revive request sends in its Account at tag 1.
		/// </summary>
		private long _Account;

		/// <summary>
		/// Position is stored as ints and sent as varints. A non-negative value under 128 takes one
		/// byte, but any negative value such as -5 takes ten, because TwosComplement sign-extends
		/// it to 64 bits.
		/// </summary>
		private int _X;

		private int _Y;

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

		[ProtoMember(2, IsRequired = true, Name = "Account", DataFormat = DataFormat.TwosComplement)]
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

		/// <summary>
		/// Required, so X is written even at 0, and a revive at the origin still carries both
		/// coordinates.
		/// </summary>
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
	/// Eats another role.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_DEVOUR_ENEMY_REQ")]
	[Serializable]
	public class oCLIENT_MSG_DEVOUR_ENEMY_REQ : IExtensible
	{
		/// <summary>
		/// Long account of the role to eat; it is the only field the request carries.
		/// </summary>
		private long _KilledAccount;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "KilledAccount", DataFormat = DataFormat.TwosComplement)]
		public long KilledAccount
		{
			get
			{
				return this._KilledAccount;
			}
			set
			{
				this._KilledAccount = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A role ate another.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_DEVOUR_ENEMY_AWS")]
	[Serializable]
	public class oSERVER_MSG_DEVOUR_ENEMY_AWS : IExtensible
	{
		private int _code;

		/// <summary>
		/// Tag 2 is KillAccount and tag 3 is KilledAccount. They share a type, so swapping the tags
		/// would silently swap the two roles rather than fail to decode.
		/// </summary>
		private long _KillAccount;

		private long _KilledAccount;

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

		[ProtoMember(2, IsRequired = true, Name = "KillAccount", DataFormat = DataFormat.TwosComplement)]
		public long KillAccount
		{
			get
			{
				return this._KillAccount;
			}
			set
			{
				this._KillAccount = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = "KilledAccount", DataFormat = DataFormat.TwosComplement)]
		public long KilledAccount
		{
			get
			{
				return this._KilledAccount;
			}
			set
			{
				this._KilledAccount = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Eats a food.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_DEVOUR_FOOD_REQ")]
	[Serializable]
	public class oCLIENT_MSG_DEVOUR_FOOD_REQ : IExtensible
	{
		/// <summary>
		/// Long serial id. The food spawn push and the eat reply have a field of the same name and
		/// type, which lets the three messages refer to one food.
		/// </summary>
		private long _FoodSerialID;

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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A role ate a food; Account and FoodSerialID are set even on failure.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_DEVOUR_FOOD_AWS")]
	[Serializable]
	public class oSERVER_MSG_DEVOUR_FOOD_AWS : IExtensible
	{
		private int _code;

		private long _Account;

		private long _FoodSerialID;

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

		[ProtoMember(2, IsRequired = true, Name = "Account", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(3, IsRequired = true, Name = "FoodSerialID", DataFormat = DataFormat.TwosComplement)]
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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Picks up a prop.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_PICKUP_ITEM_REQ")]
	[Serializable]
	public class oCLIENT_MSG_PICKUP_ITEM_REQ : IExtensible
	{
		/// <summary>
		/// Long serial id, matching the ItemSerialID field of the prop spawn push and of the pickup
		/// reply.
		/// </summary>
		private long _ItemSerialID;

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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A role picked up a prop; Account and ItemSerialID are set even on failure.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_PICKUP_ITEM_AWS")]
	[Serializable]
	public class oSERVER_MSG_PICKUP_ITEM_AWS : IExtensible
	{
		private int _code;

		private long _Account;

		private long _ItemSerialID;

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

		[ProtoMember(2, IsRequired = true, Name = "Account", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(3, IsRequired = true, Name = "ItemSerialID", DataFormat = DataFormat.TwosComplement)]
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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Uses the held prop on the given roles.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_USE_ITEM_REQ")]
	[Serializable]
	public class oCLIENT_MSG_USE_ITEM_REQ : IExtensible
	{
		/// <summary>
		/// Int item id, not the long ItemSerialID that pickup uses; the two are separate fields of
		/// different types.
		/// </summary>
		private int _ItemID;

		/// <summary>
		/// Never null. Decoding adds ids to this list, so a request with no targets reads back with
		/// an empty WhoID.
		/// </summary>
		private readonly List<long> _WhoID = new List<long>();

		private IExtension extensionObject;

		/// <summary>
		/// Required, so ItemID is on the wire even when 0, while WhoID may be absent entirely.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "ItemID", DataFormat = DataFormat.TwosComplement)]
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

		/// <summary>
		/// Repeated and not packed: every id has its own tag-2 key, so two targets give two
		/// key-and-varint pairs in the order they were added.
		/// </summary>
		[ProtoMember(2, Name = "WhoID", DataFormat = DataFormat.TwosComplement)]
		public List<long> WhoID
		{
			get
			{
				return this._WhoID;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A prop hit the given roles.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_USE_ITEM_AWS")]
	[Serializable]
	public class oSERVER_MSG_USE_ITEM_AWS : IExtensible
	{
		private int _code;

		private int _ItemID;

		/// <summary>
		/// Target list of the reply, at tag 3 here rather than tag 2 as in the request; the numbers
		/// need not match because these are two messages.
		/// </summary>
		private readonly List<long> _WhoID = new List<long>();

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
		/// Required int, so an ItemID of 0 is still written.
		/// </summary>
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

		[ProtoMember(3, Name = "WhoID", DataFormat = DataFormat.TwosComplement)]
		public List<long> WhoID
		{
			get
			{
				return this._WhoID;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A plot starts at X, Y.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_PLOT_TRIGGER_PUSH")]
	[Serializable]
	public class oSERVER_MSG_PLOT_TRIGGER_PUSH : IExtensible
	{
		private int _code;

		/// <summary>
		/// Int plot id; the hit push also carries an int plot id, in PoltID at tag 2.
		/// </summary>
		private int _PlotID;

		private int _X;

		private int _Y;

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
		/// Required int, written even when 0, so a receiver cannot tell an unset PlotID from plot
		/// 0.
		/// </summary>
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

		/// <summary>
		/// X and Y are required ints. This push names the plot only by PlotID and position, with no
		/// long serial id, unlike the fixed-plot push.
		/// </summary>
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
	/// Fixed plots that start.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_PLOT_TRIGGER_FIXED_PUSH")]
	[Serializable]
	public class oSERVER_MSG_PLOT_TRIGGER_FIXED_PUSH : IExtensible
	{
		private int _code;

		/// <summary>
		/// Long serial ids of the fixed plots. The list is filled in place, so a push with no ids
		/// reads back empty, not null.
		/// </summary>
		private readonly List<long> _serial_id = new List<long>();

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
		/// Repeated varints, one tag-2 key per id, kept in the order they were sent.
		/// </summary>
		[ProtoMember(2, Name = "serial_id", DataFormat = DataFormat.TwosComplement)]
		public List<long> serial_id
		{
			get
			{
				return this._serial_id;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A plot hit the given roles.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_PLOT_HIT_PUSH")]
	[Serializable]
	public class oSERVER_MSG_PLOT_HIT_PUSH : IExtensible
	{
		private int _code;

		private int _PoltID;

		/// <summary>
		/// Longs of the roles the plot hit. The list is filled by appending on decode and is empty
		/// when no tag-3 entries arrive.
		/// </summary>
		private readonly List<long> _Account = new List<long>();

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

		[ProtoMember(2, IsRequired = true, Name = "PoltID", DataFormat = DataFormat.TwosComplement)]
		public int PoltID
		{
			get
			{
				return this._PoltID;
			}
			set
			{
				this._PoltID = value;
			}
		}

		/// <summary>
		/// Repeated varints under tag 3, one key per account, in order.
		/// </summary>
		[ProtoMember(3, Name = "Account", DataFormat = DataFormat.TwosComplement)]
		public List<long> Account
		{
			get
			{
				return this._Account;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A food appears.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_REFURBISH_FOOD_PUSH")]
	[Serializable]
	public class oSERVER_MSG_REFURBISH_FOOD_PUSH : IExtensible
	{
		private int _code;

		/// <summary>
		/// Long serial id at tag 2, beside an int FoodID at tag 3. An int converts to long
		/// implicitly, so the compiler would not catch the two being swapped in an assignment.
		/// </summary>
		private long _FoodSerialID;

		private int _FoodID;

		private int _X;

		private int _Y;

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

		[ProtoMember(2, IsRequired = true, Name = "FoodSerialID", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(3, IsRequired = true, Name = "FoodID", DataFormat = DataFormat.TwosComplement)]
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

		/// <summary>
		/// Required spawn coordinates; a negative value costs ten bytes on the wire, as with every
		/// TwosComplement int here.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = "X", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(5, IsRequired = true, Name = "Y", DataFormat = DataFormat.TwosComplement)]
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
	/// A prop appears.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_REFURBISH_ITEM_PUSH")]
	[Serializable]
	public class oSERVER_MSG_REFURBISH_ITEM_PUSH : IExtensible
	{
		private int _code;

		/// <summary>
		/// Same layout as the food push, with ItemSerialID and ItemID at tags 2 and 3. The long
		/// serial has the type the pickup request uses for its ItemSerialID.
		/// </summary>
		private long _ItemSerialID;

		private int _ItemID;

		private int _X;

		private int _Y;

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

		[ProtoMember(2, IsRequired = true, Name = "ItemSerialID", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(3, IsRequired = true, Name = "ItemID", DataFormat = DataFormat.TwosComplement)]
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

		/// <summary>
		/// Required spawn position, encoded like the food push's X and Y.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = "X", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(5, IsRequired = true, Name = "Y", DataFormat = DataFormat.TwosComplement)]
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
	/// Shows a chat picture over the player's role.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_PLAYER_GIF_REQ")]
	[Serializable]
	public class oCLIENT_MSG_PLAYER_GIF_REQ : IExtensible
	{
		/// <summary>
		/// Int id of the picture. The request carries nothing else, so the sending role is not
		/// named in it.
		/// </summary>
		private int _GifID;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "GifID", DataFormat = DataFormat.TwosComplement)]
		public int GifID
		{
			get
			{
				return this._GifID;
			}
			set
			{
				this._GifID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A role shows a chat picture.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_PLAYER_GIF_AWS")]
	[Serializable]
	public class oSERVER_MSG_PLAYER_GIF_AWS : IExtensible
	{
		private int _code;

		/// <summary>
		/// Long account of the role showing the picture, at tag 2 before GifID at tag 3.
		/// </summary>
		private long _Account;

		private int _GifID;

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

		[ProtoMember(2, IsRequired = true, Name = "Account", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(3, IsRequired = true, Name = "GifID", DataFormat = DataFormat.TwosComplement)]
		public int GifID
		{
			get
			{
				return this._GifID;
			}
			set
			{
				this._GifID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// A role resisted a buff.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_BUFF_IMMUNE_PUSH")]
	[Serializable]
	public class oSERVER_MSG_BUFF_IMMUNE_PUSH : IExtensible
	{
		/// <summary>
		/// Required long; this push has no code field, unlike most pushes in this file.
		/// </summary>
		private long _Account;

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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Corrects a role's position.
	/// </summary>
	[ProtoContract(Name = "oSERVER_CORRECTED_POSITION_PUSH")]
	[Serializable]
	public class oSERVER_CORRECTED_POSITION_PUSH : IExtensible
	{
		/// <summary>
		/// Required long id at tag 1, written even when 0.
		/// </summary>
		private long _id;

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

		/// <summary>
		/// Optional sub-message with a null default. A push without tag 2 leaves pos null, so only
		/// id is sure to be present.
		/// </summary>
		[DefaultValue(null), ProtoMember(2, IsRequired = false, Name = "pos", DataFormat = DataFormat.Default)]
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
