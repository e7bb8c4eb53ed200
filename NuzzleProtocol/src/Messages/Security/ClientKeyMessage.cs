/*
 * Decodes a received client key message. Its payload is one UTF string, kept as Key.
 */
namespace Nuzzle.Protocol.Messages.Security
{
    public class ClientKeyMessage : NetworkMessage
    {
        private string _key;
        public string Key { get => _key; set => _key = value; }

        public ClientKeyMessage(NetworkMessageReader reader) : base(reader)
        {
            Key = reader.Reader.readUTF();
        }
    }
}
