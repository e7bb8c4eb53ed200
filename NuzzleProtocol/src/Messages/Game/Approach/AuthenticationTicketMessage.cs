/*
 * Reads two UTF strings, the language followed by the ticket, from an incoming message. The read
 * order matches the order on the wire.
 */
namespace Nuzzle.Protocol.Messages.Game.Approach
{
    public class AuthenticationTicketMessage : NetworkMessage
    {
        private string _lang;
        public string Lang { get => _lang; set => _lang = value; }

        private string _ticket;
        public string Ticket { get => _ticket; set => _ticket = value; }

        public AuthenticationTicketMessage(NetworkMessageReader reader) : base(reader)
        {
            Lang = reader.Reader.readUTF();
            Ticket = reader.Reader.readUTF();
        }
    }
}
