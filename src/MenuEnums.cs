/// <summary>
/// Task tabs, the codes of TASK.tasktype; DAY is the daily code under the name the new-day reset uses.
/// </summary>
public enum eTaskType
{
    daily = 1,
    DAY = 1,
    achievement = 2,
}

/// <summary>
/// Task row states, one to one with monster.eTaskFlag.
/// </summary>
public enum eTaskFlagType
{
    underway = 0,
    completed = 1,
    over = 2,
}

/// <summary>
/// Where an unfinished task's button leads, the codes of TASK.jumpui.
/// </summary>
public enum eJumpUIType
{
    signUI = 1,
    shareUI = 2,
    mainGameUI = 3,
    monsterUI = 4,
}

/// <summary>
/// Rank window tabs.
/// </summary>
public enum eRankType
{
    season,
    history,
}

/// <summary>
/// A match's honour sign: stars gained, unchanged or lost.
/// </summary>
public enum eStarComplete
{
    addStar,
    invariant,
    ReductionStar,
}

/// <summary>
/// A team's place in the settlement, 1-based.
/// </summary>
public enum eTeamSettlementRank
{
    first = 1,
    second = 2,
    third = 3,
    fourth = 4,
}

/// <summary>
/// The grade's star conditions, one per GRADE condition column.
/// </summary>
public enum eGradeCondition
{
    melee_one_star_condition,
    melee_two_star_condition,
    melee_subtract_star_condition,
    team_one_star_condition,
    team_two_star_condition,
    team_subtract_star_condition,
}

/// <summary>
/// Tutorial kinds; the single-mode tutorial goes by two names.
/// </summary>
public enum eGuidanceType
{
    SINGLE = 1,
    singleMod = 1,
}
