// Part of the stand-in for the Unity engine: WWW over real HTTP (HttpClient, on a background task) and Ping (never answers).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private volatile bool m_done;
        private byte[] m_bytes = new byte[0];
        private string m_error;

        public WWW(string url) : this(url, (byte[])null) { }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Task.Run(() => Fetch(postData));
        }

        private async Task Fetch(byte[] postData)
        {
            try
            {
                using (HttpResponseMessage r = postData == null
                    ? await s_client.GetAsync(url).ConfigureAwait(false)
                    : await s_client.PostAsync(url, new ByteArrayContent(postData)).ConfigureAwait(false))
                {
                    m_bytes = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!r.IsSuccessStatusCode)
                        m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_error = e.InnerException?.Message ?? e.Message;
            }
            m_done = true;
        }

        public string url { get; }
        public bool isDone => m_done;
        public string error => m_done ? m_error : null;
        public string text => m_done ? Encoding.UTF8.GetString(m_bytes) : "";
        public override bool keepWaiting => !m_done;

        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity's WWW, whose Dispose aborts a download
        /// still running.
        /// </summary>
        public void Dispose() { }
    }

    public sealed class Ping
    {
        public Ping(string address) { ip = address; }

        public string ip { get; }
        /// <summary>
        /// Always false in this stub, unlike Unity, where a Ping finishes and reports its time.
        /// </summary>
        public bool isDone => false;
        public int time => -1;

        public void DestroyPing() { }
    }
}
