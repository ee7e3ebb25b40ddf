using Spine.Unity;

/// <summary>Skins of scene skeletons.</summary>
public class SpineAnimationManager : Singleton<SpineAnimationManager>
{
    /// <summary>
    /// Rebuilds the skeleton with the skin. A role whose monster has no Spine data has no
    /// skeleton, so null is let through.
    /// </summary>
    public void SetAnimSkin(SkeletonAnimation anim, string skinName)
    {
        if (anim == null)
        {
            return;
        }
        anim.initialSkinName = skinName;
        anim.Initialize(true);
        anim.Skeleton.SetSkin(skinName);
    }
}
