/*
 * Protobuf-net id tables for the game's messages: ClientProtoID numbers what the client sends,
 * ServerProtoID what the server answers or pushes, ErrorCode the result codes and eMatchType the
 * match modes. Ids come in feature blocks, and most server blocks reuse their client block's
 * digits with one more place, so client 1100 pairs with server 10100 and 1401 with 10401, while
 * client movement ids 1600 to 1601 pair with the server 10800s. Members with a ProtoEnum attribute
 * are the wire names; the trailing ones without it are extra C# names for values already listed.
 */
using ProtoBuf;

namespace monster {
	[ProtoContract(Name = @"ClientProtoID")]
	public enum ClientProtoID
	{
		
		/// <summary>
		/// Account block, 1002 to 1006: character creation, monster and skin selection and
		/// purchase; 1001 has no member.
		/// </summary>
		[ProtoEnum(Name = @"CLIENT_MSG_CREATE_PLAYER_REQ", Value = 1002)]
		CLIENT_MSG_CREATE_PLAYER_REQ = 1002,
		[ProtoEnum(Name = @"CLIENT_MSG_SELECT_MONSTER_REQ", Value = 1003)]
		CLIENT_MSG_SELECT_MONSTER_REQ = 1003,
		[ProtoEnum(Name = @"CLIENT_MSG_CHANGE_SKIN_REQ", Value = 1004)]
		CLIENT_MSG_CHANGE_SKIN_REQ = 1004,
		[ProtoEnum(Name = @"CLIENT_MSG_BUY_MONSTER_REQ", Value = 1005)]
		CLIENT_MSG_BUY_MONSTER_REQ = 1005,
		[ProtoEnum(Name = @"CLIENT_MSG_BUY_SKIN_REQ", Value = 1006)]
		CLIENT_MSG_BUY_SKIN_REQ = 1006,
		/// <summary>
		/// Battle block from 1100: entering and cancelling a game, reviving, devouring, items,
		/// player gif and voice.
		/// </summary>
		[ProtoEnum(Name = @"CLIENT_ENTER_GAME_REQ", Value = 1100)]
		CLIENT_ENTER_GAME_REQ = 1100,
		[ProtoEnum(Name = @"CLIENT_GAME_CANCEL_REQ", Value = 1101)]
		CLIENT_GAME_CANCEL_REQ = 1101,
		[ProtoEnum(Name = @"CLIENT_MSG_PLAYER_REVIVE_REQ", Value = 1102)]
		CLIENT_MSG_PLAYER_REVIVE_REQ = 1102,
		[ProtoEnum(Name = @"CLIENT_MSG_DEVOUR_ENEMY_REQ", Value = 1103)]
		CLIENT_MSG_DEVOUR_ENEMY_REQ = 1103,
		[ProtoEnum(Name = @"CLIENT_MSG_DEVOUR_FOOD_REQ", Value = 1104)]
		CLIENT_MSG_DEVOUR_FOOD_REQ = 1104,
		[ProtoEnum(Name = @"CLIENT_MSG_PICKUP_ITEM_REQ", Value = 1105)]
		CLIENT_MSG_PICKUP_ITEM_REQ = 1105,
		[ProtoEnum(Name = @"CLIENT_MSG_USE_ITEM_REQ", Value = 1106)]
		CLIENT_MSG_USE_ITEM_REQ = 1106,
		[ProtoEnum(Name = @"CLIENT_MSG_PLAYER_GIF_REQ", Value = 1107)]
		CLIENT_MSG_PLAYER_GIF_REQ = 1107,
		[ProtoEnum(Name = @"CLIENT_MSG_BATTLE_VOICE_REQ", Value = 1108)]
		CLIENT_MSG_BATTLE_VOICE_REQ = 1108,
		/// <summary>
		/// The 1200s cover history, season and ladder requests, then 1301 mail, 1401 sign-in, 1501
		/// task rewards and 1550 to 1551 sharing.
		/// </summary>
		[ProtoEnum(Name = @"CLIENT_MSG_HISTORY_LIST_REQ", Value = 1200)]
		CLIENT_MSG_HISTORY_LIST_REQ = 1200,
		[ProtoEnum(Name = @"CLIENT_MSG_SEASON_LIST_REQ", Value = 1201)]
		CLIENT_MSG_SEASON_LIST_REQ = 1201,
		[ProtoEnum(Name = @"CLIENT_MSG_LADDER_REWARD_REQ", Value = 1202)]
		CLIENT_MSG_LADDER_REWARD_REQ = 1202,
		[ProtoEnum(Name = @"CLIENT_MSG_MAIL_OPEN_REQ", Value = 1301)]
		CLIENT_MSG_MAIL_OPEN_REQ = 1301,
		[ProtoEnum(Name = @"CLIENT_MSG_SIGN_REQ", Value = 1401)]
		CLIENT_MSG_SIGN_REQ = 1401,
		[ProtoEnum(Name = @"CLIENT_MSG_TASK_REWARD_REQ", Value = 1501)]
		CLIENT_MSG_TASK_REWARD_REQ = 1501,
		[ProtoEnum(Name = @"CLIENT_MSG_SHARE_INFO_REQ", Value = 1550)]
		CLIENT_MSG_SHARE_INFO_REQ = 1550,
		[ProtoEnum(Name = @"CLIENT_MSG_SHARE_REPORT_REQ", Value = 1551)]
		CLIENT_MSG_SHARE_REPORT_REQ = 1551,
		/// <summary>
		/// Movement block, 1600 and 1601; the server ids for movement sit in the 10800s, not at
		/// 10600.
		/// </summary>
		[ProtoEnum(Name = @"CLIENT_MSG_MOVE", Value = 1600)]
		CLIENT_MSG_MOVE = 1600,
		[ProtoEnum(Name = @"CLIENT_MSG_POINT_MOVE", Value = 1601)]
		CLIENT_MSG_POINT_MOVE = 1601,
		// The names CoreDataManager sends these ids under.
		MSG_CREATE_PLAYER_REQ = CLIENT_MSG_CREATE_PLAYER_REQ,
		/// <summary>
		/// Like the name above, each short name here has no ProtoEnum attribute and is only a
		/// second C# name for its CLIENT_ member's value, so a switch can't use both names as
		/// separate cases and Enum.ToString on such a value may return either name. Six ids get
		/// none: game cancel, history list, season list, share info, share report and plain move.
		/// </summary>
		MSG_SELECT_MONSTER_REQ = CLIENT_MSG_SELECT_MONSTER_REQ,
		MSG_CHANGE_SKIN_REQ = CLIENT_MSG_CHANGE_SKIN_REQ,
		MSG_BUY_MONSTER_REQ = CLIENT_MSG_BUY_MONSTER_REQ,
		MSG_BUY_SKIN_REQ = CLIENT_MSG_BUY_SKIN_REQ,
		MSG_ENTER_GAME_REQ = CLIENT_ENTER_GAME_REQ,
		MSG_PLAYER_REVIVE_REQ = CLIENT_MSG_PLAYER_REVIVE_REQ,
		MSG_DEVOUR_ENEMY_REQ = CLIENT_MSG_DEVOUR_ENEMY_REQ,
		MSG_DEVOUR_FOOD_REQ = CLIENT_MSG_DEVOUR_FOOD_REQ,
		MSG_PICKUP_ITEM_REQ = CLIENT_MSG_PICKUP_ITEM_REQ,
		MSG_USE_ITEM_REQ = CLIENT_MSG_USE_ITEM_REQ,
		MSG_PLAYER_GIF_REQ = CLIENT_MSG_PLAYER_GIF_REQ,
		MSG_BATTLE_VOICE_REQ = CLIENT_MSG_BATTLE_VOICE_REQ,
		MSG_LADDER_REWARD_REQ = CLIENT_MSG_LADDER_REWARD_REQ,
		MSG_MAIL_OPEN_REQ = CLIENT_MSG_MAIL_OPEN_REQ,
		MSG_SIGN_REQ = CLIENT_MSG_SIGN_REQ,
		MSG_TASK_REWARD_REQ = CLIENT_MSG_TASK_REWARD_REQ,
		MSG_POINT_MOVE = CLIENT_MSG_POINT_MOVE
	}
	
	[ProtoContract(Name = @"ServerProtoID")]
	public enum ServerProtoID
	{
		
		/// <summary>
		/// Server ids aren't client id plus a fixed offset: create player goes 1002 to 10002 but
		/// select monster goes 1003 to 10007, so match each pair by name rather than by arithmetic.
		/// </summary>
		[ProtoEnum(Name = @"SERVER_MSG_CREATE_PLAYER_AWS", Value = 10002)]
		SERVER_MSG_CREATE_PLAYER_AWS = 10002,
		/// <summary>
		/// 10004 to 10006 and 10012 to 10013 are _PUSH ids with no client request id in
		/// ClientProtoID; 10003 and 10011 have no member.
		/// </summary>
		[ProtoEnum(Name = @"SERVER_MSG_CHARACTER_INFO_PUSH", Value = 10004)]
		SERVER_MSG_CHARACTER_INFO_PUSH = 10004,
		[ProtoEnum(Name = @"SERVER_MSG_CARD_INFO_PUSH", Value = 10005)]
		SERVER_MSG_CARD_INFO_PUSH = 10005,
		[ProtoEnum(Name = @"SERVER_MSG_SKIN_INFO_PUSH", Value = 10006)]
		SERVER_MSG_SKIN_INFO_PUSH = 10006,
		[ProtoEnum(Name = @"SERVER_MSG_SELECT_MONSTER_AWS", Value = 10007)]
		SERVER_MSG_SELECT_MONSTER_AWS = 10007,
		[ProtoEnum(Name = @"SERVER_MSG_CHANGE_SKIN_AWS", Value = 10008)]
		SERVER_MSG_CHANGE_SKIN_AWS = 10008,
		[ProtoEnum(Name = @"SERVER_MSG_BUY_MONSTER_AWS", Value = 10009)]
		SERVER_MSG_BUY_MONSTER_AWS = 10009,
		[ProtoEnum(Name = @"SERVER_MSG_BUY_SKIN_AWS", Value = 10010)]
		SERVER_MSG_BUY_SKIN_AWS = 10010,
		[ProtoEnum(Name = @"SERVER_MSG_ADD_CARD_PUSH", Value = 10012)]
		SERVER_MSG_ADD_CARD_PUSH = 10012,
		[ProtoEnum(Name = @"SERVER_MSG_ADD_SKIN_PUSH", Value = 10013)]
		SERVER_MSG_ADD_SKIN_PUSH = 10013,
		/// <summary>
		/// Battle block, 10100 to 10118; 10105 and 10106 have no member, so devour enemy, client
		/// 1103, maps to 10107.
		/// </summary>
		[ProtoEnum(Name = @"SERVER_ENTER_GAME_AWS", Value = 10100)]
		SERVER_ENTER_GAME_AWS = 10100,
		[ProtoEnum(Name = @"SERVER_ENTER_GAME_PUSH", Value = 10101)]
		SERVER_ENTER_GAME_PUSH = 10101,
		[ProtoEnum(Name = @"SERVER_GAME_SETTLEMENT_PUSH", Value = 10102)]
		SERVER_GAME_SETTLEMENT_PUSH = 10102,
		[ProtoEnum(Name = @"SERVER_GAME_CANCEL_PUSH", Value = 10103)]
		SERVER_GAME_CANCEL_PUSH = 10103,
		[ProtoEnum(Name = @"SERVER_MSG_PLAYER_REVIVE_AWS", Value = 10104)]
		SERVER_MSG_PLAYER_REVIVE_AWS = 10104,
		[ProtoEnum(Name = @"SERVER_MSG_DEVOUR_ENEMY_AWS", Value = 10107)]
		SERVER_MSG_DEVOUR_ENEMY_AWS = 10107,
		[ProtoEnum(Name = @"SERVER_MSG_DEVOUR_FOOD_AWS", Value = 10108)]
		SERVER_MSG_DEVOUR_FOOD_AWS = 10108,
		[ProtoEnum(Name = @"SERVER_MSG_PICKUP_ITEM_AWS", Value = 10109)]
		SERVER_MSG_PICKUP_ITEM_AWS = 10109,
		[ProtoEnum(Name = @"SERVER_MSG_USE_ITEM_AWS", Value = 10110)]
		SERVER_MSG_USE_ITEM_AWS = 10110,
		[ProtoEnum(Name = @"SERVER_MSG_PLOT_TRIGGER_PUSH", Value = 10111)]
		SERVER_MSG_PLOT_TRIGGER_PUSH = 10111,
		[ProtoEnum(Name = @"SERVER_MSG_PLOT_TRIGGER_FIXED_PUSH", Value = 10112)]
		SERVER_MSG_PLOT_TRIGGER_FIXED_PUSH = 10112,
		[ProtoEnum(Name = @"SERVER_MSG_PLOT_HIT_PUSH", Value = 10113)]
		SERVER_MSG_PLOT_HIT_PUSH = 10113,
		[ProtoEnum(Name = @"SERVER_MSG_REFURBISH_FOOD_PUSH", Value = 10114)]
		SERVER_MSG_REFURBISH_FOOD_PUSH = 10114,
		[ProtoEnum(Name = @"SERVER_MSG_REFURBISH_ITEM_PUSH", Value = 10115)]
		SERVER_MSG_REFURBISH_ITEM_PUSH = 10115,
		[ProtoEnum(Name = @"SERVER_MSG_PLAYER_GIF_AWS", Value = 10116)]
		SERVER_MSG_PLAYER_GIF_AWS = 10116,
		[ProtoEnum(Name = @"SERVER_MSG_BATTLE_VOICE_PUSH", Value = 10117)]
		SERVER_MSG_BATTLE_VOICE_PUSH = 10117,
		[ProtoEnum(Name = @"SERVER_MSG_BUFF_IMMUNE_PUSH", Value = 10118)]
		SERVER_MSG_BUFF_IMMUNE_PUSH = 10118,
		[ProtoEnum(Name = @"SERVER_MSG_HISTORY_LIST_AWS", Value = 10200)]
		SERVER_MSG_HISTORY_LIST_AWS = 10200,
		[ProtoEnum(Name = @"SERVER_MSG_SEASON_LIST_AWS", Value = 10201)]
		SERVER_MSG_SEASON_LIST_AWS = 10201,
		[ProtoEnum(Name = @"SERVER_MSG_LADDER_REWARD_AWS", Value = 10202)]
		SERVER_MSG_LADDER_REWARD_AWS = 10202,
		[ProtoEnum(Name = @"SERVER_MSG_MAIL_LIST_PUSH", Value = 10301)]
		SERVER_MSG_MAIL_LIST_PUSH = 10301,
		[ProtoEnum(Name = @"SERVER_MSG_MAIL_OPEN_AWS", Value = 10302)]
		SERVER_MSG_MAIL_OPEN_AWS = 10302,
		[ProtoEnum(Name = @"SERVER_MSG_MAIL_NEW_PUSH", Value = 10303)]
		SERVER_MSG_MAIL_NEW_PUSH = 10303,
		[ProtoEnum(Name = @"SERVER_MSG_MAIL_DEL_PUSH", Value = 10304)]
		SERVER_MSG_MAIL_DEL_PUSH = 10304,
		[ProtoEnum(Name = @"SERVER_MSG_SIGN_AWS", Value = 10401)]
		SERVER_MSG_SIGN_AWS = 10401,
		[ProtoEnum(Name = @"SERVER_MSG_TASK_LIST_PUSH", Value = 10501)]
		SERVER_MSG_TASK_LIST_PUSH = 10501,
		[ProtoEnum(Name = @"SERVER_MSG_TASK_ADD_PUSH", Value = 10502)]
		SERVER_MSG_TASK_ADD_PUSH = 10502,
		[ProtoEnum(Name = @"SERVER_MSG_TASK_UPDATE_PUSH", Value = 10503)]
		SERVER_MSG_TASK_UPDATE_PUSH = 10503,
		[ProtoEnum(Name = @"SERVER_MSG_TASK_REWARD_AWS", Value = 10504)]
		SERVER_MSG_TASK_REWARD_AWS = 10504,
		[ProtoEnum(Name = @"SERVER_MSG_SHARE_INFO_AWS", Value = 10550)]
		SERVER_MSG_SHARE_INFO_AWS = 10550,
		/// <summary>
		/// The digit pattern breaks here: 10601 is a new-day push, not the server side of client
		/// 1601, and 10701 likewise has no client block.
		/// </summary>
		[ProtoEnum(Name = @"SERVER_MSG_NEW_DAY_COMING_PUSH", Value = 10601)]
		SERVER_MSG_NEW_DAY_COMING_PUSH = 10601,
		[ProtoEnum(Name = @"SERVER_MSG_PAY_NOTIFY_PUSH", Value = 10701)]
		SERVER_MSG_PAY_NOTIFY_PUSH = 10701,
		/// <summary>
		/// Movement pushes 10801 to 10803: move, corrected position and point move; only 10801 and
		/// 10803 share a name with a client id, 1600 and 1601.
		/// </summary>
		[ProtoEnum(Name = @"SERVER_MSG_MOVE_PUSH", Value = 10801)]
		SERVER_MSG_MOVE_PUSH = 10801,
		[ProtoEnum(Name = @"SERVER_CORRECTED_POSITION_PUSH", Value = 10802)]
		SERVER_CORRECTED_POSITION_PUSH = 10802,
		[ProtoEnum(Name = @"SERVER_MSG_POINT_MOVE_PUSH", Value = 10803)]
		SERVER_MSG_POINT_MOVE_PUSH = 10803,
		/// <summary>
		/// The buff pushes, 10901 and 10902, and 10118 in the battle block have no client request
		/// id.
		/// </summary>
		[ProtoEnum(Name = @"SERVER_MSG_BUFF_APPLY_PUSH", Value = 10901)]
		SERVER_MSG_BUFF_APPLY_PUSH = 10901,
		[ProtoEnum(Name = @"SERVER_MSG_BUFF_REMOVE_PUSH", Value = 10902)]
		SERVER_MSG_BUFF_REMOVE_PUSH = 10902
	}
	
	[ProtoContract(Name = @"ErrorCode")]
	public enum ErrorCode
	{
		
		/// <summary>
		/// 0 is the C# default, so an unset code reads as ERROR_UNKNOWN rather than success;
		/// success is 1.
		/// </summary>
		[ProtoEnum(Name = @"ERROR_UNKNOWN", Value = 0)]
		ERROR_UNKNOWN = 0,
		[ProtoEnum(Name = @"ERROR_NO_ERROR", Value = 1)]
		ERROR_NO_ERROR = 1,
		[ProtoEnum(Name = @"ERROR_HAD_CHARACTER", Value = 2)]
		ERROR_HAD_CHARACTER = 2,
		/// <summary>
		/// Codes 3 to 29 are specific failures, many named after one request kind, such as 8, not
		/// enough diamonds, for buying a monster.
		/// </summary>
		[ProtoEnum(Name = @"ERROR_LOAD_CARDBAG_EMPTY_ERROR", Value = 3)]
		ERROR_LOAD_CARDBAG_EMPTY_ERROR = 3,
		[ProtoEnum(Name = @"ERROR_LOAD_SKINBAG_EMPTY_ERROR", Value = 4)]
		ERROR_LOAD_SKINBAG_EMPTY_ERROR = 4,
		[ProtoEnum(Name = @"ERROR_SELECT_MONSTER", Value = 5)]
		ERROR_SELECT_MONSTER = 5,
		[ProtoEnum(Name = @"ERROR_CHANGE_SKIN", Value = 6)]
		ERROR_CHANGE_SKIN = 6,
		[ProtoEnum(Name = @"ERROR_BUY_MONSTER", Value = 7)]
		ERROR_BUY_MONSTER = 7,
		[ProtoEnum(Name = @"ERROR_BUY_MONSTER_NOTENOUGH_DIAMOND", Value = 8)]
		ERROR_BUY_MONSTER_NOTENOUGH_DIAMOND = 8,
		[ProtoEnum(Name = @"ERROR_BUY_MONSTER_EXIST", Value = 9)]
		ERROR_BUY_MONSTER_EXIST = 9,
		[ProtoEnum(Name = @"ERROR_BUY_SKIN", Value = 10)]
		ERROR_BUY_SKIN = 10,
		[ProtoEnum(Name = @"ERROR_BUY_SKIN_NOTENOUGH_DIAMOND", Value = 11)]
		ERROR_BUY_SKIN_NOTENOUGH_DIAMOND = 11,
		[ProtoEnum(Name = @"ERROR_BUY_SKIN_EXIST", Value = 12)]
		ERROR_BUY_SKIN_EXIST = 12,
		[ProtoEnum(Name = @"ERROR_DEVOUR_FOOD", Value = 13)]
		ERROR_DEVOUR_FOOD = 13,
		[ProtoEnum(Name = @"ERROR_DEVOUR_ENEMY", Value = 14)]
		ERROR_DEVOUR_ENEMY = 14,
		[ProtoEnum(Name = @"ERROR_PICKUP_ITEM", Value = 15)]
		ERROR_PICKUP_ITEM = 15,
		[ProtoEnum(Name = @"ERROR_REVIVE_ERROR", Value = 16)]
		ERROR_REVIVE_ERROR = 16,
		[ProtoEnum(Name = @"ERROR_RANK_LIST", Value = 17)]
		ERROR_RANK_LIST = 17,
		[ProtoEnum(Name = @"ERROR_NO_MAIL", Value = 18)]
		ERROR_NO_MAIL = 18,
		[ProtoEnum(Name = @"ERROR_MAIL_OPENED", Value = 19)]
		ERROR_MAIL_OPENED = 19,
		[ProtoEnum(Name = @"ERROR_OPEN_MAIL", Value = 20)]
		ERROR_OPEN_MAIL = 20,
		[ProtoEnum(Name = @"ERROR_SIGNED", Value = 21)]
		ERROR_SIGNED = 21,
		[ProtoEnum(Name = @"ERROR_SIGN", Value = 22)]
		ERROR_SIGN = 22,
		/// <summary>
		/// Shares its name with FError.ERROR_VERIFY_SDK in tframework, which is 3, so convert
		/// between the two enums by name, not by number.
		/// </summary>
		[ProtoEnum(Name = @"ERROR_VERIFY_SDK", Value = 23)]
		ERROR_VERIFY_SDK = 23,
		[ProtoEnum(Name = @"ERROR_TASK_REWARD", Value = 24)]
		ERROR_TASK_REWARD = 24,
		[ProtoEnum(Name = @"ERROR_ROBOT_MATCH_NOT_ALLOW", Value = 25)]
		ERROR_ROBOT_MATCH_NOT_ALLOW = 25,
		[ProtoEnum(Name = @"ERROR_NICKNAME_REPEATED", Value = 26)]
		ERROR_NICKNAME_REPEATED = 26,
		[ProtoEnum(Name = @"ERROR_NO_CHARACTER", Value = 27)]
		ERROR_NO_CHARACTER = 27,
		[ProtoEnum(Name = @"ERROR_CRETAE_CHARACTER", Value = 28)]
		ERROR_CRETAE_CHARACTER = 28,
		[ProtoEnum(Name = @"ERROR_LADDER_REWARD", Value = 29)]
		ERROR_LADDER_REWARD = 29,
		SUCCESS = ERROR_NO_ERROR,
		/// <summary>
		/// SUCCESS and SIGN_SUCCESS are further names for 1, the value of ERROR_NO_ERROR, so a
		/// reply of 1 matches all three; the 30 below has no ProtoEnum attribute and lies past the
		/// last wire code, 29.
		/// </summary>
		SIGN_SUCCESS = ERROR_NO_ERROR,
		// Signed, with an extra reward.
		SIGN_EXTRAL_SUCCESS = 30
	}
	
	[ProtoContract(Name = @"eMatchType")]
	public enum eMatchType
	{
		
		/// <summary>
		/// Match modes are 1 and 2; with no 0 member, an unset eMatchType holds an unnamed value.
		/// </summary>
		[ProtoEnum(Name = @"match_type_melee", Value = 1)]
		match_type_melee = 1,
		[ProtoEnum(Name = @"match_type_team", Value = 2)]
		match_type_team = 2
	}
	
}
