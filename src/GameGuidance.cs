/*
 * Keeps two tutorial flags, one per mode, in PlayerPrefs as 0 or 1. A missing key is written as
 * true on first read, so both tutorials count as pending until something sets them false.
 */
using IxrilorCustom;
using monster;
using System;
using UnityEngine;

public class GameGuidance : Singleton<GameGuidance>
{
    #region Properties
    public bool SingleModTeaching
    {
        get
        {
            if (!PlayerPrefs.HasKey("SingleModTeaching"))
            {
                PlayerPrefs.SetInt("SingleModTeaching",Convert.ToInt32(true));
            }
            // Convert.ToBoolean maps any nonzero stored int to true.
            return Convert.ToBoolean(PlayerPrefs.GetInt("SingleModTeaching"));
        }
        set
        {
            PlayerPrefs.SetInt("SingleModTeaching",Convert.ToInt32(value));
        }
    }

    public bool TeamModTeaching
    {
        get
        {
            if (!PlayerPrefs.HasKey("TeamModTeaching"))
            {
                PlayerPrefs.SetInt("TeamModTeaching", Convert.ToInt32(true));
            }
            return Convert.ToBoolean(PlayerPrefs.GetInt("TeamModTeaching"));
        }
        set
        {
            PlayerPrefs.SetInt("TeamModTeaching", Convert.ToInt32(value));
        }
    }
    #endregion

    public void ShowSingleModTeaching()
    {
    }

    public void ShowTeamModTeaching()
    {
    }
}
