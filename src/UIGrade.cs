/*
 * Popup that lists every grade tier with its reward and highlights the player's current tier.
 * ShowWindow plays a scale-in animation and calls Init. Init resolves the current grade from the
 * player's seasonhonormax, then ShowGradeItem sets up a UIWarpContent with one slot per gradeList
 * entry and scrolls toward the current tier. OnInitializeItem fills each item the warp content
 * hands it from gradeList, resourceDic and skinDic. Closing plays a punch-and-shrink animation,
 * then hides the window and destroys the children of Content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UIFrameWork;
using UnityEngine;
using UnityEngine.UI;

public class UIGrade : UIBaseWindow, IWindowAnimation {
    private Text c_txt01;
    public Transform winScale;
    public RectTransform content;
    public Button btn_Close;
    public UIWarpContent grade_warpContent;
    public Text txt_remainingTime;//距离赛季结束

    /// <summary>
    /// Set in Init before ShowGradeItem runs; OnInitializeItem compares each row's dan_lv against
    /// it to decide which row gets the highlight.
    /// </summary>
    private GRADE gradeCurrData;
    private RectTransform m_contentRecttran;
    private GradeItem m_gradeItem;
    /// <summary>
    /// Items initialized since the last ShowGradeItem; the Contains check keeps a GameObject that
    /// is initialized again from being listed twice.
    /// </summary>
    private List<GradeItem> m_gradeInfo = new List<GradeItem>();
    protected override void SetWindowId() {
        ID = WindowID.WindowID_Grade;
    }

    public override void InitWindowOnAwake() {
        base.InitWindowOnAwake();
        InitWindowCoreData();
        btn_Close = GameUtility.FindDeepChild<Button>(this.gameObject, "btn_close");
        txt_remainingTime = GameUtility.FindDeepChild<Text>(this.gameObject, "txt_remainingTime");
        grade_warpContent = GameUtility.FindDeepChild<UIWarpContent>(this.gameObject, "grade_warpContent");
        content = GameUtility.FindDeepChild<RectTransform>(this.gameObject, "Content");
        c_txt01 = GameUtility.FindDeepChild<Text>(this.gameObject, "c_txt01");

        c_txt01.text = Singleton<CoreStaticData>.GetInstance().GetText(3003);
        txt_remainingTime.text = Singleton<CoreStaticData>.GetInstance().GetText(1718);

        btn_Close.onClick.RemoveAllListeners();
        btn_Close.onClick.AddListener(
             () => { Hide(); });
    }

    protected override void InitWindowCoreData() {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
    }

    public override void ShowWindow(BaseWindowContextData contextData = null) {
        base.ShowWindow(contextData);
        // IsLock stays false while the enter animation runs and is set true in its completion
        // callback.
        IsLock = false;
        EnterAnimation(() => {
            // Settles from the 1.15 overshoot back to full size over 0.08 seconds.
            winScale.DOScale(new Vector3(1, 1, 1), 0.08f);
            IsLock = true;
        });
        Init();
    }

    public void Init() {
        gradeCurrData = Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax);
        ShowGradeItem();
        if (content != null) {
            content.anchoredPosition3D = new Vector3(0, 50, 0);
        }
    }

    public void ShowGradeItem() {
        m_gradeInfo.Clear();

        // The prefab path and the item callback are assigned first, then Init is called with the
        // row count, one row per gradeList entry.
        grade_warpContent.goItemPrefabPath = "GradeItem";
        grade_warpContent.onInitializeItem = OnInitializeItem;
        grade_warpContent.Init(Singleton<CoreStaticData>.GetInstance().gradeList.Count);
        try {
            m_contentRecttran = grade_warpContent.content.gameObject.GetComponent<RectTransform>();
            // dan_lv is turned into a zero-based row index, so level 5 becomes index 4. Any
            // exception here is swallowed, which leaves the scroll position where it was.
            SetContentPos(Singleton<RankDataManager>.GetInstance().GetGradeDataBySatiation((int)CoreDataManager.instance.CurrentPlayer.seasonhonormax).dan_lv - 1);
        } catch {

        }

    }

    private void SetContentPos(int index) {
        if (m_contentRecttran != null) {
            // Scrolling is capped at index 12. For example, dan_lv 20 gives 19, which is clamped
            // to 12, so the content moves to x = 12 * -155.8 = -1869.6.
            if (index > 12) {
                index = 12;
            }
          // Each step of 155.8 moves the content left by one row, tweened over 0.3 seconds.
          m_contentRecttran.DOAnchorPosX(index*-155.8f,0.3f);
        }
    }

    private void OnInitializeItem(GameObject go, int dataIndex) {
        m_gradeItem = go.GetComponent<GradeItem>();
        if (m_gradeItem != null) {
            if (!m_gradeInfo.Contains(m_gradeItem)) {
                m_gradeInfo.Add(m_gradeItem);
            }

            // Both highlight flags are cleared first because the item may have shown a different
            // row before; only the row that matches gradeCurrData turns them back on.
            m_gradeItem.SetCurrGradeActive(false);
            m_gradeItem.SetCurrGradeBgActive(false);
            m_gradeItem.SetGradeName(Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().gradeList[dataIndex].dan_name));
            m_gradeItem.SetRewardIcon(Singleton<ResourcesManager>.GetInstance().GetSprite("maibaoshi"));
            string danReward = Singleton<CoreStaticData>.GetInstance().gradeList[dataIndex].dan_reward;
            // dan_reward is comma-separated and its second field is shown as the count, so "x,30"
            // shows 30.
            string[] arr = danReward.Split(new char[] { ',' });
            m_gradeItem.SetRewardCount(arr[1]);
            m_gradeItem.SetGradeHeight(Singleton<CoreStaticData>.GetInstance().gradeList[dataIndex].dan_hig);
            m_gradeItem.SetGradeLevel(Singleton<CoreStaticData>.GetInstance().gradeList[dataIndex].dan_num);
            // dan_color and dan_icon are keys into resourceDic, whose resource field is the sprite
            // name passed to GetSprite.
            m_gradeItem.SetGradeLightBg(Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().gradeList[dataIndex].dan_color].resource));
            m_gradeItem.SetGradeIcon(Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().gradeList[dataIndex].dan_icon].resource));
            if (gradeCurrData.dan_lv == Singleton<CoreStaticData>.GetInstance().gradeList[dataIndex].dan_lv) {
                m_gradeItem.SetCurrGradeBgActive(true);
                m_gradeItem.SetCurrGradeActive(true);
                // The current tier also shows the player's monster, using the icon of the current
                // skin looked up through skinDic and then resourceDic.
                m_gradeItem.SetMonsterIcon(Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[CoreDataManager.instance.CurrMonsterSkin].SkinIcon].resource));
            }
        }
    }

    public void EnterAnimation(Action onComplete) {
        // Starts from zero scale and grows to 1.15 in 0.1 seconds. The completion action is called
        // at most once and then cleared.
        winScale.transform.localScale = Vector3.zero;
        winScale.DOScale(Vector3.one * 1.15f, 0.1f)
            .OnComplete(() => {
                if (onComplete != null) {
                    onComplete();
                    onComplete = null;
                }
            });
    }

    public void QuitAnimation(Action onComplete) {

    }

    public void ResetAnimation() {

    }

    private void Hide() {
        // Punches the scale by 0.15 for 0.1 seconds and shrinks it to 0.5 in 0.03 seconds. The
        // window is hidden and its items destroyed only after both tweens complete.
        winScale.DOPunchScale(Vector3.one * 0.15f, 0.1f, 1, 0.08f).OnComplete(() => {
            winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() => {
                UICenterMasterManager.Instance.HideWindow(ID);
                DestroyItem();
            });
        });
    }

    public void DestroyItem() {
        // Object.Destroy is deferred until the end of the frame, so childCount and the child
        // indices stay the same while this loop runs.
        if (content != null && content.transform.childCount > 0) {
            for (int i = 0; i < content.transform.childCount; i++) {
                GameObject go = content.transform.GetChild(i).gameObject;
                UnityEngine.Object.Destroy(go);
            }
        }
    }
}
