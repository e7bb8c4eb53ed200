/*
 * Holds one game server's entry for a server list and writes that entry into a message buffer. The
 * constructor only stores its six arguments. Serialize then writes the ID as a short; Status and
 * Completion as bytes; IsSelectable as a boolean; CharactersCount as a byte; and Date as a double.
 */
namespace Nuzzle.Protocol.Types.Connection
{
    public class GameServerInformations
    {
        private short _id;
        public short ID { get => _id; set => _id = value; }

        private byte _status;
        public byte Status { get => _status; set => _status = value; }

        private byte _completion;
        public byte Completion { get => _completion; set => _completion = value; }

        private bool _isSelectable;
        public bool IsSelectable { get => _isSelectable; set => _isSelectable = value; }

        private byte _charactersCount;
        public byte CharactersCount { get => _charactersCount; set => _charactersCount = value; }

        private double _date;
        public double Date { get => _date; set => _date = value; }

        public GameServerInformations(short id, byte status, byte completion, bool isSelectable, byte charactersCount, double date)
        {
            ID = id;
            Status = status;
            Completion = completion;
            IsSelectable = isSelectable;
            CharactersCount = charactersCount;
            Date = date;
        }

        /// <summary>
        /// The write order is the wire layout. The login tests read an entry as short, byte, byte,
        /// boolean, byte to reach the character count, so reordering or resizing any write shifts
        /// every later field for the reader.
        /// </summary>
        public void Serialize(NetworkMessage message)
        {
            message.WriterBuffer.writeShort(ID);
            message.WriterBuffer.writeByte(Status);
            message.WriterBuffer.writeByte(Completion);
            message.WriterBuffer.writeBoolean(IsSelectable);
            message.WriterBuffer.writeByte(CharactersCount);
            message.WriterBuffer.writeDouble(Date);
        }
    }
}
