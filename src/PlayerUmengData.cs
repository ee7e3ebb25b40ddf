/*
 * Remembers in PlayerPrefs which one-time events have already been recorded, and keeps four
 * counters for single and team game starts and ends. Event flags are keyed by ID and checked by
 * presence only. Counters read as 0 until first written, and their setters store whatever value
 * they get, so the caller does the counting by reading, adding and writing back.
 */
using IxrilorCustom;
using monster;

public class PlayerUmengData : Singleton<PlayerUmengData>
{
    /// <summary>
    /// 首次添加友盟自定义事件，数据是否存在
    /// </summary>
    /// <param name="id">指对应事件的id</param>
    public bool IsExitUmengDataById(int id)
    {
        // For id 5 the key is UmengData_5. The stored value repeats the id, but only the key's
        // presence is ever checked.
        string _key = "UmengData_" + id;
        if (UnityEngine.PlayerPrefs.HasKey(_key))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 首次添加友盟自定义事件，数据保存
    /// </summary>
    /// <param name="id">指对应事件的id</param>
    public void SetUmengDataById(int id)
    {
        string _key = "UmengData_" + id;
        UnityEngine.PlayerPrefs.SetString(_key, id.ToString());
    }

    /// <summary>
    /// 是否已进行新手引导的保存
    /// </summary>
    public bool IsExitUmengGuidance()
    {
        // The guidance flag has its own key, separate from the per-ID keys. Presence alone means
        // it was saved; the stored "true" is never read.
        if (UnityEngine.PlayerPrefs.HasKey("umengData_guidance"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 保存新手引导值
    /// </summary>
    public void SetUmengGuidance()
    {
        UnityEngine.PlayerPrefs.SetString("umengData_guidance", "true");
    }

    /// <summary>
    /// 单机开启计数
    /// </summary>
    public int StartSingleGameCount
    {
        get 
        {
            // A missing counter is written as 0 on first read, so reading alone creates the key.
            if (!UnityEngine.PlayerPrefs.HasKey("StartSingleGameCount"))
            {
                UnityEngine.PlayerPrefs.SetInt("StartSingleGameCount", 0);
            }
            return UnityEngine.PlayerPrefs.GetInt("StartSingleGameCount");
        }
        set 
        {
            UnityEngine.PlayerPrefs.SetInt("StartSingleGameCount", value);
        }
    }

    /// <summary>
    /// 组队开启计数
    /// </summary>
    public int StartTeamGameCount
    {
        get
        {
            if (!UnityEngine.PlayerPrefs.HasKey("StartTeamGameCount"))
            {
                UnityEngine.PlayerPrefs.SetInt("StartTeamGameCount", 0);
            }
            return UnityEngine.PlayerPrefs.GetInt("StartTeamGameCount");
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt("StartTeamGameCount", value);
        }
    }

    /// <summary>
    /// 单机结束计数
    /// </summary>
    public int EndSingleGameCount
    {
        get
        {
            if (!UnityEngine.PlayerPrefs.HasKey("EndSingleGameCount"))
            {
                UnityEngine.PlayerPrefs.SetInt("EndSingleGameCount", 0);
            }
            return UnityEngine.PlayerPrefs.GetInt("EndSingleGameCount");
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt("EndSingleGameCount", value);
        }
    }

    /// <summary>
    /// 组队结束计数
    /// </summary>
    public int EndTeamGameCount
    {
        get
        {
            if (!UnityEngine.PlayerPrefs.HasKey("EndTeamGameCount"))
            {
                UnityEngine.PlayerPrefs.SetInt("EndTeamGameCount", 0);
            }
            return UnityEngine.PlayerPrefs.GetInt("EndTeamGameCount");
        }
        set
        {
            UnityEngine.PlayerPrefs.SetInt("EndTeamGameCount", value);
        }
    }

}
