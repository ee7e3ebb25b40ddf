/*
 * Bounded ring of slots that hands items between threads; TNet uses it with socket callbacks
 * pushing and the Loop thread pulling. Each slot's _nothing flag tells whether the slot is free.
 * Writers and readers take separate locks, so a push and a pull can run together and meet only
 * through that flag. Push and Pull wait by sleeping one millisecond at a time, while TryPush and
 * TryPull return false instead.
 */
using System.Threading;

namespace tlib
{   
    class TQueueUnit<t>
    {
        public t _unit;
        /// <summary>
        /// True when the slot is free to write. The writer sets it false after storing the item,
        /// and the reader sets it true after taking it.
        /// </summary>
        public bool _nothing;

        public TQueueUnit()
        {
            _nothing = true;
        }

    }



    class TQueue<t>
    {
        private int _max;
        private TQueueUnit<t>[] _queue;
        private int _read_index;
        private int _write_index;
        private int _read_count;
        private int _write_count;
        private object _w_lock;
        private object _r_lock;

        public TQueue(int size)
        {
            _queue = new TQueueUnit<t>[size];
            for (int i = 0; i < size; ++i)
            {
                _queue[i] = new TQueueUnit<t>();
            }
            _max = size;
            _read_index = 0;
            _write_index = 0;
            _read_count = 0;
            _write_index = 0;

            _w_lock = new object();
            _r_lock = new object();
        }

        public void Push(t unit)
        {
            lock (_w_lock)
            {
                // A full slot at the write index means the queue already holds _max items; the
                // writer waits here, holding the write lock, until a reader frees the slot.
                while (!_queue[_write_index]._nothing)
                {
                    Thread.Sleep(1);
                }      

                _queue[_write_index]._unit = unit;
                _queue[_write_index++]._nothing = false;
                if (_write_index >= _max)
                {
                    _write_index = 0;
                }
                _write_count++;
            }
        }

        public bool TryPush(t unit)
        {            
            lock (_w_lock)
            {    
                if (!_queue[_write_index]._nothing)
                {
                    return false;
                }
                _queue[_write_index]._unit = unit;
                _queue[_write_index++]._nothing = false;
                if (_write_index >= _max)
                {
                    _write_index = 0;
                }
                _write_count++;
            }
            return true;
        }

        public void Pull(ref t unit)
        {
            lock (_r_lock)
            {
                while (_queue[_read_index]._nothing)
                {
                    Thread.Sleep(1);
                }

                unit = _queue[_read_index]._unit;
                _queue[_read_index++]._nothing = true;
                if (_read_index >= _max)
                {
                    _read_index = 0;
                }
                _read_count++;
            }
        }

        public bool TryPull(ref t unit)
        {
            lock (_r_lock)
            {
                if (_queue[_read_index]._nothing)
                {
                    return false;
                }
                unit = _queue[_read_index]._unit;
                // The item stays referenced by the slot after the pull; only the flag marks the
                // slot as free.
                _queue[_read_index++]._nothing = true;
                if (_read_index >= _max)
                {
                    _read_index = 0;
                }
                _read_count++;
            }

            return true;
        }

        public bool IsEmpty()
        {
            return _read_count == _write_count;
        }
        
    }
}
