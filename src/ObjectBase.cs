using UnityEngine;

/// <summary>
/// Model of a scene object, wrapping the controller its view carries. The derived constructor
/// runs InitObj on a controller that Init has already set up; pooled objects go through it again.
/// </summary>
public class ObjectBase
{
    public long serialID;
    public int staticID;
    public Transform objTran;
    public ObjCtrl objCtrl;
    /// <summary>The table row: MONSTER, FOOD, ITEM or PLOT.</summary>
    public XMLDataBase objInfo;
    public GameObject spineGameobj;
    /// <summary>Effects attach here (the "Particle" child), so they can be hidden together.</summary>
    public Transform ParticleTran;
    /// <summary>The minimap marker; null when none is shown.</summary>
    public MapItem mapPoint;
    public CircleCollider2D objCollider;

    private bool m_inPlayerView = true;

    /// <summary>Each model overrides it; the base answer is never used.</summary>
    public virtual eObjType objType
    {
        get { return eObjType.OtherRole; }
    }

    public bool InPlayerView
    {
        get { return m_inPlayerView; }
    }

    public virtual void InitObj(ObjCtrl _ctrl)
    {
        objCtrl = _ctrl;
        objTran = _ctrl.thisTran;
        serialID = _ctrl.serialID;
        staticID = _ctrl.objID;
        spineGameobj = _ctrl.spineGameobj;
        objCollider = _ctrl.thisCollider;
        if (objCollider != null)
        {
            objCollider.isTrigger = true;
        }
        ParticleTran = objTran.Find("Particle");
        if (ParticleTran == null)
        {
            ParticleTran = new GameObject("Particle").transform;
            ParticleTran.SetParent(objTran, false);
        }
        mapPoint = null;
        m_inPlayerView = true;
        SetSpineAlpha(1);
    }

    public virtual void SetImage()
    {
    }

    /// <summary>Objects far from the local role hide their art; see ObjCtrl.CheckInView.</summary>
    public void SetInPlayerView(bool value)
    {
        if (m_inPlayerView == value)
        {
            return;
        }
        m_inPlayerView = value;
        spineGameobj.SetActive(value);
    }

    /// <summary>Sounds are heard only from objects in view.</summary>
    public void ObjPlaySound(int soundId)
    {
        if (soundId != 0 && InPlayerView)
        {
            SoundManager.instance.PlaySound(soundId);
        }
    }

    public void HideEffect()
    {
        ParticleTran.gameObject.SetActive(false);
    }

    public void ShowEffect()
    {
        ParticleTran.gameObject.SetActive(true);
    }

    public void SetSpineAlpha(float alpha)
    {
        foreach (Renderer render in spineGameobj.GetComponentsInChildren<Renderer>(true))
        {
            Color color = render.material.color;
            color.a = alpha;
            render.material.color = color;
        }
    }

    public void SetObjCollider(int radius)
    {
        if (objCollider != null)
        {
            objCollider.radius = radius;
        }
    }

    public void SetObjColliderOffset(Vector2 offset)
    {
        if (objCollider != null)
        {
            objCollider.offset = offset;
        }
    }

    public void SetObjLayer(eObjLayer layer)
    {
        objTran.gameObject.layer = (int)layer;
    }

    public void SetPos(Vector3 pos)
    {
        objTran.position = new Vector3(pos.x, pos.y, 0);
    }

    public void PositionChangeX(float x)
    {
        SetPos(new Vector3(x, objTran.position.y));
    }

    public void PositionChangeY(float y)
    {
        SetPos(new Vector3(objTran.position.x, y));
    }

    /// <summary>Unit direction of an angle in degrees, counter-clockwise from +x: 90 gives (0,1,0).</summary>
    public Vector3 GetVecByAngle(int angle)
    {
        float rad = angle * Mathf.Deg2Rad;
        return new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), 0);
    }

    /// <summary>Angle of a direction in degrees, 0 to 360: (0,-1) gives 270.</summary>
    public float GetAngleByVec(Vector3 vec)
    {
        float angle = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg;
        return angle < 0 ? angle + 360 : angle;
    }

    /// <summary>Unregisters the object and removes its minimap marker.</summary>
    public void RemoveObject()
    {
        Singleton<ObjectManager>.GetInstance().RemoveUnit(this);
        if (mapPoint != null)
        {
            UIMainGame ui = Singleton<MainGameManager>.GetInstance().GameUI;
            if (ui != null)
            {
                ui.RemovePoint(serialID);
            }
            mapPoint = null;
        }
    }

    /// <summary>Returns the view to its pool, or destroys it when it has none.</summary>
    public void DespawnObj()
    {
        if (!Singleton<ResourcesManager>.GetInstance().DespawnObj(eResourcesType.Obj, objTran))
        {
            GameObject.Destroy(objTran.gameObject);
        }
    }

    /// <summary>Adds the minimap marker for this object.</summary>
    public void CreateMapPoint()
    {
        UIMainGame ui = Singleton<MainGameManager>.GetInstance().GameUI;
        if (ui != null)
        {
            ui.CreatePoint(this, out mapPoint);
        }
    }
}
