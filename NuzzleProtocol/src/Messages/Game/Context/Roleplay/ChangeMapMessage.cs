/*
 * Reads the requested map id from an incoming message as a single int.
 */
namespace Nuzzle.Protocol.Messages.Game.Context.Roleplay
{
    public class ChangeMapMessage : NetworkMessage
    {
        private int _mapID;
        public int MapID { get => _mapID; set => _mapID = value; }

        public ChangeMapMessage(NetworkMessageReader reader) : base(reader)
        {
            MapID = reader.Reader.readInt();
        }
    }
}
