/*
 * Builds the battle scene's objects from the server's enter-game data, and rebuilds single units
 * when the server refreshes or revives them. Every object is made by ObjCreatManager.GetObjCtrl
 * with an eObjType and a unit ID. Roles that come back are then added to MainGameManager's role
 * list. Props and roles are created by coroutines on GameCtrl.Instance, a few frames apart, while
 * food and plots are created in one pass. MessageEventRegister holds pickup, devour and refresh
 * messages that arrived before the initial lists; the builders filter by them or replay them, then
 * clear them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using IxrilorCustom;
using monster;
using tframework;

public class CreateObjCenter : Singleton<CreateObjCenter>
{

    //初始化信息(mapObj)
    public void CreateMapObjs(oSERVER_ENTER_GAME_AWS _gameInfo)
    {
        // A null message means there is no server data, so a single local player is built instead.
        if (_gameInfo == null)
        {
            //单机模式调用
            Test();
        }
        else
        {
            // CreatePropList and CreateRoleList start coroutines that run up to their first yield
            // now and finish over later frames. So food and plots are all placed before most props
            // and other roles exist.
            CreatePropList(_gameInfo.BattleInitItem);
            CreateFoodList(_gameInfo.BattleInitFood);
            CreatePlotList(_gameInfo.BattleInitPlot);
            CreateRoleList(_gameInfo.BattleInitPlayer);
        }
    }

    /// <summary>
    /// The stand-alone path makes one player role with static ID 1 and unit ID 1001 at a fixed
    /// position. It makes no props, food, plots or other roles.
    /// </summary>
    public void Test()
    {
        IxrilorCustom.Debug.Log("Lack of game data, stand-alone mode operation ");
        ObjCtrl objCtrl;
        if (CreatePlayerRole(1, new Vector3(3385, -2656, 0), 1001, out objCtrl))
        {
            Singleton<MainGameManager>.GetInstance().AddRoleToList(objCtrl as RoleCtrl);
        }
    }

    //角色复活
    public void ReflashRole(long roleId, Vector3 pos)
    {
        RoleBase role;
        int _monsterStaticID = 0;
        // An existing role keeps its static ID. It is removed from ObjectManager and from the role
        // list, and despawned, before a new object with the same static ID is made at pos.
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(roleId, out role))
        {
            _monsterStaticID = role.staticID;
            role.RemoveObject();
            Singleton<MainGameManager>.GetInstance().RemoveRoleList(role.objCtrl as RoleCtrl);
            role.DespawnObj();
            // Only the current player gets the relive tips; both kinds of role play sound 2035
            // after they are re-added.
            if (roleId == CoreDataManager.instance.CurrentPlayer.ID)
            {
                ObjCtrl objCtrl;
                if (CreatePlayerRole(_monsterStaticID, pos, roleId, out objCtrl))
                {
                    Singleton<MainGameManager>.GetInstance().AddRoleToList(objCtrl as RoleCtrl);
                    (objCtrl as RoleCtrl).role.ObjPlaySound(2035);
                    Singleton<MainGameManager>.GetInstance().PopReliveTips();
                }
            }
            else
            {
                ObjCtrl objCtrl;
                if (CreateRole(_monsterStaticID, pos, roleId, out objCtrl))
                {
                    Singleton<MainGameManager>.GetInstance().AddRoleToList(objCtrl as RoleCtrl);
                    (objCtrl as RoleCtrl).role.ObjPlaySound(2035);
                }
            }
        }
        else
        {
            //角色未被创建，先执行创建
            NetPLAYER _netPlayer;
            // With no live role, the net player's monsterid supplies the static ID. An ID unknown
            // to CoreDataManager leaves nothing created.
            if (CoreDataManager.instance.GetNetPlayer(roleId, out _netPlayer))
            {
                ObjCtrl objCtrl;

                if (CoreDataManager.instance.IsCurrPlayer(roleId))
                {
                    if (CreatePlayerRole(_netPlayer.monsterid, pos, _netPlayer.ID, out objCtrl))
                    {
                        Singleton<MainGameManager>.GetInstance().AddRoleToList(objCtrl as RoleCtrl);
                        (objCtrl as RoleCtrl).role.ObjPlaySound(2035);
                        Singleton<MainGameManager>.GetInstance().PopReliveTips();
                    }
                }
                else
                {
                    
                    if (CreateRole(_netPlayer.monsterid, pos, _netPlayer.ID, out objCtrl))
                    {
                        Singleton<MainGameManager>.GetInstance().AddRoleToList(objCtrl as RoleCtrl);
                        (objCtrl as RoleCtrl).role.ObjPlaySound(2035);
                    }
                }
            }
        }
    }

    //刷新Prop
    public void ReflashProp(long propId, int id, Vector3 pos)
    {
        ItemBase item;
        // Any existing item under this serial ID is removed and despawned first, so the new one
        // replaces it instead of sitting beside it. CreateProp runs whether or not one was found.
        if (Singleton<ObjectManager>.GetInstance().GetItemByUnitId(propId, out item))
        {
            item.RemoveObject();
            item.DespawnObj();
        }
        CreateProp(id, pos, propId);
    }

    //刷新food
    public void ReflashFood(long foodId, int id, Vector3 pos)
    {
        ItemBase item;
        // Same replace-then-create order as ReflashProp, but for a food object.
        if (Singleton<ObjectManager>.GetInstance().GetItemByUnitId(foodId, out item))
        {
            item.RemoveObject();
            item.DespawnObj();
        }
        CreateFood(id, pos, foodId);
    }

    //创建prop list
    public void CreatePropList(List<oBATTLE_INIT_ITEM> _items)
    {
        // The list is built by a coroutine, so GameCtrl.Instance must exist. When it is null, only
        // an error is logged: no props are made, and the buffered pickup and refresh lists stay
        // uncleared.
        if (GameCtrl.Instance != null)
        {
            GameCtrl.Instance.StartCoroutine(CreatePropListFixed(_items));
        }
        else
        {
            IxrilorCustom.Debug.Error("GameCtrl.Instance == null");
        }

    }
    IEnumerator CreatePropListFixed(List<oBATTLE_INIT_ITEM> _items)
    {

        for (int i = 0; i < _items.Count; i++)
        {
            // Props picked up before this list arrived are skipped. A skipped prop also skips the
            // two-frame wait, so only created props cost frames.
            if (Singleton<MessageEventRegister>.GetInstance().PickUpPropList.Contains(_items[i].ItemSerialID))
            {
                continue;
            }
            CreateProp(_items[i].ItemID, new Vector3(_items[i].X, _items[i].Y, 0), _items[i].ItemSerialID);
            // Two frames per prop spread the spawning out; for example, 10 props take at least 20
            // frames.
            yield return 0;
            yield return 0;
        }
        // Cleared only after the whole list is done, so the filter covers every entry.
        Singleton<MessageEventRegister>.GetInstance().PickUpPropList.Clear();
        yield return 0;
        // Refresh pushes buffered before the list are replayed. Count is re-read on each pass, so
        // entries added while this runs are handled too. A serial ID already in ObjectManager is
        // left as it is.
        for (int i = 0; i < Singleton<MessageEventRegister>.GetInstance().ReflashPropList.Count; i++)
        {
            oSERVER_MSG_REFURBISH_ITEM_PUSH _info = Singleton<MessageEventRegister>.GetInstance().ReflashPropList[i];
            if (Singleton<ObjectManager>.GetInstance().IsContainsKey(_info.ItemSerialID))
            {

            }
            else
            {
                CreateProp(_info.ItemID, new Vector3(_info.X, _info.Y), _info.ItemSerialID);
            }
            yield return 0;
            yield return 0;
        }
        Singleton<MessageEventRegister>.GetInstance().ReflashPropList.Clear();
    }

    //创建food list
    public void CreateFoodList(List<oBATTLE_INIT_FOOD> _foods)
    {
        // Unlike props, food is all created within one frame, with no yields.
        for (int i = 0; i < _foods.Count; i++)
        {
            if (Singleton<MessageEventRegister>.GetInstance().DevourFoodList.Contains(_foods[i].FoodSerialID))
            {
                //剔除已经吃的Food
                continue;
            }
            CreateFood(_foods[i].FoodID, new Vector3(_foods[i].X, _foods[i].Y, 0), _foods[i].FoodSerialID);
        }
        Singleton<MessageEventRegister>.GetInstance().DevourFoodList.Clear();

        // Replays buffered food refreshes the same way as props, skipping serial IDs that
        // ObjectManager already holds.
        for (int i = 0; i < Singleton<MessageEventRegister>.GetInstance().ReflashFoodList.Count; i++)
        {
            oSERVER_MSG_REFURBISH_FOOD_PUSH _info = Singleton<MessageEventRegister>.GetInstance().ReflashFoodList[i];
            if (Singleton<ObjectManager>.GetInstance().IsContainsKey(_info.FoodSerialID))
            {

            }
            else
            {
                CreateFood(_info.FoodID, new Vector3(_info.X, _info.Y), _info.FoodSerialID);
            }
        }
        Singleton<MessageEventRegister>.GetInstance().ReflashFoodList.Clear();

    }

    //创建plot list
    public void CreatePlotList(List<oBATTLE_INIT_PLOT> _plots)
    {
        for (int i = 0; i < _plots.Count; i++)
        {
            // A plot is made only when its ID is in CoreStaticData.plotDic and that entry's
            // MaxCount is 0; other plots are skipped without a log.
            if (Singleton<CoreStaticData>.GetInstance().plotDic.ContainsKey(_plots[i].PlotID) && Singleton<CoreStaticData>.GetInstance().plotDic[_plots[i].PlotID].MaxCount == 0)
            {
                CreatePlot(_plots[i].PlotID, new Vector3(_plots[i].X, _plots[i].Y), _plots[i].PlotSerialID);
            }
        }
    }


    //创建角色list
    public void CreateRoleList(List<oBATTLE_INIT_PLAYER> _roles)
    {
        if (GameCtrl.Instance != null)
        {
            GameCtrl.Instance.StartCoroutine(CreateRoleListFixed(_roles));
        }
        else
        {
            IxrilorCustom.Debug.Error("GameCtrl.Instance == null");
        }
    }

    IEnumerator CreateRoleListFixed(List<oBATTLE_INIT_PLAYER> _roles)
    {
        ObjCtrl objCtrl;


        // A watched current player gets no role; the main game window shows its resurrection view
        // with 3 instead.
        if (CoreDataManager.instance.CurrentPlayer.state != (uint)ePlayerState.kWatched)
        {
            // The spawn position comes from the player's own entry in _roles.
            if (CreatePlayerRole(CoreDataManager.instance.CurrentPlayer.monsterid, GetCurrPlayPos(_roles), CoreDataManager.instance.CurrentPlayer.ID, out objCtrl))
            {
                Singleton<MainGameManager>.GetInstance().AddRoleToList(objCtrl as RoleCtrl);
            }

        }
        else
        {
            UIMainGame gameWindowData = UIFrameWork.UICenterMasterManager.Instance.GetGameWindowScript<UIMainGame>(UIFrameWork.WindowID.WindowID_MainGame);
            if (gameWindowData != null)
            {
                gameWindowData.ShowResurView(3);
            }
        }

        // Three frames pass after the current player, and three after each other entry, whether or
        // not a role was created.
        yield return 0;
        yield return 0;
        yield return 0;

        for (int i = 0; i < _roles.Count; i++)
        {
            oBATTLE_INIT_PLAYER _role = _roles[i];
            // Entries without a matching net player are skipped. The current player should not be
            // in netPlayerDic; if it is, only an error is logged.
            if (CoreDataManager.IsInstanced && CoreDataManager.instance.netPlayerDic.ContainsKey(_role.player.id))
            {
                NetPLAYER _netPlayer = CoreDataManager.instance.netPlayerDic[_role.player.id];

                if (CoreDataManager.instance.IsCurrPlayer(_role.player.id))
                {
                    IxrilorCustom.Debug.Error("netplayer dic should not contains currplayer!");
                }
                else if (_netPlayer.state != (uint)ePlayerState.kWatched)
                {
                    RoleBase role;
                    // A role already in ObjectManager, for example one that ReflashRole made in
                    // the meantime, is not created twice.
                    if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(_netPlayer.ID, out role))
                    {
                    }
                    else
                    {
                        if (CreateRole(_netPlayer.monsterid, new Vector3(_role.X, _role.Y, 0), _netPlayer.ID, out objCtrl))
                        {
                            Singleton<MainGameManager>.GetInstance().AddRoleToList(objCtrl as RoleCtrl);
                        }
                    }
                }
            }

            yield return 0;
            yield return 0;
            yield return 0;
        }
        yield return null;
        // DoAllEvent runs only after every role has been handled, one frame after the last wait.
        Singleton<MainGameManager>.GetInstance().DoAllEvent();
    }

    /// <summary>
    /// 获取角色坐标
    /// </summary>
    private Vector3 GetCurrPlayPos(List<oBATTLE_INIT_PLAYER> _roles)
    {
        // Returns the X and Y of the first matching entry, with z at 0. If none matches, it logs
        // an error and returns Vector3.zero, so the player spawns at the origin.
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < _roles.Count; i++)
        {
            if (CoreDataManager.instance.IsCurrPlayer(_roles[i].player.id))
            {
                pos = new Vector3(_roles[i].X, _roles[i].Y);
                return pos;

            }
        }
        IxrilorCustom.Debug.Error("can not find curr role in role list");
        return pos;
    }

    //创建ItemProp
    public void CreateProp(int _id, Vector3 _pos, long _sId)
    {
        ObjCtrl objCtrl;
        // The created control and the success flag are both discarded; props, food and plots are
        // not added to any list here.
        Singleton<ObjCreatManager>.GetInstance().GetObjCtrl(_id, _pos, eObjType.Prop, _sId, out objCtrl);
    }

    //创建Food
    public void CreateFood(int _id, Vector3 _pos, long _sId)
    {
        ObjCtrl objCtrl;
        Singleton<ObjCreatManager>.GetInstance().GetObjCtrl(_id, _pos, eObjType.Food, _sId, out objCtrl);
    }

    //创建Plot
    public void CreatePlot(int _id, Vector3 _pos, long _sId)
    {
        ObjCtrl objCtrl;
        Singleton<ObjCreatManager>.GetInstance().GetObjCtrl(_id, _pos, eObjType.Plot, _sId, out objCtrl);
    }

    //创建Role
    public bool CreateRole(int _id, Vector3 _pos, long _account, out ObjCtrl _objCtrl)
    {
        // Returns GetObjCtrl's success flag; callers add _objCtrl to the role list only when it is
        // true.
        return Singleton<ObjCreatManager>.GetInstance().GetObjCtrl(_id, _pos, eObjType.OtherRole, _account, out _objCtrl);
    }

    /// <summary>
    /// Same as CreateRole, but uses eObjType.PlayerRole, the type used for the local player.
    /// </summary>
    public bool CreatePlayerRole(int _id, Vector3 _pos, long _account, out ObjCtrl _objCtrl)
    {
        return Singleton<ObjCreatManager>.GetInstance().GetObjCtrl(_id, _pos, eObjType.PlayerRole, _account, out _objCtrl);
    }
}
