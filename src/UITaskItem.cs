/*
 * Fills one task row: name, progress, condition, a receive button whose sprite and caption follow
 * the task flag, and a reward shown either as a static icon or as an animated Spine skeleton.
 * SetRewardFromType resolves the icon and description for coin, monster and monster-skin rewards
 * through chained CoreStaticData lookups. SetRewardMonster and SetRewardSkin load the reward into
 * sg_rewardIcon instead. The static path hides the Spine graphic, but the Spine path leaves
 * img_rewardIcon as it is.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;

public class UITaskItem : MonoBehaviour
{
    public Text txt_name;//任务名称
    public Text txt_process;//任务进度
    public Text txt_condition;//完成条件
    public Text txt_rewardDesc;//奖励描述
    public Text txt_rewardCount;
    public Image img_rewardIcon;//奖励图标
    public Button btn_receive;//领取
    public Text txt_btnName;//按钮显示文字
    public SkeletonGraphic sg_rewardIcon;
    public static readonly string BtnSpritePath = "Icon/UIBtn/";
    /// <summary>
    /// The int type is cast to eRewardType and checked by three separate ifs, so a value that
    /// matches none of them leaves the row unchanged; each branch ends with SetImageScale, which
    /// resizes the icon and hides txt_rewardCount.
    /// </summary>
    public void SetRewardFromType(int type,int param)
    {
        if((eRewardType)type == eRewardType.coin)//icon sprite,name,count,desc
        {
           if(sg_rewardIcon != null && sg_rewardIcon.gameObject.activeSelf)
            {
                sg_rewardIcon.gameObject.SetActive(false);
            }
            // SetRewardCount activates the count label, but SetImageScale below hides it again, so
            // for coins the amount shows only in the description; param 50 gives text 2507
            // followed by X50.
            SetRewardCount(param);
            SetRewardIcon(Singleton<ResourcesManager>.GetInstance().GetSprite("maibaoshi"));
            SetRewardDesc(Singleton<CoreStaticData>.GetInstance().GetText(2507) + "X" + param);
            SetImageScale(img_rewardIcon);
        }
        if((eRewardType)type == eRewardType.monster)//icon sprite,name,desc
        {
            if(sg_rewardIcon != null && sg_rewardIcon.gameObject.activeSelf)
            {
                sg_rewardIcon.gameObject.SetActive(false);
            }
            // Resolves the icon in steps: monsterDic[param] gives the default skin id, skinDic
            // maps it to a SkinIcon resource id, and resourceDic gives the sprite name passed to
            // ResourcesManager.
            SetRewardIcon(Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[Singleton<CoreStaticData>.GetInstance().monsterDic[param].DefaultSkin].SkinIcon].resource));
            SetRewardDesc(Singleton<CoreStaticData>.GetInstance().GetText(2508) + Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().monsterDic[param].MonsterName));
            SetImageScale(img_rewardIcon);
        }
        if((eRewardType)type == eRewardType.monsterSkin)//icon sprite,name,desc
        {
            if (sg_rewardIcon != null && sg_rewardIcon.gameObject.activeSelf)
            {
                sg_rewardIcon.gameObject.SetActive(false);
            }
            // Same chain as the monster branch, but param is already a skin id, so the lookup
            // starts at skinDic.
            SetRewardIcon(Singleton<ResourcesManager>.GetInstance().GetSprite(Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[param].SkinIcon].resource));
            SetRewardDesc(Singleton<CoreStaticData>.GetInstance().GetText(2508) + Singleton<CoreStaticData>.GetInstance().GetText(Singleton<CoreStaticData>.GetInstance().skinDic[param].SkinName));
            SetImageScale(img_rewardIcon);
        }
    }
    public void SetName(string name)
    {
        if (txt_name != null)
        {
            txt_name.text = name;
        }
    }
    /// <summary>
    /// Shows progress as rate over total, so 3 and 10 give 3/10; nothing is clamped, so a rate
    /// above total shows as it is.
    /// </summary>
    public void SetProcess(int rate,int total)
    {
        if (txt_process != null)
        {
            txt_process.text = rate + "/" + total;
        }
    }
    public void SetCondition(string condition)
    {
        if (txt_condition != null)
        {
            txt_condition.text = condition;
        }
    }
    public void SetRewardDesc(string desc)
    {
        if (txt_rewardDesc != null)
        {
            txt_rewardDesc.text = desc;
        }
    }
    public void SetRewardCount(int Count)
    {
        if(txt_rewardCount != null)
        {
            if (!txt_rewardCount.gameObject.activeSelf)
            {
                txt_rewardCount.gameObject.SetActive(true);
            }
            txt_rewardCount.text = Count +"";
        }
    }
    public void SetRewardIcon(Sprite spr)
    {
        if (img_rewardIcon != null)
        {
            if(!img_rewardIcon.gameObject.activeSelf)
            {
                img_rewardIcon.gameObject.SetActive(true);
            }
            img_rewardIcon.sprite = spr;
        }
    }
    /// <summary>
    /// The button sprite and caption both come from the task flag, through GetSprite and GetName,
    /// and are then assigned by GetBtnSprite and GetBtnName.
    /// </summary>
    public void SetBtnState(eTaskFlagType type)
    {
        GetBtnSprite(GetSprite(type));
        GetBtnName(GetName(type));
     }
    public string GetName(eTaskFlagType type)
    {
        string str = string.Empty;
        switch(type)
        {
            case eTaskFlagType.underway:
                str = Singleton<CoreStaticData>.GetInstance().GetText(2505);
                break;
            case eTaskFlagType.completed:
                str = Singleton<CoreStaticData>.GetInstance().GetText(2504);
                break;
            case eTaskFlagType.over:
                str = Singleton<CoreStaticData>.GetInstance().GetText(2506);
                break;
        }
        return str;
    }
    /// <summary>
    /// underway uses anniu2, completed uses anniu1 and over uses anniu0; any other flag keeps num
    /// at 0 and also gets anniu0, while GetName returns an empty caption for it.
    /// </summary>
    public Sprite GetSprite(eTaskFlagType type)
    {
        int num = 0;
        switch (type)
        {
            case eTaskFlagType.underway:
                num = 2;
                break;
            case eTaskFlagType.completed:
                num = 1;
                break;
            case eTaskFlagType.over:
                num = 0;
                break;
        }
        return Singleton<ResourcesManager>.GetInstance().GetSprite("anniu" + num);
    }
    public void GetBtnSprite(Sprite spr)
    {
        btn_receive.image.sprite = spr;
    }
    public void GetBtnName(string str)
    {
        txt_btnName.text = str;
    }
    /// <summary>
    /// Besides sizing the image, this hides txt_rewardCount, so SetRewardCount must run after it if
    /// a count is to stay visible.
    /// </summary>
    public void SetImageScale(Image img)
    {
        img.SetNativeSize();
        txt_rewardCount.gameObject.SetActive(false);
    }
    /// <summary>
    /// Uses the monster's own Spine data with skin p1, the same default that InitializeUISpin has.
    /// </summary>
    public void SetRewardMonster(int monsterId)
    {
        if(sg_rewardIcon != null)
        {
            if (!sg_rewardIcon.gameObject.activeSelf)
            {
                sg_rewardIcon.gameObject.SetActive(true);
            }
            InitializeUISpin(ref sg_rewardIcon, GetSpineInfoFromId(monsterId), "p1");   
        }
    }
    /// <summary>
    /// Takes the skeleton data from the monster named by the skin's CardID, and the skin name from
    /// the skin's SkinResouce entry in resourceDic, through GetSkinNameFromId.
    /// </summary>
    public void SetRewardSkin(int skinId)
    {
        if(sg_rewardIcon != null)
        {
            if (!sg_rewardIcon.gameObject.activeSelf)
            {
                sg_rewardIcon.gameObject.SetActive(true);
            }
            InitializeUISpin(ref sg_rewardIcon, GetSpineInfoFromId(Singleton<CoreStaticData>.GetInstance().skinDic[skinId].CardID), GetSkinNameFromId(skinId));   
        }   
    }
    /// <summary>
    /// 通过怪物 Id得到Spine图标
    /// </summary>
    /// <param name="monsterId"></param>
    /// <returns></returns>
    public CoreStaticData.ObjSpineInfo GetSpineInfoFromId(int monsterId)
    {
        return Singleton<CoreStaticData>.GetInstance().MonsterSpineInfoDic[monsterId];
    }
    /// <summary>
    /// 通过皮肤Id返回皮肤名称
    /// </summary>
    /// <param name="skinId"></param>
    /// <returns></returns>
    public string GetSkinNameFromId(int skinId)
    {
        return Singleton<CoreStaticData>.GetInstance().resourceDic[Singleton<CoreStaticData>.GetInstance().skinDic[skinId].SkinResouce].resource;

    }
    /// <summary>
    /// 怪物和皮肤使用的初始化方式
    /// </summary>
    /// <param name="skeletonGraphic"></param>
    /// <param name="spineInfo"></param>
    /// <param name="skinName"></param>
    private void InitializeUISpin(ref SkeletonGraphic skeletonGraphic, CoreStaticData.ObjSpineInfo spineInfo,string skinName = "p1")
    {
        // The skin name, data asset and material must be set before Initialize(true), which
        // rebuilds the skeleton from them; AnimationState reflects the new data only after that
        // call, so the looping daiji animation on track 1 is set last.
        skeletonGraphic.initialSkinName = skinName;
        skeletonGraphic.skeletonDataAsset = spineInfo.spineData;
        skeletonGraphic.material = spineInfo.spineMat;
        skeletonGraphic.Initialize(true);      
        skeletonGraphic.AnimationState.SetAnimation(1, "daiji", true);
    }
}
