/*
 * Defines protobuf-net contracts for account-level character traffic. It covers creating the
 * character, pushing the character and its full card and skin lists, selecting a monster, changing
 * its skin, buying monster cards and skins, and pushing granted cards and skins. Requests carry
 * only int ids or a name. Replies add an int code beside a returned card or skin sub-message,
 * which is optional and so may be null. List pushes hold get-only lists filled in place, and every
 * class keeps an extension object for fields it does not declare.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace monster
{
	/// <summary>
	/// Creates the account's character; answered by the character info push.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_CREATE_PLAYER_REQ")]
	[Serializable]
	public class oCLIENT_MSG_CREATE_PLAYER_REQ : IExtensible
	{
		/// <summary>
		/// Initialized to a non-null string, so name is never null unless a caller assigns null.
		/// </summary>
		private string _name = "";

		private IExtension extensionObject;

		/// <summary>
		/// Strings go on the wire as length-prefixed UTF-8, so the byte count grows with non-ASCII
		/// characters: three characters of three bytes each take nine bytes plus the prefix.
		/// </summary>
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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			// Keeps fields this contract does not declare; Extensible creates the store only when
			// createIfMissing is true.
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// The account's character, or code CHA_INFO_NO_CHA and no player for a new account.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_CHARACTER_INFO_PUSH")]
	[Serializable]
	public class oSERVER_MSG_CHARACTER_INFO_PUSH : IExtensible
	{
		/// <summary>
		/// Required, so it is written even at its default 0, which is not ERROR_NO_ERROR.
		/// </summary>
		private int _code;

		private long _ServerTime;

		private tframework.oObject _player;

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
		/// Milliseconds since the Unix epoch.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "ServerTime", DataFormat = DataFormat.TwosComplement)]
		public long ServerTime
		{
			get
			{
				return this._ServerTime;
			}
			set
			{
				this._ServerTime = value;
			}
		}

		/// <summary>
		/// Optional with a null default, so when tag 3 is absent player stays null and readers must
		/// check it before use.
		/// </summary>
		[DefaultValue(null), ProtoMember(3, IsRequired = false, Name = "player", DataFormat = DataFormat.Default)]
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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Every card the player owns.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_CARD_INFO_PUSH")]
	[Serializable]
	public class oSERVER_MSG_CARD_INFO_PUSH : IExtensible
	{
		/// <summary>
		/// Never null. Decoding appends each card, so the push always yields a list, empty if it
		/// held no cards.
		/// </summary>
		private readonly List<oCardInfo> _CardInfo = new List<oCardInfo>();

		private IExtension extensionObject;

		/// <summary>
		/// Repeated sub-messages, one tag-1 entry per card. Merging a second push into the same
		/// object would add its cards after the first push's.
		/// </summary>
		[ProtoMember(1, Name = "CardInfo", DataFormat = DataFormat.Default)]
		public List<oCardInfo> CardInfo
		{
			get
			{
				return this._CardInfo;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Every skin the player owns.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_SKIN_INFO_PUSH")]
	[Serializable]
	public class oSERVER_MSG_SKIN_INFO_PUSH : IExtensible
	{
		private readonly List<oSkinInfo> _SkinInfo = new List<oSkinInfo>();

		private IExtension extensionObject;

		/// <summary>
		/// Same repeated layout as CardInfo, one tag-1 entry per skin.
		/// </summary>
		[ProtoMember(1, Name = "SkinInfo", DataFormat = DataFormat.Default)]
		public List<oSkinInfo> SkinInfo
		{
			get
			{
				return this._SkinInfo;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Makes an owned monster the current one.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_SELECT_MONSTER_REQ")]
	[Serializable]
	public class oCLIENT_MSG_SELECT_MONSTER_REQ : IExtensible
	{
		private int _MonsterID;

		private IExtension extensionObject;

		/// <summary>
		/// Required int at tag 1; the reply returns a MonsterID at tag 2, behind its code.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = "MonsterID", DataFormat = DataFormat.TwosComplement)]
		public int MonsterID
		{
			get
			{
				return this._MonsterID;
			}
			set
			{
				this._MonsterID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Select reply with the selected monster, which the player attribute attr_curr_cardid also carries.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_SELECT_MONSTER_AWS")]
	[Serializable]
	public class oSERVER_MSG_SELECT_MONSTER_AWS : IExtensible
	{
		private int _code;

		private int _MonsterID;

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
		/// Required, so the reply always carries a MonsterID, even when the code is not success.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = "MonsterID", DataFormat = DataFormat.TwosComplement)]
		public int MonsterID
		{
			get
			{
				return this._MonsterID;
			}
			set
			{
				this._MonsterID = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Puts an owned skin on a monster.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_CHANGE_SKIN_REQ")]
	[Serializable]
	public class oCLIENT_MSG_CHANGE_SKIN_REQ : IExtensible
	{
		/// <summary>
		/// Tag 1 is the monster and tag 2 the skin. Both are ints, so swapped arguments compile and
		/// would decode as the wrong pair.
		/// </summary>
		private int _MonsterID;

		private int _SkinID;

		private IExtension extensionObject;

		[ProtoMember(1, IsRequired = true, Name = "MonsterID", DataFormat = DataFormat.TwosComplement)]
		public int MonsterID
		{
			get
			{
				return this._MonsterID;
			}
			set
			{
				this._MonsterID = value;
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
	/// Skin change reply with the changed card.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_CHANGE_SKIN_AWS")]
	[Serializable]
	public class oSERVER_MSG_CHANGE_SKIN_AWS : IExtensible
	{
		private int _code;

		private oCardInfo _CardInfo;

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
		/// Optional card sub-message: an absent tag 2 leaves CardInfo null, so a reader checks it
		/// before use.
		/// </summary>
		[DefaultValue(null), ProtoMember(2, IsRequired = false, Name = "CardInfo", DataFormat = DataFormat.Default)]
		public oCardInfo CardInfo
		{
			get
			{
				return this._CardInfo;
			}
			set
			{
				this._CardInfo = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Buys a monster card.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_BUY_MONSTER_REQ")]
	[Serializable]
	public class oCLIENT_MSG_BUY_MONSTER_REQ : IExtensible
	{
		private int _CardID;

		private IExtension extensionObject;

		/// <summary>
		/// Buying names the card by CardID, while selecting and changing skins name it by
		/// MonsterID; all are ints at tag 1.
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

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Buy reply with the new card.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_BUY_MONSTER_AWS")]
	[Serializable]
	public class oSERVER_MSG_BUY_MONSTER_AWS : IExtensible
	{
		private int _code;

		private oCardInfo _card_info;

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
		/// Optional like the skin change's CardInfo, so a null card_info is not written and the
		/// reply then has only its code.
		/// </summary>
		[DefaultValue(null), ProtoMember(2, IsRequired = false, Name = "card_info", DataFormat = DataFormat.Default)]
		public oCardInfo card_info
		{
			get
			{
				return this._card_info;
			}
			set
			{
				this._card_info = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Buys a skin.
	/// </summary>
	[ProtoContract(Name = "oCLIENT_MSG_BUY_SKIN_REQ")]
	[Serializable]
	public class oCLIENT_MSG_BUY_SKIN_REQ : IExtensible
	{
		private int _SkinID;

		private IExtension extensionObject;

		/// <summary>
		/// Required int at tag 1; a skin id of 0 is still written.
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
	/// Buy reply with the new skin.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_BUY_SKIN_AWS")]
	[Serializable]
	public class oSERVER_MSG_BUY_SKIN_AWS : IExtensible
	{
		private int _code;

		private oSkinInfo _skin_info;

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
		/// Optional oSkinInfo with a null default, left off the wire when null; an absent tag 2
		/// reads back as null.
		/// </summary>
		[DefaultValue(null), ProtoMember(2, IsRequired = false, Name = "skin_info", DataFormat = DataFormat.Default)]
		public oSkinInfo skin_info
		{
			get
			{
				return this._skin_info;
			}
			set
			{
				this._skin_info = value;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Cards granted to the player.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_ADD_CARD_PUSH")]
	[Serializable]
	public class oSERVER_MSG_ADD_CARD_PUSH : IExtensible
	{
		/// <summary>
		/// Readonly list filled by appending, so a grant push with no cards reads back empty rather
		/// than null.
		/// </summary>
		private readonly List<oCardInfo> _card_info = new List<oCardInfo>();

		private IExtension extensionObject;

		/// <summary>
		/// Same tag-1 repeated layout as the full card push, but in a separate message type, so a
		/// handler can tell a grant from a full list.
		/// </summary>
		[ProtoMember(1, Name = "card_info", DataFormat = DataFormat.Default)]
		public List<oCardInfo> card_info
		{
			get
			{
				return this._card_info;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Skins granted to the player.
	/// </summary>
	[ProtoContract(Name = "oSERVER_MSG_ADD_SKIN_PUSH")]
	[Serializable]
	public class oSERVER_MSG_ADD_SKIN_PUSH : IExtensible
	{
		/// <summary>
		/// Skin grants, filled by appending like card_info in the card grant push.
		/// </summary>
		private readonly List<oSkinInfo> _skin_info = new List<oSkinInfo>();

		private IExtension extensionObject;

		[ProtoMember(1, Name = "skin_info", DataFormat = DataFormat.Default)]
		public List<oSkinInfo> skin_info
		{
			get
			{
				return this._skin_info;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
