using UnityEngine;
using System;
using System.Collections;
#if !UNITY_EDITOR
#endif
using YunvaIM;
using UIFrameWork;
using IxrilorCustom;
using Debug = UnityEngine.Debug;

public class SpeakManager : Singleton<SpeakManager>
{
    private bool stopRecord = true;
    private float recordTime = 0f;
    private int lastIntTime = -1;
    public const int AppID = 1001222;
    private int currIntTime;
    public bool isInVoicePlaying = false;

    public SpeakManager()
    {
        int result = YunVaImSDK.instance.YunVa_Init(0, AppID, Application.persistentDataPath, false, false);
        if (result == 0)
        {
            Debug.Log("Yunva init suscess...");
        }
        else
        {
            Debug.Log("Yunva init faild...");
        }
    }

    public override void OnInit()
    {
        Login(CoreDataManager.instance.CurrentPlayer.ID.ToString(), CoreDataManager.instance.CurrentPlayer.name);
    }
    public void Login(string _userID, string _nickName)
    {
        string str = "{{\"nickname\":\"{0}\",\"uid\":\"{1}\"}}";
        string _loginBusinessData = string.Format(str, _nickName, _userID);

        string[] _sessionKeys = new string[2];
        _sessionKeys[0] = "0x001";
        _sessionKeys[1] = "0x002";
        YunVaImSDK.instance.YunVaOnLogin(_loginBusinessData, "1111", _sessionKeys, 0, delegate (ImThirdLoginResp data)
        {
            if (data.result == 0)
            {
                YunVaImSDK.instance.RecordSetInfoReq(true);
            }
            else
            {
                Debug.Log("Yunva Login faild...");
            }
        });
    }

    public IEnumerator RecordStart()
    {
        if (!stopRecord)
        {
            yield break;
        }
        StartRecord();
        currIntTime = 0;
        lastIntTime = -1;

        AudioListener.volume = 0;

        while (true)
        {
            yield return null;
            if (recordTime > 5 || stopRecord)
            {
                AudioListener.volume = 1;

                RecordStop();
                yield break;
            }

            ShowRecordUI(recordTime);
            recordTime += Time.deltaTime;
        }
    }

    private void ShowRecordUI(float time)
    {
        currIntTime = (int)recordTime;
        if (lastIntTime != currIntTime)
        {
            UIMainGame mainUI = UICenterMasterManager.Instance.GetGameWindowScript<UIMainGame>(WindowID.WindowID_MainGame);
            if (mainUI != null)
            {
                mainUI.NoticeSelfSpeak(5 - currIntTime);
            }
            lastIntTime = currIntTime;
        }
    }
    private void StartRecord()
    {
        Debug.Log("Record Start...");
        stopRecord = false;
        recordTime = 0;
        string strDir = string.Format("{0}/{1}.amr", Application.persistentDataPath, DateTime.Now.ToFileTime());
        YunVaImSDK.instance.RecordStartRequest(strDir, 1, string.Empty);
    }
    public void RecordStop()
    {
        Debug.Log("Record over...");
        if (stopRecord)
        {
            return;
        }
        stopRecord = true;
        if (recordTime >= 5)
        {
            var mainUI = UICenterMasterManager.Instance.GetGameWindowScript<UIMainGame>(WindowID.WindowID_MainGame);
            if (mainUI != null)
            {
                mainUI.HideSelfSpeakNotice();
            }
        }
        else
        {
            var mainUI = UICenterMasterManager.Instance.GetGameWindowScript<UIMainGame>(WindowID.WindowID_MainGame);
            if (mainUI != null)
            {
                mainUI.HideSelfSpeakNotice();
            }
        }
        YunVaImSDK.instance.RecordStopRequest(delegate (ImRecordStopResp stopResp)
        {
        }, delegate (ImUploadFileResp uploadResp)
        {
            CoreDataManager.instance.SendBattleVoiceReq(uploadResp.fileurl);
        }, delegate (ImSpeechStopResp speechResp)
        {
        });

    }

    public void ImRecordVolume(object data)
    {
    }
    public void PlayRecordRequest(long _playID, string _url)
    {
        if (isInVoicePlaying)
        {
            return;
        }
        isInVoicePlaying = true;
        var mainUI = UICenterMasterManager.Instance.GetGameWindowScript<UIMainGame>(WindowID.WindowID_MainGame);
        if (mainUI != null)
        {
            mainUI.NoticeOtherSpeak(_playID);
        }
        string strFileName = DateTime.Now.ToFileTime().ToString();
        YunVaImSDK.instance.RecordStartPlayRequest(string.Empty,  _url, strFileName, null);
    }

    private void LoginResult(ImThirdLoginResp _resultData)
    {
        if (_resultData.result == 0)
        {
            Debug.Log("Yunva Login success..." + _resultData.userId + " :: " + _resultData.nickName);
            YunVaImSDK.instance.RecordSetInfoReq(true);
        }
        else
        {
            Debug.Log("Yunva Login faild...");
        }
    }
}
