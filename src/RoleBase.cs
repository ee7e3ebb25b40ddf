/*
 * Drives one role on the map. It keeps a BaseRoleData with level, satiation and status flags,
 * seeded from the server player record found by serialID, and turns changes in it into Spine
 * animation, evolution effects, collider size and head-up info. InitObj wires things up in order:
 * ctrl components, info widget, role data, spine events, and a movement delegate chosen by role
 * type. MoveWithAngle, MoveToTar and FixMovePos set the move state and a per-move listener, while
 * MoveAction holds the position-stepping function. Buffs are keyed by source object id and applied
 * or stopped through SkillManager, and CheckState cleans up leftover status particles.
 */
using DG.Tweening;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UIFrameWork;
using UnityEngine;

/// <summary>
/// Role Base
/// </summary>
public class RoleBase : ObjectBase
{
    #region ----components

    /// <summary>
    /// Head-up widget filled by GetMonsterInfo; every UI setter below logs and returns while it is
    /// null.
    /// </summary>
    public MonsterInfoCtrl monsterInfo;

    public SpineModel spineModel;
    public Rigidbody2D rigidBody;
    /// <summary>
    /// Rigidbody position recorded after each physics step; only Rig2dAngleMove writes it here.
    /// </summary>
    protected Vector3 lastPos;

    #endregion

    #region ----Direction and Action-------

    public BuffParticleData buffParticleData;
    /// <summary>
    /// -1 when the move vector points right (x &gt; 0), otherwise 1; passed to spineModel.Move.
    /// </summary>
    public int faceDir;
    /// <summary>
    /// Per-step mover set in InitObj: Rig2dAngleMove for the player role, TranAngleMove for every
    /// other role.
    /// </summary>
    public System.Action MoveAction;

    /// <summary>
    /// Optional per-move check: MoveToTar sets it to TarPosMoveListen, and MoveWithAngle and
    /// FixMovePos clear it.
    /// </summary>
    public System.Action MoveActionListener;

    private int m_moveAngle = 0;
    private Vector3 m_dir = Vector3.zero;
    /// <summary>
    /// Replaced wholesale by ResetRoleData; the level, flag and team getters dereference it, so
    /// they need that reset to have run.
    /// </summary>
    private BaseRoleData roleData;
    public int lastPoint;
    /// <summary>
    /// Level seen at the previous SetLevel call, used to detect upward crossings of levels 6 and
    /// 11.
    /// </summary>
    private int m_lastLevel = 0;
    public eBehaveState roleBehaveState;
    public eMoveState roleMoveState;

    public bool inEat;
    public eMoveState lastMovestate;

    Vector3 m_MoveFromPos = Vector3.zero;
    Vector3 m_MoveStopPos = Vector3.zero;
    Vector3 m_FixedPos = Vector3.zero;
    Vector3 m_tarPos = Vector3.zero;

    /// <summary>
    /// -1 means no sample yet; TarPosMoveListen compares successive distances to detect arrival or
    /// overshoot.
    /// </summary>
    float m_lastDis = -1;
    float m_currDis = -1;

    /// <summary>
    /// Active buffs keyed by the id of the object that caused them, so one source gives at most one
    /// entry.
    /// </summary>
    public Dictionary<long, BuffData> buffList = new Dictionary<long, BuffData>();

    /// <summary>
    /// Looked up from CoreDataManager on every access rather than cached; logs an error and returns
    /// null when the manager is missing or has no player for serialID.
    /// </summary>
    public NetPLAYER thisNetPlayer
    {
        get
        {
            NetPLAYER netPlayer;
            if (CoreDataManager.IsInstanced && CoreDataManager.instance.GetNetPlayer(serialID, out netPlayer))
            {
                return netPlayer;
            }
            IxrilorCustom.Debug.Error("Cont get player....!!!!id is " + serialID);
            return null;
        }
    }

    /// <summary>
    /// For each of the invincible, fixed-body, invisible and reverse flags, despawns and forgets
    /// its particle effect once the flag is off; effects whose flag is still on are kept.
    /// </summary>
    public void CheckState()
    {
        if (!invincible)
        {
            if (buffParticleData.invinciblePs != null)
            {
                EffectManager.GetInstance().DespawnEffect(this.serialID, this.buffParticleData.invinciblePs);
                buffParticleData.invinciblePs = null;
            }
        }

        if (!FixedBody)
        {
            if (this.buffParticleData.fixedBodyPs != null)
            {
                EffectManager.GetInstance().DespawnEffect(this.serialID, this.buffParticleData.fixedBodyPs);
                buffParticleData.fixedBodyPs = null;
            }
        }

        if (!invisible)
        {
            if (this.buffParticleData.disappearPs != null)
            {
                EffectManager.GetInstance().DespawnEffect(this.serialID, this.buffParticleData.disappearPs);
                buffParticleData.disappearPs = null;
            }
        }

        if (!reverse)
        {
            if (this.buffParticleData.reversePs != null)
            {
                EffectManager.GetInstance().DespawnEffect(this.serialID, this.buffParticleData.reversePs);
                buffParticleData.reversePs = null;
            }
        }
    }

    /// <summary>
    /// A second call with an objId already present is ignored, even if buffId differs; a new buff
    /// is applied at once.
    /// </summary>
    public void AddBuffEffect(long objId, int buffId)
    {
        if (!buffList.ContainsKey(objId))
        {
            buffList.Add(objId, new BuffData(objId, buffId));
            buffList[objId].BuffEffect(this.serialID);
        }
    }

    public void RemoveBuffStop(long objId)
    {
        if (buffList.ContainsKey(objId))
        {
            buffList[objId].BuffStop(serialID);
            buffList.Remove(objId);
        }
    }

    /// <summary>
    /// Reapplies entries whose effect flag is off; BuffData.BuffEffect does nothing when already
    /// applied, so repeated calls don't stack.
    /// </summary>
    public void CheckBuff()
    {
        foreach (var buff in buffList.Values)
        {
            if (!buff.effect)
                buff.BuffEffect(serialID);
        }
    }

    /// <summary>
    /// Stops every buff through SkillManager before dropping the entries.
    /// </summary>
    public void RemoveAllBuff()
    {
        foreach (var buff in buffList.Values)
            buff.BuffStop(serialID);

        buffList.Clear();
        buffList = new Dictionary<long, BuffData>();
    }

    /// <summary>
    /// Read from the server player record on each access; with no record it logs an error and falls
    /// back to 1000.
    /// </summary>
    public float MoveSpeed
    {
        get
        {
            if (this.thisNetPlayer != null)
            {
                return thisNetPlayer.speed;
            }
            IxrilorCustom.Debug.Error("Cont get player Speed....!!!!");
            return 1000f;
        }
    }

    public bool CanSelected
    {
        get
        {
            if (isDie || invisible)
                return false;

            return true;
        }
    }

    public bool CanMove
    {
        get
        {
            if (isDie || FixedBody)
                return false;

            return true;
        }
    }

    /// <summary>
    /// Player-role step: target = position + direction(MoveAngle) * deltaTime * MoveSpeed, applied
    /// through Rigidbody2D.MovePosition. For a unit direction, speed 200 at 0.02 s per frame moves
    /// 4 units.
    /// </summary>
    void Rig2dAngleMove()
    {
        if (!CanMove || rigidBody == null)
            return;

        faceDir = GetVecByAngle(MoveAngle).x > 0 ? -1 : 1;

        m_tarPos = this.objTran.position + GetVecByAngle(MoveAngle) * Time.deltaTime * MoveSpeed;
        rigidBody.MovePosition(m_tarPos);
        lastPos = rigidBody.position;
    }

    /// <summary>
    /// Same step for non-player roles, but it writes the transform directly instead of going
    /// through a rigidbody.
    /// </summary>
    void TranAngleMove()
    {
        if (!CanMove)
            return;

        faceDir = GetVecByAngle(MoveAngle).x > 0 ? -1 : 1;

        m_tarPos = this.objTran.position + GetVecByAngle(MoveAngle) * Time.deltaTime * MoveSpeed;
        this.objTran.position = m_tarPos;
    }

    public void SetMoveAction(System.Action action)
    {
        MoveAction = action;
    }

    public int MoveAngle
    { get { return m_moveAngle; } }

    public void SetAngle(int value)
    {
        m_moveAngle = value;
    }

    public void SetMoveFrom(Vector3 pos)
    {
        m_MoveFromPos = pos;
    }
    public void SetMoveStopPos(Vector3 pos)
    {
        m_MoveStopPos = pos;
    }
    public void SetFixPos(Vector3 pos)
    {
        m_FixedPos = pos;
    }

    /// <summary>
    /// Teleports to the point given to SetMoveFrom and starts angle-driven movement; no arrival
    /// check is installed.
    /// </summary>
    public void MoveWithAngle()
    {
        MoveActionListener = null;
        SetPos(m_MoveFromPos);
        SetMoveState(eMoveState.move);
    }

    /// <summary>
    /// Aims at the point given to SetMoveStopPos, so that must be set first; otherwise the last
    /// stored point, initially the origin, is used. Distance samples are reset so the listener
    /// starts fresh.
    /// </summary>
    public void MoveToTar()
    {
        m_dir = m_MoveStopPos - objTran.position;
        SetAngle((int)GetAngleByVec(m_dir));
        m_lastDis = -1;
        m_currDis = -1;

        MoveActionListener = TarPosMoveListen;

        SetMoveState(eMoveState.move);
    }

    /// <summary>
    /// The first sample only records the distance. On later samples the move ends (snap to the stop
    /// point, idle, listener cleared) once within 1 unit or when the distance stops shrinking,
    /// which catches overshoot: samples 5, 2, 3 stop on the third.
    /// </summary>
    void TarPosMoveListen()
    {
        m_currDis = Vector3.Distance(m_MoveStopPos, this.objTran.position);

        if (m_lastDis != -1)
        {
            if (m_currDis < 1 || m_currDis >= m_lastDis)
            {
                this.objTran.position = m_MoveStopPos;
                SetMoveState(eMoveState.idle);
                MoveActionListener = null;
            }
        }

        m_lastDis = m_currDis;
    }

    void TarPosMoveListenByTime()
    {

    }

    /// <summary>
    /// Cancels any move listener and snaps, idle, to the point given to SetFixPos.
    /// </summary>
    public void FixMovePos()
    {
        MoveActionListener = null;
        SetPos(m_FixedPos);
        SetMoveState(eMoveState.idle);
    }

    #endregion

    #region ---- Info attrs------
    /// <summary>
    /// Static monster record assigned in InitObj; null if objInfo is not a MONSTER.
    /// </summary>
    public MONSTER roleInfo
    { get { return objInfo as MONSTER; } }

    public int currLevel
    { get { return this.roleData.currLevel; } }

    public float dir
    { get { return this.roleData.dir; } }


    public ITEM currProp
    { get { return this.roleData.currProp; } }

    public monster.eTeamTag teamTag
    { get { return roleData.teamTag; } }

    /// <summary>
    /// Fetched from RoleEvolveManager for currLevel on every access.
    /// </summary>
    public EVOLVE evolveData
    {
        get
        {
            return RoleEvolveManager.GetInstance().GetEvolveByLevel(currLevel);
        }
    }

    #endregion

    #region ---- Change Props------
    public void SetTeamTag(monster.eTeamTag tag)
    {
        roleData.teamTag = tag;
        SetTeamIcon();
    }

    public void SetDir(float _value)
    {
        this.roleData.dir = _value;
    }

    /// <summary>
    /// Adds a delta, which may be negative, and re-derives the level from the new total through
    /// SetLevel.
    /// </summary>
    public void ChangeSatiation(int _value)
    {
        this.roleData.satiation += _value;
        CheckSatiation(this.roleData.satiation);
    }

    public void SetSatiation(int value)
    {
        this.roleData.satiation = value;
        CheckSatiation(this.roleData.satiation);
    }

    void CheckSatiation(int _value)
    {
        int targetlv = RoleEvolveManager.GetInstance().GetLevelBySatiation(_value);
        SetLevel(targetlv);
    }

    /// <summary>
    /// Clamps to 1..15, logging when above 15. Effects fire only on upward crossings of 6 or 11,
    /// measured against m_lastLevel. Because these are an if/else-if, a jump from 5 to 12 plays the
    /// effect once, through the level-6 branch.
    /// </summary>
    public void SetLevel(int _level)
    {
        if (_level < 1)
        {
            _level = 1;
        }

        if (_level > 15)
        {
            _level = 15;
            IxrilorCustom.Debug.Error("out of max level!");
        }

        // Runs on every call with a level above 1 for the player role, not only on the first
        // raise.
        if (objType == eObjType.PlayerRole && _level > 1)
        {
            MainGameManager.GetInstance().PopFirstLvUp();
        }

        roleData.currLevel = _level;

        if (m_lastLevel < 6 && roleData.currLevel >= 6)
        {
            if (objType == eObjType.PlayerRole)
            {
                MainGameManager.GetInstance().PopFirstEvolution();
            }

            ObjPlaySound(2028);

            if (CanGetEffect)
            {
                EffectManager.GetInstance().GetEffect(serialID, ParticleTran, 300401, evolveData.SpecialZoom);
            }
        }
        else if (m_lastLevel < 11 && roleData.currLevel >= 11)
        {
            ObjPlaySound(2028);

            if (CanGetEffect)
            {
                EffectManager.GetInstance().GetEffect(serialID, ParticleTran, 300401, evolveData.SpecialZoom);
            }
        }

        // The image rebuild runs only when the level differs from the last rebuilt one;
        // m_lastImageLevel is -1 after a reset, so the first call always rebuilds.
        if (m_lastImageLevel != roleData.currLevel)
        {
            m_lastImageLevel = roleData.currLevel;
            SetImage();
        }
        // Stored after the threshold checks so the next call compares against this level; the
        // level is also mirrored onto the RoleCtrl.
        m_lastLevel = roleData.currLevel;
        (objCtrl as RoleCtrl).Level = roleData.currLevel;
    }

    /// <summary>
    /// Unknown item ids log and return. The use sound always plays, and a HitSpecial of 0 means no
    /// hit effect. If the item's magic buff has attr 6 and this is another role, its existing
    /// effects are hidden before the hit effect spawns.
    /// </summary>
    public void BeItemHit(int itemId)
    {
        if (!CoreStaticData.GetInstance().itemDic.ContainsKey(itemId))
        {
            IxrilorCustom.Debug.Error("item id is not find, id is : " + itemId);
            return;
        }

        var item = Singleton<CoreStaticData>.GetInstance().itemDic[itemId];

        ObjPlaySound(item.UseSund);

        if (item.HitSpecial == 0)
            return;

        if (CanGetEffect)
        {
            if (CoreStaticData.GetInstance().buffDic.ContainsKey(item.MagicID))
            {
                var buff = CoreStaticData.GetInstance().buffDic[item.MagicID];
                if (buff.attr == 6 && objType == eObjType.OtherRole)
                {
                    HideEffect();
                }
            }
            EffectManager.GetInstance().GetEffect(serialID, ParticleTran, item.HitSpecial, evolveData.SpecialZoom);
        }
    }

    /// <summary>
    /// roleBehaveState returns to none when spineModel raises EatEvent (see AddEvent).
    /// </summary>
    public virtual void Eat(long tar)
    {
        SetBehaveState(eBehaveState.eat);

        if (objType == eObjType.PlayerRole)
        {
            MainGameManager.GetInstance().PopFirstKillRole();
        }
    }

    /// <summary>
    /// Removes the minimap point, stops all buffs, hides effects and despawns particles for flags
    /// already off, then enters the die state. OnDieComplete deactivates the object when the death
    /// animation finishes.
    /// </summary>
    public virtual void BeAte(long killer)
    {
        if (this.mapPoint != null)
        {
            var mainGameUI = UICenterMasterManager.Instance.GetGameWindowScript<UIMainGame>(UIFrameWork.WindowID.WindowID_MainGame);
            if (mainGameUI != null)
            {
                mainGameUI.RemovePoint(this.serialID);
            }
        }

        this.RemoveAllBuff();
        HideEffect();
        CheckState();
        SetBehaveState(eBehaveState.die);
        this.ObjPlaySound(2037);
    }

    /// <summary>
    /// The default alpha of 0 makes the Spine body fully transparent; the info widget is not
    /// touched here.
    /// </summary>
    public virtual void InvisibleBody(float alpha = 0)
    {
        SetSpineAlpha(alpha);
        SetDisappear(true);
    }

    /// <summary>
    /// Restores full alpha and effects; the info widget is shown again only for a living role.
    /// </summary>
    public virtual void OverInvisible()
    {
        SetSpineAlpha(1);
        ShowEffect();
        if (!isDie) SetInfoActive(true);
        SetDisappear(false);
    }

    public virtual void UseCurrProp()
    {

    }

    public virtual void ClearCurrProp()
    {
        this.roleData.currProp = null;
    }

    public virtual void SetCurrProp(ITEM _item)
    {
        this.roleData.currProp = _item;
    }

    public void SetInvincible(bool _value)
    {
        this.roleData.invincible = _value;
    }

    public void SetSpeedChange(bool value)
    {
        this.roleData.speedChange = value;
    }

    public void SetReverse(bool value)
    {
        this.roleData.reverse = value;
    }

    /// <summary>
    /// Also forces idle, whether the flag is being set or cleared.
    /// </summary>
    public void SetFixedBody(bool _value)
    {
        this.roleData.fixedBody = _value;
        SetMoveState(eMoveState.idle);
    }

    public void SetDisappear(bool _value)
    {
        this.roleData.invisible = _value;
    }

    void OverBehave()
    {
        roleBehaveState = eBehaveState.none;
    }

    /// <summary>
    /// Always replays the behave animation, even when the state is unchanged.
    /// </summary>
    public void SetBehaveState(eBehaveState _state)
    {
        roleBehaveState = _state;
        ChangeBehaveAnimation();
    }

   
    public void SetMoveState(eMoveState _state)
    {
        if (roleMoveState != _state)
        {
            roleMoveState = _state;
        }
    }


    #endregion

    #region --------states-------
    /// <summary>
    /// Being dead is purely the die behave state; ResetRoleInfo sets it back to none.
    /// </summary>
    public bool isDie
    {
        get
        {
            if (roleBehaveState == eBehaveState.die)
            {
                return true;
            }
            return false;
        }
    }

    public bool FixedBody
    {
        get
        {
            return this.roleData.fixedBody;
        }
    }

    public bool CanBeAte
    {
        get
        {
            if (isDie || invincible || inEat)
            {
                return false;
            }
            return true;
        }
    }

    public bool CanEat
    {
        get
        {
            if (isDie || FixedBody)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Requires a different serialID and a strictly higher level, so equal levels can't eat each
    /// other. This role must be able to eat, and the other must be alive, not invincible and not
    /// mid-eat. In team matches the two must be on different teams.
    /// </summary>
    public bool CanEatRole(RoleBase other)
    {
        if (this.serialID == other.serialID)
        {
            return false;
        }
        if (this.currLevel <= other.currLevel)
        {
            return false;
        }

        if (!CanEat)
            return false;

        if (!other.CanBeAte)
        {
            return false;
        }

        if (MainGameManager.GetInstance().IsGameType(monster.eMatchType.match_type_team)
            && this.teamTag == other.teamTag)
            return false;

        return true;
    }

    /// <summary>
    /// Dead roles get no effects; invisibility blocks effects only for OtherRole objects, so the
    /// player role still gets its own.
    /// </summary>
    public bool CanGetEffect
    {
        get
        {
            if (isDie)
            {
                return false;
            }
            if (objType == eObjType.OtherRole && invisible)
            {
                return false;
            }
            return true;
        }
    }

    public bool CanChangeState
    {
        get
        {
            if (!this.isDie)
            {
                return true;
            }

            return false;
        }
    }

    public bool CanUseProp
    {
        get
        {
            if (isDie)
                return false;

            return true;
        }
    }

    public bool invincible
    { get { return roleData.invincible; } }

    public bool invisible
    { get { return roleData.invisible; } }

    public bool speedChange
    { get { return this.roleData.speedChange; } }

    public bool reverse
    { get { return roleData.reverse; } }

    #endregion

    #region  ---------UI-------

    /// <summary>
    /// Together with lastMovestate, the snapshot that CheckChangeMoveAnimation compares against.
    /// </summary>
    public int lastFaceDir = -1;

    /// <summary>
    /// Acts only when the move state or facing changed. The snapshot is updated even when the role
    /// is out of view, so a change made off-screen is not replayed when the role comes back into
    /// view.
    /// </summary>
    public void CheckChangeMoveAnimation()
    {
        if (this.lastMovestate == this.roleMoveState && lastFaceDir == faceDir)
            return;
        if (isDie)
            return;
        if (InPlayerView)
            ChangeMoveAnimation();
        lastFaceDir = faceDir;
        lastMovestate = roleMoveState;
    }

    public void ChangeMoveAnimation()
    {
        if (isDie)
            return;

        switch (this.roleMoveState)
        {
            case eMoveState.move:
                this.spineModel.Move(faceDir);
                break;
            case eMoveState.idle:
                this.spineModel.Idle();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Death plays even off-screen, and other states play only while in view; the Spine object is
    /// activated first if it is inactive.
    /// </summary>
    public void ChangeBehaveAnimation()
    {
        if (InPlayerView || roleBehaveState == eBehaveState.die)
        {
            if (!spineGameobj.activeSelf)
            {
                spineGameobj.SetActive(true);
            }

            switch (this.roleBehaveState)
            {
                case eBehaveState.eat:
                    this.spineModel.Eat();
                    break;
                case eBehaveState.die:
                    this.spineModel.Dead();
                    this.SetInfoActive(false);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Steps of SetImageEvent in the order they run, one per frame; Length is the step count.
    /// </summary>
    private enum SetImageLogicIndex : int
    {
        SpineData,
        SetObjCollider,
        SetTitlePositionAndLabel,
        CycleInfo,
        Length
    }

    /// <summary>
    /// Runs the rebuild as a coroutine on objCtrl, so it spans several frames.
    /// </summary>
    public override void SetImage()
    {
        objCtrl.StartCoroutine(SetImageEvent());
    }

    /// <summary>
    /// Spreads the rebuild over four frames, one step per frame. A step is skipped, not retried, if
    /// the game has not started or the role is dead on that frame, because tick advances either
    /// way.
    /// </summary>
    public IEnumerator SetImageEvent()
    {
        int tick = 0;
        while (tick < (int)SetImageLogicIndex.Length)
        {
            if (MainGameManager.GetInstance().IsGameStart && !isDie)
            {
                switch ((SetImageLogicIndex)tick)
                {
                    case SetImageLogicIndex.SpineData:
                        // Tweens scale to SizeRatio * 100 over 0.5 s; a ratio of 1.2 gives a scale
                        // of 120.
                        spineGameobj.transform.DOScale(evolveData.SizeRatio * 100, 0.5f);
                        spineModel.monsterLevel = evolveData.ImageLv;
                        this.spineModel.LevelUp();
                        break;
                    case SetImageLogicIndex.SetObjCollider:
                        this.SetObjCollider(evolveData.CollisionRadius);
                        // The offset moves the collider up by the same radius.
                        this.SetObjColliderOffset(new Vector2(0, evolveData.CollisionRadius));
                        break;
                    case SetImageLogicIndex.SetTitlePositionAndLabel:
                        this.SetLevelLabel();
                        this.SetTitlePosition();
                        break;
                    case SetImageLogicIndex.CycleInfo:
                        this.SetCycleSize();
                        this.UpdateCycle();
                        break;
                    default:
                        break;
                }
            }
            tick++; yield return 0;
        }
    }

    /// <summary>
    /// Colours only other roles, relative to the local player's current role. In team matches
    /// teammates are white; against opponents, and in melee, the ring is green when the local
    /// role's level is higher, white when equal and red when lower. Other match types leave the
    /// colour unchanged.
    /// </summary>
    void UpdateCycle()
    {
        if (MainGameManager.GetInstance().CurrRole != null && objType == eObjType.OtherRole)
        {
            if (MainGameManager.GetInstance().IsGameType(monster.eMatchType.match_type_team))
            {
                if (this.teamTag == MainGameManager.GetInstance().CurrRole.teamTag)
                {
                    this.SetCycle(eCycleColor.white);
                }
                else
                {
                    if (MainGameManager.GetInstance().CurrRole.currLevel > this.currLevel)
                    {
                        this.SetCycle(eCycleColor.green);
                    }
                    else if (MainGameManager.GetInstance().CurrRole.currLevel == this.currLevel)
                        this.SetCycle(eCycleColor.white);
                    else
                    {
                        this.SetCycle(eCycleColor.red);
                    }
                }
            }
            else if (MainGameManager.GetInstance().IsGameType(monster.eMatchType.match_type_melee))
            {
                if (MainGameManager.GetInstance().CurrRole.currLevel > this.currLevel)
                {
                    this.SetCycle(eCycleColor.green);
                }
                else if (MainGameManager.GetInstance().CurrRole.currLevel == this.currLevel)
                    this.SetCycle(eCycleColor.white);
                else
                {
                    this.SetCycle(eCycleColor.red);
                }
            }
        }
    }
    #endregion

    #region --------Logic-------

    private int m_lastImageLevel = -1;

    /// <summary>
    /// m_lastLevel is set to the server level before SetSatiation so joining mid-match does not
    /// replay evolution effects for thresholds already passed.
    /// </summary>
    private void ResetRoleData()
    {
        // The fresh data object resets level, satiation, flags and prop before the server values
        // are applied.
        roleData = new BaseRoleData();

        lastPoint = 0;
        m_lastLevel = 1;
        m_lastImageLevel = -1;

        if (thisNetPlayer != null)
        {
            m_lastLevel = RoleEvolveManager.GetInstance().GetLevelBySatiation((int)thisNetPlayer.cur_point);

            // Goes through SetLevel, which also starts SetImage, mirrors the level onto the
            // RoleCtrl and, for the player role above level 1, calls PopFirstLvUp.
            SetSatiation((int)thisNetPlayer.cur_point);

            this.SetInvincible(thisNetPlayer.attr_invincible > 0 ? true : false);
            this.SetFixedBody(thisNetPlayer.attr_anchorage > 0 ? true : false);
            if (thisNetPlayer.attr_cloaking > 0)
            {
                this.InvisibleBody();
            }
            // attr_reverse > 0 gives dir -1, otherwise 1.
            this.SetDir(thisNetPlayer.attr_reverse > 0 ? -1 : 1);

            // A known item id sets the prop and an id of 0 clears it; an unknown nonzero id leaves
            // the fresh data's null prop.
            if (CoreStaticData.GetInstance().itemDic.ContainsKey((int)thisNetPlayer.own_item_id))
            {
                SetCurrProp(CoreStaticData.GetInstance().itemDic[(int)thisNetPlayer.own_item_id]);
            }

            if (thisNetPlayer.own_item_id == 0)
            {
                ClearCurrProp();
            }

            // Team matches set the team tag and icon, and melee sets the green or red single icon;
            // other match types change neither.
            if (MainGameManager.GetInstance().IsGameType(monster.eMatchType.match_type_team))
            {
                SetTeamTag((monster.eTeamTag)(int)thisNetPlayer.team_tag);
            }
            else if (MainGameManager.GetInstance().IsGameType(monster.eMatchType.match_type_melee))
            {
                SetSingleIcon();
            }
        }
    }

    /// <summary>
    /// Order matters: monsterInfo must exist before ResetRoleInfo, whose data reset calls
    /// SetTeamIcon, SetSingleIcon and SetLevel. Only the player role gets a Rigidbody2D and the
    /// physics mover.
    /// </summary>
    public override void InitObj(ObjCtrl _ctrl)
    {
        base.InitObj(_ctrl);

        spineModel = (_ctrl as RoleCtrl).spineModel;
        if (objType == eObjType.PlayerRole)
            rigidBody = this.objTran.GetComponent<Rigidbody2D>();
        ObjectManager.GetInstance().AddRoleUnit(this);

        this.SetObjLayer(eObjLayer.Role);
        this.objInfo = Singleton<CoreStaticData>.GetInstance().monsterDic[_ctrl.objID];

        this.GetMonsterInfo();
        this.ResetRoleInfo();
        this.AddEvent();

        if (objType == eObjType.PlayerRole)
            SetMoveAction(Rig2dAngleMove);
        else
            SetMoveAction(TranAngleMove);

        SetLevelProgress(true);
        CheckState();
    }

    /// <summary>
    /// Old buffList entries are dropped without BuffStop. Move state becomes idle and behave state
    /// none, which also clears the die state.
    /// </summary>
    public void ResetRoleInfo()
    {
        this.ResetRoleData();

        this.spineModel.Reset();

        this.buffList = new Dictionary<long, BuffData>();
        this.buffParticleData = new BuffParticleData();
        this.roleMoveState = eMoveState.idle;
        this.roleBehaveState = eBehaveState.none;
    }

    /// <summary>
    /// Reuses a MonsterInfoCtrl already among the children, or else instantiates the prefab from
    /// Resources under this transform at local (10, 0, 0) with unit scale. It then binds and shows
    /// the widget, sets the name and hides the chat bubble.
    /// </summary>
    public void GetMonsterInfo()
    {
        if (monsterInfo == null)
        {
            if (this.objTran.gameObject.GetComponentInChildren<MonsterInfoCtrl>() != null)
            {
                monsterInfo = this.objTran.gameObject.GetComponentInChildren<MonsterInfoCtrl>();
            }
            else
            {
                monsterInfo = GameObject.Instantiate<MonsterInfoCtrl>(Resources.Load<MonsterInfoCtrl>("Prefab/UI/InGame/MonsterInfoInGame"), this.objTran);
                monsterInfo.transform.localPosition = new Vector3(10, 0, 0);
                monsterInfo.transform.localScale = Vector3.one;
            }
        }
        this.SetLayerTran();
        SetInfoActive(true);
        monsterInfo.SetCamera();
        this.SetName();
        this.HideChatImage();
    }

    public bool CanActiveInfo
    {
        get
        {
            if (invisible || isDie)
                return false;

            return true;
        }
    }

    public void SetInfoActive(bool value)
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        monsterInfo.SetActive(value);
    }

    public void SetChatImage(int id)
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        monsterInfo.SetChatImage(id);
    }

    public void HideChatImage()
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        monsterInfo.HideChatImage();
    }

    public void SetLayerTran()
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        monsterInfo.SetLayerTran(this);
    }

    public void SetLevelLabel()
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        monsterInfo.SetLevel(currLevel.ToString());
    }

    public void SetName()
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        if (thisNetPlayer != null)
            monsterInfo.SetName(thisNetPlayer.name);
    }

    public void SetTitlePosition()
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        this.monsterInfo.SetTitlePos(new Vector3(0, this.evolveData.NameHigh));
    }

    public void SetTeamIcon()
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        this.monsterInfo.SetExpSprite((eTeamColorTag)teamTag);
    }

    public void SetSingleIcon()
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        // Green for the current player's own role, red for every other role.
        if (CoreDataManager.instance.IsCurrPlayer(serialID))
        {
            monsterInfo.SetExpSprite(eTeamColorTag.green_team_tag);
        }
        else
        {
            monsterInfo.SetExpSprite(eTeamColorTag.red_team_tag);
        }
    }

    public void SetCycle(eCycleColor colorType)
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        this.monsterInfo.SetCycleColor(colorType);
    }

    public void SetCycleSize()
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        this.monsterInfo.SetCycleSize(this.evolveData.UnderfootingZoom);
    }

    /// <summary>
    /// Shows progress within the current level from the server's cur_point; nothing is set without
    /// a server player record.
    /// </summary>
    public void SetLevelProgress(bool reset = false)
    {
        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }

        if (reset)
        {
            if (thisNetPlayer != null)
                this.monsterInfo.SetExpProgress(this.LevelExpByPoint((int)thisNetPlayer.cur_point), reset);
            return;
        }

        if (thisNetPlayer != null)
            this.monsterInfo.SetExpProgress(this.LevelExpByPoint((int)thisNetPlayer.cur_point), reset);
    }

    public void SetPopLabel(string content)
    {
        if (isDie)
            return;

        if (this.monsterInfo == null)
        {
            IxrilorCustom.Debug.Error("monsterInfo is null");
            return;
        }
        this.monsterInfo.SetPop(content);
    }

    #endregion

    #region ------Method----------
    /// <summary>
    /// Fraction of the way through the current level; at or beyond the last evolve entry it is 1.
    /// At level 1 it is (p - 10) / (FoodPoint(1) - 10), so FoodPoint(1) 50 and p 30 give 20 / 40 =
    /// 0.5. Higher levels measure from the previous level's FoodPoint: with FoodPoint(2) 50,
    /// FoodPoint(3) 120, level 3 and p 85, the result is 35 / 70 = 0.5.
    /// </summary>
    float LevelExpByPoint(int _currPoint)
    {
        if (currLevel >= Singleton<CoreStaticData>.GetInstance().evolveList.Count)
        {
            return 1;
        }
        int lastPoint = 0;
        if (currLevel > 1)
        {
            lastPoint = RoleEvolveManager.GetInstance().GetEvolveByLevel(currLevel - 1).FoodPoint;
        }
        else
        {
            return (float)(_currPoint - 10) / (float)(RoleEvolveManager.GetInstance().GetEvolveByLevel(1).FoodPoint - 10);
        }

        int newPoint = _currPoint - lastPoint;
        int neednewPoint = RoleEvolveManager.GetInstance().GetEvolveByLevel(currLevel).FoodPoint - lastPoint;

        // A point total below the previous threshold is logged and shown as 0 rather than as a
        // negative fraction.
        if (newPoint < 0)
        {
            IxrilorCustom.Debug.Error("_currPoint is less than currlevel need,value is : " + _currPoint + "  currlevel is : " + currLevel + "   type ； " + this.objType);
            newPoint = 0;
        }
        return (float)newPoint / (float)neednewPoint;
    }

    #endregion

    #region -------Event------ -

    /// <summary>
    /// When eating ends, the behave state returns to none; when death ends, the object is
    /// deactivated.
    /// </summary>
    public void AddEvent()
    {
        this.spineModel.EatEvent += OverBehave;
        this.spineModel.DeadCompleteEvent += OnDieComplete;
    }

    public void OnDieComplete()
    {
        this.objTran.gameObject.SetActive(false);
    }

    #endregion
}

#region ----Data---------

/// <summary>
/// Per-role runtime state. A new instance starts at level 1, dir 1, zero satiation, no prop, all
/// flags off and an invalid team tag.
/// </summary>
public class BaseRoleData
{
    public int currLevel;
    public float dir;
    public int satiation;

    public ITEM currProp;

    public bool invincible;     //无敌
    public bool fixedBody;      //锚定
    public bool invisible;      //消失
    public bool speedChange;    //加速
    public bool reverse;        //反向

    public monster.eTeamTag teamTag;

    public BaseRoleData()
    {
        InitData();
    }

    void InitData()
    {
        dir = 1;
        satiation = 0;
        currLevel = 1;

        invincible = false;
        invisible = false;
        fixedBody = false;
        currProp = null;
        teamTag = monster.eTeamTag.invalid_team_tag;
    }
}

/// <summary>
/// The effect flag makes BuffEffect and BuffStop idempotent: each calls SkillManager only when it
/// flips the flag.
/// </summary>
public class BuffData
{
    public long objectId;
    public int buffId;
    public bool effect;

    public BuffData(long objId, int id)
    {
        this.objectId = objId;
        this.buffId = id;
        effect = false;
    }

    public void BuffEffect(long tar)
    {
        if (effect)
            return;

        effect = true;
        SkillManager.GetInstance().BuffEffect(buffId, tar);
    }

    public void BuffStop(long tar)
    {
        if (!effect)
            return;

        effect = false;
        SkillManager.GetInstance().BuffStop(buffId, tar);
    }
}

/// <summary>
/// Particle handles spawned for status flags; CheckState despawns and nulls them as their flags go
/// off.
/// </summary>
public class BuffParticleData
{
    public ParticleSystem changeSpeedPs;
    public ParticleSystem reversePs;
    public ParticleSystem invinciblePs;
    public ParticleSystem fixedBodyPs;
    public ParticleSystem disappearPs;

    public BuffParticleData()
    {
        changeSpeedPs = null;
        reversePs = null;
        invinciblePs = null;
        fixedBodyPs = null;
        disappearPs = null;
    }
}

#endregion
