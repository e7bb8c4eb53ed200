/*
 * Builds an outgoing message that carries its id and has an empty body.
 */
namespace Nuzzle.Protocol.Messages.Game.Approach
{
    public class AuthenticationTicketAcceptedMessage : NetworkMessage
    {
        public AuthenticationTicketAcceptedMessage() : base(NetworkMessageID.AuthenticationTicketAcceptedMessage)
        {
        }
    }
}
