using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeTransform 
{
    /// <summary>
    /// 是否压后－00：00：00
    /// </summary>
    /// <returns></returns>
    public bool IsOverDay(long date, long time)
    {
        // Moves the earlier time forward in 12-hour steps (43,200,000 ms) until the two are at
        // most 12 hours apart, then compares 12-hour bucket numbers.
        if (Mathf.Abs((float)(date - time)) > 43200000)
        {
            while (Mathf.Abs((float)(date - time)) > 43200000)
            {
                if ((date - time) > 43200000)
                {
                    time += 43200000;
                }
                else
                {
                    date += 43200000;
                }
            }
        }

        // Both fall in the same 12-hour bucket, so they count as the same period.
        if (time / 43200000 == date / 43200000)
        {
            return false;
        }
        else
        {
            return true;
        }

    }


    /// <summary>
    /// 获取时间戳
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public long GetTimeStamp(DateTime dt)
    {
        // 621355968000000000 ticks is the Unix epoch, and 10,000 ticks make one millisecond. The
        // result is UTC milliseconds since 1970.
        return (long)(dt.ToUniversalTime().Ticks - 621355968000000000) / (long)10000;
    }

    /// <summary>
    /// Whole local calendar days from the first time to the second (both UTC milliseconds since
    /// 1970); 0 on the same day.
    /// </summary>
    public int GetDelDays(long from, long to)
    {
        return (ConvertLocalIntDateTime(to).Date - ConvertLocalIntDateTime(from).Date).Days;
    }

    /// <summary>
    /// Local date and time of UTC milliseconds since 1970.
    /// </summary>
    public DateTime ConvertLocalIntDateTime(long time)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(time).ToLocalTime();
    }
}
