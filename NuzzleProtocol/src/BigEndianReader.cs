/*
 * Reads big-endian values one after another from a byte array. A cursor starts at 0 and each read
 * moves it past the bytes it used, so values must be read in the order they were written.
 */
using System;
using System.Buffers.Binary;
using System.Text;

namespace Nuzzle.Protocol
{
    public class BigEndianReader
    {
        private byte[] _data;
        private int _position;

        public BigEndianReader(byte[] data)
        {
            _data = data;
        }

        private ReadOnlySpan<byte> Take(int count)
        {
            // Reading past the end of the array makes the span constructor throw, and the cursor
            // does not move.
            var span = new ReadOnlySpan<byte>(_data, _position, count);
            _position += count;
            return span;
        }

        public byte readByte()
        {
            return Take(1)[0];
        }

        public bool readBoolean()
        {
            return readByte() != 0;
        }

        public ushort readUShort()
        {
            return BinaryPrimitives.ReadUInt16BigEndian(Take(2));
        }

        public short readShort()
        {
            return BinaryPrimitives.ReadInt16BigEndian(Take(2));
        }

        public int readInt()
        {
            return BinaryPrimitives.ReadInt32BigEndian(Take(4));
        }

        public string readUTF()
        {
            // The length is a two-byte count of bytes, not characters; a count of 0 gives "".
            return Encoding.UTF8.GetString(Take(readUShort()));
        }
    }
}
