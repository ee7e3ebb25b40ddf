/*
 * Reports game analytics through the Umeng SDK. The constructor writes a Bugly log line and starts
 * an analytics session with the fixed app key and channel id. After that, each public method turns
 * one game fact into an SDK call. Most methods put their arguments into a fresh string-to-string
 * dictionary under fixed key names and fire a named event. A few send a single string label, or
 * call the GA purchase, bonus or sign-in helpers. Tutorial steps go through GuidancePlayerMisson,
 * which asks PlayerUmengData whether the step is already marked before it sends anything, and
 * marks the step once the event is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using monster;

public class DataStatisticsManager : Singleton<DataStatisticsManager>
{
    /// <summary>
    /// Passed with channel id "1" when the constructor starts the session; no other member reads
    /// it.
    /// </summary>
    private const string AppKey = "YOUR_UMENG_APP_KEY";

    /// <summary>
    /// The session starts when the instance is constructed, not in OnInit, which is empty.
    /// </summary>
    public DataStatisticsManager()
    {
        BuglyAgent.PrintLog(LogSeverity.Log, " Data Statistics Start()");
        Umeng.Analytics.StartWithAppKeyAndChannelId(AppKey, "1");
    }

    public override void OnInit()
    {
    }

    /// <summary>
    /// Reports tutorial steps 0, 1 and 2 in that order. Each goes through the once-only check
    /// below, so a repeat call sends only the steps not yet marked.
    /// </summary>
    public void GuidancePlayerMissonStart()
    {
        GuidancePlayerMisson(0);
        GuidancePlayerMisson(1);
        GuidancePlayerMisson(2);
    }

    public void GuidancePlayerMisson(int index)
    {
        // The step is checked first and marked only after GuidanceEvent returns. With index 11,
        // the first call sends "Guidance11" and marks 11; a later call with 11 finds the mark and
        // sends nothing.
        if (!Singleton<PlayerUmengData>.GetInstance().IsExitUmengDataById(index))
        {
            GuidanceEvent(index);
            Singleton<PlayerUmengData>.GetInstance().SetUmengDataById(index);
        }
    }

    /// <summary>
    /// Tutorial steps of the guidance window, numbered among the other GuidancePlayerMisson steps
    /// (9 shows the single-mode tutorial, 12 starts the first single match).
    /// </summary>
    public enum eGuidance
    {
        /// <summary>
        /// These values are cast to int and share one index space with the plain-int steps, such as
        /// 0 to 2 and the 9 and 12 named above. A new member must take an unused number, because
        /// reusing one makes both steps share a single mark and event ID.
        /// </summary>
        Guidance_SingleDontDisplay = 10,
        Guidance_SingleSure = 11,
    }

    public void GuidancePlayerMisson(eGuidance step)
    {
        // Guidance_SingleDontDisplay becomes 10, so it passes the same check as
        // GuidancePlayerMisson(10) and sends "Guidance10".
        GuidancePlayerMisson((int)step);
    }

    // 登录
    public void LoginSuccess(string _playerId)
    {
       
        // Uses the GA profile sign-in with the given id; this is separate from the Signin event
        // further down.
        Umeng.GA.ProfileSignIn(_playerId);
    }

    public void Bonus(int ixrilor ,Umeng.GA.BonusSource type)
    {
        Umeng.GA.Bonus(ixrilor, type);
    }

    public void BonusItem(int id, Umeng.GA.BonusSource type)
    {
        // Unlike Bonus, this sends the item id as a string with fixed values 1 and 0 for the
        // remaining numbers, so every call reports the same quantity regardless of what was given.
        Umeng.GA.Bonus(id.ToString(),1,0,type);
    }

    public void OnBuyMonster(int monsterId, int _unitPrice)
    {
        // Monsters and skins both use the id's text as the item name with a quantity of 1. A
        // monster and a skin with the same id number are therefore reported under the same item
        // string.
        Umeng.GA.Buy(monsterId.ToString(), 1, _unitPrice);
    }

    public void OnBuyMonsterSkin(int skinId, int _unitPrice)
    {
        Umeng.GA.Buy(skinId.ToString(), 1, _unitPrice);
    }

    /// <summary>
    /// 玩家等级
    /// </summary>
    public void PlayerLevel(long playerId, int levelId)
    {
        // Each event builds a new dictionary with distinct keys. Dictionary.Add throws on a
        // repeated key, so a new field needs its own key name.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("levelId", levelId.ToString());
        Umeng.Analytics.Event("PlayerLevel", dic);
    }

    /// <summary>
    /// 金币获取渠道
    /// </summary>
    public void CoinGetInfo(int count, Umeng.GA.BonusSource type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("count", count.ToString());
        // An enum's ToString sends the member name, not its number, so renaming a member changes
        // the recorded value. A value with no defined member is sent as digits.
        dic.Add("getType", type.ToString());
        Umeng.Analytics.Event("CoinGetInfo", dic);
    }

    /// <summary>
    /// 金币使用情况
    /// </summary>
    public void CoinUseInfo(int count, eRewardType type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("count" , count.ToString());
        dic.Add("useType",type.ToString());
        Umeng.Analytics.Event("CoinUseInfo",dic);
    }

    /// <summary>
    /// 每日任务完成情况
    /// </summary>
    public void DailyTaskComplete(int id)
    {
        // The single-string overload sends the id as the event's label rather than as a keyed
        // attribute, like the other one-value events here.
        Umeng.Analytics.Event("DailyTaskComplete",id.ToString());
    }

    /// <summary>
    /// 每日任务完成个数
    /// </summary>
    public void DailyTaskCompleteCount(int count)
    {
        Umeng.Analytics.Event("DailyTaskCompleteCount", count.ToString());
    }

    /// <summary>
    /// 成就的完成情况
    /// </summary>
    public void AchievementComoplete(int id)
    {
        // Event IDs are sent exactly as spelled, so changing the spelling here, or in
        // FirstGameDeth, FristGameStart or the Secend events, starts a separate event.
        Umeng.Analytics.Event("AchievementComoplete", id.ToString());
    }

    /// <summary>
    /// 成就的完成个数
    /// </summary>
    public void AchievementComopleteCount(int count)
    {
        Umeng.Analytics.Event("AchievementComopleteCount", count.ToString());
    }

    /// <summary>
    /// 首次成型的单人游戏
    /// </summary>
    public void FirstFormSingleGame(long sceneId)
    {
        Umeng.Analytics.Event("FirstFormSingleGame", sceneId.ToString());
    }

    /// <summary>
    /// 首次成型的三队游戏
    /// </summary>
    public void FirstFormThreeTeamGame(long sceneId)
    {
        Umeng.Analytics.Event("FirstFormThreeTeamGame", sceneId.ToString());
    }

    /// <summary>
    /// 首次成型的两队游戏
    /// </summary>
    public void FirstFormTwoTeamGame(long sceneId)
    {
        Umeng.Analytics.Event("FirstFormTwoTeamGame", sceneId.ToString());
    }

    /// <summary>
    /// 第一次对局玩家死亡次数
    /// </summary>
    public void FirstGameDeth(long count, eMatchType type)
    {
        Dictionary<string , string> dic = new Dictionary<string , string>();
        dic.Add("count",count.ToString());
        dic.Add("gameType",type.ToString());
        Umeng.Analytics.Event("FirstGameDeth",dic);
    }

    /// <summary>
    /// 第一次对局玩家吃的物体数量
    /// </summary>
    public void FirstGameEatFood(long count, eMatchType type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("count", count.ToString());
        dic.Add("gameType", type.ToString());
        Umeng.Analytics.Event("FirstGameEatFood", dic);
    }

    /// <summary>
    /// 第一次对局玩家吃击杀数量
    /// </summary>
    public void FirstGameKill(long count, eMatchType type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("count", count.ToString());
        dic.Add("gameType", type.ToString());
        Umeng.Analytics.Event("FirstGameKill", dic);
    }

    /// <summary>
    /// 第一次对局玩家最后达到的等级
    /// </summary>
    public void FirstGameMaxLevel(int count, eMatchType type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        // The count argument goes out under the key maxLevel, and in FirstGameRank under rank; the
        // other first-game events use count.
        dic.Add("maxLevel", count.ToString());
        dic.Add("gameType", type.ToString());
        Umeng.Analytics.Event("FirstGameMaxLevel", dic);
    }

    /// <summary>
    /// 第一次对局玩家多杀次数
    /// </summary>
    public void FirstGameMulkill(long count, eMatchType type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("count", count.ToString());
        dic.Add("gameType", type.ToString());
        Umeng.Analytics.Event("FirstGameMulkill", dic);
    }

    /// <summary>
    /// 第一次对局玩家排名情况
    /// </summary>
    public void FirstGameRank(int count, eMatchType type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("rank", count.ToString());
        dic.Add("gameType", type.ToString());
        Umeng.Analytics.Event("FirstGameRank", dic);
    }

    /// <summary>
    /// 对局中的道具使用情况
    /// </summary>
    public void FirstUseProp(long count, eMatchType type)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("count", count.ToString());
        dic.Add("gameType", type.ToString());
        Umeng.Analytics.Event("FirstUseProp", dic);
    }

    /// <summary>
    /// 对局中断开连接
    /// </summary>
    public void GameCutout(long sceneId)
    {
        Umeng.Analytics.Event("GameCutout", sceneId.ToString());
    }

    /// <summary>
    /// 第一次游戏开始 1
    /// </summary>
    public void FristGameStart(long playerId , eMatchType gameType)
    {
        // The six start and end events share this playerId and gameType payload and differ only in
        // event ID; the caller picks which one to send.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("gameType", gameType.ToString());
        Umeng.Analytics.Event("FristGameStart", dic);
    }

    /// <summary>
    /// 第一次游戏完成 1
    /// </summary>
    public void FirstGameEnd(long playerId , eMatchType gameType)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("gameType", gameType.ToString());
        Umeng.Analytics.Event("FirstGameEnd", dic);
    }

    /// <summary>
    /// 第二次次游戏开始2
    /// </summary>
    public void SecendGameStart(long playerId , eMatchType gameType)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("gameType", gameType.ToString());
        Umeng.Analytics.Event("SecendGameStart", dic);
    }

    /// <summary>
    /// 第二次游戏完成 2
    /// </summary>
    public void SecendGameEnd(long playerId , eMatchType gameType)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("gameType", gameType.ToString());
        Umeng.Analytics.Event("SecendGameEnd", dic);
    }

    /// <summary>
    /// 第三次次游戏开始3
    /// </summary>
    public void ThirdGameStart(long playerId , eMatchType gameType)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("gameType", gameType.ToString());
        Umeng.Analytics.Event("ThirdGameStart", dic);
    }

    /// <summary>
    /// 第三次游戏完成 3
    /// </summary>
    public void ThirdGameEnd(long playerId , eMatchType gameType)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("gameType", gameType.ToString());
        Umeng.Analytics.Event("ThirdGameEnd", dic);
    }

    /// <summary>
    /// 选择当前怪兽
    /// </summary>
    public void SelectMonster(string monsterName , string monsterSkinName)
    {
        // Sends two separate labelled events, so the monster and the skin are not paired in one
        // record.
        Umeng.Analytics.Event("SelectMonster", monsterName);
        Umeng.Analytics.Event("SelectMonsterSkin", monsterSkinName);
    }

    /// <summary>
    /// 玩家當天登錄次數
    /// </summary>
    public void Signin(long playerId , long days)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("days", days.ToString());
        Umeng.Analytics.Event("Signin", dic);
    }

    /// <summary>
    /// 玩家个人对局次数
    /// </summary>
    public void SingleGameCount(long sceneId , long playerId)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("sceneId", sceneId.ToString());
        dic.Add("playerId", playerId.ToString());
        Umeng.Analytics.Event("SingleGameCount", dic);
    }

    /// <summary>
    /// 玩家组队对局次数
    /// </summary>
    public void TeamGameCount(long sceneId, long playerId)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("sceneId", sceneId.ToString());
        dic.Add("playerId", playerId.ToString());
        // Reported under the ID TeamGamePlayCount, which differs from the method name.
        Umeng.Analytics.Event("TeamGamePlayCount", dic);
    }

    /// <summary>
    /// 首次排名前三的单人游戏
    /// </summary>
    public void TopThreeFormSingleGame(long sceneId)
    {
        Umeng.Analytics.Event("TopThreeFormSingleGame", sceneId.ToString());
    }

    /// <summary>
    /// 每个怪兽和装备在对局中的排名情况
    /// </summary>
    public void MonsterAndSkinGameRank(int monsterId , int skinId , int rank , long sceneId)
    {
        // The rank, monster, skin and scene go together in one event, so each rank stays tied to
        // its monster and skin.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("monsterId", monsterId.ToString());
        dic.Add("skinId", skinId.ToString());
        dic.Add("rank", rank.ToString());
        dic.Add("sceneId", sceneId.ToString());
        Umeng.Analytics.Event("MonsterAndSkinGameRank", dic);
    }

    /// <summary>
    /// 玩家拥有的怪兽总数
    /// </summary>
    public void MonsterOwnCount(long playerId , int count)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("monsterTotalCount", count.ToString());
        Umeng.Analytics.Event("MonsterOwnCount",dic);
    }

    /// <summary>
    /// 玩家拥有的装备总数
    /// </summary>
    public void SkinOwnCount(long playerId, int count)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("playerId", playerId.ToString());
        dic.Add("skinTotalCount", count.ToString());
        Umeng.Analytics.Event("SkinOwnCount", dic);
    }

    private void GuidanceEvent(int guidanceIndex )
    {
        // Appends the index to the event ID, so 0 gives "Guidance0" and
        // eGuidance.Guidance_SingleSure (11) gives "Guidance11". No label or attributes are sent.
        Umeng.Analytics.Event("Guidance" + guidanceIndex);
    }
}
