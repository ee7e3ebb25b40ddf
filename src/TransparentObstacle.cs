/*
 * Fades whatever stands between the follow target and the camera. Each Update casts a ray from
 * just above the target to the camera, gives each hit object that has a MeshRenderer a
 * TransparentMaterial, and starts its fade. When the ray hits nothing, all faded objects are
 * restored together.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransparentObstacle :CameraFunctionBase
{
    public override void Init(Transform cameraTrans)
    {
        base.Init(cameraTrans);
        hits = new RaycastHit[0];
    }
    
    //遮挡物透明
    public override void Update()
    {
        // The ray runs from 0.5 units above the target to the camera, on every layer but Ignore
        // Raycast (2).
        ray = new Ray(TargetTrans.position + hitOffset, Vector3.Normalize(CameraTrans.position - TargetTrans.position - hitOffset));
        // The ray length is the distance to the camera, so nothing beyond the camera is hit.
        // Update needs both TargetTrans and CameraTrans set.
        hits = Physics.RaycastAll(ray, Vector3.Distance(ray.origin, CameraTrans.position), ~(1 << 2));

        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                // Only a MeshRenderer on the collider's own GameObject counts; hits without one
                // are ignored.
                MeshRenderer rd = (hits[i].collider.gameObject.GetComponent<MeshRenderer>());

                if (rd != null)
                {
                    TransparentMaterial tm=null;
                    // Objects already faded are skipped, so StartChange runs once per object
                    // until the ray is clear.
                    if (!ownerMaterialDic.ContainsKey(rd.gameObject.gameObject.GetInstanceID()))
                    {
                        if (rd.gameObject.GetComponent<TransparentMaterial>() == null)
                        {
                           tm = rd.gameObject.AddComponent<TransparentMaterial>();
                        }
                        else
                        {
                            tm = rd.gameObject.GetComponent<TransparentMaterial>();
                        }
                        ownerMaterialDic.Add(rd.gameObject.gameObject.GetInstanceID(), tm);
                        tm.StartChange();
                    }
                }
            }
        }
        else
        {
            // Objects are restored only when the ray hits nothing, so one that leaves the ray
            // while another is still hit stays faded.
            if (ownerMaterialDic.Count > 0)
            {
                foreach (var item in ownerMaterialDic)
                {
                    item.Value.ResetMat();
                }
                ownerMaterialDic.Clear();
            }
        }
    }

    private Ray ray;
    private RaycastHit[] hits;
    /// <summary>
    /// Keyed by GameObject instance ID; holds each object currently faded by this function.
    /// </summary>
    private Dictionary<int, TransparentMaterial> ownerMaterialDic = new Dictionary<int, TransparentMaterial>();
    private Vector3 hitOffset = new Vector3(0, 0.5f, 0);
}
