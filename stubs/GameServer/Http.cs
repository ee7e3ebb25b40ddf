// Stand-in for the game's server: the HTTP rank pages (season and history ladder) as JSON on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// GET /monster/ladder/getseasonladder and /monster/ladder/gethistoryladder ?account=&amp;name=&amp;page=N:
    /// the characters ordered by season or history honour, pages of 100 from page 0, and the asking
    /// account's own rank (0-based); an account with no character gets code 1. A plain HTTP/1.1 server on a TcpListener.
    /// </summary>
    internal class Http
    {
        private const int PageSize = 100;
        private readonly Server server;
        private readonly TcpListener listener;

        public int Port { get; private set; }

        public Http(Server server, int port)
        {
            this.server = server;
            listener = Server.Listen(port);
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            server.AcceptOn(listener, tcp => ThreadPool.QueueUserWorkItem(_ => Serve(tcp)), "GameServer http");
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve(TcpClient tcp)
        {
            using (tcp)
            {
                try
                {
                    NetworkStream stream = tcp.GetStream();
                    string head = ReadHead(stream);
                    string[] line = head.Split("\r\n")[0].Split(' ');
                    (int status, string body) = line.Length >= 2 && line[0] == "GET" ? Answer(line[1]) : (405, Json(1, "method not allowed", null));
                    byte[] content = Encoding.UTF8.GetBytes(body);
                    string reply = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Error") + "\r\nContent-Type: application/json; charset=utf-8\r\n"
                        + "Content-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(reply));
                    stream.Write(content);
                }
                catch (Exception e)
                {
                    Server.Log("http: " + e.Message);
                }
            }
        }

        /// <summary>The request line and headers (up to the blank line).</summary>
        private static string ReadHead(NetworkStream stream)
        {
            StringBuilder head = new StringBuilder();
            byte[] one = new byte[1];
            while (head.Length < 8192 && stream.Read(one, 0, 1) == 1)
            {
                head.Append((char)one[0]);
                if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
                {
                    break;
                }
            }
            return head.ToString();
        }

        private (int, string) Answer(string target)
        {
            int q = target.IndexOf('?');
            string path = q < 0 ? target : target.Substring(0, q);
            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string pair in (q < 0 ? "" : target.Substring(q + 1)).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                query[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            string kind = path == "/monster/ladder/getseasonladder" ? "season" : path == "/monster/ladder/gethistoryladder" ? "history" : null;
            if (kind == null)
            {
                return (404, Json(1, "not found", null));
            }
            query.TryGetValue("account", out string account);
            query.TryGetValue("page", out string pageText);
            long.TryParse(account, out long accountId);
            int.TryParse(pageText, out int page);
            page = Math.Max(0, page);
            return (200, server.Invoke(() => Ladder(kind, accountId, page)));
        }

        /// <summary>One page of the ladder (code 1 for an account with no character); runs on the server's loop thread.</summary>
        private string Ladder(string kind, long accountId, int page)
        {
            string attr = kind + "honormax";
            List<Account> order = server.Characters.OrderByDescending(a => a.Get(attr)).ThenBy(a => a.Id).ToList();
            int rank = order.FindIndex(a => a.Id == accountId);
            if (rank < 0)
            {
                return Json(1, "no such account", null);
            }
            Dictionary<string, object> value = new Dictionary<string, object>()
            {
                { "res", order.Count },
                { "page", page },
                { "your_" + kind + "_rank", rank },
                { "zrevrange", order.Skip(page * PageSize).Take(PageSize).Select(a => new Dictionary<string, object>() { { "name", a.Name }, { "val", (int)a.Get(attr) } }).ToList() },
            };
            return Json(0, "ok", value);
        }

        private static string Json(int code, string des, object value)
        {
            return JsonSerializer.Serialize(new Dictionary<string, object>() { { "code", code }, { "des", des }, { "value", value } });
        }
    }
}
