/*
 * Sends a HelloGameMessage with an id and no payload fields.
 */
namespace Nuzzle.Protocol.Messages.Game.Approach
{
    public class HelloGameMessage : NetworkMessage
    {
        public HelloGameMessage() : base(NetworkMessageID.HelloGameMessage)
        {
        }
    }
}
