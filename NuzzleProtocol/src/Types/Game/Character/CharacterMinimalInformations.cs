/*
 * Holds a character's identifier, level and name, set through the constructor or later through the
 * properties, and writes them into a network message.
 */
namespace Nuzzle.Protocol.Types.Game.Character
{
    public class CharacterMinimalInformations
    {
        private int _id;
        private byte _level;
        private string _name;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public byte Level
        {
            get { return _level; }
            set { _level = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public CharacterMinimalInformations(int id, byte level, string name)
        {
            ID = id;
            Level = level;
            Name = name;
        }

        public void Serialize(NetworkMessage message)
        {
            // Field order is the wire format: ID as an int, Level as one byte (0 to 255), then
            // Name as UTF; a reader must follow the same order.
            message.WriterBuffer.writeInt(ID);
            message.WriterBuffer.writeByte(Level);
            message.WriterBuffer.writeUTF(Name);
        }
    }
}
