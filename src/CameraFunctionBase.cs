/*
 * Base for camera behaviours stored as ScriptableObject assets. Init binds the camera transform
 * and caches its Camera, and subclasses override Update and the start-pose getters.
 * SmoothTransition eases the camera toward another function's start pose over one second, then
 * invokes a callback.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFunctionBase :ScriptableObject
{
    private Transform targetTrans;
    public Transform TargetTrans { get { return targetTrans; } set { targetTrans = value; } }
    private Transform cameraTrans;
    public Transform CameraTrans { get { return cameraTrans; } set { cameraTrans = value; } }
    private Camera camera;
    public Camera Camera { get { return camera; } set { camera = value; } }

    private const float smoothAnimTime = 1;
    private float smoothTime = 0;//临时计时器

    /// <summary>
    /// By default the start pose is wherever the camera already is, so easing toward a function
    /// without an override leaves the position unchanged.
    /// </summary>
    public virtual Vector3 GetStartPos()
    {
        return cameraTrans.position;
    }
    /// <summary>
    /// Easing toward a function without an override turns the camera to identity rotation.
    /// </summary>
    public virtual Quaternion GetStartAngle()
    {
        return Quaternion.identity;
    }
    public virtual void SetTarget(Transform targetTrans)
    {
        TargetTrans = targetTrans;
    }
    public virtual void Init(Transform cameraTrans)
    {
        CameraTrans = cameraTrans;
        Reset();
    }
    public virtual void Reset()
    {
        if (CameraTrans != null)
        {
            camera = CameraTrans.GetComponent<Camera>();
        }
        if (TargetTrans != null)
        {
        }
    }
    /// <summary>
    /// Needs Init to have run on a transform that has a Camera component.
    /// </summary>
    public virtual void SetCameraSize(float _value)
    {
        if (Camera.orthographic)
        {
            Camera.orthographicSize = _value;
        }
        else
        {
            Camera.fieldOfView = _value;
        }
    }
    public virtual void SetCameraShake(float _time, float _strength)
    {
        cameraTrans.DOShakePosition(_time, _strength);
    }

    public virtual void OnceEvent()
    { }

    public virtual void Update()
    { }

    public virtual void LateUpdate()
    { }

    public virtual void Stop()
    {
        // A transition cut short by another switch starts the next one from zero.
        smoothTime = 0;
    }


    public virtual void SmoothTransition(CameraFunctionBase nextFunction, System.Action _onSmoothTransComplete)
    {

        // Called once per frame. smoothTime / smoothAnimTime is the Lerp factor, and each frame
        // lerps from the current pose rather than the starting one. At 60 fps the first frame
        // covers about 1.7% of the gap and the second about 3.3% of what remains, so the ease is
        // faster than linear.
        smoothTime += Time.deltaTime;

        Quaternion Origin = cameraTrans.rotation;
        Quaternion target = nextFunction.GetStartAngle();

        CameraTrans.rotation = Quaternion.Lerp(Origin, target, smoothTime / smoothAnimTime);
        CameraTrans.position = Vector3.Lerp(CameraTrans.position, nextFunction.GetStartPos(), smoothTime / smoothAnimTime);

        if (smoothTime > smoothAnimTime)
        {
            if (_onSmoothTransComplete != null)
            {
                _onSmoothTransComplete();
            }
            smoothTime = 0;
        }
    }

}
