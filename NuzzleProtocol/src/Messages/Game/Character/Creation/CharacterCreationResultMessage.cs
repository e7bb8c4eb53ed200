/*
 * Builds an outgoing character creation result whose body is one result byte.
 */
namespace Nuzzle.Protocol.Messages.Game.Character.Creation
{
    public class CharacterCreationResultMessage : NetworkMessage
    {
        public CharacterCreationResultMessage(byte result) : base(NetworkMessageID.CharacterCreationResultMessage)
        {
            WriterBuffer.writeByte(result);
        }
    }
}
