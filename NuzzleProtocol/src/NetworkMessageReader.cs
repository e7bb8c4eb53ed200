/*
 * Parses a frame header from a BigEndianReader, mirroring Formatter.Pack. The constructor
 * immediately reads the two-byte header and splits it into the message id and a two-bit code. It
 * then reads a length field whose size that code gives. Afterwards the reader sits at the first
 * payload byte.
 */
using System;


namespace Nuzzle.Protocol
{
    /*
        [UInt16 header] [Var length] [Var data]

        header = id << 2 | type
    */


    public class NetworkMessageReader
    {
        /// <summary>
        /// Must be at the start of a frame when passed in; Unpack advances it by two bytes plus one
        /// byte for each length-field byte named by TypeLen.
        /// </summary>
        public BigEndianReader Reader;
        public uint Header;
        public NetworkMessageID ID;
        public uint TypeLen;
        public int PacketLenght;
        public NetworkMessageReader(BigEndianReader reader)
        {
            Reader = reader;
            Unpack();
        }

        public void Unpack()
        {
            Header = Reader.readUShort();
            // Example: header 0x00A6 gives message id 41 and code 2, so two length bytes follow.
            ID = (NetworkMessageID)(Header >> 2);
            TypeLen = Header & 3;
            SetPacketLenght();
        }

        public void SetPacketLenght()
        {
            switch (TypeLen)
            {
                case 1:
                    PacketLenght = Reader.readByte();
                    break;
                case 2:
                    PacketLenght = Reader.readUShort();
                    break;
                case 3:
                    // Three length bytes, high byte first, each masked to 0–255 before shifting;
                    // 0x01, 0x11, 0x70 gives 70000.
                    PacketLenght = (Reader.readByte() & 0xFF) << 16 | (Reader.readByte() & 0xFF) << 8 | (Reader.readByte() & 0xFF);
                    break;
                case 0:
                // Code 0 marks an empty payload, so no length bytes are read.
                default:
                    PacketLenght = 0;
                    break;
            }
        }

        /// <summary>
        /// Frame size is two header bytes, plus the length field, plus the payload; code 2 with a
        /// 300-byte payload gives 304.
        /// </summary>
        public int PacketTotalLenght
        {
            get
            {
                switch (TypeLen)
                {
                    case 1:
                        return PacketLenght + 3;

                    case 2:
                        return PacketLenght + 4;

                    case 3:
                        return PacketLenght + 5;

                    case 0:
                    default:
                        return PacketLenght + 2;
                }
            }
        }

    }
}
