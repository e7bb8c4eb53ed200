/*
 * Builds a big-endian byte sequence by appending each value in the order the calls are made. Data
 * copies the bytes out, so the writer can keep growing afterwards.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;

namespace Nuzzle.Protocol
{
    public class BigEndianWriter
    {
        private List<byte> _buffer = new List<byte>();
        /// <summary>
        /// Each read makes a new array of everything written so far.
        /// </summary>
        public byte[] Data { get => _buffer.ToArray(); }

        public void writeByte(byte value)
        {
            _buffer.Add(value);
        }

        public void writeBoolean(bool value)
        {
            writeByte(value ? (byte)1 : (byte)0);
        }

        public void writeShort(short value)
        {
            var bytes = new byte[2];
            BinaryPrimitives.WriteInt16BigEndian(bytes, value);
            _buffer.AddRange(bytes);
        }

        public void writeInt(int value)
        {
            var bytes = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(bytes, value);
            _buffer.AddRange(bytes);
        }

        public void writeDouble(double value)
        {
            var bytes = new byte[8];
            BinaryPrimitives.WriteDoubleBigEndian(bytes, value);
            _buffer.AddRange(bytes);
        }

        /// <summary>
        /// An unsigned short byte count, then the UTF-8 bytes.
        /// </summary>
        public void writeUTF(string value)
        {
            var bytes = Encoding.UTF8.GetBytes(value);
            var length = new byte[2];
            // The prefix counts UTF-8 bytes, not characters, so "é" writes 2, and it has room only
            // up to 65535.
            BinaryPrimitives.WriteUInt16BigEndian(length, (ushort)bytes.Length);
            _buffer.AddRange(length);
            _buffer.AddRange(bytes);
        }
    }
}
