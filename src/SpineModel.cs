using System;
using UnityEngine;

/// <summary>
/// The role's animations by behaviour, per art stage (monsterLevel 1 to 3: "daiji", "daiji2",
/// "daiji3"...): move and idle loop on track 0, eating plays over them on track 1. EatEvent and
/// DeadCompleteEvent are raised when the eat and death animations end.
/// </summary>
public class SpineModel : MonoBehaviour
{
    public int monsterLevel = 1;

    public event Action EatEvent;
    public event Action DeadCompleteEvent;

    private string m_loopAnim = "daiji";
    private bool m_dead;
    /// <summary>Counts Resets, so an animation of the pooled object's last role reports nothing to the next.</summary>
    private int m_life;

    private SpineHandle Handle
    {
        get { return GetComponentInChildren<SpineHandle>(); }
    }

    private string Stage(string animName)
    {
        return monsterLevel > 1 ? animName + monsterLevel : animName;
    }

    /// <summary>Runs to the left; a faceDir of -1 (heading right) turns the art around.</summary>
    public void Move(int faceDir)
    {
        Transform spine = Handle != null ? Handle.transform : null;
        if (spine != null)
        {
            spine.localRotation = Quaternion.Euler(0, faceDir < 0 ? 180 : 0, 0);
        }
        PlayLoop("run");
    }

    public void Idle()
    {
        PlayLoop("daiji");
    }

    public void Eat()
    {
        int life = m_life;
        if (Handle != null)
        {
            Handle.Play(1, Stage("chi"), false, () =>
            {
                if (life == m_life && EatEvent != null)
                {
                    EatEvent();
                }
            });
        }
    }

    public void Dead()
    {
        m_dead = true;
        int life = m_life;
        if (Handle != null)
        {
            Handle.Play(0, Stage("siwang"), false, () =>
            {
                if (life == m_life && DeadCompleteEvent != null)
                {
                    DeadCompleteEvent();
                }
            });
        }
    }

    /// <summary>The art stage changed: the current loop plays in the new stage.</summary>
    public void LevelUp()
    {
        PlayLoop(m_loopAnim);
    }

    /// <summary>A pooled role starts over: no handlers, first stage, idle, facing left.</summary>
    public void Reset()
    {
        m_life++;
        EatEvent = null;
        DeadCompleteEvent = null;
        monsterLevel = 1;
        m_dead = false;
        if (Handle != null)
        {
            Handle.transform.localRotation = Quaternion.identity;
        }
        PlayLoop("daiji");
    }

    private void PlayLoop(string animName)
    {
        m_loopAnim = animName;
        if (!m_dead && Handle != null)
        {
            Handle.Play(0, Stage(animName), true);
        }
    }
}
