namespace Nuzzle.Protocol
{
    public class NetworkMessage
    {
        private NetworkMessageID _protocolID;
        public NetworkMessageID ProtocolID { get => _protocolID; set => _protocolID = value; }

        private BigEndianWriter _writerBuffer;
        public BigEndianWriter WriterBuffer { get => _writerBuffer; set => _writerBuffer = value; }

        /// <summary>
        /// A message to send: the subclass writes its fields into WriterBuffer.
        /// </summary>
        public NetworkMessage(NetworkMessageID protocolID)
        {
            ProtocolID = protocolID;
            WriterBuffer = new BigEndianWriter();
        }

        /// <summary>
        /// A received message: the subclass reads its fields from the reader, which stands at the
        /// first payload byte.
        /// </summary>
        public NetworkMessage(NetworkMessageReader reader)
        {
            ProtocolID = reader.ID;
        }

        /// <summary>
        /// The frame to send: header, length and payload, as Formatter.Pack lays them out.
        /// </summary>
        public byte[] Pack()
        {
            return new Formatter((int)ProtocolID).Pack(WriterBuffer.Data).Data;
        }
    }
}
