/*
 * Builds an outgoing frame in a growing byte list. Pack writes a two-byte header holding the
 * message id shifted left by two, with a two-bit code in the low bits giving the size of the
 * length field. It then writes the payload length in zero to three bytes, followed by the payload
 * itself. WriteUShort emits the high byte first, which is the order NetworkMessageReader reads
 * back. Each Pack call appends to the same list, so after two calls Data holds two frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Nuzzle.Protocol
{
    public class Formatter
    {
        /*
            [UInt16 header] [Var length] [Var dataArray]

            header = id << 2 | type
        */
        public byte[] Data
        {
            get
            {
                // ToArray returns a new array, so changes made by a caller to the result do not
                // reach the internal list.
                return _byteList.ToArray();
            }
        }
        private List<byte> _byteList = new List<byte>();
        private int _packetID;
        private int _packetLength = 0;
        private bool isInit = false;
        public int ID
        {
            get
            {
                return _packetID;
            }
        }
        public int Length
        {
            get
            {
                return _packetLength;
            }
        }
        public bool IsInit
        {
            get
            {
                return isInit;
            }
        }

        public Formatter(int id)
        {
            _packetID = id;
        }

        public void WriteByte(byte value)
        {
            _byteList.Add(value);
        }

        public void WriteUShort(ushort value)
        {
            byte[] bytes = new byte[2];

            using (var writer = new BinaryWriter(new MemoryStream(bytes)))
            {
                writer.Write(value);
                // BinaryWriter writes the low byte first, so reversing the two bytes puts the high
                // byte first; 300 goes out as 0x01 then 0x2C.
                _byteList.AddRange(bytes.Reverse<byte>());
            }
        }

        /// <summary>
        /// Example: a 300-byte payload gets code 2 and header (id &lt;&lt; 2) | 2, then the length
        /// as two bytes, then the 300 bytes. An empty payload gets code 0 and no length field.
        /// </summary>
        public Formatter Pack(byte[] byteArray)
        {
            var typeLen = computeTypeLen(byteArray);

            WriteUShort((ushort)computeHeader(typeLen));

            switch (typeLen)
            {
                case 1:
                    WriteByte((byte)byteArray.Length);
                    break;
                case 2:
                    WriteUShort((ushort)byteArray.Length);
                    break;
                case 3:
                    // For a three-byte length the top byte goes first, then WriteUShort writes the
                    // low 16 bits high byte first. 70000 is 0x011170, so it is written as 0x01,
                    // 0x11, 0x70.
                    WriteByte((byte)(byteArray.Length >> 16));
                    WriteUShort((ushort)byteArray.Length);
                    break;
            }
            _byteList.AddRange(byteArray);

            return this;
        }

        /// <summary>
        /// Picks the smallest length field that fits: 1 to 255 bytes need one byte, up to 65535
        /// need two, anything larger needs three, and an empty payload needs none.
        /// </summary>
        private int computeTypeLen(byte[] data)
        {
            if (data.Length > 65535)
                return 3;
            else if (data.Length > 255)
                return 2;
            else if (data.Length > 0)
                return 1;
            return 0;
        }
        private int computeHeader(int typeLen)
        {
            return ((_packetID << 2) | typeLen);
        }

    }
}
