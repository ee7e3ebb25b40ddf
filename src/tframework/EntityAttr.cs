/*
 * Lists the integer keys under which an object's string attributes are stored in
 * oObject.attr_str_map. Only the numbers travel: a key is the enum member cast to int, for example
 * attr_cur_hp becomes key 3, and the value beside it is a string. No member is 0, so
 * default(eEntityAttr) names no attribute.
 */
using ProtoBuf;

namespace tframework {
	/// <summary>
	/// Keys of oObject.attr_str_map. The server must use the same numbers; an attribute synced by
	/// name (oAttribute) with one of these member names also updates that key.
	/// </summary>
	[ProtoContract(Name = @"eEntityAttr")]
	public enum eEntityAttr
	{
		
		/// <summary>
		/// Each ProtoEnum Value equals the member's own number. A new key belongs at the end with a
		/// fresh number, because renumbering a member would make stored and sent maps point at the
		/// wrong attribute.
		/// </summary>
		[ProtoEnum(Name = @"attr_pos", Value = 1)]
		attr_pos = 1,
		[ProtoEnum(Name = @"attr_name", Value = 2)]
		attr_name = 2,
		[ProtoEnum(Name = @"attr_cur_hp", Value = 3)]
		attr_cur_hp = 3,
		[ProtoEnum(Name = @"attr_cur_sp", Value = 4)]
		attr_cur_sp = 4,
		[ProtoEnum(Name = @"attr_sense_lv", Value = 5)]
		attr_sense_lv = 5,
		[ProtoEnum(Name = @"attr_sense_threhold", Value = 6)]
		attr_sense_threhold = 6,
		[ProtoEnum(Name = @"attr_lv", Value = 7)]
		attr_lv = 7,
		[ProtoEnum(Name = @"attr_cur_block", Value = 8)]
		attr_cur_block = 8,
		[ProtoEnum(Name = @"attr_speed_lv", Value = 9)]
		attr_speed_lv = 9,
		[ProtoEnum(Name = @"attr_courage_lv", Value = 10)]
		attr_courage_lv = 10,
		[ProtoEnum(Name = @"attr_quality_lv", Value = 11)]
		attr_quality_lv = 11,
		[ProtoEnum(Name = @"attr_settlement_time", Value = 12)]
		attr_settlement_time = 12,
		[ProtoEnum(Name = @"attr_score", Value = 13)]
		attr_score = 13,
		[ProtoEnum(Name = @"attr_last_login_time", Value = 14)]
		attr_last_login_time = 14,
		[ProtoEnum(Name = @"attr_speed", Value = 15)]
		attr_speed = 15,
		[ProtoEnum(Name = @"attr_curr_can_attack", Value = 16)]
		attr_curr_can_attack = 16,
		[ProtoEnum(Name = @"attr_curr_danger", Value = 17)]
		attr_curr_danger = 17,
		[ProtoEnum(Name = @"attr_sense", Value = 18)]
		attr_sense = 18,
		[ProtoEnum(Name = @"attr_inpt_move_interval", Value = 19)]
		attr_inpt_move_interval = 19,
		[ProtoEnum(Name = @"attr_max_can_attack", Value = 20)]
		attr_max_can_attack = 20,
		[ProtoEnum(Name = @"attr_chatid", Value = 21)]
		attr_chatid = 21,
		[ProtoEnum(Name = @"attr_sign_last_time", Value = 22)]
		attr_sign_last_time = 22,
		[ProtoEnum(Name = @"attr_pay_limit", Value = 23)]
		attr_pay_limit = 23,
		[ProtoEnum(Name = @"attr_time_zone", Value = 24)]
		attr_time_zone = 24,
		[ProtoEnum(Name = @"attr_curr_cardid", Value = 25)]
		attr_curr_cardid = 25,
		[ProtoEnum(Name = @"attr_team_tag", Value = 26)]
		attr_team_tag = 26,
		[ProtoEnum(Name = @"attr_cur_weaponid", Value = 27)]
		attr_cur_weaponid = 27,
		[ProtoEnum(Name = @"attr_weaponserialid", Value = 28)]
		attr_weaponserialid = 28
	}
	
}
