/*
 * Fetches two paged leaderboards, season and history, over HTTP and keeps each page's parsed reply
 * in a public list. GetRankInfo fills the URL templates, clears both lists and starts one
 * coroutine per board. Each coroutine requests pages through ConnectOnePageRankInfo. That method
 * parses a reply with LitJson and, when its code is 0, sorts the entries by val and leaves the
 * result in m_seasonRankData or m_historyRankData for the waiting coroutine to collect. The data
 * classes mirror the reply's JSON field names.
 */
using IxrilorCustom;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class RankItem
{
    public string name;
    public int val;
}

public class SeasonRankContent
{
    public int res;
    public int page;
    public int your_season_rank;
    public List<RankItem> zrevrange;
}

public class SeasonRankData
{
    public int code;
    public string des;
    public SeasonRankContent value;
}

public class HistoryRankContent
{
    public int res;
    public int page;
    public int your_history_rank;
    public List<RankItem> zrevrange;
}

public class HistoryRankData
{
    public int code;
    public string des;
    public HistoryRankContent value;
}

public class HttpDataManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until an instance has woken; IsInstance reports that.
    /// </summary>
    public static HttpDataManager Instance;

    public string m_seasonUrlHead = "http://{0}/monster/ladder/getseasonladder?account={1}&name={2}&page=";

    string m_historyUrlHead = "http://{0}/monster/ladder/gethistoryladder?account={1}&name={2}&page=";

    // The templates filled in by SetUrlByIp; the templates themselves stay for the next call.
    string m_seasonUrl;

    string m_historyUrl;

    SeasonRankData m_seasonRankData;

    HistoryRankData m_historyRankData;

    public List<SeasonRankData> seasonRankInfo = new List<SeasonRankData>();

    public List<HistoryRankData> historyRankInfo = new List<HistoryRankData>();

    /// <summary>
    /// Upper bound on the pages requested; at 1, only page 0 is fetched.
    /// </summary>
    int m_needPage = 1;

    /// <summary>
    /// Shared by both board coroutines; each one sets it and passes it on in the same step.
    /// </summary>
    string _url = string.Empty;

    public static bool IsInstance
    {
        get
        {
            return Instance != null;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    public enum ehttpDataType
    {
        seasonRank,
        historyRank,
    }

    /// <summary>
    /// Fills the templates on each call, with the name escaped for the query string.
    /// </summary>
    public void SetUrlByIp(string ip)
    {
        m_seasonUrl = string.Format(m_seasonUrlHead, ip, CoreDataManager.instance.CurrentPlayer.ID, Uri.EscapeDataString(CoreDataManager.instance.CurrentPlayer.name));
        m_historyUrl = string.Format(m_historyUrlHead, ip, CoreDataManager.instance.CurrentPlayer.ID, Uri.EscapeDataString(CoreDataManager.instance.CurrentPlayer.name));
    }

    public void GetRankInfo()
    {
        SetUrlByIp(NetWorkManager.instance.m_defaultIp);
        // The lists are cleared before the coroutines start, so readers see partial lists while
        // pages are still arriving.
        seasonRankInfo.Clear();
        historyRankInfo.Clear();
        StartCoroutine(GetSeasonRankData());
        StartCoroutine(GetHistoryRankData());
    }

    IEnumerator GetSeasonRankData()
    {
        // At most 9 pages, and never more than m_needPage. Fetching stops after a failed request,
        // a reply with no value or list, or a page with fewer than 100 entries, which is taken as
        // the last. For example, pages of 100 and 37 entries give two list items.
        for (int i = 0; i < 9; i++)
        {
            if (i < m_needPage)
            {
                // Reset before each request, so a failed reply or one with a nonzero code leaves
                // null and ends the loop, instead of adding the previous page again.
                m_seasonRankData = null;
                _url = m_seasonUrl + i;
                yield return StartCoroutine(ConnectOnePageRankInfo(_url, ehttpDataType.seasonRank));

                if (m_seasonRankData != null)
                {
                    // The page is added before the end checks, so the short last page is kept.
                    seasonRankInfo.Add(m_seasonRankData);
                    if (m_seasonRankData.value == null || m_seasonRankData.value.zrevrange == null)
                    {
                        break;
                    }
                    else if (m_seasonRankData.value.zrevrange.Count < 100)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        yield return null;
    }

    IEnumerator GetHistoryRankData()
    {
        // Same page rules as GetSeasonRankData, applied to the history board.
        for (int i = 0; i < 9; i++)
        {
            if (i < m_needPage)
            {
                m_historyRankData = null;
                _url = m_historyUrl + i;
                yield return StartCoroutine(ConnectOnePageRankInfo(_url, ehttpDataType.historyRank));

                if (m_historyRankData != null)
                {
                    historyRankInfo.Add(m_historyRankData);
                    if (m_historyRankData.value == null || m_historyRankData.value.zrevrange == null)
                    {
                        break;
                    }
                    else if (m_historyRankData.value.zrevrange.Count < 100)
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
    }

    IEnumerator ConnectOnePageRankInfo(string url, ehttpDataType type)
    {
        WWW _www = new WWW(url);
        yield return _www;
        // Only a nonempty body is parsed; on an error the message is logged and the page yields no
        // data.
        if (_www.error != null)
        {
            IxrilorCustom.Debug.Error(_www.error);
        }
        else if (_www.text != null && _www.text != string.Empty)
        {
            //调取成功！拉取数据成功
            GetHttpData(_www.text, type);
        }
        else
        {
            IxrilorCustom.Debug.Info("_www.text is null or empty");
        }
        _www.Dispose();
    }

    void GetHttpData(string content, ehttpDataType type)
    {
        switch (type)
        {
            case ehttpDataType.historyRank:
                HistoryRankData _historyRankData = JsonMapper.ToObject<HistoryRankData>(content);
                // A nonzero code drops the reply, so the waiting coroutine sees null.
                if (_historyRankData.code == 0)
                {
                    GetHistoryRankSuccess(_historyRankData);
                }
                break;
            case ehttpDataType.seasonRank:
                SeasonRankData _seasonRankData = JsonMapper.ToObject<SeasonRankData>(content);
                if (_seasonRankData.code == 0)
                {
                    GetSeasonRankSuccess(_seasonRankData);
                }
                break;
            default:
                break;
        }
    }

    void GetHistoryRankSuccess(HistoryRankData data)
    {
        if (data.value != null && data.value.zrevrange != null)
        {
            data.value.zrevrange = UIRankSort(data.value.zrevrange);
        }
        m_historyRankData = data;
    }

    void GetSeasonRankSuccess(SeasonRankData data)
    {
        if (data.value != null && data.value.zrevrange != null)
        {
            data.value.zrevrange = UIRankSort(data.value.zrevrange);
        }
        m_seasonRankData = data;
    }

    /// <summary>
    /// Sorts in place into descending val and returns the same list. For each i from the end, an
    /// earlier entry with a smaller val is swapped to i, leaving the minimum of 0..i at i. For
    /// example, vals 1,3,2 become 2,3,1 and then 3,2,1. Entries with equal vals are not swapped.
    /// </summary>
    public List<RankItem> UIRankSort(List<RankItem> info)
    {
        if (info.Count > 0)
        {
            for (int i = info.Count - 1; i >= 0; i--)
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    if (info[i].val > info[j].val)
                    {
                        RankItem item = info[i];
                        info[i] = info[j];
                        info[j] = item;
                    }
                }
            }
        }
        return info;
    }

}
