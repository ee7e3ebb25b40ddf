/*
 * Turns the pipe's byte stream into framed messages and exposes connection events as delegates.
 * Each frame is a 4-byte header followed by the body. The header holds a little-endian 16-bit
 * total size that counts the header, then a 16-bit message id. OnRecv parses one frame per call
 * for Pipe.OnRecv, and SendMessage queues header and body so that they leave in one flush.
 */
using Assets.Scripts.Network.tnetapi;
using System.Linq;
using System.IO;


public class TcpSession : ITcpSession
{
        public delegate void TcpSessionEvent();
        public TcpSessionEvent OnEvtConnected;
        public TcpSessionEvent OnEvtDisconnect;
        public TcpSessionEvent OnEvtConnectFailed;

        public delegate void TcpSessionMsg(short id, MemoryStream data);
        public TcpSessionMsg OnMsg;

        public TcpSession(INet net)
        {
            _net = net;
        }

        public IPipe _pipe
        {
            get;
            set;
        }

        public INet _net
        {
            get;
            set;
        }

        public void OnConnected()
        {
            UnityEngine.Debug.Log("[Network] Tcp session connected");
            if (OnEvtConnected != null)
            {
                OnEvtConnected();
            }
        }

        public void OnConnectFailed()
        {
            UnityEngine.Debug.Log("[Network] Tcp session connect failed");
            if (OnEvtConnectFailed != null)
            {
                OnEvtConnectFailed();
            }
        }

        public void OnDisconnect()
        {
            UnityEngine.Debug.Log("[Network] Tcp session disconnect");
            if (OnEvtDisconnect != null)
            {
                OnEvtDisconnect();
            }
        }

        public int OnRecv(byte[] data, int len)
        {
            // Returning 0 tells Pipe.OnRecv to keep the bytes and wait for more data.
            if (len < 4)
                return 0;

            MsgHeader head = new MsgHeader(data, 0);
            // A size below the header length could never be consumed, so the connection is closed
            // instead of stalling.
            if (head._size < 4)
            {
                UnityEngine.Debug.Log("[Network] Tcp session received invalid message size");
                Close();
                return 0;
            }
            if (head._size > len)
                return 0;


            // ReceiveMessage is called only when OnMsg is set; otherwise the frame is still
            // consumed and skipped.
            if (OnMsg != null)
            {
                // Example: header size 10, id 3, len 25. The body is bytes 4 to 9, 10 is returned,
                // and Pipe.OnRecv drops 10 bytes and offers the remaining 15 again. The stream
                // wraps the pipe's scratch array, so it is only valid during the callback.
                MemoryStream msgdata = new MemoryStream(data, 4, head._size - 4);
                ReceiveMessage(head._msgid, msgdata);
            }
            return head._size;
        }

        public virtual void Connect(string ip, int port, int ssize, int rsize)
        {
            _net.Connect(this, ip, port, ssize, rsize);
        }

        public virtual void Close()
        {
            if (_pipe != null)
            {
                _pipe.Close();
            }
        }

        public void Send(byte[] data, int size, bool immediately = true)
        {
            if (_pipe != null)
            {
                _pipe.Send(data, size, immediately);
            }
        }

        public virtual void ReceiveMessage(short id, MemoryStream data)
        {
            if (OnMsg != null)
            {
                OnMsg(id, data);
            }
        }
        
        public virtual void SendMessage(short id, MemoryStream data)
        {
            MsgHeader head;

            head._size = 4;
            head._msgid = id;

            byte[] realdata = data.ToArray();
            int size = realdata.Length;
            head._size = (short)(size + 4);

            // The header is queued with immediately false so that the body's Send flushes both in
            // one write; for example, a 6-byte body gives a size field of 10.
            Send(head.ToBytes(), 4, false);
            Send(realdata, size);
        }

        //16bit
        struct MsgHeader
        {
            public short _size;
            public short _msgid;

            public MsgHeader(byte[] buf, int offset)
            {
                _size   = tlib.tools.BytesToShort(buf, offset);
                _msgid  = tlib.tools.BytesToShort(buf, offset + 2);
            }

            public byte[] ToBytes()
            {
                byte[] temp = new byte[4];
                tlib.tools.ShortToBytes(_size, ref temp, 0);
                tlib.tools.ShortToBytes(_msgid, ref temp, 2);
                return temp;
            }
        }
    }
