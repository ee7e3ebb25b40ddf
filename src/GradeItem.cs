using UnityEngine;
using UnityEngine.UI;
using UIFrameWork;
/// <summary>
/// One grade entry with icons, a reward, a name, a current-grade button and three level markers, of
/// which at most one is shown.
/// </summary>
public class GradeItem : MonoBehaviour {

    /// <summary>
    /// 当前等级背景
    /// </summary>
    public RectTransform rect_currGradeBg;
    /// <summary>
    /// 按钮高度节点
    /// </summary>
    public RectTransform rect_gradeHeight;
    /// <summary>
    /// 当前等级高亮背景
    /// </summary>
    public Image img_gradeLightBg;
    /// <summary>
    /// 当前等级图标
    /// </summary>
    public Image img_gradeIcon;
    /// <summary>
    /// 怪物图片
    /// </summary>
    public Image img_monsterIcon;
    /// <summary>
    /// 三种留血
    /// </summary>
    public GameObject Level_01, Level_02, Level_03;
    /// <summary>
    /// 奖励图标
    /// </summary>
    public Image img_rewardIcon;
    /// <summary>
    /// 奖励数量
    /// </summary>
    public Text txt_rewardCount;
    /// <summary>
    /// 等级名称
    /// </summary>
    public Text txt_gradeName;
    /// <summary>
    /// 当前等级按钮
    /// </summary>
    public RectTransform rect_currGradeParent;
    /// <summary>
    /// 设置等级高亮
    /// </summary>
    /// <param name="spr"></param>
    public  void SetGradeLightBg(Sprite spr)
    {
        if (img_gradeLightBg != null)
        {
            img_gradeLightBg.sprite = spr;
        }
    }
    /// <summary>
    /// 设置等级图片
    /// </summary>
    /// <param name="spr"></param>
    public void SetGradeIcon(Sprite spr)
    {
        if (img_gradeIcon != null)
        {
            img_gradeIcon.sprite = spr;
        }
    }
    /// <summary>
    /// 设置怪物头像
    /// </summary>
    /// <param name="spr"></param>
    public void SetMonsterIcon(Sprite spr)
    {
        if (img_monsterIcon != null)
        {
            img_monsterIcon.sprite = spr;
        }
    }
    /// <summary>
    /// 设置阶段奖励图标
    /// </summary>
    /// <param name="spr"></param>
    public void SetRewardIcon(Sprite spr)
    {
        if (img_rewardIcon != null)
        {
            img_rewardIcon.sprite = spr;
        }
    }
    /// <summary>
    /// 设置阶段奖励数量
    /// </summary>
    /// <param name="str"></param>
    public void SetRewardCount(string str)
    {
        if (txt_rewardCount != null)
        {
            txt_rewardCount.text = str;
        }
    }
    /// <summary>
    /// 设置等级名称
    /// </summary>
    /// <param name="str"></param>
    public void SetGradeName(string str)
    {
        if (txt_gradeName != null)
        {
            txt_gradeName.text = str;
        }
    }
    /// <summary>
    /// 设置是否显示等级按钮
    /// </summary>
    /// <param name="value"></param>
    public void SetCurrGradeActive(bool value)
    {
        // Compares activeSelf first so SetActive runs only on a real change.
        if (rect_currGradeParent != null && rect_currGradeParent.gameObject.activeSelf != value)
        {
            rect_currGradeParent.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 设置当前等级按钮背景(高亮)
    /// </summary>
    /// <param name="value"></param>
    public void SetCurrGradeBgActive(bool value)
    {
        if (rect_currGradeBg != null && rect_currGradeBg.gameObject.activeSelf != value)
        {
            rect_currGradeBg.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 设置按钮高度
    /// </summary>
    /// <param name="height"></param>
    public void SetGradeHeight(int height)
    {
        if (rect_gradeHeight != null)
        {
            // height sets only y of the anchored position; x and z are always 0.
            rect_gradeHeight.anchoredPosition3D = new Vector3(0, height, 0);
        }
    }
    /// <summary>
    /// 设置楼血等级
    /// </summary>
    /// <param name="num"></param>
    public void SetGradeLevel(int num)
    {
        // Values 1, 2 and 3 each show one of Level_01..03. Any other value, including 0, hides all
        // three.
        switch (num)
        {
            case 1:
                SetObjActive(Level_01, true);
                SetObjActive(Level_02, false);
                SetObjActive(Level_03, false);
                break;
            case 2:
                SetObjActive(Level_01, false);
                SetObjActive(Level_02, true);
                SetObjActive(Level_03, false);
                break;
            case 3:
                SetObjActive(Level_01, false);
                SetObjActive(Level_02, false);
                SetObjActive(Level_03, true);
                break;
            default:
                SetObjActive(Level_01, false);
                SetObjActive(Level_02, false);
                SetObjActive(Level_03, false);
                break;
        }
    }

    /// <summary>
    /// 设置留血节点激活状态
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="value"></param>
    private void SetObjActive(GameObject obj, bool value)
    {
        // Has no null check, so all three Level objects must be assigned before SetGradeLevel is
        // called.
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
    }
}
