/*
 * Fixed-size byte ring where reading and consuming are separate steps. Read copies all pending
 * bytes without moving the read index, and Out advances that index once the caller knows how many
 * bytes were used.
 */
using System;

namespace tlib
{
    public class RingBuffer
    {
        private byte[]      _buffer;
        private int         _size;        
        private int         _write_index;
        private int         _read_index;
        
        public RingBuffer(int size)
        {
            _size   = size;
            _buffer = new byte[_size];
        }

        public bool Write(byte[] buff, int size)
        {
            // Requiring size to be less than the free space keeps one byte unused, so equal
            // indices always mean empty; a ring of size N holds at most N-1 bytes.
            if (size >= GetSpace())
                return false;

            if (_write_index >= _read_index)
            {
                if ((_size - _write_index) >= size)
                {
                    Array.Copy(buff, 0, _buffer, _write_index, size);
                }
                else
                {
                    // Wrapping case: it fills the tail, then continues from index 0. Example: size
                    // 8, read index 4, write index 6, 5 bytes. Two bytes go to 6 and 7, three go
                    // to 0 to 2, and the write index becomes 3.
                    Array.Copy(buff, 0, _buffer, _write_index, _size - _write_index);
                    Array.Copy(buff, _size - _write_index, _buffer, 0, size - _size + _write_index);                   
                }                
            }
            else
            {
                Array.Copy(buff, 0, _buffer, _write_index, size);
            }

            _write_index = (_write_index + size) % _size;

            return true;
        }

        public int Read(ref byte[] temp)
        {
            int re = 0;
            if (_write_index == _read_index)
                return re;

            re = GetLength();
            if (_write_index > _read_index)
            {
                // temp must hold GetLength bytes; Pipe passes arrays of the ring's full size.
                Array.Copy(_buffer, _read_index, temp, 0, GetLength());                
            }
            else if (_write_index < _read_index)
            {
                Array.Copy(_buffer, _read_index, temp, 0, _size - _read_index);
                Array.Copy(_buffer, 0, temp, _size - _read_index, _write_index);                
            }

            return re;
        }

        public void Out(int size)
        {
            _read_index = (_read_index + size) % _size;
        }

        public int MaxSize()
        {
            return _size;
        }

        private int GetLength()
        {

            if (_write_index >= _read_index)
                return _write_index - _read_index;
            else
                return _size - _read_index + _write_index;
        }

        private int GetSpace()
        {
            return _size - GetLength();
        }
    }
}       
