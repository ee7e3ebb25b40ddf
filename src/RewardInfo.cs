/// <summary>
/// One reward to show: coins by amount, or a monster or skin by its table id.
/// </summary>
public class RewardInfo
{
    public eRewardType rewardType;
    /// <summary>Coin amount, or a monsterDic / skinDic id.</summary>
    public int rewardNum;
    public eGiveType giveType;

    public RewardInfo(eRewardType type, int num, eGiveType give)
    {
        rewardType = type;
        rewardNum = num;
        giveType = give;
    }
}

/// <summary>
/// Reward kinds, the codes of SIGNIN.AwardType, TASK.rewardtype and the first field of dan_reward.
/// </summary>
public enum eRewardType
{
    coin = 1,
    monster = 2,
    monsterSkin = 3,
}

/// <summary>
/// How a reward was given; only rewards are reported as bonuses.
/// </summary>
public enum eGiveType
{
    reward = 1,
}
