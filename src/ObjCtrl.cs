/*
 * Base controller for map objects built from a GameObject. Init caches the transform and ids,
 * reactivates children, finds or creates a child named Spine, and picks up a CircleCollider2D and
 * a SkeletonAnimation if they exist. It keeps a multicast update event that Init resets with
 * CheckInView as the first handler. Subclasses append their own handlers and call OnUpdate,
 * because nothing here runs it each frame. CheckInView periodically tells gameObj whether the
 * object lies inside a box around the current role.
 */
using UnityEngine;
using System;
using Spine.Unity;

public class ObjCtrl : MonoBehaviour
{
    [HideInInspector]
    public Transform thisTran;
    [HideInInspector]
    public CircleCollider2D thisCollider;
    [HideInInspector]
    public ObjectBase gameObj;
    public long serialID;

    [HideInInspector]
    public SkeletonAnimation skeletonAnim;
    [HideInInspector]
    public GameObject spineGameobj;

    public int objID;

    private event Action OnUpdateEvents;

    private int m_intervalTime = 0;

    public virtual void Init(int _id, long _sId)
    {
        // Resetting the event list keeps repeated Init calls on a reused object from stacking
        // handlers.
        m_intervalTime = 0;
        ClearOnUpdateEvents();
        AddOnUpdateEvents(CheckInView);
        //set cache
        thisTran = this.transform;
        objID = _id;
        serialID = _sId;
        ActiveAll();
        InitSpineObj();
        if (this.gameObject.GetComponent<CircleCollider2D>() !=null)
        {
            thisCollider = this.GetComponent<CircleCollider2D>();
        }
        
        // Cleared first so that subclasses testing for null see only what this hierarchy holds
        // now.
        skeletonAnim = null;
        if (thisTran.GetComponentInChildren<SkeletonAnimation>() != null)
        {
            skeletonAnim = thisTran.GetComponentInChildren<SkeletonAnimation>();
        }

    }

    private void ActiveAll()
    {
        for (int i = 0; i < thisTran.childCount; i++)
        {
            thisTran.GetChild(i).gameObject.SetActive(true);
        }
    }

    private void InitSpineObj()
    {
        // Searches the root and its active descendants, which is why ActiveAll runs first; the
        // first match named Spine wins.
        foreach (Transform item in this.GetComponentsInChildren<Transform>())
        {
            if (item.name == "Spine")
            {
                spineGameobj = item.gameObject;
                break;
            }
        }

        if (spineGameobj == null)
        {
            GameObject go = new GameObject("Spine");
            go.transform.parent = thisTran;
            spineGameobj = go;
        }
        spineGameobj.transform.localPosition = Vector3.zero;
        // The Spine child is reset to the parent's origin at scale 100 on every Init.
        spineGameobj.transform.localScale = new Vector3(100, 100, 100);
    }

    private void CheckInView()
    {
        // Starting from 0, the check fires on the 7th call and then on every 7th call after that;
        // between checks the counter just climbs.
        if (m_intervalTime > 5)
        {
            m_intervalTime = 0;
            if (gameObj != null && Singleton<MainGameManager>.GetInstance().IsGameStart) 
            {
                if (Singleton<MainGameManager>.GetInstance().CurrRole != null)
                {
                    if (CheckDis(thisTran.position, Singleton<MainGameManager>.GetInstance().CurrRole.objTran.position))
                    {
                        gameObj.SetInPlayerView(true);
                    }
                    else
                    {
                        gameObj.SetInPlayerView(false);
                    }
                }
                else
                {
                    gameObj.SetInPlayerView(false);
                }
            }
        }
        else { m_intervalTime++; }
    }

    private bool CheckDis(Vector3 _pos1, Vector3 _pos2)
    {
        // A box test, not a circle: y may differ by at most 750 and x by at most 750*screenRate,
        // so with screenRate 1.5 the x limit is 1125.
        if ((_pos1.y - _pos2.y > 750) || (_pos2.y - _pos1.y > 750)) { return false; }
        if ((_pos1.x - _pos2.x > 750 * Singleton<MainGameManager>.GetInstance().screenRate) || (_pos2.x - _pos1.x > 750 * Singleton<MainGameManager>.GetInstance().screenRate)) { return false; }
        return true;
    }

    public void ClearOnUpdateEvents()
    {
        OnUpdateEvents = null;
    }

    public void AddOnUpdateEvents(Action action)
    {
        OnUpdateEvents += action;
    }

    public virtual void OnUpdate()
    {
        
        if(OnUpdateEvents != null)
        {
            OnUpdateEvents();
        }

    }

}
