/*
 * Writes the movement key count as a short, then each key, and then the id of the actor that is
 * moving.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nuzzle.Protocol.Messages.Game.Context
{
    public class GameMapMovementMessage : NetworkMessage
    {
        public GameMapMovementMessage(List<short> keyMovements, int actorID) : base(NetworkMessageID.GameMapMovementMessage)
        {
            WriterBuffer.writeShort((short)keyMovements.Count);
            // Keys are written in list order, and that order matches
            // GameMapMovementRequestMessage's read order.
            keyMovements.ForEach(x => WriterBuffer.writeShort(x));

            WriterBuffer.writeInt(actorID);
        }
    }
}
