/*
 * Builds an IdentificationFailedMessage whose payload is a single reason byte, written through the
 * base message's WriterBuffer.
 */
using Nuzzle.Protocol.Types.Game.Character.Choice;

namespace Nuzzle.Protocol.Messages.Connection
{
    public class IdentificationFailedMessage : NetworkMessage
    {
        public IdentificationFailedMessage(byte reason) : base(NetworkMessageID.IdentificationFailedMessage)
        {
            WriterBuffer.writeByte(reason);
        }
    }
}
