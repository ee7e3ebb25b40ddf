/*
 * Holds a reflection-built registry of buff methods together with their implementations. The
 * constructor scans public instance methods by name prefix and files each under the number after
 * its underscore: SkillBase_N into skillBase, ItemSkill_N into itemSkillsBase, and the FoodSkill
 * method as foodSkillsBase. An ItemSkill_N method reads buff N from CoreStaticData, may spawn a
 * start effect on the target role, resolves the duration and forwards to the SkillBase_N method
 * named by the buff's attr. The SkillBase_N methods with a particle parameter swap the role's
 * stored buff particle for the new one. SkillManager invokes the ItemSkill methods by id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;

public class SkillBase : Singleton<SkillBase>
{


    /// <summary>
    /// Keyed by the numeric suffix of each SkillBase_N method. InvokeSkillBase looks up a buff's
    /// attr here.
    /// </summary>
    private Dictionary<int, MethodInfo> m_skillBase;
    private MethodInfo m_foodSkillBase;
    /// <summary>
    /// Sentinel default for ItemSkill durations. When it is passed through, the buff's own duration
    /// is used instead.
    /// </summary>
    const float m_defaultTime = -999f;
    private Dictionary<int, MethodInfo> m_itemSkillBase;

    #region 通用方法
    public SkillBase()
    {
        // Only public instance methods are returned, inherited ones included. Constructors are not
        // among them, so the class's own name never matches the SkillBase prefix.
        MethodInfo[] methodInfo = this.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public);

        m_itemSkillBase = new Dictionary<int, MethodInfo>();
        m_foodSkillBase = null;
        m_skillBase = new Dictionary<int, MethodInfo>();

        for (int i = 0; i < methodInfo.Length; i++)
        {
            if (methodInfo[i].Name.StartsWith("ItemSkill"))
            {
                // A name such as ItemSkill_12 splits into ItemSkill and 12, so it is stored under
                // key 12. A matching name with no number after the first underscore makes the
                // conversion throw. Two methods with the same number make Add throw.
                m_itemSkillBase.Add(Convert.ToInt32(methodInfo[i].Name.Split('_')[1]), methodInfo[i]);
            }
            if (methodInfo[i].Name.StartsWith("SkillBase"))
            {
                m_skillBase.Add(Convert.ToInt32(methodInfo[i].Name.Split('_')[1]), methodInfo[i]);
            }
            if (methodInfo[i].Name.StartsWith("FoodSkill"))
            {
                // Only one food method is kept; if several names match, the last one returned
                // wins.
                m_foodSkillBase = methodInfo[i];
            }
        }
    }
    #endregion

    #region buff技能

    public Dictionary<int, MethodInfo> skillBase
    {
        get { return m_skillBase; }
    }

    public void SkillBase_1(float _speedRate, float _time, long _tarId, ParticleSystem _particle = null)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(_tarId, out role, true))
        {
            // The previous speed particle is handed back to EffectManager before the new one is
            // stored, so the role holds one reference per buff slot. SkillBase_3 to SkillBase_6 do
            // the same for their own slots.
            DestroyParticle(_tarId, role.buffParticleData.changeSpeedPs);
            role.buffParticleData.changeSpeedPs = _particle;
        }

    }

    public void SkillBase_2(int _delLevel, long _tarId)
    {

    }

    public void SkillBase_3(float _time, long _tarId, ParticleSystem _particle = null)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(_tarId, out role, true))
        {
            DestroyParticle(_tarId, role.buffParticleData.reversePs);
            role.buffParticleData.reversePs = _particle;
        }
    }

    public void SkillBase_4(float _time, long _tarId, ParticleSystem _particle = null)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(_tarId, out role, true))
        {
            DestroyParticle(_tarId, role.buffParticleData.invinciblePs);
            role.buffParticleData.invinciblePs = _particle;
        }
    }

    public void SkillBase_5(float _time, long _tarId, ParticleSystem _particle = null)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(_tarId, out role, true))
        {
            DestroyParticle(_tarId, role.buffParticleData.fixedBodyPs);
            role.buffParticleData.fixedBodyPs = _particle;
        }
    }

    public void SkillBase_6(float _time, long _tarId, ParticleSystem _particle = null)
    {
        RoleBase role;
        if (Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(_tarId, out role, true))
        {
            DestroyParticle(_tarId, role.buffParticleData.disappearPs);
            role.buffParticleData.disappearPs = _particle;
        }

    }

    public void Block(float _time, long _tarId, ParticleSystem _particle = null)
    {

    }

    public void MoveRotation(float _time, long _tarId, ParticleSystem _particle = null)
    {

    }

    public void ReversePush(float _time, long _tarId, ParticleSystem _particle = null)
    {

    }
    #endregion

    #region 食物技能
    public MethodInfo foodSkillsBase { get { return m_foodSkillBase; } }
    public void FoodSkill_Base(int _foodId, long _tarId)
    {

    }

    #endregion

    #region 道具技能

    public Dictionary<int, MethodInfo> itemSkillsBase { get { return m_itemSkillBase; } }
    //--添加buff
    /// <summary>
    /// 速度加成
    /// </summary>
    public void ItemSkill_1(long _tarId, float _time = m_defaultTime)//default -999
    {
        // GetBuff indexes buffDic directly, so an id missing from the static data throws
        // KeyNotFoundException.
        BUFF _b = GetBuff(1);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            // No start effect is spawned when the buff has none (0), when _time is 0 as BuffStop
            // passes, or when role.CanGetEffect is false. In those cases par stays null and the
            // SkillBase method receives null.
            if (_b.start_effect != 0 && _time != 0 && role.CanGetEffect)
            {

                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }


            // Example: BuffEffect passes -999f, so _time becomes _b.duration. An explicit time
            // such as 5 from a server push is kept as given.
            if (_time == m_defaultTime)
                _time = _b.duration;
            // The argument array must match the full parameter list of the SkillBase method chosen
            // by _b.attr, the optional particle included, because MethodInfo.Invoke does not fill
            // in defaults. Here that means four values: rate, time, target and particle.
            InvokeSkillBase(_b.attr, new object[] { (float)_b.value, _time, _tarId, par });
        }
    }

    /// <summary>
    /// 速度减免
    /// </summary>
    /// <param name="_time">加成时间</param>
    /// <param name="_tarId">目标ID</param>
    public void ItemSkill_2(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(2);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            // Unlike ItemSkill_1, this variant spawns the effect without checking
            // role.CanGetEffect.
            if (_b.start_effect != 0 && _time != 0)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }

            if (_time == m_defaultTime)
                _time = _b.duration;
            InvokeSkillBase(_b.attr, new object[] { (float)_b.value, _time, _tarId, par });

        }


    }

    /// <summary>
    /// 减级
    /// </summary>
    /// <param name="_tarId"></param>
    public void ItemSkill_3(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(3);
        
        // There is no role lookup or effect here. Only the buff value and the target are
        // forwarded, so _b.attr must name a two-parameter method, and _time is not read.
        InvokeSkillBase(_b.attr, new object[] { _b.value, _tarId });
    }

    /// <summary>
    /// 方向反转
    /// </summary>
    /// <param name="_tarId">目标ID</param>
    /// <param name="_time">时间</param>
    public void ItemSkill_4(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(4);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time != 0)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }

            if (_time == m_defaultTime)
                _time = _b.duration;
            // Passes three arguments without the buff value, matching a time, target and particle
            // signature.
            InvokeSkillBase(_b.attr, new object[] { _time, _tarId, par });
        }
    }

    /// <summary>
    /// 无敌
    /// </summary>
    /// <param name="_tarId"></param>
    /// <param name="_time"></param>
    public void ItemSkill_5(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(5);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time != 0 && role.CanGetEffect)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }


            if (_time == m_defaultTime)
                _time = _b.duration;
            InvokeSkillBase(_b.attr, new object[] { _time, _tarId, par });
        }
    }

    /// <summary>
    /// 定身
    /// </summary>
    /// <param name="_tarId"></param>
    /// <param name="_time"></param>
    public void ItemSkill_6(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(6);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time != 0)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }
            if (_time == m_defaultTime)
                _time = _b.duration;
            InvokeSkillBase(_b.attr, new object[] { _time, _tarId, par });
        }
    }

    /// <summary>
    /// 隐身
    /// </summary>
    /// <param name="_tarId"></param>
    /// <param name="_time"></param>
    public void ItemSkill_7(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(7);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time!= 0 && role.CanGetEffect)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }


            if (_time == m_defaultTime)
                _time = _b.duration;
            InvokeSkillBase(_b.attr, new object[] { _time, _tarId, par });
        }
    }

    /// <summary>
    /// 定住
    /// </summary>
    /// <param name="_tarId"></param>
    /// <param name="_time"></param>
    public void ItemSkill_8(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(8);
        // Like ItemSkill_3, this forwards only the value and the target, with no effect spawned.
        InvokeSkillBase(_b.attr, new object[] { _b.value, _tarId});

    }

    /// <summary>
    /// 速度加成死时不掉级效果
    /// </summary>
    /// <param name="_time">加成时间</param>
    /// <param name="_tarId">目标ID</param>
    public void ItemSkill_9(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(9);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time != 0)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }

            if (_time == m_defaultTime)
                _time = _b.duration;
            InvokeSkillBase(_b.attr, new object[] { (float)_b.value, _time, _tarId, par });
        }

    }

    /// <summary>
    /// 死时不掉级
    /// </summary>
    /// <param name="_time">加成时间</param>
    /// <param name="_tarId">目标ID</param>
    public void ItemSkill_10(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(10);

        InvokeSkillBase(_b.attr, new object[] { _b.value, _tarId });

    }
    /// <summary>
    /// 速度减免
    /// </summary>
    /// <param name="_time">加成时间</param>
    /// <param name="_tarId">目标ID</param>
    public void ItemSkill_11(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(11);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time != 0)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }

            if (_time == m_defaultTime)
                _time = _b.duration;
            InvokeSkillBase(_b.attr, new object[] { _time, _tarId, par });

        }


    }

    /// <summary>
    /// 速度减免
    /// </summary>
    /// <param name="_time">加成时间</param>
    /// <param name="_tarId">目标ID</param>
    public void ItemSkill_12(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(12);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time != 0)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }

            if (_time == m_defaultTime)
                _time = _b.duration;
            InvokeSkillBase(_b.attr, new object[] { _time, _tarId, par });

        }


    }

    /// <summary>
    /// 减级
    /// </summary>
    /// <param name="_tarId"></param>
    public void ItemSkill_13(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(13);

        InvokeSkillBase(_b.attr, new object[] { _b.value, _tarId });
    }

    /// <summary>
    /// 方向反转
    /// </summary>
    /// <param name="_tarId">目标ID</param>
    /// <param name="_time">时间</param>
    public void ItemSkill_14(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(14);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time != 0)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }

            if (_time == m_defaultTime)
                _time = _b.duration;
            // Unlike ItemSkill_4, the buff value is passed first, so _b.attr must name a
            // four-parameter method.
            InvokeSkillBase(_b.attr, new object[] { (float)_b.value,_time, _tarId, par });

        }
    }

    /// <summary>
    /// 无敌
    /// </summary>
    /// <param name="_tarId"></param>
    /// <param name="_time"></param>
    public void ItemSkill_15(long _tarId, float _time = m_defaultTime)
    {
        BUFF _b = GetBuff(15);
        RoleBase role;
        ParticleSystem par = null;
        if (GetRole(_tarId, out role))
        {
            if (_b.start_effect != 0 && _time != 0)
            {
                par = Singleton<EffectManager>.GetInstance().GetEffect(_tarId, role.ParticleTran, _b.start_effect, role.evolveData.SpecialZoom, true, false);

            }


            if (_time == m_defaultTime)
                _time = _b.duration;
            InvokeSkillBase(_b.attr, new object[] {  (float)_b.value,_time, _tarId, par });

        }
    }

    #endregion

    #region Tool
    void InvokeSkillBase(int _id, System.Object[] _args)
    {
        MethodInfo method;
        // An attr with no registered SkillBase method is ignored silently, so such a buff has no
        // effect.
        if (!skillBase.TryGetValue(_id, out method) || method == null) return;
        // Invokes the method on the singleton instance, not on this object as such.
        method.Invoke(Singleton<SkillBase>.GetInstance(), _args);

    }

    void DestroyParticle(long id, ParticleSystem _ps)
    {
        // Null particles and ones whose GameObject Unity already reports as destroyed are skipped.
        // As a result, the first application of a buff, when its slot is still empty, does nothing
        // here.
        if (_ps == null || _ps.gameObject == null) return;
        Singleton<EffectManager>.GetInstance().DespawnEffect(id, _ps);
    }

    /// <summary>
    /// Like GetBuff, this indexes the dictionary directly and throws for an unknown id.
    /// </summary>
    FOOD GetFood(int _id)
    {
        return Singleton<CoreStaticData>.GetInstance().foodDic[_id];
    }

    BUFF GetBuff(int _id)
    {
        return Singleton<CoreStaticData>.GetInstance().buffDic[_id];
    }

    ITEM GetProp(int _id)
    {
        return Singleton<CoreStaticData>.GetInstance().itemDic[_id];
    }

    bool GetRole(long _id, out RoleBase _role)
    {
        // Passes true as the lookup's third argument, where PlayerAttributeEvent passes false.
        return Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(_id, out _role, true);
    }
    #endregion
}
