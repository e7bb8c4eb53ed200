/*
 * Builds a GameContextRemoveElementMessage whose payload is the removed element's id as an int.
 */
namespace Nuzzle.Protocol.Messages.Game.Context
{
    public class GameContextRemoveElementMessage : NetworkMessage
    {
        public GameContextRemoveElementMessage(int id) : base(NetworkMessageID.GameContextRemoveElementMessage)
        {
            WriterBuffer.writeInt(id);
        }
    }
}
