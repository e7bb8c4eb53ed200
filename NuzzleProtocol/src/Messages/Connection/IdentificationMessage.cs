/*
 * Reads a login request: the login, then the password, each a length-prefixed UTF-8 string read in
 * that order.
 */
namespace Nuzzle.Protocol.Messages.Connection
{
    public class IdentificationMessage : NetworkMessage
    {
        private string _login;
        public string Login { get => _login; set => _login = value; }

        private string _password;
        public string Password { get => _password; set => _password = value; }

        public IdentificationMessage(NetworkMessageReader reader) : base(reader)
        {
            Login = reader.Reader.readUTF();
            Password = reader.Reader.readUTF();
        }
    }
}
