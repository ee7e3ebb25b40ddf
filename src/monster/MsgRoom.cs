using ProtoBuf;

namespace monster {
	/// <summary>
	/// Room messages by the name the battle code registers them under; each value is the
	/// ServerProtoID of the message its callback casts to.
	/// </summary>
	[ProtoContract(Name = @"MSG_ROOM")]
	public enum MSG_ROOM
	{
		
		GAME_INIT = (int)ServerProtoID.SERVER_ENTER_GAME_AWS,
		PLAYER_ENTER = (int)ServerProtoID.SERVER_ENTER_GAME_PUSH,
		GAME_OVER = (int)ServerProtoID.SERVER_GAME_SETTLEMENT_PUSH,
		ROLE_RELIVE = (int)ServerProtoID.SERVER_MSG_PLAYER_REVIVE_AWS,
		ENEMY_BEATE = (int)ServerProtoID.SERVER_MSG_DEVOUR_ENEMY_AWS,
		FOOD_BEATE = (int)ServerProtoID.SERVER_MSG_DEVOUR_FOOD_AWS,
		PROP_PICKUP = (int)ServerProtoID.SERVER_MSG_PICKUP_ITEM_AWS,
		USE_PROP = (int)ServerProtoID.SERVER_MSG_USE_ITEM_AWS,
		PLOT_TRIGGER = (int)ServerProtoID.SERVER_MSG_PLOT_TRIGGER_PUSH,
		PLOT_TRIGGER_FIXED = (int)ServerProtoID.SERVER_MSG_PLOT_TRIGGER_FIXED_PUSH,
		PLOT_HIT = (int)ServerProtoID.SERVER_MSG_PLOT_HIT_PUSH,
		FOOD_REFLASH = (int)ServerProtoID.SERVER_MSG_REFURBISH_FOOD_PUSH,
		PORP_REFLASH = (int)ServerProtoID.SERVER_MSG_REFURBISH_ITEM_PUSH,
		GAME_GIF = (int)ServerProtoID.SERVER_MSG_PLAYER_GIF_AWS,
		PLAYER_VOICE = (int)ServerProtoID.SERVER_MSG_BATTLE_VOICE_PUSH,
		BUFF_IMMUNE = (int)ServerProtoID.SERVER_MSG_BUFF_IMMUNE_PUSH,
		POS_MOVE_PUSH = (int)ServerProtoID.SERVER_CORRECTED_POSITION_PUSH,
		MOVEPOINT_PUSH = (int)ServerProtoID.SERVER_MSG_POINT_MOVE_PUSH,
		BUFF_APPLY = (int)ServerProtoID.SERVER_MSG_BUFF_APPLY_PUSH,
		BUFF_REMOVE = (int)ServerProtoID.SERVER_MSG_BUFF_REMOVE_PUSH
	}
	
	/// <summary>
	/// Codes of the character info push besides success.
	/// </summary>
	[ProtoContract(Name = @"CharacterInfoErrorCode")]
	public enum CharacterInfoErrorCode
	{
		
		/// <summary>
		/// The account has no character yet (ErrorCode.ERROR_NO_CHARACTER).
		/// </summary>
		[ProtoEnum(Name = @"CHA_INFO_NO_CHA", Value = 27)]
		CHA_INFO_NO_CHA = 27
	}
	
	/// <summary>
	/// Values of a player's "state" attribute; 0 is a player in play.
	/// </summary>
	[ProtoContract(Name = @"ePlayerState")]
	public enum ePlayerState
	{
		
		/// <summary>
		/// Watching the match: the player has no role on the map.
		/// </summary>
		[ProtoEnum(Name = @"kWatched", Value = 1)]
		kWatched = 1
	}
	
}

namespace Message {
	/// <summary>
	/// Ids the login window waits for, under its own names.
	/// </summary>
	[ProtoContract(Name = @"Code")]
	public enum Code
	{
		
		LOGIN_SELF_PLAYER_INFO = (int)monster.ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH
	}
	
}
