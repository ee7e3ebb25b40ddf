/// <summary>
/// Kinds of scene object. PlayerRole through OtherRole must stay next to each other: MapItem counts
/// every type in that range as a role.
/// </summary>
public enum eObjType
{
    PlayerRole,
    OtherRole,
    Food,
    Prop,
    Plot,
}

/// <summary>Unity layers of scene objects.</summary>
public enum eObjLayer
{
    Role = 8,
}

public enum eMoveState
{
    idle,
    move,
}

public enum eBehaveState
{
    none,
    eat,
    die,
}

/// <summary>Joystick kind, stored as an int setting: 0 is fixed on screen, 1 follows the press.</summary>
public enum eCtrlType
{
    fixedType,
    followType,
}

/// <summary>Offsets added to the negated y when renderers are sorted, so buff particles draw over the map.</summary>
public enum eLayerAddValue
{
    map = 0,
    buffParticle = 100,
}

public enum eWinCondition
{
    SingleKillCount,
    SinglePoint,
    TeamKillCount,
    TeamPoint,
    PlayerPoint,
}

/// <summary>Team colours, numbered as monster.eTeamTag so one casts to the other.</summary>
public enum eTeamColorTag
{
    invalid_team_tag = -1,
    red_team_tag = 0,
    blue_team_tag = 1,
    yellow_team_tag = 2,
    green_team_tag = 3,
    purple_team_tag = 4,
    brown_team_tag = 5,
    orange_team_tag = 6,
    team_tag_max = 10,
}

public enum eKillTitleType
{
    firstBlood,
    shutdown,
    rampage,
    irresistible,
    invincible,
    dominating,
}

/// <summary>Foot-ring colour: green can be eaten, red is dangerous.</summary>
public enum eCycleColor
{
    none,
    white,
    green,
    red,
    blue,
}

public enum eMapPointType
{
    monster_self,
    point_red,
    point_blue,
    point_green,
    point_yellow,
    skull,
    prop,
    food,
    rank_1,
    rank_2,
    rank_3,
    king_red,
    king_blue,
    king_yellow,
    self_xing_red,
    self_xing_blue,
    self_xing_yellow,
    self_xing_green,
}

/// <summary>Pools of ResourcesManager.</summary>
public enum eResourcesType
{
    UI,
    Effect,
    Obj,
}
