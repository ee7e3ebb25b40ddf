/*
 * Drives one camera object. Awake initializes each configured CameraFunctionBase with this
 * transform, indexes it by NameID, and registers the controller with CameraManager under its
 * GameObject name. Each frame, Update runs whichever delegate m_Event holds: either the current
 * function's Update or a smooth transition between two functions. Separately, it runs the
 * TransparentObstacle function when one is configured and a target is known. ChangeCameraFunction
 * calls Stop before installing the new behaviour, which fires and clears the one-shot change
 * callback.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Inspector entry that pairs a function asset with its lookup key; the shown code checks the type
/// only for TransparentObstacle.
/// </summary>
[System.Serializable]
public class CameraInfo
{
    [SerializeField()]
    public CameraFunctionBase Function;
    public CameraManager.CameraAnimType type=CameraManager.CameraAnimType.Follow;
    public string NameID = string.Empty;
}

public class CameraCtrl : MonoBehaviour {

    [HideInInspector]
    public delegate void CameraMoveEvent();
    [HideInInspector]
    public delegate void CameraSceneEvent();

    [Header("相机索引名称,根据此名称查找CameraCtrl")]
    public string CameraName = null;
    [HideInInspector]
    public List<CameraInfo> cameraInfos = new List<CameraInfo>();
    [HideInInspector]
    public Dictionary<string, CameraFunctionBase> cameraAnimInfoDic = new Dictionary<string, CameraFunctionBase>();

    public System.Action changeTypeEvent;
    [HideInInspector]
    public bool isRunning = false;
    /// <summary>
    /// Set in Awake when any entry has type TransparentObstacle. Start then needs a dictionary
    /// entry whose NameID is exactly "TransparentObstacle", or the lookup throws.
    /// </summary>
    private bool openTransparentObstacle = false;
    private CameraSceneEvent transparentObstacleFun;
    private CameraFunctionBase currentFunction;
    /// <summary>
    /// The last non-null target passed to a non-smooth ChangeCameraFunction; later calls that pass
    /// null reuse it.
    /// </summary>
    private Transform currentTargetTrans;

    /// <summary>
    /// Per-frame action run by Update; when it is null the camera does nothing and isRunning reads
    /// false.
    /// </summary>
    private CameraMoveEvent m_Event;


    public CameraFunctionBase CurrentFunction
    {
        get { return currentFunction; }
        set { currentFunction = value; }
    }

    void Awake()
    {
        if (CameraName != string.Empty)
        {
            gameObject.name = CameraName;
        }

        // Every entry needs a non-null Function and a unique NameID; a repeated NameID makes
        // Dictionary.Add throw.
        foreach (CameraInfo animData in cameraInfos)
        {
            animData.Function.Init(transform);

            if (animData.type == CameraManager.CameraAnimType.TransparentObstacle)
            {
                openTransparentObstacle = true;
            }

            cameraAnimInfoDic.Add(animData.NameID, animData.Function);
        }
        CameraManager.instance.AddCameraCtrl(this);
    }

    void Start()
    {
        if (openTransparentObstacle)
        {
            transparentObstacleFun = cameraAnimInfoDic["TransparentObstacle"].Update;
        }
    }

    void Update()
    {
        if (m_Event != null)
        {
            m_Event();
            isRunning = true;
        }
        else
        {
            isRunning = false;
        }

        if (openTransparentObstacle && currentTargetTrans!=null)
        {
            cameraAnimInfoDic["TransparentObstacle"].TargetTrans = currentTargetTrans;
            transparentObstacleFun();
        }
    }

    void LateUpdate()
    {
    }

    public void SetChangeEvent(System.Action _onChangeEvent)
    {
        changeTypeEvent = _onChangeEvent;
    }

    public void SetCameraSize(string _functionKey, float _value)
    {
        // Only CurrentFunction is replaced; m_Event keeps running whatever it ran before.
        CurrentFunction = cameraAnimInfoDic[_functionKey];
        CurrentFunction.SetCameraSize(_value);
    }
    public void SetCameraShake(string _functionKey, float _time, float _strength)
    {
        CurrentFunction = cameraAnimInfoDic[_functionKey];
        CurrentFunction.SetCameraShake(_time, _strength);
    }
    public void StartFollow(string _functionKey, Transform _target)
    {
        if (CurrentFunction != null) { Stop(); }
        CurrentFunction = cameraAnimInfoDic[_functionKey];

        // An AnimateCamera gets a single OnceEvent call and no per-frame delegate.
        if (cameraAnimInfoDic[_functionKey] is AnimateCamera)
        {
            cameraAnimInfoDic[_functionKey].OnceEvent();
        }
        else
        {
            ChangeCameraFunction(_functionKey, _target);
        }
    }

    public void Stop()
    {
        if (CurrentFunction != null)
        {
            CurrentFunction.Stop();
        }

        // The change callback fires on the next Stop and is then cleared, so it runs at most once
        // per SetChangeEvent.
        if (changeTypeEvent != null)
        {
            changeTypeEvent();
            changeTypeEvent = null;
        }
        m_Event = null;
    }

    public void ChangeCameraFunction(string _functionKey, Transform _target, bool _smoothTrans=false)
    {
        Stop();
        if (_smoothTrans)//平滑过渡
        {
            // When the easing finishes, this method is re-entered without smoothing, which
            // installs the new function's Update and records _target as the current target.
            System.Action onComplete = () => 
            { 
                ChangeCameraFunction(_functionKey, _target); 
            };
            // The new function's target is set before easing because its start-pose getters may
            // read it. It takes the given target, else the last known one; with neither, only an
            // AnimateCamera continues, and anything else logs and returns with m_Event left null.
            if (_target != null) 
            { 
                cameraAnimInfoDic[_functionKey].TargetTrans = _target; 
            }
            else if (currentTargetTrans != null)
            {
                cameraAnimInfoDic[_functionKey].TargetTrans = currentTargetTrans;
            }
            else 
            { 
                if (!(cameraAnimInfoDic[_functionKey] is AnimateCamera))
                {
                    Debug.LogError("Cont find camera target transfrom....");
                    return; 
                }
            }

            // CurrentFunction is still the old function here; it performs the easing. A camera with
            // no function yet is eased by the next one, from where it stands.
            m_Event = () => 
            { 
                (CurrentFunction ?? cameraAnimInfoDic[_functionKey]).SmoothTransition(cameraAnimInfoDic[_functionKey], onComplete); 
            };
        }
        else
        {
            // A null _target keeps the previous target, which may itself still be null.
            if (_target != null) { currentTargetTrans = _target; }
            CurrentFunction = cameraAnimInfoDic[_functionKey];
            CurrentFunction.TargetTrans = currentTargetTrans;
            m_Event = CurrentFunction.Update;
        }
    }
}
