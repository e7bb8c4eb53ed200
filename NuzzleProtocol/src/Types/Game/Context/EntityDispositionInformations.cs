/*
 * Holds where an entity stands on a map, its cell and its facing direction, and writes them as a
 * short followed by a byte. The roleplay actor data writes this block after its look.
 */
namespace Nuzzle.Protocol.Types.Game.Context
{
    public class EntityDispositionInformations
    {
        private short _cellID;
        public short CellID { get => _cellID; set => _cellID = value; }

        private byte _direction;
        public byte Direction { get => _direction; set => _direction = value; }

        public EntityDispositionInformations(short cellID, byte direction)
        {
            CellID = cellID;
            Direction = direction;
        }

        public void Serialize(NetworkMessage message)
        {
            message.WriterBuffer.writeShort(CellID);
            message.WriterBuffer.writeByte(Direction);
        }
    }
}
