/*
 * Stores the player's settings in PlayerPrefs: movement control type, music and sound switches,
 * language, and whether team mode is unlocked. Each getter writes its default when the key is
 * missing, so the first read also persists it; setters overwrite the key at once. Booleans are
 * kept as 0 or 1, and enums as their int value.
 */
using IxrilorCustom;
using monster;
using System;
using UnityEngine;

public class PersonalSettingData :Singleton<PersonalSettingData>
{
    #region Properties

    /// <summary>
    /// 保存玩家的控制类型
    /// </summary>
    public eCtrlType MoveCtrlType
    {
        get
        {
            if (!PlayerPrefs.HasKey("MoveCtrlType"))
            {
                PlayerPrefs.SetInt("MoveCtrlType", (int)eCtrlType.fixedType);
            }
            // The stored int is cast without a range check, so a value not defined in eCtrlType
            // comes back as an undefined member.
            return (eCtrlType)PlayerPrefs.GetInt("MoveCtrlType");
        }
        set
        {
            PlayerPrefs.SetInt("MoveCtrlType", (int)value);
        }
    }

    /// <summary>
    /// 是否开启背景音乐
    /// </summary>
    public bool isPlayBgm
    {
        get
        {
            if (!PlayerPrefs.HasKey("isPlayBgm"))
            {
                PlayerPrefs.SetInt("isPlayBgm", Convert.ToInt32(true));
            }
            return Convert.ToBoolean(PlayerPrefs.GetInt("isPlayBgm"));
        }
        set
        {
            PlayerPrefs.SetInt("isPlayBgm",Convert.ToInt32(value));
        }
    }

    /// <summary>
    /// 是否开启音乐音效
    /// </summary>
    public bool isPlaySound
    {
        get
        {
            if (!PlayerPrefs.HasKey("isPlaySound"))
            {
                PlayerPrefs.SetInt("isPlaySound", Convert.ToInt32(true));
            }
            return Convert.ToBoolean(PlayerPrefs.GetInt("isPlaySound"));
        }
        set
        {
            PlayerPrefs.SetInt("isPlaySound",Convert.ToInt32( value));
        }
    }

    /// <summary>
    /// 语言类型
    /// </summary>
    public LanguageType language
    {
        get 
        {
            if (!PlayerPrefs.HasKey("language"))
            {
                // Defaults to CN until a language is set.
                PlayerPrefs.SetInt("language", (int)LanguageType.CN);
            }
            return (LanguageType)PlayerPrefs.GetInt("language");
        }
        set
        {
            PlayerPrefs.SetInt("language",(int)value);
        }
    }

    /// <summary>
    /// 组队模式解除锁定后，通知Client
    /// </summary>
    public bool  IsTeamUnlock
    {
        get
        {
            if (!PlayerPrefs.HasKey("IsTeamUnlock"))
            {
                // Team mode starts locked; this is the only setting here whose default is false.
                PlayerPrefs.SetInt("IsTeamUnlock", Convert.ToInt32(false));
            }
            return Convert.ToBoolean(PlayerPrefs.GetInt("IsTeamUnlock"));
        }
        set {
            PlayerPrefs.SetInt("IsTeamUnlock",Convert.ToInt32(value));
        }
    }

    #endregion
}
