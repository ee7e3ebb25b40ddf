using UnityEngine;
using DG.Tweening;

/// <summary>
/// Follows the target from a fixed pitch with zero yaw, easing the position each frame.
/// </summary>
[System.Serializable]
public class BattleTopCamera : CameraFunctionBase
{
    private Quaternion cameraQuaternion = new Quaternion();
    public Quaternion CameraQuaternion { get { return cameraQuaternion; } set { cameraQuaternion = value; } }

    public float smoothing = 10;
    Vector3 targetCamPos = new Vector3(); //  the position the camera is trying to be in
    Vector3 forward = Vector3.zero;
    public float distance = 20.0f; //  how far to place the camera from the target
    public float angle = 60.0f; //  the angle at which the camera is looking at the target
    public float height = 1f; //  how high the camera should be above its target
    public float fov = 30f;//fov角度
    public float size = 1f;//正交摄像机大小

    Vector3 offset;

    /// <summary>
    /// Requires TargetTrans, because CalculateTransform reads its position. SmoothTransition uses
    /// this as the pose to ease toward.
    /// </summary>
    public override Vector3 GetStartPos()
    {
        CalculateTransform();
        return targetCamPos;
    }
    public override Quaternion GetStartAngle()
    {
        CalculateTransform();
        return cameraQuaternion;
    }
    public override void Reset()
    {
        base.Reset();
    }

    public override void Update()
    {
        if (TargetTrans != null)
        {
            CalculateTransform();
            SetTransform();
        }
        if (Camera!=null)
        {
            Camera.main.fieldOfView = fov;
        }
    }

    void CalculateTransform()
    {
        // Example: angle 60, distance 20, height 1 give forward (0, -0.866, 0.5) and offset (0,
        // 18.32, -10).
        cameraQuaternion = Quaternion.identity * Quaternion.Euler(angle, 0, 0);
        forward = cameraQuaternion * Vector3.forward;
        offset = -forward * distance + height * Vector3.up;
        targetCamPos = TargetTrans.position + offset;
    }

    void SetTransform()
    {
        // The factor is smoothing*deltaTime: at 10 and 60 fps it covers about 17% of the remaining
        // gap per frame, and a factor of 1 or more snaps.
        CameraTrans.transform.position = Vector3.Lerp(CameraTrans.position, targetCamPos, smoothing * Time.deltaTime);
        CameraTrans.rotation = cameraQuaternion;
    }
}
