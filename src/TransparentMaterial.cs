/*
 * Fades a mesh to see-through and back. Awake builds one Transparent/Diffuse material per original
 * material, keeping its main texture. StartChange swaps these onto the renderer and LateUpdate
 * lowers their shared alpha; ResetMat raises alpha again until the originals are put back.
 */
using UnityEngine;

public class TransparentMaterial :MonoBehaviour
{
    Material GetTransparentMat()
    {
        Shader shader = Shader.Find("Transparent/Diffuse");
        return new Material(shader);
    }

    void Awake()
    {
        m_Renderer = gameObject.GetComponent<MeshRenderer>();
        selfMat = m_Renderer.materials;
        transparentMats = new Material[selfMat.Length];

        for (int i = 0; i < selfMat.Length; i++)
        {
            transparentMats[i] = GetTransparentMat();
            transparentMats[i].mainTexture = selfMat[i].mainTexture;
        }  
    }
    //开始淡出
    public void StartChange()
    {
        resetChange = false;
        alpha = 1;
        // Fading stops once alpha falls below 0.25, with the target at 0.2; at a factor of 0.1 per
        // frame that takes 27 frames from 1.
        targetAlpha = 0.2f;
        startChange = true;
        m_Renderer.materials = transparentMats;
    }
    
    //恢复不透明
    public void ResetMat()
    {
        startChange = false;
        alpha = 0.2f;
        // The target lies above 1 so alpha actually reaches the alpha >= 1 check; from 0.2 at a
        // factor of 0.1 it gets there after 21 frames.
        targetAlpha = 1.1f;
        resetChange = true;
    } 

    //淡出材质
    void LateUpdate()
    {
        if (startChange)
        {
            // changeSpeed 6 at 60 fps gives a Lerp factor of 0.1 per frame, the same alpha for every
            // slot.
            alpha = Mathf.Lerp(alpha, targetAlpha, changeSpeed * Time.deltaTime);
            for (int i = 0; i < transparentMats.Length; i++)
            {
                transparentMats[i].SetColor("_Color", new Color(0.6f, 0.6f, 0.6f, alpha));
            }
            if (alpha < 0.25f)
            {
                startChange = false;
            }
        }
        else if (resetChange)
        {
            alpha = Mathf.Lerp(alpha, targetAlpha, changeSpeed * Time.deltaTime);
            for (int i = 0; i < transparentMats.Length; i++)
            {
                transparentMats[i].SetColor("_Color", new Color(0.6f, 0.6f, 0.6f, alpha));
            }
            if (alpha >= 1)
            {
                // The originals go back only once alpha reaches 1, so the transparent set stays on
                // the renderer for the whole fade-in.
                m_Renderer.materials = selfMat;
                resetChange = false;
            }
        }
    }
    private bool startChange;
    private bool resetChange;
    private MeshRenderer m_Renderer;
    private Material[] transparentMats;
    private Material[] selfMat;
    private float alpha = 1;
    private float changeSpeed = 6;
    private float targetAlpha = 0.5f;
}
