/*
 * Decodes a received chat message. Its payload is read as one UTF string and kept as Content, and
 * no other field is read.
 */
namespace Nuzzle.Protocol.Messages.Game.Chat
{
    public class ChatAbstractClientMessage : NetworkMessage
    {
        private string _content;
        public string Content { get => _content; set => _content = value; }

        public ChatAbstractClientMessage(NetworkMessageReader reader) : base(reader)
        {
            Content = reader.Reader.readUTF();
        }
    }
}
