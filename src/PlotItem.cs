/// <summary>A fixed plot (PLOT.MaxCount 0) standing on the map; it fires by serial id.</summary>
public class PlotItem : ItemBase
{
    public PlotItem(PlotItemCtrl _ctrl) : base(_ctrl)
    {
    }

    public override eObjType objType
    {
        get { return eObjType.Plot; }
    }

    public PLOT plotInfo
    {
        get { return objInfo as PLOT; }
    }

    protected override XMLDataBase GetInfo(int _id)
    {
        return Singleton<CoreStaticData>.GetInstance().plotDic[_id];
    }

    public override void SetImage()
    {
        SetObjCollider(plotInfo.PlotWidthRadius);
        PlayAnim(PlotItemManager.IdleAnim, true);
    }

    /// <summary>Plays an animation of the plot's skeleton, when it has one.</summary>
    public void PlayAnim(string _name, bool _loop)
    {
        if (objCtrl.skeletonAnim != null && objCtrl.skeletonAnim.state != null)
        {
            objCtrl.skeletonAnim.state.SetAnimation(0, _name, _loop);
        }
    }
}
