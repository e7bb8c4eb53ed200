/*
 * Builds account capabilities: the id as four bytes, the tutorial flag as one byte, then the
 * visible and available breed values as two-byte shorts.
 */
namespace Nuzzle.Protocol.Messages.Game.Approach
{
    public class AccountCapabilitiesMessage : NetworkMessage
    {
        public AccountCapabilitiesMessage(int accountId, bool tutorialAvailable, short breedsVisible, short breedsAvailable) : base(NetworkMessageID.AccountCapabilitiesMessage)
        {
            WriterBuffer.writeInt(accountId);
            WriterBuffer.writeBoolean(tutorialAvailable);
            WriterBuffer.writeShort(breedsVisible);
            WriterBuffer.writeShort(breedsAvailable);
        }
    }
}
