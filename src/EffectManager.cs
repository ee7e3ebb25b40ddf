/*
 * Spawns particle effects by resource id through ResourcesManager, places them under a parent or
 * at a position, scales them, sets looping, and gives each a fresh RendererLayerCtrl. Every
 * spawned effect is recorded under an owner id in totalEffectsDic, and totalEffectsOwn keeps the
 * owners in first-seen order. DespawnEffect unregisters one effect, while DespawnAllEffects
 * returns every tracked effect to the pool and clears both collections. A non-looping effect can
 * despawn itself after its main duration through a coroutine hosted on its layer controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 特效类管理（只添加了buff中的特效）
/// </summary>
public class EffectManager : Singleton<EffectManager>
{
    private readonly string m_effectPath = "Prefab/Effect/";//特效资源
    /// <summary>
    /// Owner key for effects spawned by the position-based GetEffect; all of those effects are
    /// grouped under it.
    /// </summary>
    public long defaultEffOwner = 0;//默认owner

    //特效attach

    private Dictionary<long, List<ParticleSystem>> totalEffectsDic = new Dictionary<long, List<ParticleSystem>>();
    /// <summary>
    /// Owners in the order they were first registered. An id is added only when its dictionary key
    /// is created, so each owner appears once. Emptied lists and their owners stay until
    /// ClearAllEffects.
    /// </summary>
    private List<long> totalEffectsOwn = new List<long>();

    /// <summary>
    /// Prefixes m_effectPath, so a name such as Fire becomes Prefab/Effect/Fire.
    /// </summary>
    private string GetPath(string _name)
    {
        return this.m_effectPath + _name;
    }
    public ParticleSystem GetEffect(long owner, Transform _tran, int _particleid, float _scale, bool _loop = false, bool _needDestroy = false)
    {
        // Id 0 means no effect and yields null before any lookup or spawn.
        if (_particleid == 0) { return null; }
        string path = Singleton<CoreStaticData>.GetInstance().resourceDic[_particleid].resource;
        //生成对象
        GameObject obj = Singleton<ResourcesManager>.GetInstance().GetObjFromID(eResourcesType.Effect, _particleid);
        if (obj == null) { return null; }

        ParticleSystem tempScript = obj.GetComponent<ParticleSystem>();

        if (tempScript == null)
        {
            return null;
        }

        // Registration happens before placement; AddEffect ignores an effect already listed under
        // this owner.
        AddEffect(owner, tempScript);

        tempScript.transform.parent = _tran;//设置父亲位置
        tempScript.transform.localPosition = Vector3.zero;

        SetEffectScale(tempScript.transform, _scale);

        var curMain = tempScript.main;
        // MainModule is a struct, but its setters write through to the ParticleSystem, so changing
        // this copy takes effect.
        curMain.loop = _loop;

        // Destroying old controllers also stops any despawn coroutine that a previous use of this
        // object left running on them. Destroy is deferred to the end of the frame, so the new
        // controller briefly coexists with the old ones.
        RemoveRendererLayerCtrl(tempScript.transform);
        RendererLayerCtrl layerCtrl = tempScript.gameObject.AddComponent<RendererLayerCtrl>();
        layerCtrl.SetParaValue(true, eLayerAddValue.buffParticle, 10);
        if (_needDestroy)
        {
            // A looping effect never gets the timed despawn, even when _needDestroy is set; the
            // caller must despawn it.
            if (!curMain.loop)
            {
                // The coroutine lives on layerCtrl, so it stops if that component is destroyed or
                // the GameObject is deactivated before main.duration elapses.
                layerCtrl.StartCoroutine(ParticleDestroySelf(owner, tempScript.main.duration, tempScript));
            }
        }

        return tempScript;
    }

    /// <summary>
    /// 设置常驻特效(需要特殊设置位置层级)
    /// </summary>
    /// <param name="owner">特效拥有者唯一ID</param>
    /// <param name="_tran">特效绑定父节点</param>
    /// <param name="_particleid">特效id</param>
    /// <param name="_scale">特效缩放</param>
    /// <param name="_loop">是否循环</param>
    /// <param name="value">层级</param>
    public ParticleSystem GetConstEffect(long owner, Transform _tran, int _particleid, float _scale, bool _loop, int value)
    {
        if (_particleid == 0) { return null; }
        string path = Singleton<CoreStaticData>.GetInstance().resourceDic[_particleid].resource;
        //生成对象
        GameObject obj = Singleton<ResourcesManager>.GetInstance().GetObjFromID(eResourcesType.Effect, _particleid);
        if (obj == null) { return null; }

        ParticleSystem tempScript = obj.GetComponent<ParticleSystem>();

        if (tempScript == null)
        {
            return null;
        }

        AddEffect(owner, tempScript);

        tempScript.transform.parent = _tran;//设置父亲位置
        tempScript.transform.localPosition = Vector3.zero;

        SetEffectScale(tempScript.transform, _scale);

        var curMain = tempScript.main;
        curMain.loop = _loop;

        RemoveRendererLayerCtrl(tempScript.transform);
        RendererLayerCtrl layerCtrl = tempScript.gameObject.AddComponent<RendererLayerCtrl>();

        // Unlike GetEffect, layering uses SetLastLayer with the given value, and no timed despawn
        // is scheduled. The effect stays until it is despawned by owner or by DespawnAllEffects.
        layerCtrl.SetLastLayer(value, false);

        return tempScript;
    }


    /// <summary>
    /// 获得特效
    /// </summary>
    /// <param name="_pos">特效位置</param>
    /// <param name="_particleid">特效id</param>
    /// <param name="_scale">特效缩放</param>
    /// <param name="_loop">是否循环播放</param>
    /// <param name="type">层级类型</param>
    /// <param name="_needDestroy">是否需要销毁</param>
    /// <param name="complete">完成时委托</param>
    public ParticleSystem GetEffect(Vector3 _pos, int _particleid, float _scale, bool _loop, eLayerAddValue type, bool _needDestroy = false, System.Action complete = null)
    {
        string path = Singleton<CoreStaticData>.GetInstance().resourceDic[_particleid].resource;
        //生成对象
        GameObject obj = Singleton<ResourcesManager>.GetInstance().GetObjFromID(eResourcesType.Effect, _particleid);
        if (obj == null) { return null; }

        ParticleSystem tempScript = obj.GetComponent<ParticleSystem>();

        if (tempScript == null)
        {
            return null;
        }
        //道具为静态物体，只绑定owner为0的特效
        AddEffect(defaultEffOwner, tempScript);

        // The effect is not parented here, so _pos is applied relative to whatever parent the
        // pooled object already has.
        tempScript.transform.localPosition = _pos;

        SetEffectScale(tempScript.transform, _scale);

        var curMain = tempScript.main;
        curMain.loop = _loop;

        RemoveRendererLayerCtrl(tempScript.transform);
        RendererLayerCtrl layerCtrl = tempScript.gameObject.AddComponent<RendererLayerCtrl>();
        layerCtrl.SetParaValue(true, type, 10);
        //判断是否需要回收
        if (_needDestroy)
        {
            if (!curMain.loop)
            {
                // complete runs after main.duration, just before the effect is despawned.
                layerCtrl.StartCoroutine(ParticleDestroySelf(defaultEffOwner, tempScript.main.duration, tempScript, complete));
            }
        }

        return tempScript;
    }

    /// <summary>
    /// 设置特效大小
    /// </summary>
    public void SetEffectScale(Transform tran, float size)
    {
        //fix bug 特效在最早被加载的时候粒子会全部被关掉（隐藏了部分资源）
        for (int i = 0; i < tran.childCount; i++)
        {
            // Only direct children are reactivated. This must come before the lookup below,
            // because GetComponentsInChildren skips inactive objects.
            tran.GetChild(i).gameObject.SetActive(true);
        }
        //修改大小(设置子物体)
        Transform[] allTran = tran.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allTran.Length; i++)
        {
            // Every level, root included, gets the same local scale, so the scale compounds with
            // depth: with size 2 the root is 2, a child 4 and a grandchild 8 relative to the
            // root's parent.
            allTran[i].localScale = new Vector3(size, size, size);
        }
    }
    /// <summary>
    /// 粒子播放完后销毁
    /// </summary>
    private IEnumerator ParticleDestroySelf(long owner, float time, ParticleSystem tar, System.Action ac = null)
    {
        yield return new WaitForSeconds(time);
        if (ac != null) { ac(); }
        // The Unity null check skips a target that was already destroyed elsewhere; the callback
        // still runs.
        if (tar != null) {
             DespawnEffect(owner, tar); }
        yield return null;
    }

    private void DespawnEffectTran(Transform _ps)
    {
        if (_ps == null) { return; }
        // When the pool returns false, the object is destroyed outright instead.
        if (!Singleton<ResourcesManager>.GetInstance().DespawnObj(eResourcesType.Effect, _ps.transform))
        {
            GameObject.Destroy(_ps.gameObject);
        }
    }

    public void DespawnEffect(long id, ParticleSystem ps)
    {
        // ps must be non-null, because its transform is read after unregistering.
        RemoveEffect(id, ps);
        DespawnEffectTran(ps.transform);
    }

    public void DespawnAllEffects()
    {
        for (int i = 0; i < totalEffectsOwn.Count; i++)
        {
            // Entries are left in place during the walk, and already-destroyed effects are
            // skipped. ClearAllEffects drops everything afterwards, including effects that the
            // pool refused and that were destroyed.
            if (totalEffectsDic.ContainsKey(totalEffectsOwn[i]))
            {
                for (int j = 0; j < totalEffectsDic[totalEffectsOwn[i]].Count; j++)
                {
                    if (totalEffectsDic[totalEffectsOwn[i]][j] != null && totalEffectsDic[totalEffectsOwn[i]][j].transform != null)
                    {
                        DespawnEffectTran(totalEffectsDic[totalEffectsOwn[i]][j].transform);
                    }
                }
            }
        }
        ClearAllEffects();
    }

    /// <summary>
    /// 移除特效层级脚本
    /// </summary>
    public void RemoveRendererLayerCtrl(Transform tran)
    {
        // Finds controllers on tran itself and on its active descendants only.
        RendererLayerCtrl[] rendererLayers = tran.GetComponentsInChildren<RendererLayerCtrl>();
        for (int i = 0; i < rendererLayers.Length; i++)
        {
            GameObject.Destroy(rendererLayers[i]);
        }
    }

    #region ====addEffect & removeEffect====
    /// <summary>
    /// 添加异常特效状态
    /// </summary>
    /// <param name="id">对象唯一ID（道具的话为0）</param>
    /// <param name="effect">特效脚本对象</param>
    private void AddEffect(long id, ParticleSystem effect)
    {
        // The same effect registered under two different owners is kept in both lists.
        if (totalEffectsDic.ContainsKey(id))
        {
            if (!totalEffectsDic[id].Contains(effect))
            {
                totalEffectsDic[id].Add(effect);
            }
        }
        else
        {
            List<ParticleSystem> effList = new List<ParticleSystem>();
            effList.Add(effect);
            //add dic
            totalEffectsDic.Add(id, effList);
            //add serial id
            totalEffectsOwn.Add(id);
        }
    }

    /// <summary>
    /// 移出特效状态
    /// </summary>
    private void RemoveEffect(long id, ParticleSystem effect)
    {
        if (totalEffectsDic.ContainsKey(id) && totalEffectsDic[id].Contains(effect))
        {
            totalEffectsDic[id].Remove(effect);
        }
    }

    private void ClearAllEffects()
    {
        totalEffectsDic.Clear();
        totalEffectsOwn.Clear();
    }
    #endregion
}
