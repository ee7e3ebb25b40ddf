// Stand-in for the YunVa IM voice SDK (YunVaImSDK and its reply types): recordings are files of 100 bytes per second, "uploads" are copies in a local store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using UnityEngine.StandIn;

namespace YunvaIM
{
    public enum CmdChannel { IM_LOGIN = 1, IM_TOOLS }

    public class ImThirdLoginResp
    {
        public int result;
        public string msg;
        public uint userId;
        public string nickName;
    }

    public class ImRecordStopResp
    {
        /// <summary>Recorded length in milliseconds.</summary>
        public uint time;
    }

    public class ImUploadFileResp
    {
        public int result;
        public string msg;
        public string fileurl;
    }

    public class ImSpeechStopResp
    {
        public int result;
        public string msg;
        public string text;
    }

    public class ImRecordFinishPlayResp
    {
        public int result;
    }

    public class YunVaImSDK
    {
        public const int BytesPerSecond = 100;
        private const string UrlPrefix = "yunva://voice/";

        public static readonly YunVaImSDK instance = new YunVaImSDK();

        private readonly Dictionary<string, uint> m_UserIds = new Dictionary<string, uint>();
        /// <summary>Callbacks waiting for Host.Tick: seconds left, then the call.</summary>
        private readonly List<KeyValuePair<float, Action>> m_Pending = new List<KeyValuePair<float, Action>>();
        private string m_DataPath;
        private bool m_LoggedIn;
        private string m_RecordPath;
        private float m_RecordStart;

        private YunVaImSDK()
        {
            Host.Tick += Tick;
            Host.Resetting += () => { m_Pending.Clear(); m_RecordPath = null; };
        }

        /// <summary>Folder standing in for the voice service's file store.</summary>
        private string Store { get { return Path.Combine(m_DataPath, "yunva"); } }

        /// <summary>0 when the data folder is usable.</summary>
        public int YunVa_Init(int context, int appid, string path, bool isTest, bool oversea)
        {
            if (string.IsNullOrEmpty(path))
                return -1;
            Directory.CreateDirectory(path);
            m_DataPath = path;
            return 0;
        }

        /// <summary>Logs in with tt = {"nickname":..,"uid":..}; each uid gets one YunVa user id.</summary>
        public void YunVaOnLogin(string tt, string gameServerID, string[] wildCard, int readStatus, Action<ImThirdLoginResp> response)
        {
            ImThirdLoginResp resp = new ImThirdLoginResp();
            try
            {
                if (m_DataPath == null)
                    throw new InvalidOperationException("not initialised");
                using (JsonDocument doc = JsonDocument.Parse(tt))
                {
                    string uid = doc.RootElement.GetProperty("uid").GetString();
                    uint id;
                    if (!m_UserIds.TryGetValue(uid, out id))
                        m_UserIds[uid] = id = (uint)m_UserIds.Count + 1;
                    resp.userId = id;
                    resp.nickName = doc.RootElement.GetProperty("nickname").GetString();
                }
                m_LoggedIn = true;
            }
            catch (Exception e) when (e is InvalidOperationException || e is JsonException || e is KeyNotFoundException)
            {
                resp.result = 1;
                resp.msg = e.Message;
            }
            Later(0f, () => { if (response != null) response(resp); });
        }

        /// <summary>Switches volume reports while recording; this device reports none, so there is nothing to switch.</summary>
        public void RecordSetInfoReq(bool isOpenVolume)
        {
        }

        /// <summary>Starts recording into filePath at Time.time; false before login or while recording.</summary>
        public bool RecordStartRequest(string filePath, int speech, string ext)
        {
            if (!m_LoggedIn || m_RecordPath != null || string.IsNullOrEmpty(filePath))
                return false;
            m_RecordPath = filePath;
            m_RecordStart = Time.time;
            return true;
        }

        /// <summary>
        /// Ends the recording: writes the file (100 bytes per recorded second), copies it to the store, and on the next tick
        /// reports the stop, the upload (url "yunva://voice/&lt;file name&gt;") and the speech result (there is no recogniser).
        /// </summary>
        public void RecordStopRequest(Action<ImRecordStopResp> recordResponse, Action<ImUploadFileResp> uploadResponse, Action<ImSpeechStopResp> speechResponse)
        {
            if (m_RecordPath == null)
                return;
            string path = m_RecordPath;
            m_RecordPath = null;
            float seconds = Math.Max(0f, Time.time - m_RecordStart);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllBytes(path, new byte[(int)Math.Round(seconds * BytesPerSecond)]);
            Directory.CreateDirectory(Store);
            string name = Path.GetFileName(path);
            File.Copy(path, Path.Combine(Store, name), true);
            ImRecordStopResp stop = new ImRecordStopResp { time = (uint)Math.Round(seconds * 1000) };
            ImUploadFileResp upload = new ImUploadFileResp { fileurl = UrlPrefix + name };
            ImSpeechStopResp speech = new ImSpeechStopResp { result = 1, msg = "no speech recognition", text = string.Empty };
            Later(0f, () =>
            {
                if (recordResponse != null) recordResponse(stop);
                if (uploadResponse != null) uploadResponse(upload);
                if (speechResponse != null) speechResponse(speech);
            });
        }

        /// <summary>
        /// Plays filePath, or when empty the stored file of url; calls back when its length (bytes / 100 seconds) has passed,
        /// or on the next tick with result 1 when there is no such recording.
        /// </summary>
        public void RecordStartPlayRequest(string filePath, string url, string ext, Action<ImRecordFinishPlayResp> response)
        {
            string path = filePath;
            if (string.IsNullOrEmpty(path) && url != null && url.StartsWith(UrlPrefix) && m_DataPath != null)
                path = Path.Combine(Store, Path.GetFileName(url.Substring(UrlPrefix.Length)));
            ImRecordFinishPlayResp done = new ImRecordFinishPlayResp();
            float seconds = 0f;
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
                seconds = new FileInfo(path).Length / (float)BytesPerSecond;
            else
                done.result = 1;
            Later(seconds, () => { if (response != null) response(done); });
        }

        private void Later(float seconds, Action call)
        {
            m_Pending.Add(new KeyValuePair<float, Action>(seconds, call));
        }

        private void Tick()
        {
            float dt = Time.deltaTime;
            List<Action> due = new List<Action>();
            for (int i = 0; i < m_Pending.Count; i++)
            {
                float left = m_Pending[i].Key - dt;
                if (left <= 0f)
                    due.Add(m_Pending[i].Value);
                m_Pending[i] = new KeyValuePair<float, Action>(left, m_Pending[i].Value);
            }
            m_Pending.RemoveAll(p => p.Key <= 0f);
            foreach (Action call in due)
                call();
        }
    }
}
