using UnityEngine;
using UnityEngine.EventSystems;

public class SpinWithMouse : MonoBehaviour,IDragHandler,IPointerClickHandler
{
	/// <summary>
	/// The object to spin. If none is specified, it will be the object this script is attached to.
	/// </summary>
	public Transform target;

    public float speed = 1f;
	
	private Transform mTrans;
	
	/// <summary>
	/// Cache this object's transform.
	/// </summary>
	
	void Start ()
	{
	    mTrans = transform;
	}
	
	/// <summary>
	/// Spin the object around.
	/// </summary>
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
		if (target != null)
		{
			// Left-multiplying turns the target around world Y. Each pixel of horizontal drag
			// turns it -0.5 × speed degrees, so 100 px right at speed 1 gives -50°.
			target.rotation = Quaternion.Euler(0f, -0.5f* eventData.delta.x*speed, 0f) * target.rotation;
		}
        else
		{
			// mTrans is only set in Start.
			mTrans.rotation = Quaternion.Euler(0f, -0.5f* eventData.delta.x*speed, 0f) * mTrans.rotation;
		}
    }

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
       
    }
}
