using System;
using System.Collections.Generic;

/// <summary>Data handed to a window's ShowWindow through ShowWindowData.contextData.</summary>
public class BaseWindowContextData
{
}

/// <summary>Rewards for the reward pop-up; the caller's list itself is kept.</summary>
public class RewardContentData : BaseWindowContextData
{
    public List<RewardInfo> rewards;

    public RewardContentData(List<RewardInfo> rewards)
    {
        this.rewards = rewards;
    }
}

/// <summary>Which guidance to show and what to run when it is closed.</summary>
public class GuidanceEventData : BaseWindowContextData
{
    public eGuidanceType guidanceType;
    public Action action;

    public GuidanceEventData(eGuidanceType type, Action action)
    {
        guidanceType = type;
        this.action = action;
    }
}

/// <summary>Ready-room context the main menu is re-shown with.</summary>
public class ContextDataReadyRoom : BaseWindowContextData
{
    public string playerCount;
    public string roomID;
}
