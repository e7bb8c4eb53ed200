/*
 * Reads an incoming admin command whose body is one length-prefixed UTF-8 string of command text.
 */
namespace Nuzzle.Protocol.Messages.Authorized
{
    public class AdminCommandMessage : NetworkMessage
    {
        private string _content;
        public string Content { get => _content; set => _content = value; }

        public AdminCommandMessage(NetworkMessageReader reader) : base(reader)
        {
            Content = reader.Reader.readUTF();
        }
    }
}
