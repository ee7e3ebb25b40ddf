using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
/// <summary>
/// 怪物单个节点
/// </summary>
public class MonsterItem : MonoBehaviour
{
    /// <summary>
    /// 熟悉程度
    /// </summary>
    public Text c_txt_mastery;
    /// <summary>
    /// 怪物ID
    /// </summary>
    public int monsterId;
    /// <summary>
    /// 怪物等级
    /// </summary>
    public Text txt_Level;
    /// <summary>
    /// 怪物名称
    /// </summary>
    public Text txt_Name;
    /// <summary>
    /// 怪物描述
    /// </summary>
    public Text txt_Describe;
    /// <summary>
    /// 熟悉等级
    /// </summary>
    public Text txt_MasteryName;
    /// <summary>
    /// 激活按钮
    /// </summary>
    public Button btn_Fight;
    /// <summary>
    /// 按钮旁边的info甲壳虫
    /// </summary>
    public Button btn_MonsInfo;
    /// <summary>
    /// 按钮右边的info甲壳虫
    /// </summary>
    public Button btn_MonsInfo_Small;
   
    /// <summary>
    /// 怪物框BG
    /// </summary>
    public Image image_BG;
    /// <summary>
    /// 怪物框高亮底
    /// </summary>
    public Image image_Rect;
    /// <summary>
    /// 按钮弹窗背景
    /// </summary>
    public Image image_btn_bg;
    /// <summary>
    /// 按钮文本
    /// </summary>
    public Text Btn_Text;
    /// <summary>
    /// 按钮左侧价格图标
    /// </summary>
    public Image image_Price;
    /// <summary>
    /// info弹窗背景
    /// </summary>
    public GameObject Obj_Info;
    public SkeletonGraphic skeletonGraphic;
    /// <summary>
    /// 设置熟练度
    /// </summary>
    /// <param name="str"></param>
    public void SetMastery(string str)
    {
        // Writes to txt_Describe, not c_txt_mastery.
        if (txt_Describe != null)
        {
            txt_Describe.text = str;
        }
    }
    /// <summary>
    /// 设置熟练度等级
    /// </summary>
    /// <param name="str"></param>
    public void SetMasteryName(string str)
    {
        if (txt_MasteryName != null)
        {
            txt_MasteryName.text = str;
        }
    }
    /// <summary>
    /// 设置灰度
    /// </summary>
    public void SetGrey()
    {
    }
    /// <summary>
    /// 重置颜色
    /// </summary>
    /// <param name="material"></param>
    public void ResetColor(Material material)
    {
    }
    /// <summary>
    /// 设置购买按钮的价格和icon
    /// </summary>
    /// <param name="text"></param>
    /// <param name="iconName"></param>
    public void SetPrice(string text, string iconName)
    {
        Btn_Text.text = text;
        // With a price icon the text shifts 25 to the left to make room for it; the other states
        // centre it at x 0. All states keep y at 5.
        Btn_Text.transform.localPosition = new Vector3(-25f, 5f, 0f);
        // The price icon shows only in the price state; unlock, using and ready hide it.
        SetObjActive(image_Price.gameObject, true);
        image_Price.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(iconName);
        image_Price.SetNativeSize();
    }
    /// <summary>
    /// 设置为未解锁状态
    /// </summary>
    /// <param name="text">文本描述</param>
    public void SetUnlock(string text)
    {
        Btn_Text.text = text;
        Btn_Text.transform.localPosition = new Vector3(0f, 5f, 0f);
        SetObjActive(image_Price.gameObject, false);
    }
    /// <summary>
    /// 设置为使用中的状态
    /// </summary>
    /// <param name="text">文本描述</param>
    public void SetUsing(string text)
    {
        Btn_Text.text = text;
        Btn_Text.transform.localPosition = new Vector3(0f, 5f, 0f);
        SetObjActive(image_Price.gameObject, false);
    }
    /// <summary>
    /// 设置已准备的状态
    /// </summary>
    /// <param name="text">文本描述</param>
    public void SetReady(string text)
    {
        Btn_Text.text = text;
        Btn_Text.transform.localPosition = new Vector3(0f, 5f, 0f);
        SetObjActive(image_Price.gameObject, false);
    }
    /// <summary>
    /// 设置节点激活状态
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="value"></param>
    private void SetObjActive(GameObject obj, bool value)
    {
        // obj must not be null, so image_Price and Btn_Text must be assigned before any state
        // setter is called.
        if (obj.activeSelf != value)
        {
            obj.SetActive(value);
        }
    }
    /// <summary>
    /// 设置主按钮(弹窗的)按钮图片
    /// </summary>
    /// <param name="spr"></param>
    public void SetFightBtnSprite(Sprite spr)
    {
        // A null sprite keeps the current button background.
        if (image_btn_bg != null && spr != null)
        {
            image_btn_bg.sprite = spr;
        }
    }
}
