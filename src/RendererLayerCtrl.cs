/*
 * Sets the sortingOrder of every Renderer under a GameObject from its world y position, so a lower
 * y gives a higher order and draws on top. Configure it with SetParaValue before Start runs. Start
 * collects the renderers, applies the layer once and removes the component unless continuous
 * updates are on. Update then re-applies the layer on a frame interval, and SetLastLayer sets a
 * final order and removes the component.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 物体层级控制器
/// </summary>
public class RendererLayerCtrl : MonoBehaviour
{
    public bool NeedUpdate
    {
        get { return m_needUpdate; }
        set { m_needUpdate = value; }
    }

    /// <summary>
    /// Offset from eLayerAddValue that is added to every computed order. It stays zero until
    /// SetParaValue sets it.
    /// </summary>
    int m_addValue;

    public bool isStatic = false;
    public Transform thisTran;

    public bool m_needUpdate = false;
    public List<Renderer> renderList = new List<Renderer>();
    public int intervalTime = 10;

    /// <summary>
    /// Frame counter for ChangeLayer. Start sets it equal to intervalTime so the first call applies
    /// at once.
    /// </summary>
    int m_intervalTime = 10;
    private bool canSet
    {
        get
        {
            if (renderList.Count > 0)
                return true;
            return false;
        }
    }

    void Awake()
    {
        thisTran = transform;
        
    }
    /// <summary>
    /// + renderList.Count
    /// </summary>
    void Start()
    {
        m_intervalTime = intervalTime;
        // layer = -pos.y+addclue if not static;
        if (!isStatic)
            GetRender();
        // With no renderers there is nothing to sort, so updates are turned off and the component
        // destroys itself just below.
        if (canSet)
            ChangeLayer();
        else
            m_needUpdate = false;

        if (!m_needUpdate)
        {
            Destroy(this);
        }
    }

    void Update()
    {
        if (m_needUpdate)
        {
            ChangeLayer();
        }
    }

    /// <summary>
    /// + renderList.Count
    /// </summary>
    public void GetRender()
    {
            
        if(thisTran!=null)
        {
            var arr= thisTran.GetComponentsInChildren<Transform>();
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i].GetComponent<Renderer>() != null && !renderList.Contains(arr[i].GetComponent<Renderer>()))
                    renderList.Add(arr[i].GetComponent<Renderer>());
            }
        }

    }

    /// <summary>
    /// - renderList.Count if renderList[i]==null
    /// </summary>
    void ChangeLayer()
    {
        // Applies once every intervalTime + 1 frames. With 10, the counter resets to 0 and must
        // climb back to 10, so the layer is applied on frames 0, 11, 22 and so on.
        if (m_intervalTime >= intervalTime)
        {
            m_intervalTime = 0;
            if (thisTran != null)
            {
                // The cast binds before the negation, and it truncates toward zero. For example, y
                // = 3.7 gives (int)3.7 = 3, so with m_addValue 100 the order is 97.
                SetLayer((int)thisTran.position.y * -1 + m_addValue);
            }
        }
        else m_intervalTime++;
    }

    void SetLayer(int _value)
    {
        for (int i = 0; i < renderList.Count; i++)
		{
            if (renderList[i] != null)
                renderList[i].sortingOrder = _value;
            else
            {
                // Destroyed renderers are dropped, and i steps back so the entry shifted into slot
                // i is not skipped.
                renderList.RemoveAt(i);
                i--;
            }
	    }
    }

    public void SetParaValue(bool _update,eLayerAddValue _value = eLayerAddValue.map,int interval=10)
    {
        m_needUpdate = _update;
        m_addValue = (int)_value;
        intervalTime = interval;
    }

    public void SetLastLayer(int _value,bool _isAdd)
    {
        m_needUpdate = false;
        // Renderers already listed are not added again; destroyed ones are passed over.
        GetRender();
        if(_isAdd)
        {
            for (int i = 0; i < renderList.Count; i++)
            {
                if (renderList[i] != null)
                    renderList[i].sortingOrder += _value;
            }
        }
        else
        {
            SetLayer(_value);
        }
        // Removes only this component, so later movement no longer changes the sorting order.
        Destroy(this);
    }



}
