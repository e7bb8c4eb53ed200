/*
 * Builds an outgoing name suggestion whose body is one length-prefixed UTF-8 string.
 */
namespace Nuzzle.Protocol.Messages.Game.Character.Creation
{
    public class CharacterNameSuggestionSuccessMessage : NetworkMessage
    {
        public CharacterNameSuggestionSuccessMessage(string suggestion) : base(NetworkMessageID.CharacterNameSuggestionSuccessMessage)
        {
            WriterBuffer.writeUTF(suggestion);
        }
    }
}
