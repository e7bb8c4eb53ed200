/*
 * Writes a connection-type byte and then a UTF key string into a HelloConnectMessage payload.
 */
namespace Nuzzle.Protocol.Messages.Connection
{
    public class HelloConnectMessage : NetworkMessage
    {
        public HelloConnectMessage(byte connectionType, string key) : base(NetworkMessageID.HelloConnectMessage)
        {
            WriterBuffer.writeByte(connectionType);
            WriterBuffer.writeUTF(key);
        }
    }
}
