/*
 * Reads the id of the chosen character as one big-endian four-byte int.
 */
namespace Nuzzle.Protocol.Messages.Game.Character.Choice
{
    public class CharacterSelectionMessage : NetworkMessage
    {
        private int _id;
        public int ID { get => _id; set => _id = value; }

        public CharacterSelectionMessage(NetworkMessageReader reader) : base(reader)
        {
            ID = reader.Reader.readInt();
        }
    }
}
