/*
 * Sends a GameContextDestroyMessage with an id and no payload fields.
 */
namespace Nuzzle.Protocol.Messages.Game.Context
{
    public class GameContextDestroyMessage : NetworkMessage
    {
        public GameContextDestroyMessage() : base(NetworkMessageID.GameContextDestroyMessage)
        {
        }
    }
}
