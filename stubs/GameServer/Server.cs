// Stand-in for the game's server: the load balancer, the gate (accounts, menus, match rooms) and the
// HTTP rank pages, all on 127.0.0.1. Every reply is computed from the request, the in-memory
// accounts and the same data tables the client reads.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using monster;
using ProtoBuf;
using tframework;

namespace GameServer
{
    /// <summary>
    /// One TCP connection. Frames are written by the loop thread only and read by the link's own
    /// reader thread, which posts each one to the loop.
    /// </summary>
    internal class Link
    {
        private readonly TcpClient tcp;
        private readonly NetworkStream stream;

        /// <summary>The account logged in on this link; null on the balancer and before login.</summary>
        public Account Account;

        public bool IsOpen { get; private set; } = true;

        public Link(TcpClient tcp)
        {
            this.tcp = tcp;
            tcp.NoDelay = true;
            stream = tcp.GetStream();
        }

        /// <summary>
        /// Writes one frame: [int16 size incl. the 4-byte header][int16 id], little-endian, then
        /// the protobuf-net body. A body too large for the int16 size is logged and not sent.
        /// </summary>
        public void Send(int id, IExtensible msg)
        {
            if (!IsOpen)
            {
                return;
            }
            MemoryStream body = new MemoryStream();
            Serializer.Serialize(body, msg);
            int size = (int)body.Length + 4;
            if (size > short.MaxValue)
            {
                Server.Log("frame " + id + " too large (" + size + " bytes), not sent");
                return;
            }
            byte[] frame = new byte[size];
            frame[0] = (byte)size;
            frame[1] = (byte)(size >> 8);
            frame[2] = (byte)id;
            frame[3] = (byte)(id >> 8);
            body.Position = 0;
            body.Read(frame, 4, size - 4);
            try
            {
                stream.Write(frame, 0, size);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
                Close();
            }
        }

        public void Close()
        {
            IsOpen = false;
            tcp.Close();
        }

        /// <summary>Reads frames until the peer closes; gives (id, body) to onFrame.</summary>
        public void ReadFrames(Action<int, byte[]> onFrame)
        {
            byte[] head = new byte[4];
            try
            {
                while (ReadExact(head))
                {
                    int size = (short)(head[0] | head[1] << 8);
                    int id = (short)(head[2] | head[3] << 8);
                    if (size < 4)
                    {
                        break;
                    }
                    byte[] body = new byte[size - 4];
                    if (!ReadExact(body))
                    {
                        break;
                    }
                    onFrame(id, body);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
            }
        }

        private bool ReadExact(byte[] buffer)
        {
            int done = 0;
            while (done < buffer.Length)
            {
                int n = stream.Read(buffer, done, buffer.Length - done);
                if (n <= 0)
                {
                    return false;
                }
                done += n;
            }
            return true;
        }
    }

    /// <summary>
    /// The server. All state is touched on one loop thread: network readers, the HTTP listener and
    /// the console post work to it, and it runs the timers every 100 ms.
    /// </summary>
    public partial class Server
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Dictionary<int, Action<Link, MemoryStream>> handlers = new Dictionary<int, Action<Link, MemoryStream>>();
        private readonly List<Link> links = new List<Link>();
        private readonly List<(long due, Action act)> timers = new List<(long, Action)>();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly Random random = new Random();
        private TcpListener balancer;
        private TcpListener gate;
        private Http http;
        private Thread loop;
        private volatile bool stopping;

        public int BalancerPort { get; private set; }
        public int GatePort { get; private set; }
        public int HttpPort { get; private set; }

        /// <summary>
        /// Loads the tables, opens the balancer, gate and HTTP ports on 127.0.0.1 (0 picks a free
        /// port; the chosen ones are in BalancerPort, GatePort and HttpPort) and starts the loop.
        /// </summary>
        public static Server Start(int balancerPort = 9000, int gatePort = 9001, int httpPort = 80)
        {
            Server server = new Server();
            server.LoadTables();
            server.RegisterLogin();
            server.RegisterMenus();
            server.RegisterMatch();
            server.gate = Listen(gatePort);
            server.GatePort = ((IPEndPoint)server.gate.LocalEndpoint).Port;
            server.balancer = Listen(balancerPort);
            server.BalancerPort = ((IPEndPoint)server.balancer.LocalEndpoint).Port;
            server.http = new Http(server, httpPort);
            server.HttpPort = server.http.Port;
            server.loop = new Thread(server.Run) { IsBackground = true, Name = "GameServer" };
            server.loop.Start();
            server.AcceptOn(server.balancer, server.OnBalancerLink);
            server.AcceptOn(server.gate, server.OnGateLink);
            Log("balancer 127.0.0.1:" + server.BalancerPort + ", gate :" + server.GatePort + ", http :" + server.HttpPort);
            return server;
        }

        /// <summary>Closes the ports and every link and ends the loop.</summary>
        public void Stop()
        {
            if (stopping)
            {
                return;
            }
            Invoke(CloseLinks);
            stopping = true;
            balancer.Stop();
            gate.Stop();
            http.Stop();
            loop.Join();
        }

        /// <summary>Closes every client's link; accounts and matches stay (a rapid login finds them).</summary>
        public void DropClients()
        {
            Invoke(CloseLinks);
        }

        /// <summary>Ends every running match now, with its settlement (the scene's time cut short).</summary>
        public void EndMatches()
        {
            Invoke(() =>
            {
                foreach (Match match in matches.ToArray())
                {
                    match.Settle();
                }
            });
        }

        private void CloseLinks()
        {
            foreach (Link link in links.ToArray())
            {
                link.Close();
            }
        }

        internal void Invoke(Action act)
        {
            Invoke(() =>
            {
                act();
                return 0;
            });
        }

        /// <summary>Runs f on the loop thread and returns its result.</summary>
        internal T Invoke<T>(Func<T> f)
        {
            if (Thread.CurrentThread == loop)
            {
                return f();
            }
            T result = default(T);
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try
                    {
                        result = f();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    done.Set();
                });
                if (!done.Wait(10000))
                {
                    throw new TimeoutException("the server loop did not answer");
                }
            }
            if (error != null)
            {
                throw error;
            }
            return result;
        }

        internal static void Log(string text)
        {
            Console.WriteLine("[server] " + text);
        }

        /// <summary>Milliseconds of the loop clock, for timers.</summary>
        internal long Now
        {
            get { return clock.ElapsedMilliseconds; }
        }

        /// <summary>Wall time in ms since the Unix epoch (UTC), as the client's ticks.</summary>
        internal static long UnixMs
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }
        }

        /// <summary>Runs act on the loop after delayMs.</summary>
        internal void After(long delayMs, Action act)
        {
            timers.Add((Now + Math.Max(0, delayMs), act));
        }

        internal int Roll(int min, int maxExclusive)
        {
            return maxExclusive <= min ? min : random.Next(min, maxExclusive);
        }

        internal static TcpListener Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            return listener;
        }

        /// <summary>Each client accepted on the listener becomes a Link, handed to onLink on the loop.</summary>
        private void AcceptOn(TcpListener listener, Action<Link> onLink)
        {
            AcceptOn(listener, tcp =>
            {
                Link link = new Link(tcp);
                queue.Add(() => onLink(link));
            }, null);
        }

        /// <summary>
        /// A background thread with that name (null: none) gives each client accepted on the listener
        /// to onClient, until the server stops or the listener is closed.
        /// </summary>
        internal void AcceptOn(TcpListener listener, Action<TcpClient> onClient, string name)
        {
            Thread accept = new Thread(() =>
            {
                while (!stopping)
                {
                    TcpClient tcp;
                    try
                    {
                        tcp = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    onClient(tcp);
                }
            }) { IsBackground = true, Name = name };
            accept.Start();
        }

        /// <summary>Starts the link's reader: frames go to handle on the loop, then closed.</summary>
        private void StartReader(Link link, Action<Link, int, byte[]> handle)
        {
            links.Add(link);
            Thread reader = new Thread(() =>
            {
                link.ReadFrames((id, body) => queue.Add(() => handle(link, id, body)));
                queue.Add(() => OnClosed(link));
            }) { IsBackground = true };
            reader.Start();
        }

        /// <summary>The balancer pushes the gate address at once; the client then closes the link.</summary>
        private void OnBalancerLink(Link link)
        {
            StartReader(link, (l, id, body) => { });
            oSFPID_GATE_INFO_PUSH push = new oSFPID_GATE_INFO_PUSH();
            push.info = new() { ip = "127.0.0.1", port = GatePort };
            link.Send((int)SFPID.SFPID_GATE_INFO_PUSH, push);
        }

        private void OnGateLink(Link link)
        {
            StartReader(link, Dispatch);
        }

        private void OnClosed(Link link)
        {
            link.Close();
            links.Remove(link);
            if (link.Account != null && link.Account.Link == link)
            {
                link.Account.Link = null;
            }
        }

        private void Dispatch(Link link, int id, byte[] body)
        {
            if (!link.IsOpen)
            {
                return;
            }
            if (!handlers.TryGetValue(id, out Action<Link, MemoryStream> handler))
            {
                Log("no handler for message " + id);
                return;
            }
            handler(link, new MemoryStream(body));
        }

        /// <summary>Registers a handler that runs before login (framework ids).</summary>
        private void OnLink<T>(int id, Action<Link, T> handler)
        {
            handlers[id] = (link, ms) => handler(link, Serializer.Deserialize<T>(ms));
        }

        /// <summary>Registers a handler for an account that has a character; others are ignored.</summary>
        private void On<T>(ClientProtoID id, Action<Account, T> handler)
        {
            handlers[(int)id] = (link, ms) =>
            {
                T msg = Serializer.Deserialize<T>(ms);
                if (link.Account != null && link.Account.HasCharacter)
                {
                    handler(link.Account, msg);
                }
            };
        }

        private void Run()
        {
            long nextTick = 0;
            while (!stopping || queue.Count > 0)
            {
                if (queue.TryTake(out Action act, 20))
                {
                    Guard(act);
                }
                if (Now >= nextTick)
                {
                    nextTick = Now + 100;
                    Guard(Tick);
                }
            }
        }

        private static void Guard(Action act)
        {
            try
            {
                act();
            }
            catch (Exception e)
            {
                Log("error: " + e);
            }
        }

        /// <summary>Runs due timers, ends matches whose time is up and starts a new day at midnight.</summary>
        private void Tick()
        {
            long now = Now;
            List<(long due, Action act)> due = timers.FindAll(t => t.due <= now);
            timers.RemoveAll(t => t.due <= now);
            foreach ((long _, Action act) in due)
            {
                Guard(act);
            }
            foreach (Match match in matches.ToArray())
            {
                if (now >= match.EndAt)
                {
                    match.Settle();
                }
            }
            CheckNewDay();
        }

        private void RegisterLogin()
        {
            OnLink<oCFPID_LOGIN_REQ>((int)CFPID.CFPID_LOGIN_REQ, OnLogin);
            OnLink<oCFPID_RAPID_LOGIN_REQ>((int)CFPID.CFPID_RAPID_LOGIN_REQ, OnRapidLogin);
            OnLink<oCFPID_TICK_SYNC_REQ>((int)CFPID.CFPID_TICK_SYNC_REQ, (link, req) =>
            {
                oSFPID_TICK_SYNC_AWS aws = new oSFPID_TICK_SYNC_AWS();
                aws.sync = new oTickSync() { client_tick = req.sync != null ? req.sync.client_tick : 0, server_tick = UnixMs };
                link.Send((int)SFPID.SFPID_TICK_SYNC_AWS, aws);
            });
            OnLink<oCLIENT_MSG_CREATE_PLAYER_REQ>((int)ClientProtoID.CLIENT_MSG_CREATE_PLAYER_REQ, OnCreatePlayer);
        }

        /// <summary>
        /// Login by device id: the token reply, then the character push (a new device gets "no
        /// character") with the card, skin, mail and task lists. A fresh login leaves any match.
        /// </summary>
        private void OnLogin(Link link, oCFPID_LOGIN_REQ req)
        {
            if (string.IsNullOrEmpty(req.guid))
            {
                link.Close();
                return;
            }
            if (!accounts.TryGetValue(req.guid, out Account account))
            {
                account = new Account(req.guid);
                accounts.Add(req.guid, account);
            }
            account.Match?.Leave(account);
            LogIn(link, account);
            Log("login " + req.guid + (account.HasCharacter ? " as " + account.Name : " (no character)"));
        }

        /// <summary>
        /// Login again by the token of an earlier login (after a dropped link): the same account,
        /// and for a player still in a match, the match state again. An unknown token is closed.
        /// </summary>
        private void OnRapidLogin(Link link, oCFPID_RAPID_LOGIN_REQ req)
        {
            Account account = accounts.Values.FirstOrDefault(a => a.Token != null && a.Token == req.rapidtoken);
            if (account == null)
            {
                link.Close();
                return;
            }
            LogIn(link, account);
            account.Match?.SendState(account);
            Log("rapid login of " + account.Device + (account.Match != null ? " back into match " + account.Match.Id : ""));
        }

        private void LogIn(Link link, Account account)
        {
            Bind(link, account);
            oSFPID_LOGIN_AWS aws = new oSFPID_LOGIN_AWS();
            aws.rapidtoken = account.Token;
            link.Send((int)SFPID.SFPID_LOGIN_AWS, aws);
            SendCharacter(account);
        }

        private void Bind(Link link, Account account)
        {
            if (account.Link != null && account.Link != link)
            {
                // One session per account: the older link is closed.
                account.Link.Account = null;
                account.Link.Close();
            }
            link.Account = account;
            account.Link = link;
            account.Token = Guid.NewGuid().ToString("N");
            account.Set("attr_last_login_time", UnixMs);
        }
    }
}
