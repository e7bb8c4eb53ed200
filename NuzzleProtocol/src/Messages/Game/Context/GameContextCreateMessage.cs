/*
 * Builds a GameContextCreateMessage whose payload is one context id byte.
 */
namespace Nuzzle.Protocol.Messages.Game.Context
{
    public class GameContextCreateMessage : NetworkMessage
    {
        public GameContextCreateMessage(byte contextID) : base(NetworkMessageID.GameContextCreateMessage)
        {
            WriterBuffer.writeByte(contextID);
        }
    }
}
