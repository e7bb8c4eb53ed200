/*
 * Reads the chat channel byte after the base client chat message has consumed its own fields.
 */
namespace Nuzzle.Protocol.Messages.Game.Chat
{
    public class ChatClientMultiMessage : ChatAbstractClientMessage
    {
        private byte _channel;
        public byte Channel { get => _channel; set => _channel = value; }
        public ChatClientMultiMessage(NetworkMessageReader reader) : base(reader)
        {
            Channel = reader.Reader.readByte();
        }
    }
}
