/*
 * Clicking the object plays a short inward DOTween scale punch; when it ends, the callback runs if
 * set and the scale snaps back to the value saved in Start. Clicks arriving while any tween runs
 * on this transform are ignored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonScale : MonoBehaviour, IPointerClickHandler
{

	public Image m_image;

	public UnityAction callback;

	private bool m_init;

	private Vector3 m_scale;

	// Use this for initialization
	public void Start()
	{
		m_scale = transform.localScale;
		if (null == m_image)
		{
			m_image = GetComponent<Image>();
		}
	}


	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		if (DOTween.IsTweening(transform))
			return;

		transform.DOPunchScale(m_scale*-0.2f, 0.1f, 10, 0.01f).OnComplete(() =>
		{
			if (null != callback)
			{
				callback();
			}
			transform.localScale = m_scale;
		});

	}
}
