/*
 * Keeps one minimap icon in step with one game object. InitItem stores the object, picks a sprite
 * by match mode, object type, team colour and enemy status, then shows the icon and places it.
 * Afterwards Update moves the icon each frame while CanMove holds, which needs a started game and
 * a role object that is moving and allowed to move; food and props stay where InitItem put them.
 * ResetPoint re-runs only the sprite choice, and SetIcon turns a point type into a sprite name
 * through GetIconPath and sizes the image.
 */
using IxrilorCustom;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 地图节点
/// </summary>
public class MapItem : MonoBehaviour {

    /// <summary>
    /// 数据
    /// </summary>
    public ObjectBase objData;
    /// <summary>
    /// 主要为公共小地图服务
    /// </summary>
    public long id;
    /// <summary>
    /// 节点Tran
    /// </summary>
    public RectTransform rectTran;
    /// <summary>
    /// 地图节点图标
    /// </summary>
    public Image icon;
    /// <summary>
    /// 是否需要更新位置
    /// </summary>
    bool m_needUpdatePos;
    /// <summary>
    /// 是否可以移动Tran
    /// </summary>
    public bool CanMove
    {
        // Any failing check returns false, so true means the game has started, InitItem marked
        // this item as a role, and that role is in the move state with its own CanMove set.
        get {
            if(!Singleton<MainGameManager>.GetInstance().IsGameStart)
            {
                return false;
            }
            // m_needUpdatePos is only set by InitItem, so an item that was never initialised
            // reports false here.
            if (!m_needUpdatePos)
            {
                return false;
            }
            // The type test uses the enum's numeric range from PlayerRole to OtherRole inclusive,
            // the same range InitItem uses, so any type declared between them also counts as a
            // role.
            if (this.objData.objType >= eObjType.PlayerRole && this.objData.objType <= eObjType.OtherRole)
            {
                RoleBase roleBase = this.objData as RoleBase;
                if (roleBase.roleMoveState != eMoveState.move || !roleBase.CanMove)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }
    }
    /// <summary>
    /// 初始化地图图标
    /// </summary>
    /// <param name="obj"></param>
    public void InitItem(ObjectBase obj)
    {
        // objData must be assigned first, because the icon choice and SetPos below both read it.
        objData = obj;
        id = objData.serialID;
        // Only role-range objects get per-frame position updates; everything else is placed once
        // by the SetPos call at the end of this method.
        if (objData.objType >= eObjType.PlayerRole && objData.objType <= eObjType.OtherRole)
        {
            m_needUpdatePos = true;
        }
        else
        {
            m_needUpdatePos = false;
        }
       
        // Melee mode uses the single-player icon set and team mode the team-coloured set; in any
        // other mode an error is logged and the icon keeps whatever sprite it already had.
        if (Singleton<MainGameManager>.GetInstance().IsGameType(monster.eMatchType.match_type_melee))
        {
            SetSinglePlayPoint();
        }
        else if (Singleton<MainGameManager>.GetInstance().IsGameType(monster.eMatchType.match_type_team))
        {
            SetTeamPlayPoint();
        }
        else
        {
            IxrilorCustom.Debug.Error("unknow game mod , is : " + Singleton<MainGameManager>.GetInstance().currGameMod);
        }
        // The icon is shown and placed right away so it appears at the right spot before the first
        // Update; static items get their only placement from this call.
        SetPointActive(true);
        SetPos();
    }
    /// <summary>
    /// 重置地图图标
    /// </summary>
    public void ResetPoint()
    {
        // Same mode dispatch as InitItem but without activating or moving the icon, so it only
        // refreshes the sprite, for example after IsMyEnemy gives a different answer for this
        // object.
        if (Singleton<MainGameManager>.GetInstance().IsGameType(monster.eMatchType.match_type_melee))
        {
            SetSinglePlayPoint();
        }
        else if (Singleton<MainGameManager>.GetInstance().IsGameType(monster.eMatchType.match_type_team))
        {
            SetTeamPlayPoint();
        }
        else
        {
            IxrilorCustom.Debug.Error("unknow game mod , is : " + Singleton<MainGameManager>.GetInstance().currGameMod);
        }
    }
    /// <summary>
    /// 设置单机地图图标
    /// </summary>
    void SetSinglePlayPoint()
    {
        // The local player gets the green star, enlarged by 5 units in width and height beyond its
        // native size.
        if (objData.objType == eObjType.PlayerRole)
        {
            SetIcon(eMapPointType.self_xing_green, 5f);
            return;
        }
        if (objData.objType == eObjType.OtherRole)
        {
            // Other roles get a skull when the manager reports them as an enemy of the local
            // player, otherwise a red point.
            if (Singleton<MainGameManager>.GetInstance().IsMyEnemy(objData.serialID))
            {
                SetIcon(eMapPointType.skull);
            }
            else
            {
                SetIcon(eMapPointType.point_red);
            }

            return;
        }
        if (objData.objType == eObjType.Food)
        {
            SetIcon(eMapPointType.food);
            // Food and props also hand effect 300307 and this item's transform to the effect
            // manager each time the icon is set, so ResetPoint on such an item requests the effect
            // again.
            Singleton<EffectManager>.GetInstance().GetEffect(Singleton<EffectManager>.GetInstance().defaultEffOwner, this.transform, 300307, 1f, false, true);
            return;
        }
        // A type matching none of these four checks falls through and leaves the sprite unchanged.
        if (objData.objType == eObjType.Prop)
        {
            SetIcon(eMapPointType.prop);
            Singleton<EffectManager>.GetInstance().GetEffect(Singleton<EffectManager>.GetInstance().defaultEffOwner, this.transform, 300307, 1f, false, true);
            return;
        }
    }

    void SetTranLayer()
    {

    }
    /// <summary>
    /// 设置组队地图图标
    /// </summary>
    void SetTeamPlayPoint()
    {
        // In team mode the local player's star colour follows its team tag cast to eTeamColorTag;
        // red, yellow and blue are handled, and any other tag only logs an error without setting a
        // sprite.
        if (objData.objType == eObjType.PlayerRole)
        {
            RoleBase tempRole = objData as RoleBase;
            eTeamColorTag tag = (eTeamColorTag)tempRole.teamTag;
            if (tag == eTeamColorTag.red_team_tag)
            {
                SetIcon(eMapPointType.self_xing_red, 5f);
            }
            else if (tag == eTeamColorTag.yellow_team_tag)
            {
                SetIcon(eMapPointType.self_xing_yellow, 5f);
            }
            else if (tag == eTeamColorTag.blue_team_tag)
            {
                SetIcon(eMapPointType.self_xing_blue, 5f);
            }
            else
            {
                IxrilorCustom.Debug.Error("can not find the teamtag's point clolor , team is : " + tempRole.teamTag);
            }
            return;
        }
        if (objData.objType == eObjType.OtherRole)
        {
            // Enemies show as a skull whatever their team; non-enemy roles show a point in their
            // team's colour.
            if (Singleton<MainGameManager>.GetInstance().IsMyEnemy(objData.serialID))
            {
                SetIcon(eMapPointType.skull);
            }
            else
            {
                // If objData is not a RoleBase the as-cast yields null, reading teamTag throws,
                // and the catch logs the error instead of letting it escape.
                try
                {
                    RoleBase tempRole = objData as RoleBase;
                    eTeamColorTag tag = (eTeamColorTag)tempRole.teamTag;
                    if (tag == eTeamColorTag.red_team_tag)
                    {
                        SetIcon(eMapPointType.point_red);
                    }
                    else if (tag == eTeamColorTag.yellow_team_tag)
                    {
                        SetIcon(eMapPointType.point_yellow);
                    }
                    else if (tag == eTeamColorTag.blue_team_tag)
                    {
                        SetIcon(eMapPointType.point_blue);
                    }
                    else
                    {
                        IxrilorCustom.Debug.Error("can not find the teamtag's point clolor , team is : " + tempRole.teamTag);
                    }
                }
                catch
                {
                    IxrilorCustom.Debug.Error(" objData is not rolebase!!");
                }
            }

            return;
        }
        if (objData.objType == eObjType.Food)
        {
            SetIcon(eMapPointType.food);
            Singleton<EffectManager>.GetInstance().GetEffect(Singleton<EffectManager>.GetInstance().defaultEffOwner, this.transform, 300307, 1f, false, true);
            return;
        }
        if (objData.objType == eObjType.Prop)
        {
            SetIcon(eMapPointType.prop);
            Singleton<EffectManager>.GetInstance().GetEffect(Singleton<EffectManager>.GetInstance().defaultEffOwner, this.transform, 300307, 1f, false, true);
            return;
        }
    }

    /// <summary>
    /// Runs every frame; static items and stopped roles fail CanMove and are not moved.
    /// </summary>
    void Update()
    {
        if (CanMove)
        {
            SetPos();
        }
    }

    /// <summary>
    /// 设置图标
    /// </summary>
    /// <param name="type"></param>
    /// <param name="size"></param>
    public void SetIcon(eMapPointType type, float size = 0f)
    {
        // The image is reset to the sprite's native size before size is added, so repeated calls
        // do not keep growing it.
        icon.sprite = Singleton<ResourcesManager>.GetInstance().GetSprite(GetIconPath(type));
        icon.SetNativeSize();
        // size is added to both width and height: a 20 by 20 sprite with size 5 becomes 25 by 25,
        // and the default 0 keeps the native size.
        icon.rectTransform.sizeDelta = icon.rectTransform.sizeDelta + new Vector2(size, size);
    }
    /// <summary>
    /// 设置活跃状态
    /// </summary>
    /// <param name="value"></param>
    public void SetPointActive(bool value)
    {
        if (icon.gameObject.activeSelf != value)
        {
            icon.gameObject.SetActive(value);
        }
    }
    /// <summary>
    /// 设置节点位置位置
    /// </summary>
    void SetPos()
    {
        // World position maps to minimap coordinates by a fixed factor of 0.05 on all three axes:
        // a world position of (200, 100, 0) becomes an anchored position of (10, 5, 0).
        rectTran.anchoredPosition3D = this.objData.objTran.position * 0.05f;
    }
    /// <summary>
    /// 获取地图图标路径
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    string GetIconPath(eMapPointType type)
    {
        switch (type)
        {
            // monster_self and point_green share the sprite point4.
            case eMapPointType.monster_self:
                return "point4";
            case eMapPointType.point_red:
                return "point1";
            case eMapPointType.point_blue:
                return "point2";
            case eMapPointType.point_green:
                return "point4";
            case eMapPointType.point_yellow:
                return "point3";
            case eMapPointType.skull:
                return "mapkulou";
            case eMapPointType.prop:
                return "maptishi";
            case eMapPointType.food:
                return "mapshiwu";
            case eMapPointType.rank_1:
                return "mappm1";
            case eMapPointType.rank_2:
                return "mappm2";
            case eMapPointType.rank_3:
                return "mappm3";
            case eMapPointType.king_blue:
                return "mapking2";
            case eMapPointType.king_red:
                return "mapking1";
            case eMapPointType.king_yellow:
                return "mapking3";
            case eMapPointType.self_xing_red:
                return "xing1";
            case eMapPointType.self_xing_blue:
                return "xing2";
            case eMapPointType.self_xing_yellow:
                return "xing3";
            case eMapPointType.self_xing_green:
                return "xing4";
            // Unlisted types log an error and fall back to point2, the same sprite as point_blue.
            default:
                IxrilorCustom.Debug.Error("can not find the mappointtype ,type is : " + type);
                return "point2";

        }
    }

}
