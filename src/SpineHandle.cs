using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Sits on the "Spine" child and plays its skeleton's animations, reporting when a one-shot
/// animation ends (a one-shot above track 0 then clears its track). With no skeleton the end is
/// reported at once.
/// </summary>
public class SpineHandle : MonoBehaviour
{
    public void Play(int track, string animName, bool loop, Action onEnd = null)
    {
        SkeletonAnimation anim = GetComponent<SkeletonAnimation>();
        if (anim == null || anim.state == null)
        {
            if (!loop && onEnd != null)
            {
                onEnd();
            }
            return;
        }
        Spine.TrackEntry entry = anim.state.SetAnimation(track, animName, loop);
        if (!loop && track > 0)
        {
            anim.state.AddEmptyAnimation(track, 0f, 0f);
        }
        if (!loop && onEnd != null)
        {
            entry.Complete += e => onEnd();
        }
    }
}
