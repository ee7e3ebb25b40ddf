/*
 * Shows the task window, listing daily or achievement tasks in a recycling scroll list and letting
 * the player jump to a task's screen or claim its reward. GetAllTaskInfo builds one TaskItemInfo
 * per static TASK entry by pairing it with the server's pushed state. DailyOrAchievement filters
 * that result by type, and SortTask orders it as claimable, then in progress, then claimed.
 * ShowTaskItems hands the sorted list to UIWarpContent, which calls InitTaskitem for each row it
 * shows. Bound rows are tracked so DestroyItem can despawn them on a tab switch or hide, and
 * RewardSuccess refreshes the counts and list before opening the reward popup.
 */
using DG.Tweening;
using monster;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UITask : UIFrameWork.UIBaseWindow, UIFrameWork.IWindowAnimation
{
    private Text txt_title;
    private Text txt_Title_Task;
    private Text txt_Title_Achievement;

    /// <summary>
    /// Animated by EnterAnimation and Hide, both of which skip their tweens when it is null.
    /// </summary>
    public Transform winScale;

    /// <summary>
    /// Container whose anchored position ShowWindow resets to zero on each open.
    /// </summary>
    public RectTransform content;                            //显示窗口容器
    public RectTransform rect_daily;
    public RectTransform rect_achievement;

    public Scrollbar scrollbar;
    public Button btn_Close;                           //关闭窗口按钮
    public Button btn_daily;
    public Image img_daily;
    public Button btn_achievement;
    public Image img_achievement;

    public Text txt_achieveCompletedCount;
    public Text txt_dailyCompletedCount;

    public Image img_achieveCompletedImage;
    public Image img_dailyCompletedImage;

    /// <summary>
    /// Recycling list that builds rows from the TaskItem prefab path and calls InitTaskitem to bind
    /// each row to an index into m_taskItemInfo.
    /// </summary>
    public UIWarpContent warpContent;
    #region data
    /// <summary>
    /// Static task table last read by GetTaskDic; RewardSuccess indexes the same table by task id.
    /// </summary>
    Dictionary<int, global::TASK> taskStaticDic = new Dictionary<int, global::TASK>();//静态任务数据

    /// <summary>
    /// Rows bound by InitTaskitem since the last clear; DestroyItem despawns exactly these.
    /// </summary>
    private List<UITaskItem> m_itemList = new List<UITaskItem>();
    /// <summary>
    /// Sorted list for the tab on screen; the dataIndex passed to InitTaskitem indexes into it.
    /// </summary>
    List<TaskItemInfo> m_taskItemInfo;

    List<TaskItemInfo> taskItemList = new List<TaskItemInfo>();
    List<global::TASK> taskDicList = new List<global::TASK>();
    /// <summary>
    /// Pushed task state, matched to static tasks by list position in GetAllTaskInfo.
    /// </summary>
    List<oTaskInfo> taskPushList = new List<oTaskInfo>();
    #endregion
    protected override void SetWindowId()
    {
        ID = UIFrameWork.WindowID.WindowID_Task;
    }
    /// <summary>
    /// The base awake runs before the core data is set here. The lookups replace the serialized
    /// references by child name, and the two tab buttons' child names also supply the
    /// RectTransforms whose heights the switch events change.
    /// </summary>
    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        InitWindowCoreData();
        btn_Close = GameUtility.FindDeepChild<Button>(this.gameObject, "B_Btn_Close");
        btn_achievement = GameUtility.FindDeepChild<Button>(this.gameObject, "N_Btn_Achievement");
        btn_daily = GameUtility.FindDeepChild<Button>(this.gameObject, "N_Btn_Daily");
        img_daily = GameUtility.FindDeepChild<Image>(this.gameObject, "Daily_bg");
        img_achievement = GameUtility.FindDeepChild<Image>(this.gameObject, "Achievement_Bg");

        txt_dailyCompletedCount = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_dailyCompletedCount");
        txt_achieveCompletedCount = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_achieveCompletedCount");
        img_achieveCompletedImage = GameUtility.FindDeepChild<Image>(this.gameObject, "img_achieveCompletedImage");
        img_dailyCompletedImage = GameUtility.FindDeepChild<Image>(this.gameObject, "img_dailyCompletedImage");

        rect_achievement = GameUtility.FindDeepChild<RectTransform>(this.gameObject, "N_Btn_Achievement");
        rect_daily = GameUtility.FindDeepChild<RectTransform>(this.gameObject, "N_Btn_Daily");

        scrollbar = GameUtility.FindDeepChild<Scrollbar>(this.gameObject, "Scrollbar");

        warpContent = GameUtility.FindDeepChild<UIWarpContent>(this.gameObject, "task_warpContent");
        // Set once at awake; ShowTaskItems sets it again on every list rebuild.
        scrollbar.value = 1;

        btn_Close.onClick.AddListener(delegate { Hide(); });

        btn_daily.onClick.AddListener(delegate 
        {
            ShowDailyView();
        
        });
        btn_achievement.onClick.AddListener(delegate { ShowAchievementView(); });

        txt_title = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_title");
        txt_Title_Achievement = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_Title_Achievement");
        txt_Title_Task = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_Title_Task");
        txt_title.text = CoreStaticData.GetInstance().GetText(2501);
        txt_Title_Task.text = CoreStaticData.GetInstance().GetText(2502);
        txt_Title_Achievement.text = CoreStaticData.GetInstance().GetText(2503);
    }
    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        windowData.windowType = UIFrameWork.UIWindowType.PopUp;
    }

    public override void HideWindow(System.Action action)
    {
        base.HideWindow(action);
        DestroyItem();
    }

    /// <summary>
    /// Init runs before the base show, so the daily tab, its rows and both badges are rebuilt each
    /// time the window opens. IsLock stays false until the scale-in finishes, and it stays false
    /// for good if winScale is null because the callback then never runs.
    /// </summary>
    public override void ShowWindow(BaseWindowContextData contextData = null)
    {

        Init();
        base.ShowWindow(contextData);

        IsLock = false;
        EnterAnimation(delegate
        {
            if (winScale != null)
            {
                winScale.DOScale(new Vector3(1, 1, 1), 0.08f);
                IsLock = true;
            }
        });
        if (content != null)
        {
            if (content.anchoredPosition3D.y != 0)
                content.anchoredPosition3D = Vector3.zero;
        }
    }
    /// <summary>
    /// 显示可领取任务个数
    /// </summary>
    /// <param name="achieveCount"></param>
    public void ShowAchieveCompletedCount(int achieveCount)
    {
        // The badge is hidden for zero or negative counts, but the number is written either way;
        // for example 0 hides the image and sets the text to "0".
        if (img_achieveCompletedImage != null)
        {
            if (achieveCount <= 0)
            {
                img_achieveCompletedImage.gameObject.SetActive(false);
            }
            else
            {
                img_achieveCompletedImage.gameObject.SetActive(true);
            }
        }
        if (txt_achieveCompletedCount != null)
        {
            txt_achieveCompletedCount.text = achieveCount.ToString();
        }
    }
    /// <summary>
    /// Same rule as the achievement badge, applied to the daily badge and count.
    /// </summary>
    public void ShowDailyCompletedCount(int dailyCount)
    {
        if (img_dailyCompletedImage != null)
        {
            if (dailyCount <= 0)
            {
                img_dailyCompletedImage.gameObject.SetActive(false);
            }
            else
            {
                img_dailyCompletedImage.gameObject.SetActive(true);
            }
        }

        if (txt_dailyCompletedCount != null)
        {
            txt_dailyCompletedCount.text = dailyCount.ToString();
        }
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {

        // Shows the daily tab first; each GetCompletedCount call after it rebuilds all task data
        // again.
        ShowDailyView();
        ShowDailyCompletedCount(GetCompletedCount(eTaskType.daily));
        ShowAchieveCompletedCount(GetCompletedCount(eTaskType.achievement));

    }
    /// <summary>
    /// Counts tasks flagged completed, the ones whose button sends a reward request, after
    /// rebuilding all task info from the static table and pushed data.
    /// </summary>
    public int GetCompletedCount(eTaskType type)
    {
        int completedCount = 0;
        List<TaskItemInfo> taskItemList = DailyOrAchievement(type, GetAllTaskInfo());
        foreach (TaskItemInfo item in taskItemList)
        {
            if (item.taskFlag == eTaskFlagType.completed)
            {
                completedCount++;
            }
        }
        return completedCount;
    }

    /// <summary>
    /// Counts tasks flagged over for whichever type is passed, daily or achievement.
    /// </summary>
    public int GetDailyTaskOverCount(eTaskType type)
    {
        int overCount = 0;
        List<TaskItemInfo> taskItemList = DailyOrAchievement(type, GetAllTaskInfo());
        foreach (TaskItemInfo item in taskItemList)
        {
            if (item.taskFlag == eTaskFlagType.over)
            {
                overCount++;
            }
        }
        return overCount;
    }

    /// <summary>
    /// Despawns the current tab's rows before ShowTaskItems rebuilds the list, then marks the
    /// achievement tab as selected.
    /// </summary>
    public void ShowAchievementView()
    {
        DestroyItem();
        ShowTaskItems(eTaskType.achievement);
        AchievementSwitchEvent();
    }
    public void ShowDailyView()
    {

        DestroyItem();
        ShowTaskItems(eTaskType.daily);
        DailySwitchEvent();
    }

    /// <summary>
    /// 显示任务列表
    /// </summary>
    /// <param name="type"></param>
    public void ShowTaskItems(eTaskType type)
    {
        // Cleared here as well as in DestroyItem, so m_itemList holds only rows bound for this
        // list.
        m_itemList.Clear();
        m_taskItemInfo = SortTask(DailyOrAchievement(type, GetAllTaskInfo()));

        if (warpContent != null)
        {
            // The row prefab path and bind callback are set before Init, which receives the number
            // of sorted tasks for this tab.
            warpContent.goItemPrefabPath = "TaskItem";
            warpContent.onInitializeItem = InitTaskitem;
            warpContent.Init(m_taskItemInfo.Count);
        }

        if (scrollbar != null)
        {
            if (scrollbar.value != 1)
            {
                scrollbar.value = 1;
            }
        }
    }
    /// <summary>
    /// A row object may be bound more than once, so it is added to m_itemList only once and its old
    /// click listeners are removed before the new one is attached.
    /// </summary>
    void InitTaskitem(GameObject go, int dataIndex)
    {
        UITaskItem item = go.GetComponent<UITaskItem>();
        if (item != null)
        {
            TaskItemInfo info = m_taskItemInfo[dataIndex];
            if (!m_itemList.Contains(item))
            {
                m_itemList.Add(item);
            }
            item.SetRewardFromType(info.rewardtype, info.rewardparam);
            item.SetName(info.taskname);
            item.SetCondition(info.taskdesc);
            item.SetProcess(info.rate, info.param);
            item.SetBtnState(info.taskFlag);
            item.btn_receive.onClick.RemoveAllListeners();
            // The closure captures info, so a click acts on the flag, jump target and id the row
            // had when it was bound; RewardSuccess rebuilds the list so claimed rows pick up their
            // new flags.
            item.btn_receive.onClick.AddListener(delegate { BtnEventFromFlag(info.taskFlag, GetJumpUIType(info.jumpui), info.taskId); });
        }
    }
    /// <summary>
    /// 排序权重为按顺序将【未完成】【已完成】【奖励已领取】的任务进行排序
    /// </summary>
    /// <param name="taskInfo"></param>
    /// <returns></returns>
    public List<TaskItemInfo> SortTask(List<TaskItemInfo> taskInfo)
    {
        // One loop buckets items by flag, and an item whose flag is none of the three is left out.
        // Example: over, underway, completed, underway comes back as completed, underway,
        // underway, over, with order kept inside each bucket.
        List<TaskItemInfo> taskUnderwayList = new List<TaskItemInfo>();
        List<TaskItemInfo> taskcompletedList = new List<TaskItemInfo>();
        List<TaskItemInfo> taskoverList = new List<TaskItemInfo>();
        List<TaskItemInfo> taskSortList = new List<TaskItemInfo>();

        taskSortList.AddRange(taskoverList);

        foreach (var item in taskInfo)
        {
            if (item.taskFlag == eTaskFlagType.underway)
            {
                taskUnderwayList.Add(item);
            }

            if (item.taskFlag == eTaskFlagType.completed)
            {
                taskcompletedList.Add(item);
            }

            if (item.taskFlag == eTaskFlagType.over)
            {
                taskoverList.Add(item);
            }
        }

        taskSortList.AddRange(taskcompletedList);
        taskSortList.AddRange(taskUnderwayList);
        taskSortList.AddRange(taskoverList);

        return taskSortList;
    }
    /// <summary>
    /// 将任务拆分为日常和成就
    /// </summary>
    /// <param name="type"></param>
    /// <param name="list"></param>
    /// <returns></returns>
    public List<TaskItemInfo> DailyOrAchievement(eTaskType type, List<TaskItemInfo> list)
    {
        // Any type other than daily returns the achievement list; a null list yields an empty one,
        // and items of any other task type appear in neither.
        List<TaskItemInfo> dailyList = new List<TaskItemInfo>();
        List<TaskItemInfo> achievementList = new List<TaskItemInfo>();
        if (list != null)
        {
            foreach (var item in list)
            {
                if (item.taskType == eTaskType.daily)
                {
                    dailyList.Add(item);
                }
                if (item.taskType == eTaskType.achievement)
                {
                    achievementList.Add(item);
                }
            }
        }
        if (type == eTaskType.daily)
            return dailyList;
        else
            return achievementList;
    }
    /// <summary>
    /// Builds one TaskItemInfo per static task. Entry i takes id, flag and progress from pushed
    /// entry i and everything else from static entry i, so the pairing is by position, not by id,
    /// and relies on both lists being in the same order.
    /// </summary>
    public List<TaskItemInfo> GetAllTaskInfo()
    {
        //任务静态数据  

        taskDicList = GetTaskDic();

        //任务推送数据
        if (CoreDataManager.instance != null && CoreDataManager.instance.taskListInfo != null)
        {
            taskPushList = CoreDataManager.instance.taskListInfo.tasklist;
        }
        else
        {
            // Without pushed data, each static task gets an underway entry with rate 0 and its own
            // id, added to taskPushList.
            for (int i = 0; i < taskDicList.Count; i++)
            {
                oTaskInfo taskPush = new oTaskInfo();

                taskPush.rate = 0;
                taskPush.taskflag = monster.eTaskFlag.taskflag_underway;
                taskPush.taskid = taskDicList[i].taskid;

                taskPushList.Add(taskPush);
            }
        }

        //根据静态数据个数生成全部任务数据
        taskItemList = GetTaskItems(taskDicList.Count);

        // Only logged. With 10 static and 8 pushed tasks, items 8 and 9 remain freshly constructed
        // TaskItemInfo objects and still go through filtering and sorting.
        if (taskItemList.Count > taskPushList.Count)
        {
            IxrilorCustom.Debug.Info("server task count less than static task count");
        }

        for (int i = 0; i < taskItemList.Count; i++)
        {
            //taskid对应推送消息，其它数据与静态数据绑定
            if (taskPushList.Count > i)
            {
                taskItemList[i].taskId = taskPushList[i].taskid;
                taskItemList[i].taskFlag = TaskFlagFromPush(taskPushList[i].taskflag);
                taskItemList[i].rate = taskPushList[i].rate;

                taskItemList[i].taskType = GetTaskType(taskDicList[i].tasktype);
                taskItemList[i].rewardtype = taskDicList[i].rewardtype;
                taskItemList[i].rewardparam = taskDicList[i].rewardparam;

                // Name and description are stored in the static table as text ids and resolved
                // through CoreStaticData.
                taskItemList[i].taskname = CoreStaticData.GetInstance().GetText(taskDicList[i].taskname);
                taskItemList[i].taskdesc = CoreStaticData.GetInstance().GetText(taskDicList[i].taskdesc);

                taskItemList[i].param = taskDicList[i].param;

                taskItemList[i].jumpui = taskDicList[i].jumpui;
            }
        }

        return taskItemList;
    }
    /// <summary>
    /// 根据数量生成任务数据
    /// </summary>
    /// <param name="Count"></param>
    /// <returns></returns>
    public List<TaskItemInfo> GetTaskItems(int Count)
    {
        // A zero or negative Count returns an empty list.
        List<TaskItemInfo> list = new List<TaskItemInfo>();
        if (Count > 0)
        {
            for (int i = 0; i < Count; i++)
            {
                TaskItemInfo taskInfo = new TaskItemInfo();
                list.Add(taskInfo);
            }
        }
        return list;
    }
    /// <summary>
    /// 获取任务静态数据
    /// </summary>
    /// <returns></returns>
    public List<TASK> GetTaskDic()
    {
        // Copies the dictionary's values into a list; a null table gives an empty list.
        List<TASK> taskList = new List<TASK>();
        taskStaticDic = CoreStaticData.GetInstance().taskDic;
        if (taskStaticDic != null)
        {
            foreach (TASK task in taskStaticDic.Values)
            {
                taskList.Add(task);
            }
        }
        return taskList;
    }
    public void DailySwitchEvent()
    {
        // The selected tab gets biaoqian1 and a height of 64, the other gets biaoqian2 and 54,
        // both 274 wide; AchievementSwitchEvent mirrors this.
        btn_daily.image.sprite = GetBtnSprite(true);
        rect_daily.sizeDelta = new Vector2(274, 64);
        btn_achievement.image.sprite = GetBtnSprite(false);
        rect_achievement.sizeDelta = new Vector2(274, 54);
    }
    /// <summary>
    /// 按钮事件
    /// </summary>
    /// <param name="flagType"></param>
    /// <param name="jumpType"></param>
    public void BtnEventFromFlag(eTaskFlagType flagType, eJumpUIType jumpType, int taskUniqueId)
    {
        // Dispatches on the flag captured at bind time: underway jumps to the task's screen,
        // completed requests the reward for taskUniqueId, and over calls OverEvent, which does
        // nothing.
        if (flagType == eTaskFlagType.underway)
        {
            JumpUIEvent(jumpType);
        }
        if (flagType == eTaskFlagType.completed)
        {
            SendRewardEvent(taskUniqueId);
        }
        if (flagType == eTaskFlagType.over)
        {
            OverEvent();
        }
    }
    public void OverEvent()
    {

    }
    public void SendRewardEvent(int taskUniqueId)
    {
        // The request is sent only when CoreDataManager has an instance; otherwise the click does
        // nothing.
        if (CoreDataManager.IsInstanced)
        {
            CoreDataManager.instance.SendPlayerTask(taskUniqueId);
        }
    }
    /// <summary>
    /// 领取任务奖励成功回复
    /// </summary>
    /// <param name="info"></param>
    public void RewardSuccess(oSERVER_MSG_TASK_REWARD_AWS info)
    {
        //显示奖励
        if ((eTaskType)CoreStaticData.GetInstance().taskDic[info.taskid].tasktype == eTaskType.daily)
        {
            ShowDailyCompletedCount(GetCompletedCount(eTaskType.daily));
            ShowDailyView();
        }
        else if ((eTaskType)CoreStaticData.GetInstance().taskDic[info.taskid].tasktype == eTaskType.achievement)
        {
            ShowAchieveCompletedCount(GetCompletedCount(eTaskType.achievement));
            ShowAchievementView();
        }
        // Runs for every reply, after the badge and list refresh for the task's type; a tasktype
        // that casts to neither daily nor achievement refreshes nothing. info.taskid must be a key
        // of the static table, because the dictionary indexer above throws for a missing key.
        ShowRewardSuccess(info);
    }

    public void ShowRewardSuccess(oSERVER_MSG_TASK_REWARD_AWS info)
    {

        // Rebuilds all task info and collects a reward for each item whose id matches the reply;
        // with no match the popup receives an empty list.
        List<TaskItemInfo> infoList = GetAllTaskInfo();
        List<RewardInfo> rewardInfoList = new List<RewardInfo>();
        foreach (TaskItemInfo item in infoList)
        {
            if (info.taskid == item.taskId)
            {
                rewardInfoList.Add(new RewardInfo((eRewardType)item.rewardtype, item.rewardparam, eGiveType.reward));
                //友盟统计
                if ((eRewardType)item.rewardtype == eRewardType.coin)
                {
                    //任务奖励
                    if (item.taskType == eTaskType.daily)
                    {
                        // Coin rewards are also reported to DataStatisticsManager, tagged as a
                        // mission for daily tasks and as an achievement for achievement tasks.
                        DataStatisticsManager.GetInstance().CoinGetInfo(item.rewardparam, Umeng.GA.BonusSource.Misson);
                    }
                    if (item.taskType == eTaskType.achievement)
                    {
                        DataStatisticsManager.GetInstance().CoinGetInfo(item.rewardparam, Umeng.GA.BonusSource.Achievement);
                    }
                }
            }
        }

        RewardContentData contentData = new RewardContentData(rewardInfoList);
        ShowWindowData showDataWindow = new ShowWindowData();
        showDataWindow.contextData = contentData;
        UIFrameWork.UICenterMasterManager.Instance.ShowWindow(UIFrameWork.WindowID.WindowID_RewardPopup, showDataWindow);

    }
    //请求跳转类型
    public void JumpUIEvent(eJumpUIType type)
    {
        // Sign-in opens its window and hides this one; share does nothing; main game and monsters
        // open their window and hide both the main menu and this window.
        switch (type)
        {
            case eJumpUIType.signUI:
                UIFrameWork.UICenterMasterManager.Instance.ShowWindow(UIFrameWork.WindowID.WindowID_SignIn, null);
                UIFrameWork.UICenterMasterManager.Instance.HideWindow(ID);
                break;
            case eJumpUIType.shareUI:
                break;
            case eJumpUIType.mainGameUI:
                UIFrameWork.UICenterMasterManager.Instance.ShowWindow(UIFrameWork.WindowID.WindowID_MatchRoom, null);
                UIFrameWork.UICenterMasterManager.Instance.HideWindow(UIFrameWork.WindowID.WindowID_MainMenu);
                UIFrameWork.UICenterMasterManager.Instance.HideWindow(ID);
                break;
            case eJumpUIType.monsterUI:
                UIFrameWork.UICenterMasterManager.Instance.ShowWindow(UIFrameWork.WindowID.WindowID_Monsters, null);
                UIFrameWork.UICenterMasterManager.Instance.HideWindow(UIFrameWork.WindowID.WindowID_MainMenu);
                UIFrameWork.UICenterMasterManager.Instance.HideWindow(ID);

                break;
            default:
                break;
        }
    }

    public eJumpUIType GetJumpUIType(int type)
    {
        // Example: 1 gives signUI and 3 gives mainGameUI; 4 and any value outside 1 to 4, such as
        // 0, give monsterUI.
        eJumpUIType TypeFinal = eJumpUIType.monsterUI;

        switch (type)
        {
            case 1:
                TypeFinal = eJumpUIType.signUI;
                break;
            case 2:
                TypeFinal = eJumpUIType.shareUI;
                break;
            case 3:
                TypeFinal = eJumpUIType.mainGameUI;
                break;
            case 4:
                TypeFinal = eJumpUIType.monsterUI;
                break;
            default:
                break;
        }
        return TypeFinal;
    }
    public void AchievementSwitchEvent()
    {
        btn_achievement.image.sprite = GetBtnSprite(true);
        rect_achievement.sizeDelta = new Vector2(274, 64);
        btn_daily.image.sprite = GetBtnSprite(false);
        rect_daily.sizeDelta = new Vector2(274, 54);
    }
    /// <summary>
    /// 按钮状态转换
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public Sprite GetBtnSprite(bool value)
    {
        if (value)
        {
            return ResourcesManager.GetInstance().GetSprite("biaoqian1");
        }
        else
        {
            return ResourcesManager.GetInstance().GetSprite("biaoqian2");
        }
    }
    public eTaskType GetTaskType(int type)
    {
        // 1 gives daily; 2 and any other value give achievement.
        eTaskType TypeFinal = eTaskType.achievement;

        switch (type)
        {
            case 1:
                TypeFinal = eTaskType.daily;
                break;
            case 2:
                TypeFinal = eTaskType.achievement;
                break;
            default:
                break;
        }
        return TypeFinal;
    }
    /// <summary>
    /// 推送的任务状态与任务显示状态转化
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public eTaskFlagType TaskFlagFromPush(monster.eTaskFlag type)
    {
        // Flags with no case fall back to underway.
        eTaskFlagType result = eTaskFlagType.underway;
        switch (type)
        {
            case monster.eTaskFlag.taskflag_underway:
                result = eTaskFlagType.underway;
                break;
            case monster.eTaskFlag.taskflag_completed:
                result = eTaskFlagType.completed;

                break;
            case monster.eTaskFlag.taskflag_over:
                result = eTaskFlagType.over;
                break;
            default:
                break;
        }
        return result;
    }
    /// <summary>
    /// 任务界面销毁时释放所有任务界面显示元素
    /// </summary>
    public void DestroyItem()
    {
        // Returns each tracked row to the UI pool; called on tab switches and from HideWindow
        // after the base hide.
        for (int i = 0; i < m_itemList.Count; i++)
        {
            ResourcesManager.GetInstance().DespawnObj(eResourcesType.UI, m_itemList[i].transform);
        }
        m_itemList.Clear();
    }

    #region UI动画
    public void EnterAnimation(System.Action onComplete)
    {
        if (winScale != null)
        {
            // Starts from zero and overshoots to 1.15 over 0.1 s; ShowWindow's callback then
            // settles the scale to 1.
            winScale.transform.localScale = Vector3.zero;

            winScale.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(() =>
            {
                if (onComplete != null)
                {
                    onComplete();
                    onComplete = null;
                }
            });
        }
    }
    public void QuitAnimation(System.Action onComplete)
    {

    }

    public void ResetAnimation()
    {
    }
    private void Hide()
    {
        if (winScale != null)
        {
            // Used by the close button: a punch over 0.15 s, a shrink to half size over 0.03 s,
            // then the manager hides the window by ID; with no winScale the button does nothing.
            winScale.DOPunchScale(Vector3.one * 0.15f, 0.15f, 1, 0.08f).OnComplete(() =>
            {
                winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() =>
                {
                    UIFrameWork.UICenterMasterManager.Instance.HideWindow(ID);
                });
            });
        }
    }
    #endregion
}
