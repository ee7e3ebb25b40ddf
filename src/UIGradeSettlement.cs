/*
 * Shows the post-match rank pop-up and animates the player's tier moving from the score before the
 * match to the current season maximum score. Init works out the earlier score by subtracting this
 * player's honor entry from the single-battle reward list. SetLastGrade then draws the earlier
 * tier's icon, stars and conditions without animation. ShowCurrGrade compares the two scores and
 * starts one coroutine, either for a tier change or for a star change inside the tier. Tiers whose
 * all_star is 0 show a number counter instead of star slots. The star and condition lists are
 * rebuilt from child objects on every Init, before anything reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using monster;
using UIFrameWork;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Pop-up window for rank settlement. Of the IWindowAnimation members, only EnterAnimation does any
/// work; QuitAnimation and ResetAnimation are empty.
/// </summary>
public class UIGradeSettlement : UIBaseWindow, IWindowAnimation
{
    /// <summary>
    /// Captions loaded once in InitWindowOnAwake. SetTitle picks one of them for a gain, an
    /// unchanged result or a loss of honor.
    /// </summary>
    private string c_str01;
    private string c_str02;
    private string c_str03;

    public Button btn_Back;
    public CanvasGroup mask;
    public RectTransform img_level_1;
    public RectTransform img_level_2;
    public RectTransform img_level_3;
    public Transform starNumParent;
    public Text txt_kingStarNum;

    /// <summary>
    /// The RectTransform of the same object as txt_kingStarNum. ShowKingStarByIndex bounces it on
    /// every counter step.
    /// </summary>
    public RectTransform rec_txt_kingStarNum;

    public Transform starParent;
    public Transform tran_gradeView;
    public Text txt_describe;
    public Text txt_gradeLevel;
    public Image img_gradeIcon;
    /// <summary>
    /// starList[i] is the first child of starParentList[i]. Both lists are filled together in
    /// InitStarObj, so a given index points at the same slot in each.
    /// </summary>
    public List<Transform> starList = new List<Transform>();
    public List<Transform> starParentList = new List<Transform>();
    public List<GradeConditionItem> gradeConditionItem = new List<GradeConditionItem>();
    /// <summary>
    /// gradeCurrData is the tier for the current season max score. m_lastGradeData and m_lastScore
    /// are the tier and score before the match; both equal the current values when Init finds no
    /// reward entry for the player.
    /// </summary>
    GRADE gradeCurrData;
    GRADE m_lastGradeData;
    int m_lastScore;
    /// <summary>
    /// Cached the first time SetStarsPaPos runs, then overwritten on every later call.
    /// </summary>
    RectTransform m_starsRecttran;
    /// <summary>
    /// Base anchored position of the star row. SetStarsPaPos adds a horizontal offset to it that
    /// depends on the slot count.
    /// </summary>
    Vector3 m_startPos = new Vector3(-60, 80, 0);
    /// <summary>
    /// Shared between the ShowKingStarByIndex loop and its tween callbacks. A callback writes the
    /// value this field holds when the callback fires.
    /// </summary>
    int m_starNum = 0;
    /// <summary>
    /// Effect objects found by name. SetLastGrade hides both, and PlayLvDownParticle or
    /// PlayLvUpParticle turns one of them on.
    /// </summary>
    public Transform DWjiangji;
    public Transform DWshengji;
    protected override void SetWindowId()
    {
        ID = WindowID.WindowID_GradeSettlement;
    }
    /// <summary>
    /// Finds every widget by child name, so references assigned in the inspector are replaced.
    /// Clicking the back button starts a coroutine that calls Hide after 0.1 s.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        // Sets the window type and show mode through InitWindowCoreData before the child lookups
        // run.
        InitWindowCoreData();
        btn_Back = GameUtility.FindDeepChild<Button>(gameObject, "B_Btn_Back");
        starParent = GameUtility.FindDeepChild<Transform>(gameObject, "StarsView");
        tran_gradeView = GameUtility.FindDeepChild<Transform>(gameObject, "GradeConditionView");

        DWjiangji = GameUtility.FindDeepChild<Transform>(gameObject, "DWjiangji");
        DWshengji = GameUtility.FindDeepChild<Transform>(gameObject, "DWshengji");
        starNumParent = GameUtility.FindDeepChild<Transform>(gameObject, "StarNumParent");
        txt_kingStarNum = GameUtility.FindDeepChild<Text>(gameObject, "txt_kingStarNum");
        rec_txt_kingStarNum = GameUtility.FindDeepChild<RectTransform>(gameObject, "txt_kingStarNum");
        txt_describe = GameUtility.FindDeepChild<Text>(gameObject, "txt_describe");
        txt_gradeLevel = GameUtility.FindDeepChild<Text>(gameObject, "txt_gradeLevel");
        img_gradeIcon = GameUtility.FindDeepChild<Image>(gameObject, "img_gradeIcon");


        img_level_1 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_1");
        img_level_2 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_2");
        img_level_3 = GameUtility.FindDeepChild<RectTransform>(gameObject, "img_level_3");

        btn_Back.onClick.AddListener(() =>
        {
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>Hide(),0.1f));
        });

        // The three captions are read once here. Later text changes only take effect on the next
        // awake.
        c_str01 = Singleton<CoreStaticData>.GetInstance().GetText(3008);
        c_str02 = Singleton<CoreStaticData>.GetInstance().GetText(3009);
        c_str03 = Singleton<CoreStaticData>.GetInstance().GetText(3010);
    }

    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
        windowData.showMode = UIWindowShowMode.HideOtherWindow;
    }

    /// <summary>
    /// IsLock stays false until the mask fade finishes. Init runs on every show, so the latest
    /// reward lists and player score are read each time.
    /// </summary>
    public override void ShowWindow(BaseWindowContextData contextData)
    {
        base.ShowWindow(contextData);
        ResetAnimation();
        IsLock = false;
        EnterAnimation(() => { IsLock = true; });
        Init();
    }

    /// <summary>
    /// Skips the base implementation. It only deactivates the object and then calls the optional
    /// action.
    /// </summary>
    public override void HideWindow(Action action = null)
    {
        gameObject.SetActive(false);
        if (action != null)
            action();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Current tier comes from the player's season max score; the previous tier and score
        // default to the same data, so no change is animated unless a reward entry for this player
        // is found below.
        gradeCurrData = Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax);

        m_lastGradeData = gradeCurrData;
        m_lastScore = (int)CoreDataManager.instance.CurrentPlayer.seasonhonormax;
        // The loop does not break, so if several entries match the player's ID, the last one
        // decides. Example: seasonhonormax 120 and Honor 30 give m_lastScore 90; Honor -20 gives
        // 140.
        for (int i = 0; i < Singleton<MessageEventRegister>.GetInstance().SingleBattleRewardList.Count; i++)
        {
            if (Singleton<MessageEventRegister>.GetInstance().SingleBattleRewardList[i].Account == CoreDataManager.instance.CurrentPlayer.ID)
            {
                m_lastScore = (int)CoreDataManager.instance.CurrentPlayer.seasonhonormax - Singleton<MessageEventRegister>.GetInstance().SingleBattleRewardList[i].Honor;
                // A negative result falls back to the current score, and then no change is
                // animated. Example: max 10 and Honor 25 would give -15, so m_lastScore becomes
                // 10.
                if (m_lastScore < 0)
                {
                    m_lastScore = (int)CoreDataManager.instance.CurrentPlayer.seasonhonormax;
                }
                m_lastGradeData = Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation(m_lastScore);//上次段位的数据
            }
        }

        // The lists must be rebuilt before SetLastGrade, because it reads starList, starParentList
        // and gradeConditionItem.
        InitStarObj();
        InitGradeCondition();

        SetLastGrade();
        ShowCurrGrade();
    }

    /// <summary>
    /// Clears the effects and the grey icon material left from an earlier show. It then draws the
    /// earlier tier statically, so the coroutines in ShowCurrGrade animate starting from this
    /// state.
    /// </summary>
    private void SetLastGrade()
    {
        if (DWshengji != null && DWshengji.gameObject != null)
        {
            DWshengji.gameObject.SetActive(false);
        }
        if (DWjiangji != null && DWjiangji.gameObject != null)
        {
            DWjiangji.gameObject.SetActive(false);
        }
        if (img_gradeIcon != null && img_gradeIcon.material != null)
        {
            img_gradeIcon.material = null;
        }
        if (m_lastGradeData != null)
        {
            if (m_lastGradeData.all_star == 0) //国王
            {
                // For a tier with all_star 0, the star row is replaced by a counter showing
                // GetStarsInRank for the earlier score.
                ObjSetActive(starNumParent.gameObject,true);
                ObjSetActive(starParent.gameObject,false);

                txt_kingStarNum.text = Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore).ToString();
            }
            else
            {
                ObjSetActive(starNumParent.gameObject, false);
                ObjSetActive(starParent.gameObject, true);
                ShowStarCount(m_lastGradeData.all_star);

            }
           
            // This runs in both branches. In the all_star 0 branch the star row is hidden, so the
            // lit stars are not visible.
            ShowCompleteStar(Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore));

            SetGradeIcon(m_lastGradeData); //段位图标和等级
            SetGradeCondition(Singleton<MainGameManager>.GetInstance().currWinCondition);//赛季条件
        }
    }
    /// <summary>
    ///动态改变段位显示，比对当前段位和上次段位,当前段位大于上次段位，小于，相等
    /// </summary>
    private void ShowCurrGrade()
    {
        if (CoreDataManager.instance.CurrentPlayer.seasonhonormax < m_lastScore)
        {
            if (gradeCurrData.dan_lv != m_lastGradeData.dan_lv)//段位变化
            {
                StartCoroutine(GradeLevelChange(false));
            }
            else//段位没有变化
            {
                StartCoroutine(GradeStarsChange(false));
            }
        }
        else if (CoreDataManager.instance.CurrentPlayer.seasonhonormax > m_lastScore)
        {
            if (gradeCurrData.dan_lv != m_lastGradeData.dan_lv) //段位变化
            {
                StartCoroutine(GradeLevelChange(true));
            }
            else//段位没有变化
			{
                StartCoroutine(GradeStarsChange(true));
            }
        }
        else//段位积分相等了
		{

        }
    }

    /// <summary>
    /// Going up, it lights the rest of the old tier's stars, swaps the icon with a particle, resets
    /// to the new tier with nothing lit, then lights up to the current star count. Going down, it
    /// drains the old tier to zero, greys and shakes the icon, shows the new tier full, then
    /// removes stars down to the current count.
    /// </summary>
    IEnumerator GradeLevelChange(bool lvUp)
    {
        yield return new WaitForSeconds(0.5f);
        if (lvUp)
        {

            // Lights the old tier from its lit count up to all_star. Example: 3 of 5 lit gives
            // ShowCompleteStarByIndex(3, 5), which lights indices 3 and 4.
            yield return StartCoroutine(ShowCompleteStarByIndex(Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore), m_lastGradeData.all_star));
            yield return StartCoroutine(ShowGradeIconlvUp());
            //国王
            if (Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).all_star == 0)
            {
                ObjSetActive(starNumParent.gameObject, true);
                ObjSetActive(starParent.gameObject, false);
                // The counter starts at 0 so that ShowKingStarByIndex can count up to the new
                // tier's star total.
                txt_kingStarNum.text = 0.ToString();
            }
            else
            {
                // The new tier's own slots, then none of its stars lit.
                ShowStarCount(gradeCurrData.all_star);
                ShowCompleteStar(0);
            }

            yield return new WaitForSeconds(0.5f);
            if (Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).all_star == 0)
            {
                yield return StartCoroutine(ShowKingStarByIndex(0, Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax),true));
            }
            else
            {
                yield return StartCoroutine(ShowCompleteStarByIndex(0, Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax)));
            }
        }
        else
        {
			if (m_lastGradeData.all_star == 0)
            {
				// An old tier with all_star 0 counts its number down to 0. Other tiers remove
				// stars from the lit count down to index 0.
				yield return StartCoroutine(ShowKingStarByIndex(Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore), 0,false));
            }
            else
            {
				yield return StartCoroutine(ShowDownStarByIndex(Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore), 0));
            }

			yield return StartCoroutine(ShowGradeIconlvDown());

            // The new, lower tier's own slots replace the old tier's.
            ShowStarCount(gradeCurrData.all_star);
            //上一段位若为国王
            if (m_lastGradeData.all_star == 0)
            {
                // If the old tier used the counter, the views are switched back to the star row
                // before the new tier's stars are shown.
                ObjSetActive(starNumParent.gameObject, false);
                ObjSetActive(starParent.gameObject, true);
                ShowCompleteStar(gradeCurrData.all_star);
            }
            else
            {
				ShowCompleteStar(gradeCurrData.all_star);
			}
			// The new tier starts fully lit and is drained to the current count. Example: all_star
			// 5 and 2 current stars give ShowDownStarByIndex(5, 2), which removes indices 4, 3 and
			// 2 in that order.
			yield return StartCoroutine(ShowDownStarByIndex(gradeCurrData.all_star, Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax)));
        }
    
        yield return 0;
    }

    /// <summary>
    /// The tier is unchanged, so only the star count moves between the counts for the earlier and
    /// current scores. Tiers with all_star 0 step the counter; other tiers light or remove stars.
    /// Example: going from 2 to 4 stars lights indices 2 and 3.
    /// </summary>
    IEnumerator GradeStarsChange(bool add)
    {
        yield return new WaitForSeconds(0.5f);
        if (add)
        {
            if (Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).all_star == 0)
            {
                yield return StartCoroutine(ShowKingStarByIndex(Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore), Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax),true));
            }
            else
            {
                yield return StartCoroutine(ShowCompleteStarByIndex(Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore), Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax)));
            }
        }
        else
        {

            if (Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).all_star == 0)
            {

                yield return StartCoroutine(ShowKingStarByIndex(Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore), Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax),false));
            }
            else
            {
                yield return StartCoroutine(ShowDownStarByIndex(Singleton<RankDataManager>.GetInstance().GetStarsInRank(m_lastScore), Singleton<RankDataManager>.GetInstance().GetStarsInRank((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax)));
            }
        }
        yield return 0;
    }

    //设置段位
    public void SetGradeIcon(GRADE grade)
    {
        if (img_gradeIcon != null)
        {
            img_gradeIcon.sprite =
                 Singleton<ResourcesManager>.GetInstance().GetSprite(
                     Singleton<CoreStaticData>.GetInstance().resourceDic[grade.dan_icon].resource);
            //段位等级
            SetGradeLevel(grade.dan_num);
            txt_gradeLevel.text = Singleton<CoreStaticData>.GetInstance().GetText(grade.dan_name);
        }
    }
    //初始化，获取所有星星和星星底座（不包括底部不显示的星星个数）
    public void InitStarObj()
    {
        starList.Clear();
        starParentList.Clear();
        if (starParent != null && starParent.childCount > 0)
        {
            for (int i = 0; i < starParent.childCount; i++)
            {
                starParentList.Add(starParent.GetChild(i).GetComponent<Transform>());
                starList.Add(starParent.GetChild(i).GetChild(0).GetComponent<Transform>());
            }
        }
    }

    /// <summary>
    /// Every child of GradeConditionView must carry a GradeConditionItem. Both texts are reset to
    /// the same colour on every Init, so colours from an earlier show do not carry over.
    /// </summary>
    public void InitGradeCondition()
    {
        gradeConditionItem.Clear();
        GradeConditionItem _item = null;
        if (tran_gradeView != null && tran_gradeView.childCount > 0)
        {
            for (int i = 0; i < tran_gradeView.childCount; i++)
            {
                _item = tran_gradeView.GetChild(i).GetComponent<GradeConditionItem>();
                _item.txt_condition.color = new Color(255f, 255f, 255f, 255f);
                _item.txt_rewardCount.color = new Color(255f, 255f, 255f, 255f);
                gradeConditionItem.Add(_item);
            }
        }
    }


    /// <summary>
    /// Does nothing unless there are exactly three condition rows. The instructions come from
    /// m_lastGradeData, the tier held before the score change. An instruction id of 0 hides the
    /// third row.
    /// </summary>
    public void SetGradeCondition(eWinCondition type)
    {

        if (gradeConditionItem != null && gradeConditionItem.Count == 3)
        {
            if (type == eWinCondition.PlayerPoint || type == eWinCondition.SinglePoint)
            {
                gradeConditionItem[0].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(m_lastGradeData.melee_one_star_condition_instruction));
                gradeConditionItem[1].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(m_lastGradeData.melee_two_star_condition_instruction));
                if (m_lastGradeData.melee_subtract_star_conditon_instruction != 0)
                {
                    gradeConditionItem[2].gameObject.SetActive(true);
                    gradeConditionItem[2].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(m_lastGradeData.melee_subtract_star_conditon_instruction));
                }
                else
                {
                    gradeConditionItem[2].gameObject.SetActive(false);
                }
                List<oBATTLE_GIVE_REWARDS> list = Singleton<MessageEventRegister>.GetInstance().SingleBattleRewardList;
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Account == CoreDataManager.instance.CurrentPlayer.ID)
                    {
                        // Melee rows are checked against the player's reward entry: the rank for
                        // the one-star and subtract rows, and cur_point_max for the two-star row.
                        // The first matching entry also sets the caption.
                        ShowConditionComplete(eGradeCondition.melee_one_star_condition, list[i].Rank, m_lastGradeData);
                        ShowConditionComplete(eGradeCondition.melee_two_star_condition, (int)CoreDataManager.instance.CurrentPlayer.cur_point_max, m_lastGradeData);
                        ShowConditionComplete(eGradeCondition.melee_subtract_star_condition, list[i].Rank, m_lastGradeData);
                        SetTitleByHonor(list[i].Honor);
                        break;
                    }
                }
            }
            else if (type == eWinCondition.TeamPoint || type == eWinCondition.TeamKillCount)
            {
                List<oBATTLE_TEAM_SETTLEMENT> teamRewardList = Singleton<MessageEventRegister>.GetInstance().TeamBattleRewardList;
                List<oBATTLE_GIVE_REWARDS> singleRewardList = Singleton<MessageEventRegister>.GetInstance().SingleBattleRewardList;
                
                gradeConditionItem[0].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(m_lastGradeData.team_one_star_condition_instruction));
                gradeConditionItem[1].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(m_lastGradeData.team_two_star_condition_instruction));

                if (m_lastGradeData.team_subtract_star_conditon_instruction != 0)
                {
                    gradeConditionItem[2].gameObject.SetActive(true);
                    gradeConditionItem[2].SetCondition(Singleton<CoreStaticData>.GetInstance().GetText(m_lastGradeData.team_subtract_star_conditon_instruction));
                }
                else
                {
                    gradeConditionItem[2].gameObject.SetActive(false);
                }
                // Here the rank comes from the entry whose Team matches the player's team_tag.
                // There is no break, so each matching team entry is applied in turn.
                for (int i = 0; i < teamRewardList.Count; i++)
                {
                    if (teamRewardList[i].Team == (int)CoreDataManager.instance.CurrentPlayer.team_tag)
                    {
                        ShowConditionComplete(eGradeCondition.team_one_star_condition, teamRewardList[i].Rank, m_lastGradeData);
                        ShowConditionComplete(eGradeCondition.team_two_star_condition, (int)CoreDataManager.instance.CurrentPlayer.cur_point_max, m_lastGradeData);
                        ShowConditionComplete(eGradeCondition.team_subtract_star_condition, teamRewardList[i].Rank, m_lastGradeData);
                    }
                }
                // The caption in team modes still comes from the player's own single-battle entry.
                if (CoreDataManager.instance.CurrentPlayer != null)
                {
                    for (int i = 0; i < singleRewardList.Count; i++)
                    {
                        if (singleRewardList[i].Account == CoreDataManager.instance.CurrentPlayer.ID)
                        {
                            SetTitleByHonor(singleRewardList[i].Honor);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Maps a condition to a row: one-star goes to row 0, two-star to row 1 and subtract to row 2.
    /// Both texts of that row are passed to GradeConditionManager. It only checks that the list is
    /// non-empty, yet indexes up to row 2.
    /// </summary>
    public void ShowConditionComplete(eGradeCondition type, int param, GRADE data)
    {
        if (gradeConditionItem != null && gradeConditionItem.Count > 0)
        {
            switch (type)
            {
                case eGradeCondition.melee_one_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[0].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[0].txt_rewardCount, data);
                    break;
                case eGradeCondition.melee_two_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[1].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[1].txt_rewardCount, data);
                    break;
                case eGradeCondition.melee_subtract_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[2].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[2].txt_rewardCount, data);
                    break;
                case eGradeCondition.team_one_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[0].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[0].txt_rewardCount, data);
                    break;
                case eGradeCondition.team_two_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[1].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[1].txt_rewardCount, data);
                    break;
                case eGradeCondition.team_subtract_star_condition:
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[2].txt_condition, data);
                    Singleton<GradeConditionManager>.GetInstance().CompleteCondition(type, param, gradeConditionItem[2].txt_rewardCount, data);
                    break;
            }

        }
    }

    /// <summary>
    /// 根据获得星星显示标题
    /// </summary>
    public void SetTitleByHonor(int honor)
    {
        // Only the sign of honor matters. Example: 30 selects the gain caption, 0 the unchanged
        // one and -5 the loss one.
        if (honor > 0)
        {
            SetTitle(eStarComplete.addStar);
        }
        else if (honor == 0)
        {
            SetTitle(eStarComplete.invariant);
        }
        else
        {
            SetTitle(eStarComplete.ReductionStar);
        }
    }

    /// <summary>
    /// 根据获得星星显示标题
    /// </summary>
    public void SetTitle(eStarComplete type)
    {
        switch (type)
        {
            case eStarComplete.addStar:
                txt_describe.text = c_str01;
                break;
            case eStarComplete.invariant:
                txt_describe.text = c_str02;
                break;
            case eStarComplete.ReductionStar:
                txt_describe.text = c_str03;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 显示星星个数,绘制底部星星，和星星位置
    /// </summary>
    /// <param name="Count"></param>
    public void ShowStarCount(int Count)
    {
        SetStarsPaPos(Count);
        if (Count > 0)
        {
            for (int i = 0; i < starParentList.Count; i++)
            {
                if (Count > i)
                {
                    ObjSetActive(starParentList[i].gameObject,true);
                }
                else
                {
                    ObjSetActive(starParentList[i].gameObject, false);
                }
            }
        }
        else
        {
            for (int i = 0; i < starParentList.Count; i++)
            {
                ObjSetActive(starParentList[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// x = -60 + (7 - count) * 30. Example: count 7 gives -60 and count 5 gives 0, so each slot
    /// fewer moves the row 30 units right.
    /// </summary>
    private void SetStarsPaPos(int count)
    {
        m_starsRecttran = starParent.GetComponent<RectTransform>(); 
        if (m_starsRecttran != null)
        {
            m_starsRecttran.anchoredPosition3D = m_startPos + new Vector3((7 - count) * 30, 0, 0);
        }
    }

    /// <summary>
    /// 根据获得的星星显示金色星星
    /// </summary>
    /// <param name="Count"></param>
    public void ShowCompleteStar(int Count)
    {
        Image _image = null;
        Animator _anim = null;
        Color _color = new Color(255f, 255f, 255f, 255f);
        if (Count > 0)
        {
            for (int i = 0; i < starList.Count; i++)
            {
                if (Count > i)
                {
                    ObjSetActive(starList[i].gameObject, true);
                }
                else
                {
                    ObjSetActive(starList[i].gameObject, false);
                }
                _anim = starList[i].GetComponentInChildren<Animator>();
                if (_anim != null)
                {
                    _image = _anim.GetComponent<Image>();
                    if (_image != null)
                    {
                        _image.color = _color;
                    }
                    _anim.transform.localPosition = Vector3.zero;
                    _anim.transform.eulerAngles = Vector3.zero;
                    _anim.enabled = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < starList.Count; i++)
            {
                ObjSetActive(starList[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// 按序显示金色星星 增加星星特效
    /// </summary>
    /// <param name="startIndex">起始位置的索引</param>
    /// <param name="endIndex">结束位置的索引</param>
    /// <returns></returns>
    IEnumerator ShowCompleteStarByIndex(int startIndex, int endIndex)
    {
        Animator _ani = null;
        for (int i = 0; i < starList.Count; i++)
        {
            if (i >= startIndex && i < endIndex)
            {
                ObjSetActive(starList[i].gameObject, true);
                SoundManager.instance.PlaySound(2050);
                _ani = starList[i].GetComponentInChildren<Animator>();
                if (_ani != null)
                {
                    _ani.enabled = true;
                    _ani.Play("Base Layer.bonedown");
                }
                yield return new WaitForSeconds(1f);
            }
        }

        yield return null;
    }

    /// <summary>
    /// 按序去除星星 播放动画
    /// </summary>
    /// <param name="startIndex"></param>
    /// <param name="endIndex"></param>
    /// <returns></returns>
    IEnumerator ShowDownStarByIndex(int startIndex, int endIndex)
    {
        Animator _ani = null;
        for (int i = starList.Count - 1; i >= 0; i--)
        {
            if (i < startIndex && i >= endIndex)
            {
                _ani = starList[i].GetComponentInChildren<Animator>();
                SoundManager.instance.PlaySound(2051);
                if (_ani != null)
                {
                    _ani.enabled = true;
                    _ani.Play("Base Layer.bonedown1");
                }
                yield return new WaitForSeconds(1f);
                ObjSetActive(starList[i].gameObject,false);
            }
        }
        yield return null;
    }

    /// <summary>
    /// 动态改变显示星星个数,国王段位时
    /// </summary>
    /// <param name="startIndex"></param>
    /// <param name="endIndex"></param>
    /// <returns></returns>
    IEnumerator ShowKingStarByIndex(int startIndex, int endIndex,bool isUp)
    {
        m_starNum = startIndex;
        // The counter steps from startIndex towards endIndex, up or down, until it reaches it;
        // each step takes one second.
        while (isUp ? m_starNum < endIndex : m_starNum > endIndex)
        {
            SoundManager.instance.PlaySound(2050);
            if (isUp)
            {
                m_starNum++;
            }
            else
            {
                m_starNum--;
            }
            rec_txt_kingStarNum.DOAnchorPosY(12, 0.1f).OnComplete(() => 
            {
                rec_txt_kingStarNum.DOAnchorPosY(-6, 0.1f);
                txt_kingStarNum.text = m_starNum.ToString();
            });
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }

    /// <summary>
    /// 改变段位图标 升级显示的是现在段位的数据
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowGradeIconlvUp()
    {
        PlayLvUpParticle();
        SoundManager.instance.PlaySound(2049);
        yield return new WaitForSeconds(1.5f);
        SetGradeIcon(gradeCurrData);
    }

    /// <summary>
    /// 播放升级粒子
    /// </summary>
    private void PlayLvUpParticle()
    {
        DWshengji.gameObject.SetActive(true);
    }
    /// <summary>
    /// 改变段位图标 降级显示的是以前段位的数据
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowGradeIconlvDown()
    {
        img_gradeIcon.material = Singleton<CoreStaticData>.GetInstance().btnGrey;

        img_gradeIcon.transform.DOShakePosition(1.5f, 5f);

        yield return new WaitForSeconds(1.5f);
        PlayLvDownParticle();
        SoundManager.instance.PlaySound(2048);
        img_gradeIcon.material = null;

        SetGradeIcon(gradeCurrData);

        
    }

    /// <summary>
    /// 粒子效果
    /// </summary>
    private void PlayLvDownParticle()
    {
        DWjiangji.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置段位等级
    /// </summary>
    /// <param name="num"></param>
    public void SetGradeLevel(int num)
    {
        if (num == 1)
        {
            ObjSetActive(img_level_1.gameObject,true);
            ObjSetActive(img_level_2.gameObject,false);
            ObjSetActive(img_level_3.gameObject,false);
        }
        else if (num == 2)
        {
            ObjSetActive(img_level_1.gameObject,true);
            ObjSetActive(img_level_2.gameObject,true);
            ObjSetActive(img_level_3.gameObject,false);
        }
        else if (num == 3)
        {
            ObjSetActive(img_level_1.gameObject,true);
            ObjSetActive(img_level_2.gameObject,true);
            ObjSetActive(img_level_3.gameObject,true);
        }
        else
        {
            ObjSetActive(img_level_1.gameObject,false);
            ObjSetActive(img_level_2.gameObject,false);
            ObjSetActive(img_level_3.gameObject,false);
        }
    }

    /// <summary>
    /// Fades the mask from opaque to clear in 0.3 s, then calls onComplete once. When mask is null,
    /// onComplete is never called, so ShowWindow leaves IsLock false.
    /// </summary>
    public void EnterAnimation(Action onComplete)
    {
        if (mask != null)
        {
            mask.alpha = 1f;
            mask.DOFade(0f, 0.3f).SetEase(Ease.Flash).OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                    onComplete = null;
                }
            });
        }
    }

    public void QuitAnimation(Action onComplete)
    { }

    public void ResetAnimation()
    { }

    /// <summary>
    /// Hides through UICenterMasterManager using this window's ID instead of calling HideWindow
    /// directly.
    /// </summary>
    public void Hide()
    {
        UICenterMasterManager.Instance.HideWindow(ID);
    }

    /// <summary>
    /// 防止GameObject.SetActive频繁刷新
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="value"></param>
    void ObjSetActive(GameObject obj, bool value)
    {
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
    }


    /// <summary>
    /// Assigned outside this class; no method here uses it except Update.
    /// </summary>
    public Animator anmmmm;

    /// <summary>
    /// While this component is active, pressing A plays bonedown1 on anmmmm. This is separate from
    /// the settlement coroutines.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            anmmmm.Play("Base Layer.bonedown1");
        }
    }
}
