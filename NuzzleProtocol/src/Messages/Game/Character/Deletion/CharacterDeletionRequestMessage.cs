/*
 * Decodes a received character deletion request. The base constructor takes the message ID, and
 * the payload's single int becomes CharacterID.
 */
namespace Nuzzle.Protocol.Messages.Game.Character.Deletion
{
    public class CharacterDeletionRequestMessage : NetworkMessage
    {
        private int _characterID;
        public int CharacterID { get => _characterID; set => _characterID = value; }

        public CharacterDeletionRequestMessage(NetworkMessageReader reader) : base(reader)
        {
            CharacterID = reader.Reader.readInt();
        }
    }
}
