/*
 * Builds a CurrentMapMessage whose payload is the map id as one int.
 */
namespace Nuzzle.Protocol.Messages.Game.Context.Roleplay
{
    public class CurrentMapMessage : NetworkMessage
    {
        public CurrentMapMessage(int mapid) : base(NetworkMessageID.CurrentMapMessage)
        {
            WriterBuffer.writeInt(mapid);
        }
    }
}
