/*
 * Shows a popup settings window that toggles background music, sound effects, text language and
 * movement control type. Each choice is stored on the PersonalSettingData singleton, and the
 * matching button label is redrawn from it. At awake the window finds its child controls by name,
 * fills fixed captions from CoreStaticData text ids and wires the button listeners. ShowWindow
 * plays a scale-in tween and loads the current settings into the UI. Each toggle method flips one
 * setting and then calls its Init*UI method, so the display follows the stored value. Closing
 * plays a punch-and-shrink tween and asks UICenterMasterManager to hide the window only once that
 * finishes.
 */
using UIFrameWork;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UISetting : UIBaseWindow, IWindowAnimation
{
    /// <summary>
    /// Transform scaled by the open and close tweens; InitWindowOnAwake does not look it up, so it
    /// has to be assigned on the component.
    /// </summary>
    public Transform winScale;

    private Button btn_Close;

    /// <summary>
    /// 语音
    /// </summary>
    private Button btn_Voice;
    private Image img_Voice;
    private Text txt_Voice;

    /// <summary>
    /// 声音
    /// </summary>
    private Button btn_Sound;
    private Image img_Sound;
    private Text txt_Sound;

    /// <summary>
    /// 语言
    /// </summary>
    private Button btn_Language;
    private Text txt_Language;

    /// <summary>
    /// 操作方式
    /// </summary>
    private Button btn_Operation;
    private Text txt_Operation;

    //帮助
    private Button btn_Help;

    //关于
    private Button btn_About;

    //文本内容
    private Text c_txt_title;
    private Text c_txt_bgm;
    private Text c_txt_sound;
    private Text c_txt_language;
    private Text c_txt_ctrl;
    private Text c_txt_help;
    private Text c_txt_about;

    /// <summary>
    /// Gates EnterAnimation; only ShowWindow assigns it, and always to true.
    /// </summary>
    private bool _isShow;

    protected override void SetWindowId()
    {
        this.ID = WindowID.WindowID_Setting;
    }

    public override void InitWindowOnAwake()
    {
        base.InitWindowOnAwake();
        this.InitWindowCoreData();
        // Lookups go by child object name, so renaming an object in the window's hierarchy leaves
        // the matching field null and breaks the later calls on it.
        btn_Close = gameObject.FindDeepChild<Button>("B_Btn_Close");
        btn_Voice = gameObject.FindDeepChild<Button>("N_Btn_Voice");
        btn_Sound = gameObject.FindDeepChild<Button>("N_Btn_Sound");
        btn_Language = gameObject.FindDeepChild<Button>("N_Btn_Language");
        btn_Operation = gameObject.FindDeepChild<Button>("N_Btn_Operation");
        btn_Help = gameObject.FindDeepChild<Button>("N_Btn_Help");
        btn_About = gameObject.FindDeepChild<Button>("N_Btn_About");

        txt_Operation = gameObject.FindDeepChild<Text>("txt_Operation");
        txt_Language = gameObject.FindDeepChild<Text>("txt_Language");
        // The Image is taken from the button itself, so swapping its material in InitVoiceUI or
        // InitSoundUI greys or restores the button graphic.
        img_Voice = btn_Voice.GetComponent<Image>();
        img_Sound = btn_Sound.GetComponent<Image>();
        txt_Voice = gameObject.FindDeepChild<Text>("Text_Voice");
        txt_Sound = gameObject.FindDeepChild<Text>("Text_Sound");

        c_txt_title = gameObject.FindDeepChild<Text>("c_txt_title");
        c_txt_bgm = gameObject.FindDeepChild<Text>("c_txt_bgm");
        c_txt_sound = gameObject.FindDeepChild<Text>("c_txt_sound");
        c_txt_language = gameObject.FindDeepChild<Text>("c_txt_language");
        c_txt_ctrl = gameObject.FindDeepChild<Text>("c_txt_ctrl");
        c_txt_help = gameObject.FindDeepChild<Text>("c_txt_help");
        c_txt_about = gameObject.FindDeepChild<Text>("c_txt_about");

        // Each number is a text id resolved by CoreStaticData.GetText. These captions are filled
        // once, here; SetLanguage refreshes only txt_Language.
        SetConstText(c_txt_title,2101);
        SetConstText(c_txt_bgm, 2102);
        SetConstText(c_txt_sound, 2103);
        SetConstText(c_txt_language, 2104);
        SetConstText(c_txt_ctrl, 2112);
        SetConstText(c_txt_help, 2109);
        SetConstText(c_txt_about, 2108);

        this.SetBtns();
    }

    void SetConstText(Text txt,int id)
    {
        txt.text = CoreStaticData.GetInstance().GetText(id);
    }

    protected override void InitWindowCoreData()
    {
        base.InitWindowCoreData();
        // Marks the window as a popup for the window framework.
        this.windowData.windowType = UIWindowType.PopUp;
    }

    private void SetBtns()
    {
        // Listeners are added once, at awake, so each click runs one handler.
        btn_Close.onClick.AddListener(() =>
        {
            this.Hide();
        });
        btn_Voice.onClick.AddListener(() =>
        {
            this.SetVoice();
        });
        btn_Sound.onClick.AddListener(() =>
        {
            this.SetSound();
        });
        btn_Language.onClick.AddListener(() =>
        {
            this.SetLanguage();
        });
        btn_Operation.onClick.AddListener(() =>
        {
            this.SetOperation();
        });
        btn_Help.onClick.AddListener(() =>
        {
            this.SetHelp();
        });
        btn_About.onClick.AddListener(() =>
        {
            this.SetAbout();
        });

    }
    
    public override void ShowWindow(BaseWindowContextData contextData = null)
    {
        base.ShowWindow(contextData);
        // Unlocks the window during the opening tween and locks it again in the completion
        // callback.
        IsLock = false;
        _isShow = true;
        EnterAnimation(() =>
        {
            // Second stage of the open animation: the first tween overshoots from 0 to 1.15 in 0.1
            // s, then this one settles from 1.15 to 1 in 0.08 s.
            winScale.DOScale(new Vector3(1, 1, 1), 0.08f);
            IsLock = true;
        });
        // Runs right away rather than after the tween, so the labels are already correct while the
        // window scales in.
        this.InitSetUI();
    }


    #region 动画相关
    public void EnterAnimation(System.Action onComplete)
    {
        if (_isShow)
        {
            // Starting from zero scale makes the window grow in from nothing each time it opens.
            winScale.transform.localScale = Vector3.zero;
            winScale.DOScale(Vector3.one * 1.15f, 0.1f).OnComplete(() => 
            {
                // The null check lets callers pass no callback.
                if(onComplete != null)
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
    #endregion

    #region 函数相关
    private void InitSetUI()
    {
        // Settings are read again on every show, so changes made elsewhere appear the next time
        // the window opens.
        InitVoiceUI(PersonalSettingData.GetInstance().isPlayBgm);
        InitSoundUI(PersonalSettingData.GetInstance().isPlaySound);
        InitCtrlUI(PersonalSettingData.GetInstance().MoveCtrlType);
        InitLanguageUI(PersonalSettingData.GetInstance().language);
    }

    public void SetVoice()
    {
        // Turning music on also starts background track 1001 right away; turning it off stops the
        // current track.
        if(!PersonalSettingData.GetInstance().isPlayBgm)
        {
            PersonalSettingData.GetInstance().isPlayBgm = true;
            SoundManager.instance.PlayBGMusic(1001);
        }
        else
        {
            PersonalSettingData.GetInstance().isPlayBgm = false;
            SoundManager.instance.StopBGMusic();
        }
        InitVoiceUI(PersonalSettingData.GetInstance().isPlayBgm);
    }

    private void InitVoiceUI(bool value)
    {
        if (value)
        {
            // A null material restores the default look; btnGrey greys the button out. The label
            // uses text 2106 for on and 2107 for off.
            img_Voice.material = null;
            txt_Voice.text = CoreStaticData.GetInstance().GetText(2106);
        }
        else
        {
            img_Voice.material = CoreStaticData.GetInstance().btnGrey;
            txt_Voice.text = CoreStaticData.GetInstance().GetText(2107);
        }
    }

    public void SetSound()
    {
        // Only the flag flips here; no SoundManager call is made, unlike SetVoice.
        if(!PersonalSettingData.GetInstance().isPlaySound)
        {
            PersonalSettingData.GetInstance().isPlaySound = true;
        }
        else
        {
            PersonalSettingData.GetInstance().isPlaySound = false;
        }
        InitSoundUI(PersonalSettingData.GetInstance().isPlaySound);
    }

    private void InitSoundUI(bool value)
    {
        if (value)
        {
            img_Sound.material = null;
            txt_Sound.text = CoreStaticData.GetInstance().GetText(2106);
        }
        else
        {
            img_Sound.material = CoreStaticData.GetInstance().btnGrey;
            txt_Sound.text = CoreStaticData.GetInstance().GetText(2107);
        }
    }

    public void SetLanguage()
    {
        // Flips between the two text languages; every text looked up from now on uses the new one.
        PersonalSettingData.GetInstance().language = PersonalSettingData.GetInstance().language == LanguageType.CN ? LanguageType.EN : LanguageType.CN;
        InitLanguageUI(PersonalSettingData.GetInstance().language);
    }

    private void InitLanguageUI(LanguageType type)
    {
        // The type argument is not used; text id 2105 is looked up each time, so the label changes
        // only through the language that GetText resolves to.
        txt_Language.text = CoreStaticData.GetInstance().GetText(2105);
    }

    public void SetOperation()
    {
        // Toggles between the two known control types; any other value is logged and left
        // unchanged, and InitCtrlUI then logs it again.
        switch (PersonalSettingData.GetInstance().MoveCtrlType)
        {
            case eCtrlType.fixedType:
                PersonalSettingData.GetInstance().MoveCtrlType =eCtrlType.followType;
                break;
            case eCtrlType.followType:
                PersonalSettingData.GetInstance().MoveCtrlType = eCtrlType.fixedType;
                break;
            default:
                IxrilorCustom.Debug.Error("can nor find the ctrl type ,type is : " + PersonalSettingData.GetInstance().MoveCtrlType);
                break;
        }
        InitCtrlUI(PersonalSettingData.GetInstance().MoveCtrlType);
    }

    private void InitCtrlUI(eCtrlType type)
    {
        switch (type)
        {
            case eCtrlType.fixedType:
                // fixedType shows text 2111 and followType shows text 2110.
                txt_Operation.text = CoreStaticData.GetInstance().GetText(2111);
                break;
            case eCtrlType.followType:
                txt_Operation.text = CoreStaticData.GetInstance().GetText(2110);
                break;
            default:
                IxrilorCustom.Debug.Error("can nor find the ctrl type ,type is : " + PersonalSettingData.GetInstance().MoveCtrlType);
                break;
        }
    }

    public void SetHelp()
    {

    }

    public void SetAbout()
    {

    }

    private void Hide()
    {
        // Punches the scale by 0.15 over 0.15 s with one vibration and 0.08 elasticity, then
        // shrinks it to half size in 0.03 s. The window manager hides the window only after both
        // tweens complete.
        winScale.DOPunchScale(Vector3.one * 0.15f, 0.15f, 1, 0.08f).OnComplete(() => 
        {
            winScale.DOScale(Vector3.one * 0.5f, 0.03f).OnComplete(() =>
            {
                UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Setting, null);
            });
        });
        
    }
    #endregion
}
