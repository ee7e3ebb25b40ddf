/*
 * Each time the object is about to render, pushes its world position, lossy scale, and the
 * UICamera's view matrix and inverse into the materials of renderers below it, for shaders to
 * read. Start gathers those shared materials recursively and adds a MeshRenderer if there is none,
 * since OnWillRenderObject is only called for objects with a renderer. It also runs in edit mode.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 得到粒子的大小
/// </summary>
[ExecuteInEditMode]
public class ParticleScale:MonoBehaviour
{
    private Transform m_transform;
    private Camera m_uiCamera;
    private List<Material> m_matList = new List<Material>();
	
	private void Start()
	{
	    m_transform = transform;
	    m_matList.Clear();
	    GetChildMaterial(m_transform, ref m_matList);
	    m_uiCamera = GameObject.Find("UICamera").GetComponent<Camera>();
	    var renderer = m_transform.GetComponent<MeshRenderer>();
	    if (null==renderer)
	    {
	        m_transform.gameObject.AddComponent<MeshRenderer>();
	    }
	}

	/// <summary>
	/// 得到所有子物体的材质球
	/// </summary>
	/// <param name="parent"></param>
	/// <param name="list"></param>
    private void GetChildMaterial(Transform parent,ref List<Material> list)
	{
	    foreach (Transform child in parent)
	    {
	        var renderer = child.GetComponent<Renderer>();
	        if (null != renderer && null != renderer.sharedMaterial)
	        {
                // Shared materials are collected, so the values set later reach every renderer
                // that uses the same material.
                list.Add(renderer.sharedMaterial);
	        }
	        GetChildMaterial(child, ref list);
	    }
	}

    public void OnWillRenderObject()
    {
        if (m_matList.Count ==0)
        {
            // With no materials gathered, Start runs again here, and this repeats on every render
            // until some are found.
            Start();
        }
        foreach (var v in m_matList)
        {
            v.SetVector("_Center", m_transform.position);
            v.SetVector("_Scaling", m_transform.lossyScale);
            v.SetMatrix("_Camera", m_uiCamera.worldToCameraMatrix);
            v.SetMatrix("_CameraInv", m_uiCamera.worldToCameraMatrix.inverse);
        }
    }
}
