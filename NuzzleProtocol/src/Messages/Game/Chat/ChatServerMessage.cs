/*
 * Appends the sender's id, name and account id after the shared chat fields written by the base
 * constructor.
 */
namespace Nuzzle.Protocol.Messages.Game.Chat
{
    public class ChatServerMessage : ChatAbstractServerMessage
    {
        /// <summary>
        /// Resulting payload order: channel, content, timestamp, fingerprint, sender id, sender
        /// name, sender account id.
        /// </summary>
        public ChatServerMessage(int senderId, string senderName, int senderAccountId, byte channel, string content, int timestamp, string fingerprint) : base(channel, content, timestamp, fingerprint, NetworkMessageID.ChatServerMessage)
        {
            WriterBuffer.writeInt(senderId);
            WriterBuffer.writeUTF(senderName);
            WriterBuffer.writeInt(senderAccountId);
        }

    }
}
