/*
 * Builds an outgoing map data message. It writes the map ID as an int, then the actor count as a
 * short, then each actor as its type ID short followed by its serialized fields.
 */
using System.Collections.Generic;
using Nuzzle.Protocol.Types.Game.Context.Roleplay;

namespace Nuzzle.Protocol.Messages.Game.Context.Roleplay
{
    public class MapComplementaryInformationsDataMessage : NetworkMessage
    {
        public MapComplementaryInformationsDataMessage(int mapID, List<GameRolePlayCharacterInformations> actors) : base(NetworkMessageID.MapComplementaryInformationsDataMessage)
        {
            WriterBuffer.writeInt(mapID);
            // The count goes first so that a reader knows how many type-ID-plus-actor entries
            // follow.
            WriterBuffer.writeShort((short)actors.Count);
            foreach (var actor in actors)
            {
                WriterBuffer.writeShort(GameRolePlayCharacterInformations.TypeID);
                actor.Serialize(this);
            }
        }
    }
}
