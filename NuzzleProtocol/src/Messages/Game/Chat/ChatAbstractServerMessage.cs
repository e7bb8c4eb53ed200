/*
 * Writes the chat fields shared by server chat messages. Subclasses pass their own message id and
 * append their extra fields afterwards.
 */
namespace Nuzzle.Protocol.Messages.Game.Chat
{
    public class ChatAbstractServerMessage : NetworkMessage
    {

        /// <summary>
        /// Because this constructor runs before the subclass body, these four fields always precede
        /// anything a subclass writes.
        /// </summary>
        public ChatAbstractServerMessage(byte channel, string content, int timestamp, string fingerprint, NetworkMessageID protocolID) : base(protocolID)
        {
            WriterBuffer.writeByte(channel);
            WriterBuffer.writeUTF(content);
            WriterBuffer.writeInt(timestamp);
            WriterBuffer.writeUTF(fingerprint);
        }

    }
}
