/*
 * Carries one TCP connection for a session over asynchronous socket calls, with a send ring and a
 * receive ring between the socket threads and the thread that runs TNet.Loop. Socket callbacks
 * never call the session directly. Instead, connect results, received data and breaks become
 * events pushed to TNet, and Loop later calls OnConnect, OnRecv or OnDisconnect here. Outgoing
 * bytes go into _send_buff, and at most one BeginSend is in flight, guarded by _is_sending under a
 * lock on the socket. Each send completion drops the bytes that were sent and sends whatever
 * remains.
 */
using IxrilorCustom;
using System;
using System.Net.Sockets;
namespace Assets.Scripts.Network.tnet
{
    public class Pipe : Network.tnetapi.IPipe
    {
        private Assets.Scripts.Network.tnetapi.ITcpSession _session;

        private Socket                  _socket;
        private connectstatus           _status;
        /// <summary>
        /// Fixed 4 KB target for every BeginReceive; each completion copies its bytes into
        /// _recv_buff before the next receive reuses this array.
        /// </summary>
        private byte[]                  _buff;

        /// <summary>
        /// True while a BeginSend is outstanding; Send starts a new one only when this is false, so
        /// sends never overlap and bytes leave in queue order.
        /// </summary>
        private bool                    _is_sending;
        private bool                    _is_recving;
        private tlib.RingBuffer  _recv_buff;
        private tlib.RingBuffer  _send_buff;

        /// <summary>
        /// Scratch array sized to the receive ring, so one Read always fits every buffered byte;
        /// what the session is shown stays valid only until the next Read overwrites it.
        /// </summary>
        private byte[]                  _on_recv_buff;

        public Pipe(Assets.Scripts.Network.tnetapi.ITcpSession session, int ssize, int rsize) 
        {
            _session    = session;
            _socket     = null;
            _buff       = new byte[1024 * 4];
            _status     = connectstatus.Closed;

            _is_sending = false;
            _is_recving = false;
            _send_buff  = new tlib.RingBuffer(ssize);
            _recv_buff  = new tlib.RingBuffer(rsize);

            _on_recv_buff = new byte[rsize];

        }

        public void Send(byte[] data, int len, bool immediately)
        {
            // A local copy: the socket thread may clear _socket while the link closes.
            Socket socket = _socket;
            if (connectstatus.Connected != _status || socket == null)
                return;
            lock (socket)
            {
                // A full ring closes the connection rather than dropping or blocking. Write also
                // fails when len would leave no free byte, since the ring always keeps one slot
                // empty.
                if (!_send_buff.Write(data, len))
                {
                    System.Console.WriteLine("_send_buff is full");
                    Close();
                    return;
                }
                // With immediately false the bytes just wait in the ring; a later immediate Send,
                // or the completion of the send in flight, puts them on the wire.
                if (!_is_sending && immediately)
                {
                    try
                    {
                        byte[] cache = new byte[_send_buff.MaxSize()];
                        // Read copies every pending byte without consuming it. OnSendRes then
                        // calls Out with the count actually sent, so a partial send loses nothing.
                        int size = _send_buff.Read(ref cache);
                        _is_sending = true;
                        socket.BeginSend(cache, 0, size, 0, OnSendRes, this);
                    }
                    catch (Exception ex)
                    {
                        Close();
                        Debug.Exception(ex);
                    }
                }
            }
        }

        public void Close()
        {
            Socket socket = _socket;
            if (_status != connectstatus.Connected || socket == null)
            {
                return;
            }
            lock (socket)
            {
                socket.Close();

                // While a send or receive is outstanding the state is left as it is; that callback
                // then fails on the closed socket, and OnClose posts the Break event.
                if (!_is_sending && !_is_recving)
                {
                    _socket = null;
                    _session.OnDisconnect();
                    _status = connectstatus.Closed;
                }
            }
        }

        public void Connect(string host, int port)
        {
            if (_status != connectstatus.Closed)
                return;

            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);
            try
            {
                _status = connectstatus.Connecting;
                // The result arrives in OnConnectRes on a socket thread, which forwards it to the
                // Loop thread.
                _socket.BeginConnect(host, port, OnConnectRes, this);
            }
            catch (Exception ex)
            {
                _status = connectstatus.Closed;
                _session.OnConnectFailed();
                _socket.Close();
                _socket = null;
                Debug.Exception(ex);
            }

        }

        private void OnConnectRes(IAsyncResult ar)
        {
            try
            {
                // A failed EndConnect is only logged; the Connect event is posted either way, and
                // OnConnect tells success from failure through Socket.Connected.
                _socket.EndConnect(ar);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception occured on ConnectCallback : " + ex.Message);
            }

            NetEventUnit unit = ((TNet)TNet.GetInstance()).CreateEventUnit();
            unit._event = netevents.Connect;
            unit._pipe = this;
            ((TNet)TNet.GetInstance()).PushNetEvent(unit);
        }

        private void OnReceiveRes(IAsyncResult ar)
        {
            SocketError error = SocketError.Success;
            int recv = 0;
            try
            {
                recv = _socket.EndReceive(ar, out error);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception occured on EndReceive: " + ex.Message);
                OnClose();
                return;
            }

            // Zero bytes means the peer closed the stream.
            if (recv == 0)
            {
                OnClose();
                return;
            }

            // If the Loop thread has not drained enough of the ring to fit this chunk, the
            // connection is broken rather than losing part of the stream.
            if (!_recv_buff.Write(_buff, recv))
            {
                OnClose();
                return;
            }

            // One Io event per completed receive; OnRecv drains everything buffered, so a later
            // event may find the ring already empty.
            NetEventUnit unit = ((TNet)TNet.GetInstance()).CreateEventUnit();
            unit._event = netevents.Io;
            unit._pipe = this;
            ((TNet)TNet.GetInstance()).PushNetEvent(unit);

            try
            {
                _socket.BeginReceive(_buff, 0, _buff.Length, 0, OnReceiveRes, this);
            }
            catch (Exception ex)
            {
                OnClose();
                Debug.Exception(ex);
            }
        }

        private void OnSendRes(IAsyncResult ar)
        {
            SocketError error = SocketError.Success;
            int send = 0;
            try
            {
                 send = _socket.EndSend(ar,out error);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception occured on EndSend: " + ex.Message);
                OnClose();
                return;
            }

            if (error != SocketError.Success)
            {
                OnClose();
                return;
            }

            // Example: 100 bytes were queued and EndSend reports 60. Out(60) drops those, and the
            // next Read returns the 40 still pending, plus anything Send added meanwhile.
            _send_buff.Out(send);

            try
            {
                lock(_socket)
                {
                    byte[] cache = new byte[_send_buff.MaxSize()];
                    var size = _send_buff.Read(ref cache);

                    if (size > 0)
                    {
                        _socket.BeginSend(cache, 0, size, 0, OnSendRes, this);
                    }
                    else
                    {
                        // Cleared only under the socket lock, so a concurrent Send sees either an
                        // active send that will pick up its bytes, or a free flag and starts its
                        // own send.
                        _is_sending = false;
                    }
                    
                }                
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Exception occured on BeginSend: " + ex.Message);
                OnClose();
                return;
            }
        }

        private void OnClose()
        {
            Socket socket = _socket;
            if (socket == null)
            {
                return;
            }
            lock (socket)
            {
                // Checked inside the lock so that only the first failing callback closes the
                // socket and posts Break; later ones return here.
                if (_status != connectstatus.Connected)
                {
                    return;
                }

                socket.Close();
                _socket = null;                
 
                NetEventUnit unit = ((TNet)TNet.GetInstance()).CreateEventUnit();
                unit._event = netevents.Break;
                unit._pipe = this;
                ((TNet)TNet.GetInstance()).PushNetEvent(unit);

                _status = connectstatus.Closed;
            }
            
        }


//==============ITcpSessionevoke===============

        public bool OnConnect()
        {
            // Runs on the Loop thread for the Connect event. On success it links the session to
            // this pipe, reports the connection and starts the receive chain. On failure, or if
            // the first receive cannot start, it closes the socket, detaches the session and
            // returns false.
            if (_socket.Connected)
            {
                _status = connectstatus.Connected;
                _session._pipe = this;
                _session.OnConnected();

                try
                {
                    _socket.BeginReceive(_buff, 0, _buff.Length, 0, OnReceiveRes, this);
                    // Set only after BeginReceive has returned; while it is true, Close leaves the
                    // teardown to the receive callback.
                    _is_recving = true;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("Exception occured on BeginReceive: " + ex.Message);
                    _session._pipe = null;
                    _session.OnDisconnect();
                    _socket.Close();
                    _socket = null;
                    _session = null;
                    return false;
                }
                return true;
            }
            else
            {
                _status = connectstatus.Closed;
                _session._pipe = null;
                _session.OnConnectFailed();
                _socket.Close();
                _socket = null;
                _session = null;
                return false;
            }
        }

        /// <summary>
        /// Runs on the Loop thread for a Break event; clearing _session makes any repeated call do
        /// nothing.
        /// </summary>
        public void OnDisconnect()
        {
            if (_session == null)
                return;
            _session.OnDisconnect();
            _session = null;
            _socket = null;
        }

        /// <summary>
        /// Offers the session all buffered bytes, oldest first. The session returns the byte count
        /// of one complete message, or 0 to wait for more data. Consumed bytes are dropped and the
        /// rest are offered again, until the ring is empty or the session returns 0.
        /// </summary>
        public void OnRecv()
        {
            int size = _recv_buff.Read(ref _on_recv_buff);
            while (size != 0)
            {
                var len = _session.OnRecv(_on_recv_buff, size);
                if (len == 0)
                    break;
                _recv_buff.Out(len);
                size = _recv_buff.Read(ref _on_recv_buff);
            }
        }
    }
}
