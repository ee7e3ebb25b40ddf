/*
 * Shows a three-page guide popup for the single mode, opened through the UI manager with a
 * GuidanceEventData context. ShowWindow passes that context to ShowGuidance, which fills sixteen
 * table texts, rebinds the buttons, resets the page strip and stores the close callback. The page
 * buttons move m_singleIndex between 0 and c_maxSingleIndex and slide tran_single_info to that
 * page, and the ignore button toggles m_singleIgnore. The confirm button writes the opposite of
 * m_singleIgnore into GameGuidance, records statistics, hides the window and then runs the stored
 * callback, so InitSingle has to run before any confirm click.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using UIFrameWork;
public class UIGuidance : UIBaseWindow,IWindowAnimation {

    /// <summary>
    /// Index of the last page: pages run from 0 to 2, so there are three, matching the three view
    /// transforms placed in InitSingle.
    /// </summary>
    private const int c_maxSingleIndex = 2;
    /// <summary>
    /// Page spacing is the screen width plus 600 pixels, read once when the component instance is
    /// created. On a 1920-wide screen the pages are 2520 apart.
    /// </summary>
    private float c_singleWidth = Screen.width + 600;


    #region 界面组件
    public Transform winScale;
    public Transform tran_singleMod;
    public Button btn_sinlge_next;
    public Button btn_single_left_1;
    public Button btn_single_left_2;
    public Button btn_single_right_0;
    public Button btn_single_right_1;
    public Button btn_single_sure;
    public Button btn_single_ignore;
    public Transform tran_ignoreMark;
    public Transform tran_single_info;
    public Transform tran_SingleView_01;
    public Transform tran_SingleView_02;
    public Transform tran_SingleView_03;

    //====多语言====
    //===乱斗文本===
  public Text  c_txt_single_01;
	public Text  c_txt_single_02;
    public Text  c_txt_single_03;
    public Text  c_txt_single_04;
    public Text  c_txt_single_05;
    public Text c_txt_single_06;
    public Text c_txt_single_07;
    public Text c_txt_single_08;
    public Text c_txt_single_09;
	public Text  c_txt_single_10;
	public Text  c_txt_single_11;
	public Text  c_txt_single_12;
	public Text  c_txt_single_13;
	public Text  c_txt_single_14;
	public Text  c_txt_single_15;
	public Text  c_txt_single_16;

    #endregion

    protected override void SetWindowId() {
        ID = WindowID.WindowID_Guidance;
    }

    #region IWindowAnimation interface

    /// <summary>
    /// 入场动画
    /// </summary>
    public void EnterAnimation(Action onComplete) {
        // The window starts at scale zero, grows to 1.15 in 0.1s and settles back to 1; onComplete
        // runs once, after the grow tween ends.
        winScale.transform.localScale = Vector3.zero;
        winScale.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(delegate () {
            winScale.DOScale(Vector3.one, 0.08f);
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

    #endregion 

    #region 初始化相关操作

    public override void InitWindowOnAwake() {
        base.InitWindowOnAwake();
        InitWindowCoreData();
    }

    protected override void InitWindowCoreData() {
        base.InitWindowCoreData();
        windowData.windowType = UIWindowType.PopUp;
    }

    public override void ShowWindow(BaseWindowContextData contextData = null) {
        base.ShowWindow(contextData);
        // A null or non-GuidanceEventData context makes theEvent null, and ShowGuidance then
        // throws on data.guidanceType.
        GuidanceEventData theEvent = contextData as GuidanceEventData;
        ShowGuidance(theEvent);
    }

    private void Hide() {
        UIFrameWork.UICenterMasterManager.Instance.HideWindow(ID);
    }

    #endregion

    #region 比赛准备


    /// <summary>
    /// Set when the player chooses not to see this guide again. It is reset to false on every show
    /// and read by SetSingleIgnoreUI and SingleSure.
    /// </summary>
    private bool m_singleIgnore = false;
    /// <summary>
    /// Current page, kept within 0..c_maxSingleIndex by SingleNextPic and SingleLastPic.
    /// </summary>
    private int m_singleIndex = 0;
    /// <summary>
    /// Callback taken from the event data and invoked by SingleSure after the window is asked to
    /// hide.
    /// </summary>
    Action onClose;

    private void ShowGuidance(GuidanceEventData data) {
        eGuidanceType eType = data.guidanceType;
        // Both branches call InitSingle, so any guidance type shows the single-mode pages.
        switch (eType) {
            case eGuidanceType.SINGLE:
                InitSingle(data.action);
                break;
            default:
                InitSingle(data.action);
                break;
        }
    }

    private void InitSingleCTxt()
    {
		
		// The labels get table texts 1301 to 1316 in order, each passed through GetColorTxt;
		// SetTxt skips any label that is missing.
		SetTxt (c_txt_single_01,1301);//1.每使用三张手牌后将会刷新手牌，结束后你可以点击下一页查看引导  
        SetTxt(c_txt_single_02, 1302);//2.退出怪物将会使攻击力下降等级*5%  
        SetTxt(c_txt_single_03, 1303);//3.如果得到击杀将会增加等级*1 能量，得到被击杀将会减少等级*3 能量   
        SetTxt(c_txt_single_04, 1304);//4.每隔10秒将会增加大量能量   
        SetTxt(c_txt_single_05, 1305);//5.有可能会获得对应属性加成，好好利用它！ 
        SetTxt(c_txt_single_06, 1306);//6.积分莲吸引了所有周围的怪物，小心点它会增加你的能量   ，结束后将会给周围怪物隐身
        SetTxt(c_txt_single_07, 1307);//7.拿到积分莲无法切换怪物，会给你的能量加速，小心被人击杀！   
        SetTxt(c_txt_single_08, 1308);//8.贼瘤宝箱里有大量道具，谁会拿到呢？    , 贼瘤宝箱会给周围怪物隐身
        SetTxt(c_txt_single_09, 1309);//9.贼瘤宝箱已出现，谁会如愿拿到宝箱？,   
        SetTxt(c_txt_single_10, 1310);//10.贼瘤宝箱被拿走了，能量越低增加越高，击杀获得双倍能量    +30%  
        SetTxt(c_txt_single_11, 1311);//11.如果激活连击，新的环主出现，攻击力短暂翻倍！    攻击增加30%  
        SetTxt(c_txt_single_12, 1312);//12.怪物死亡将会使等级下降1   
        SetTxt(c_txt_single_13, 1313);//13.转整具备帮助你吸开周围的宝箱和资源    
        SetTxt(c_txt_single_14, 1314);//14.地狱火盾强大的防御技能，让攻击可以无视防御    
        SetTxt(c_txt_single_15, 1315);//15.头部、身体、四肢暴击率增加    
        SetTxt(c_txt_single_16, 1316);//16.暴击造成更高的伤害   难度增加  
    }
    private void InitSingleBtns()
    {
        // Listeners are cleared first because InitSingle runs on every show; without this each
        // show would add another handler, and one click would move several pages.
        btn_sinlge_next.onClick.RemoveAllListeners();
        // Three buttons go forward (next, right_0, right_1) and two go back (left_1, left_2). The
        // page bounds are enforced in SingleNextPic and SingleLastPic, not here.
        btn_sinlge_next.onClick.AddListener(() =>
        {
            SingleNextPic();
        });
        btn_single_left_1.onClick.RemoveAllListeners();
        btn_single_left_1.onClick.AddListener(() =>
        {
            SingleLastPic();
        });
        btn_single_left_2.onClick.RemoveAllListeners();
        btn_single_left_2.onClick.AddListener(() =>
        {
            SingleLastPic();
        });
        btn_single_right_0.onClick.RemoveAllListeners();
        btn_single_right_0.onClick.AddListener(() =>
        {
            SingleNextPic();
        });
        btn_single_right_1.onClick.RemoveAllListeners();
        btn_single_right_1.onClick.AddListener(() =>
        {
            SingleNextPic();
        });
        btn_single_sure.onClick.RemoveAllListeners();
        btn_single_sure.onClick.AddListener(() =>
        {
            SingleSure();
        });
        btn_single_ignore.onClick.RemoveAllListeners();
        btn_single_ignore.onClick.AddListener(() =>
        {
            SetSingleIgnore();
        });
    }
    //===========单机模式Guidance===================
    void InitSingle(Action closeAction)
    {
        InitSingleCTxt();
        InitSingleBtns();
        tran_singleMod.gameObject.SetActive(true);
        // Pages are laid out at 0, w and 2w; SetSinglePic moves tran_single_info to -index*w to
        // bring one page into view, so it starts back on the first page.
        tran_singleMod.localPosition = Vector3.zero;
        tran_single_info.localPosition = Vector3.zero;
        m_singleIgnore = false;
        SetSingleIgnoreUI();
        m_singleIndex = 0;
        onClose = closeAction;

        // Each view sits one page width further right; with a width of 2520 they land at 0, 2520
        // and 5040.
        tran_SingleView_01.localPosition = Vector3.zero;
        tran_SingleView_02.localPosition = new Vector3(c_singleWidth, 0, 0);
        tran_SingleView_03.localPosition = new Vector3(c_singleWidth * 2, 0, 0);

        if (m_singleIndex == c_maxSingleIndex)
        {
            ShowSingleBottomBtns();
        }
        else
        {
            HideSingleBottomBtns();
        }
    }
    void ShowSingleBottomBtns()
    {
    }
    void HideSingleBottomBtns() {
    }
    /// <summary>
    /// Flips the flag and refreshes the mark, so two clicks restore the original state.
    /// </summary>
    void SetSingleIgnore()
    {
        if (m_singleIgnore)
        {
            m_singleIgnore = false;
            
        }
        else
        {
            m_singleIgnore = true;
        }
        SetSingleIgnoreUI();
    }
    void SetSingleIgnoreUI()
    {
        if (m_singleIgnore)
        {
            tran_ignoreMark.gameObject.SetActive(true);
        }
        else
        {
            tran_ignoreMark.gameObject.SetActive(false);
        }
    }
    void SingleNextPic()
    {
        // On the last page the click does nothing; it does not wrap back to the first page.
        if (m_singleIndex < c_maxSingleIndex)
        {
            m_singleIndex++;
            SetSinglePic(m_singleIndex);
        }
    }
    void SingleLastPic()
    {
        // On the first page the click does nothing.
        if (m_singleIndex > 0)
        {
            m_singleIndex--;
            SetSinglePic(m_singleIndex);
        }
    }
    void SetSinglePic(int index)
    {
        // Tweens the strip over 0.2s to the offset from GetPosX; for index 1 and a width of 2520
        // the target x is -2520.
        tran_single_info.DOLocalMoveX(GetPosX(index, c_singleWidth), 0.2f);
        if (index == c_maxSingleIndex)
        {
            ShowSingleBottomBtns();
        }
        else
        {
            HideSingleBottomBtns();
        }
    }
    void SingleSure()
    {
        // Teaching stays on only if the player left the ignore mark off.
        GameGuidance.Instance.SingleModTeaching = !m_singleIgnore;
        if (m_singleIgnore)
        {
            DataStatisticsManager.Instance.GuidancePlayerMisson(DataStatisticsManager.eGuidance.Guidance_SingleDontDisplay);
        }
        // The don't-display statistic is sent before the sure statistic, and the hide is requested
        // before onClose runs.
        Hide();
        onClose();
        DataStatisticsManager.Instance.GuidancePlayerMisson(DataStatisticsManager.eGuidance.Guidance_SingleSure);
    }
    void SetTxt(Text txt,int id)
    {
        // The text is looked up even when the label is null; only the assignment is skipped.
        string str=CoreStaticData.Instance.GetText(id);
        if (txt != null)
        {
            txt.text=GetColorTxt(str);
        }
    }
    string GetColorTxt(string content)
    {
        // Splits on '|' and turns markers into rich-text tags. A segment equal to "color" becomes
        // a closing tag, any other segment containing "color" becomes an opening tag, and the rest
        // pass through. Example: "a|color=#f00|b|color|c" gives "a<color=#f00>b</color>c". Text
        // with no '|' and no "color" comes back unchanged.
        string[] strArr= content.Split('|');
        List<string> ret= new List<string>();
        for (int i = 0; i < strArr.Length; i++)
        {
          
           if(strArr[i]=="color")
          {
            ret.Add("</"+strArr[i]+">");
           }
          else if (strArr[i].Contains("color") )
          {
              ret.Add("<"+strArr[i]+">");
           }
          else
          {
            ret.Add(strArr[i]);
          }
        }
        string strRet=string.Empty;
        foreach(string s in ret)
        {
        strRet += s;
        }
        return strRet;
    }
  
    /// <summary>
    /// Returns the negative offset that brings a page into view when applied to the strip: index 2
    /// with a width of 2520 gives -5040.
    /// </summary>
    float GetPosX(int index, float width)
    {
        return index * width * -1;
    }




    #endregion

}
