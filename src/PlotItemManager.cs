using System.Collections;
using UnityEngine;

/// <summary>
/// Map events from the plot table. A moving plot plays where the server fires it: its warning
/// particle at once, then after TriggerDelay its effect EffectTimes times, EffectDelay apart. A
/// fixed plot (PlotItem) plays its trigger animation. Times are in seconds.
/// </summary>
public class PlotItemManager : Singleton<PlotItemManager>
{
    public const string IdleAnim = "daiji";
    public const string TriggerAnim = "chufa";

    public void PlotActive(int plotId, Vector3 pos)
    {
        PLOT plot;
        if (!Singleton<CoreStaticData>.GetInstance().plotDic.TryGetValue(plotId, out plot))
        {
            IxrilorCustom.Debug.Error("can not find plot id : " + plotId);
            return;
        }
        PlayEffect(plot.PlotPoisonParticle, pos);
        GameCtrl.Instance.StartCoroutine(PlotEffect(plot, pos));
    }

    /// <summary>A fixed plot fires: its trigger animation, then idle again.</summary>
    public void PlotActive(long plotSerialId)
    {
        ItemBase item;
        if (!Singleton<ObjectManager>.GetInstance().GetItemByUnitId(plotSerialId, out item, true) || !(item is PlotItem))
        {
            return;
        }
        PlotItem plotItem = item as PlotItem;
        if (plotItem.objCtrl.skeletonAnim != null && plotItem.objCtrl.skeletonAnim.state != null)
        {
            Spine.TrackEntry entry = plotItem.objCtrl.skeletonAnim.state.SetAnimation(0, TriggerAnim, false);
            entry.Complete += e => plotItem.PlayAnim(IdleAnim, true);
        }
        Shake(plotItem.plotInfo, plotItem.objTran.position);
    }

    /// <summary>The plot hit the role: its magic goes on the role through the item skills.</summary>
    public void PlotHitRole(int plotId, long roleAccount)
    {
        PLOT plot;
        RoleBase role;
        if (!Singleton<CoreStaticData>.GetInstance().plotDic.TryGetValue(plotId, out plot)
            || !Singleton<ObjectManager>.GetInstance().GetRoleByUnitId(roleAccount, out role, true) || role.isDie)
        {
            return;
        }
        foreach (int magic in plot.MagicID)
        {
            BUFF buff;
            // A harmful magic does not take on an invincible role.
            if (Singleton<SkillBase>.GetInstance().itemSkillsBase.ContainsKey(magic)
                && Singleton<CoreStaticData>.GetInstance().buffDic.TryGetValue(magic, out buff) && (buff.profitable != 0 || !role.invincible))
            {
                Singleton<SkillManager>.GetInstance().ItemBuffSkill(magic, roleAccount, -999f);
            }
        }
    }

    private IEnumerator PlotEffect(PLOT plot, Vector3 pos)
    {
        yield return new WaitForSeconds(plot.TriggerDelay);
        for (int i = 0; i < Mathf.Max(1, plot.EffectTimes); i++)
        {
            PlayEffect(plot.TriggerExpression, pos);
            Shake(plot, pos);
            yield return new WaitForSeconds(plot.EffectDelay);
        }
    }

    private void PlayEffect(int effectId, Vector3 pos)
    {
        if (effectId != 0)
        {
            Singleton<EffectManager>.GetInstance().GetEffect(pos, effectId, 1f, false, eLayerAddValue.map, true);
        }
    }

    /// <summary>The camera shakes when the local role stands within the plot's radii.</summary>
    private void Shake(PLOT plot, Vector3 pos)
    {
        RoleBase role = Singleton<MainGameManager>.GetInstance().CurrRole;
        if (plot.TriggerShakeTime <= 0 || role == null)
        {
            return;
        }
        Vector3 d = role.objTran.position - pos;
        float rx = Mathf.Max(1, plot.PlotWidthRadius);
        float ry = Mathf.Max(1, plot.PlotHeightRadius);
        if ((d.x / rx) * (d.x / rx) + (d.y / ry) * (d.y / ry) <= 1)
        {
            GameCtrl.ShakeCamera(plot.TriggerShakeTime, plot.TriggerShakeIntensity);
        }
    }
}
