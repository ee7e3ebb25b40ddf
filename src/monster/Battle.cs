/*
 * Protobuf-net contracts for the battle enums; each ProtoEnum attribute repeats its C# member's
 * name and number, so values go on the wire unchanged and the two must be edited together. Each
 * enum starts at 0 or 1 except eTeamTag, which starts at -1.
 */
using ProtoBuf;

namespace monster {
	/// <summary>
	/// No member is 0, so a field of this type left at its C# default holds an unnamed value; the
	/// same holds for eEvolveLv, eBattleState and eObjectTag.
	/// </summary>
	[ProtoContract(Name = @"eDevourState")]
	public enum eDevourState
	{
		
		[ProtoEnum(Name = @"eDevourStateCan", Value = 1)]
		eDevourStateCan = 1,
		[ProtoEnum(Name = @"eDevourStateNot", Value = 2)]
		eDevourStateNot = 2
	}
	
	[ProtoContract(Name = @"eMove")]
	public enum eMove
	{
		
		[ProtoEnum(Name = @"start", Value = 0)]
		start = 0,
		[ProtoEnum(Name = @"stop", Value = 1)]
		stop = 1,
		[ProtoEnum(Name = @"rectify", Value = 2)]
		rectify = 2
	}
	
	[ProtoContract(Name = @"eEvolveLv")]
	public enum eEvolveLv
	{
		
		/// <summary>
		/// Only the bounds are named: levels 2 to 14 lie in range but have no member of their own.
		/// </summary>
		[ProtoEnum(Name = @"eMinEvolve", Value = 1)]
		eMinEvolve = 1,
		[ProtoEnum(Name = @"eMaxEvolve", Value = 15)]
		eMaxEvolve = 15
	}
	
	[ProtoContract(Name = @"ePlotFlag")]
	public enum ePlotFlag
	{
		
		[ProtoEnum(Name = @"plotflag_normal", Value = 0)]
		plotflag_normal = 0,
		[ProtoEnum(Name = @"plotflag_fixed", Value = 1)]
		plotflag_fixed = 1
	}
	
	[ProtoContract(Name = @"eBattleState")]
	public enum eBattleState
	{
		
		[ProtoEnum(Name = @"eBattleStateLive", Value = 1)]
		eBattleStateLive = 1,
		[ProtoEnum(Name = @"eBattleStateDead", Value = 2)]
		eBattleStateDead = 2
	}
	
	[ProtoContract(Name = @"eObjectTag")]
	public enum eObjectTag
	{
		
		[ProtoEnum(Name = @"object_tag_player", Value = 1)]
		object_tag_player = 1,
		[ProtoEnum(Name = @"object_tag_robot", Value = 2)]
		object_tag_robot = 2
	}
	
	[ProtoContract(Name = @"eState")]
	public enum eState
	{
		
		/// <summary>
		/// unknow is 0, the C# default, so an unassigned eState reads as unknow.
		/// </summary>
		[ProtoEnum(Name = @"unknow", Value = 0)]
		unknow = 0,
		[ProtoEnum(Name = @"idle", Value = 1)]
		idle = 1,
		[ProtoEnum(Name = @"move", Value = 2)]
		move = 2,
		[ProtoEnum(Name = @"controlled", Value = 3)]
		controlled = 3,
		[ProtoEnum(Name = @"cast", Value = 4)]
		cast = 4,
		[ProtoEnum(Name = @"death", Value = 5)]
		death = 5
	}
	
	[ProtoContract(Name = @"eDirection")]
	public enum eDirection
	{
		
		[ProtoEnum(Name = @"eDirectionLeft", Value = 0)]
		eDirectionLeft = 0,
		[ProtoEnum(Name = @"eDirectionRight", Value = 1)]
		eDirectionRight = 1
	}
	
	[ProtoContract(Name = @"eTeamTag")]
	public enum eTeamTag
	{
		
		/// <summary>
		/// -1 marks no team; tags 0 to 9 are real teams, and team_tag_max, 10, equals their count,
		/// so it can serve as a loop bound or array size.
		/// </summary>
		[ProtoEnum(Name = @"invalid_team_tag", Value = -1)]
		invalid_team_tag = -1,
		[ProtoEnum(Name = @"team_tag_0", Value = 0)]
		team_tag_0 = 0,
		[ProtoEnum(Name = @"team_tag_1", Value = 1)]
		team_tag_1 = 1,
		[ProtoEnum(Name = @"team_tag_2", Value = 2)]
		team_tag_2 = 2,
		[ProtoEnum(Name = @"team_tag_3", Value = 3)]
		team_tag_3 = 3,
		[ProtoEnum(Name = @"team_tag_4", Value = 4)]
		team_tag_4 = 4,
		[ProtoEnum(Name = @"team_tag_5", Value = 5)]
		team_tag_5 = 5,
		[ProtoEnum(Name = @"team_tag_6", Value = 6)]
		team_tag_6 = 6,
		[ProtoEnum(Name = @"team_tag_7", Value = 7)]
		team_tag_7 = 7,
		[ProtoEnum(Name = @"team_tag_8", Value = 8)]
		team_tag_8 = 8,
		[ProtoEnum(Name = @"team_tag_9", Value = 9)]
		team_tag_9 = 9,
		[ProtoEnum(Name = @"team_tag_max", Value = 10)]
		team_tag_max = 10
	}
	
	[ProtoContract(Name = @"eSettlementReward")]
	public enum eSettlementReward
	{
		
		/// <summary>
		/// Values are spaced out, not consecutive: the melee rewards use 0 and 10 and the 3v3 team
		/// rewards 101 and 102, so numbers between them map to no member.
		/// </summary>
		[ProtoEnum(Name = @"melee_count_4_tens", Value = 0)]
		melee_count_4_tens = 0,
		[ProtoEnum(Name = @"melee_count_6_tens", Value = 10)]
		melee_count_6_tens = 10,
		[ProtoEnum(Name = @"melee_team_3v3_winner", Value = 101)]
		melee_team_3v3_winner = 101,
		[ProtoEnum(Name = @"melee_team_3v3_loser", Value = 102)]
		melee_team_3v3_loser = 102
	}
	
	[ProtoContract(Name = @"eTaskFlag")]
	public enum eTaskFlag
	{
		
		[ProtoEnum(Name = @"taskflag_underway", Value = 0)]
		taskflag_underway = 0,
		[ProtoEnum(Name = @"taskflag_completed", Value = 1)]
		taskflag_completed = 1,
		[ProtoEnum(Name = @"taskflag_over", Value = 2)]
		taskflag_over = 2
	}
	
}
