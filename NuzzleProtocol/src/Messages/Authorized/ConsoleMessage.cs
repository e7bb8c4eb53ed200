/*
 * Builds an outgoing console line: the text as a length-prefixed string, then one type byte.
 */
namespace Nuzzle.Protocol.Messages.Authorized
{
    public class ConsoleMessage : NetworkMessage
    {
        public ConsoleMessage(string content, byte type) : base(NetworkMessageID.ConsoleMessage)
        {
            WriterBuffer.writeUTF(content);
            WriterBuffer.writeByte(type);
        }
    }
}
