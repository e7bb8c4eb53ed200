/*
 * Reads a count-prefixed list of movement keys from an incoming message, followed by the map id.
 */
using System.Collections.Generic;

namespace Nuzzle.Protocol.Messages.Game.Context
{
    public class GameMapMovementRequestMessage : NetworkMessage
    {
        private int _mapID;
        public int MapID { get => _mapID; set => _mapID = value; }

        public List<short> KeyMovements = new List<short>();

        public GameMapMovementRequestMessage(NetworkMessageReader reader) : base(reader)
        {
            short count = reader.Reader.readShort();
            // Equivalent to i < count. A count of 3 reads three shorts, while a count of zero or a
            // negative count reads none before the map id is read.
            for (int i = 0; i <= count - 1; i++)
            {
                KeyMovements.Add(reader.Reader.readShort());
            }
            MapID = reader.Reader.readInt();
        }
    }
}
