/*
 * Runs the game's client network code against a raw loopback TCP peer that each test drives byte
 * by byte. Net builds the manager objects, connects, accepts on the peer and steps frames until
 * the connected event fires. StepUntil advances Host by real elapsed time, because socket work and
 * the peer run on other threads. The constructor and Dispose reset Host, so each test starts with
 * fresh objects and a new temporary data path. Peer writes frames as a 4-byte little-endian header
 * plus a protobuf body, and reads the client's frames back as ids.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using monster;
using ProtoBuf;
using tframework;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// The network layer: the frame reader against a raw socket peer, and the dispatch rules.
/// </summary>
public class NetworkTests : IDisposable
{
    public NetworkTests()
    {
        Host.Reset();
        Host.DataPath = Directory.CreateTempSubdirectory("network").FullName;
    }

    public void Dispose()
    {
        // Runs before Host.Reset so that the manager still exists when its link is closed.
        CloseLink();
        Host.Reset();
    }

    /// <summary>
    /// Frames at the real time that passed (the peer answers on its own threads) until done holds
    /// or the seconds are over.
    /// </summary>
    static bool StepUntil(Func<bool> done, double seconds = 20)
    {
        Stopwatch clock = Stopwatch.StartNew();
        double last = 0;
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            double now = clock.Elapsed.TotalSeconds;
            // Each step gets the real time since the previous one, so timers in the code under
            // test move at wall-clock speed.
            Host.Step((float)(now - last));
            last = now;
            Thread.Yield();
        }
        // Checks once more after the loop, so a condition that came true in the last step still
        // counts after the time runs out.
        return done();
    }

    /// <summary>Closes the current link; once its manager is gone the link raises nothing.</summary>
    static void CloseLink()
    {
        if (NetWorkManager.instance != null)
        {
            NetWorkManager.instance.DisConnected();
        }
    }

    /// <summary>The game's network objects without the start: the link and the handlers.</summary>
    static NetWorkManager Net(Peer peer)
    {
        GameObject go = new GameObject("Net");
        go.AddComponent<CoreDataManager>();
        NetWorkManager net = go.AddComponent<NetWorkManager>();
        net.ip = "127.0.0.1";
        net.port = peer.Port;
        bool up = false;
        // Set before Connect so the connected event cannot fire before anything listens for it.
        net.OnEvtConnected = () => up = true;
        net.Connect();
        // The listener was started in Peer's constructor, so the client's connection is queued and
        // Accept only blocks until it arrives.
        peer.Accept();
        Assert.True(StepUntil(() => up));
        return net;
    }

    [Fact]
    public void PartialFrameWaitsAndTwoFramesInOneReadBothArrive()
    {
        using (Peer peer = new Peer())
        {
            Net(peer);
            CoreDataManager data = CoreDataManager.instance;
            byte[] login = Peer.Frame((int)SFPID.SFPID_LOGIN_AWS, new oSFPID_LOGIN_AWS() { rapidtoken = "token" });
            byte[] tick = Peer.Frame((int)SFPID.SFPID_TICK_SYNC_AWS, new oSFPID_TICK_SYNC_AWS()
            {
                sync = new oTickSync() { client_tick = data.GetLocalTick(), server_tick = data.GetLocalTick() - 60000 }
            });

            // Holds back the last two bytes of the login frame, so the client has an incomplete
            // frame in its buffer.
            peer.Write(login, 0, login.Length - 2);
            StepUntil(() => data.Login_Aws != null, 0.3);
            // A short window: the incomplete frame must not be dispatched.
            Assert.Null(data.Login_Aws);

            // The two missing bytes and the whole tick frame go in one send, so a single read can
            // end one frame and carry a complete second one.
            byte[] rest = new byte[2 + tick.Length];
            Array.Copy(login, login.Length - 2, rest, 0, 2);
            tick.CopyTo(rest, 2);
            peer.Write(rest, 0, rest.Length);
            Assert.True(StepUntil(() => data.Login_Aws != null && data.GetServerTickDiff() != 0));
            Assert.Equal("token", data.Login_Aws.rapidtoken);
            // The server tick was set 60000 below the client tick, so the difference should be
            // near 60000; the range allows for the tick moving between reads.
            Assert.InRange(data.GetServerTickDiff(), 59000, 61000);
        }
    }

    [Fact]
    public void FrameSizeUnderFourClosesTheLink()
    {
        using (Peer peer = new Peer())
        {
            NetWorkManager net = Net(peer);
            bool down = false;
            net.OnEvtDisconnect = () => down = true;
            // The header claims size 3, which is smaller than the 4-byte header itself, followed
            // by id 2 and one stray byte.
            peer.Write(new byte[] { 3, 0, 2, 0, 0 }, 0, 5);
            Assert.True(StepUntil(() => down));
            Assert.True(peer.ClosedByClient());
        }
    }

    [Fact]
    public void RequestAwaitingItsAnswerIsRefusedUntilTheAnswerComes()
    {
        using (Peer peer = new Peer())
        {
            Net(peer);
            CoreDataManager data = CoreDataManager.instance;
            data.SendLoginMsg();
            data.SendLoginMsg();
            data.SendHeartBeatReq();
            // Exactly two frames are read: had the repeated login gone out, the second id would be
            // a login instead of the tick sync.
            Assert.Equal(new[] { (int)CFPID.CFPID_LOGIN_REQ, (int)CFPID.CFPID_TICK_SYNC_REQ }, peer.ReadIds(2));

            // The character info answers the login, so a new login goes out.
            peer.Write(Peer.Frame((int)ServerProtoID.SERVER_MSG_CHARACTER_INFO_PUSH, new oSERVER_MSG_CHARACTER_INFO_PUSH()
            {
                code = (int)CharacterInfoErrorCode.CHA_INFO_NO_CHA
            }));
            Assert.True(StepUntil(() => data.isNewPlayer));
            data.SendLoginMsg();
            Assert.Equal(new[] { (int)CFPID.CFPID_LOGIN_REQ }, peer.ReadIds(1));
        }
    }

    [Fact]
    public void OneShotCallbackRunsOnceAfterTheHandlerAndItsFaultStopsNoFrame()
    {
        using (Peer peer = new Peer())
        {
            Net(peer);
            CoreDataManager data = CoreDataManager.instance;
            int calls = 0;
            IExtensible seen = null, handled = null;
            // The final true registers the callback as one-shot.
            MessageHandlerManager.Instance.AddMsgCallBack((int)SFPID.SFPID_LOGIN_AWS, msg =>
            {
                calls++;
                seen = msg;
                handled = data.Login_Aws;
                // Throws so the test can show that a faulty callback does not stop the next frame
                // from being handled.
                throw new InvalidOperationException("a faulty callback");
            }, true);
            peer.Write(Peer.Frame((int)SFPID.SFPID_LOGIN_AWS, new oSFPID_LOGIN_AWS() { rapidtoken = "a" }));
            peer.Write(Peer.Frame((int)SFPID.SFPID_LOGIN_AWS, new oSFPID_LOGIN_AWS() { rapidtoken = "b" }));
            Assert.True(StepUntil(() => data.Login_Aws != null && data.Login_Aws.rapidtoken == "b"));
            Assert.Equal(1, calls);
            Assert.Equal("a", ((oSFPID_LOGIN_AWS)seen).rapidtoken);
            // The handler has already stored the message when the callback runs, so both refer to
            // the same object.
            Assert.Same(seen, handled);
        }
    }

    [Fact]
    public void RetryThatNeverSucceedsEndsInItsFallback()
    {
        // No peer is needed here; the retry checks only need the manager to exist.
        new GameObject("Net").AddComponent<NetWorkManager>();
        MessageHandlerManager manager = MessageHandlerManager.Instance;
        int tries = 0, fallbacks = 0, lateTries = 0, lateFallbacks = 0;
        MsgEventCheck never = new MsgEventCheck(() => tries++, () => fallbacks++);
        MsgEventCheck late = new MsgEventCheck(() =>
        {
            // Succeeds on its third try.
            if (++lateTries == 3)
            {
                // Marks this check as successful on its third try, which must stop its retries
                // before any fallback runs.
                manager.EventCheckResult = true;
            }
        }, () => lateFallbacks++);
        manager.MsgEventCheck.Add(never);
        manager.MsgEventCheck.Add(late);

        // Also stops if tries pass maxCheckTime, so a missing fallback makes the test fail instead
        // of wait.
        Assert.True(StepUntil(() => fallbacks > 0 || tries > manager.maxCheckTime));
        Assert.Equal(manager.maxCheckTime, tries);
        Assert.Equal(1, fallbacks);
        Assert.Equal(3, lateTries);
        Assert.Equal(0, lateFallbacks);
        Assert.DoesNotContain(never, manager.MsgEventCheck);
        Assert.DoesNotContain(late, manager.MsgEventCheck);
    }

    /// <summary>A raw peer on loopback for the frame tests: one link, frames written and read by hand.</summary>
    sealed class Peer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port; the constructor reads it back.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private Socket socket;

        public readonly int Port;

        public Peer()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Accept()
        {
            socket = listener.AcceptSocket();
            // A frame that never arrives makes Receive throw after 10 seconds instead of hanging
            // the test.
            socket.ReceiveTimeout = 10000;
        }

        /// <summary>[int16 size incl. header][int16 id], little-endian, then the body.</summary>
        public static byte[] Frame(int id, IExtensible msg)
        {
            MemoryStream body = new MemoryStream();
            Serializer.NonGeneric.Serialize(body, msg);
            byte[] frame = new byte[body.Length + 4];
            // The size counts the 4 header bytes and only its low 16 bits are written; for example
            // a 6-byte body gives 10, written as bytes 10 and 0.
            frame[0] = (byte)frame.Length;
            frame[1] = (byte)(frame.Length >> 8);
            frame[2] = (byte)id;
            frame[3] = (byte)(id >> 8);
            body.ToArray().CopyTo(frame, 4);
            return frame;
        }

        public void Write(byte[] bytes, int offset = 0, int count = -1)
        {
            // A negative count sends the whole array.
            socket.Send(bytes, offset, count < 0 ? bytes.Length : count, SocketFlags.None);
        }

        /// <summary>The ids of the next count frames the client sent.</summary>
        public int[] ReadIds(int count)
        {
            int[] ids = new int[count];
            byte[] head = new byte[4];
            for (int i = 0; i < count; i++)
            {
                ReadExact(head);
                // The id sits in bytes 2 and 3, low byte first.
                ids[i] = head[2] | head[3] << 8;
                // Skips the body: the size field minus the 4 header bytes already read.
                ReadExact(new byte[(head[0] | head[1] << 8) - 4]);
            }
            return ids;
        }

        /// <summary>True when the client has closed the link (an end of stream or a reset).</summary>
        public bool ClosedByClient()
        {
            try
            {
                // A zero-byte receive means the client ended the stream; any data still pending
                // would count as not closed.
                return socket.Receive(new byte[16]) == 0;
            }
            catch (SocketException e)
            {
                // A reset also counts as closed; any other socket error returns false.
                return e.SocketErrorCode == SocketError.ConnectionReset;
            }
        }

        private void ReadExact(byte[] buffer)
        {
            int done = 0;
            while (done < buffer.Length)
            {
                int n = socket.Receive(buffer, done, buffer.Length - done, SocketFlags.None);
                // Zero bytes in the middle of a frame means the client closed the link early.
                Assert.True(n > 0, "the client closed the link");
                done += n;
            }
        }

        public void Dispose()
        {
            if (socket != null)
            {
                socket.Close();
            }
            listener.Stop();
        }
    }
}
