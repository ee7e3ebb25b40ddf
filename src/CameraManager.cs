/*
 * Registry created lazily on first access that maps camera names to CameraCtrl components.
 * Controllers add themselves in Awake under their GameObject name, and the remaining methods look
 * a controller up by that name and forward the call. A later controller with the same name
 * replaces the earlier entry.
 */
using UnityEngine;
using System.Collections.Generic;


public class CameraManager
{

    /// <summary>
    /// The shown code compares against TransparentObstacle only, in CameraCtrl.Awake.
    /// </summary>
    public enum CameraAnimType
    {
        Idel = 0,
        Anim,

        TopFollow,
        Follow,
        TransparentObstacle,
    }

    private static CameraManager m_instance;

    public static CameraManager instance
    {
        get
        {
            if (m_instance == null) { m_instance = new CameraManager(); }
            return m_instance;
        }
    }

    private Dictionary<string, CameraCtrl> cameraDic = new Dictionary<string, CameraCtrl>();
    public int cameraDicCount { get { return cameraDic.Count; } }

    /// <summary>
    /// An unknown name logs an error and returns null. The forwarding methods below call straight
    /// into the result, so an unknown name then throws NullReferenceException.
    /// </summary>
    public CameraCtrl GetCameraCtrl(string _cameraName)
    {
        if (cameraDic.ContainsKey(_cameraName))
        {
            return cameraDic[_cameraName];
        }
        Debug.LogError("Cont find camera from key.   :"+_cameraName);
        return null;
    }

    /// <summary>
    /// 添加激活摄像机控制器
    /// </summary>
    /// <param name="_ctrl"></param>
    public void AddCameraCtrl(CameraCtrl _ctrl)
    {

        if (cameraDic.ContainsKey(_ctrl.gameObject.name))
        {
            cameraDic[_ctrl.gameObject.name] = _ctrl;
        }
        else
        {
            cameraDic.Add(_ctrl.gameObject.name, _ctrl);
        }
    }

    /// <summary>
    /// Unlike the other forwarders, this one skips an unknown name silently, without logging.
    /// </summary>
    public void SetCameraChangeEvent(string _cameraName, System.Action _action)
    {
        if (cameraDic.ContainsKey(_cameraName))
        {
            cameraDic[_cameraName].SetChangeEvent(_action);
        }
    }

    public void CameraFollowStart(string _cameraName, string _functionKey, Transform _target)
    {
        GetCameraCtrl(_cameraName).StartFollow(_functionKey, _target);
    }
    public void SetCameraSize(string _cameraName, string _functionKey, float _value)
    {
        GetCameraCtrl(_cameraName).SetCameraSize(_functionKey, _value);
    }
    public void SetCameraShake(string _cameraName, string _functionKey, float _time, float _strength)
    {
        GetCameraCtrl(_cameraName).SetCameraShake(_functionKey, _time, _strength);
    }
    /// <summary>
    /// Passes a null target, so the controller reuses its last target or, when smoothing, fails
    /// without one unless the function is an AnimateCamera.
    /// </summary>
    public void ChangeCameraFunction(string _cameraName, string _functionKey, bool _smoothTrans)
    {
        GetCameraCtrl(_cameraName).ChangeCameraFunction(_functionKey, null, _smoothTrans);
    }
    public void ChangeCameraFunction(string _cameraName, string _functionKey, Transform _target)
    {
        GetCameraCtrl(_cameraName).ChangeCameraFunction(_functionKey, _target);
    }
    public void ChangeCameraFunction(string _cameraName, string _functionKey, Transform _target,bool _smoothTrans)
    {
        GetCameraCtrl(_cameraName).ChangeCameraFunction(_functionKey, _target, _smoothTrans);
    }



}
