/*
 * A single process-wide hub moves network events from socket callback threads to whichever thread
 * calls Loop. Pipes push Connect, Io and Break units into a bounded queue of 512, and Loop drains
 * it and calls the matching Pipe method, so all session callbacks run on Loop's thread. Event
 * units are recycled through a pool guarded by a lock.
 */
using Assets.Scripts.Network.tnetapi;
using IxrilorCustom;
using System.Collections.Generic;

namespace Assets.Scripts.Network.tnet
{
    public class NetEventUnit
    {
        public netevents    _event;
        public Pipe         _pipe;
    }

    internal class TNet : Assets.Scripts.Network.tnetapi.INet
    {
        private static TNet s_net = null;
        
        private static tlib.TQueue<NetEventUnit>  _queue;
        private static Queue<NetEventUnit>        _pool;        
        

        private TNet()
        {
            _queue = new tlib.TQueue<NetEventUnit>(512);
            _pool = new Queue<NetEventUnit>();
        }

        /// <summary>
        /// Created on first call; the constructor sets up the static queue and pool.
        /// </summary>
        public static INet GetInstance()
        {
            if (s_net == null)
            {
                s_net = new TNet();
            }
            return s_net;
        }

        public void Connect(ITcpSession session, string ip, int port, int ssize, int rsize)
        {
            // The pipe is not stored here; after a successful connect, the session reaches it
            // through _session._pipe.
            Pipe pipe = new Pipe(session, ssize, rsize);
            pipe.Connect(ip, port);
        }

        public void Loop()
        {
            NetEventUnit unit = null;
            // Returns as soon as the queue is empty. It must be called regularly, because a full
            // queue makes PushNetEvent wait inside the socket callback.
            while (_queue.TryPull(ref unit))
            {
                switch (unit._event)
                {
                    case netevents.Connect:
                        {
                            if (!unit._pipe.OnConnect())
                            {
                                unit._pipe = null;
                            }
                        }
                        break;
                    case netevents.Break:
                        {
                            unit._pipe.OnDisconnect();
                        }
                        break;
                    case netevents.Io:
                        {
                            unit._pipe.OnRecv();
                        }
                        break;
                    default:
                        break;
                }
                // Every unit goes back to the pool; CreateEventUnit callers overwrite both fields
                // before pushing.
                DestroyEventUnit(unit);
            }
        }
        

        internal void PushNetEvent(NetEventUnit unit)
        {
            _queue.Push(unit);
        }

        internal NetEventUnit CreateEventUnit()
        {
            lock (_pool)
            {
                if (_pool.Count > 0)
                    return _pool.Dequeue();
            }

            return new NetEventUnit();
        }

        internal void DestroyEventUnit(NetEventUnit ev)
        {
            lock (_pool)
            {
                _pool.Enqueue(ev);
            }
        }       
    }
}
