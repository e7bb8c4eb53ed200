/*
 * Each map has one engine that holds the clients on that map and sends messages to them. A client
 * joins with AddPlayer and leaves with RemovePlayer. Send and SendComplementaryInformations work
 * on a copy of the list taken under the lock, so sending never happens while the lock is held.
 * SwitchMap works out the cell on the other side of an edge and passes it to the client's
 * Teleport.
 */
using System.Collections.Generic;
using System.Linq;
using Nuzzle.Database.Models;
using Nuzzle.Network;
using Nuzzle.Protocol;
using Nuzzle.Protocol.Messages.Game.Context;
using Nuzzle.Protocol.Messages.Game.Context.Roleplay;
using Nuzzle.Protocol.Types.Game.Character.Alignment;
using Nuzzle.Protocol.Types.Game.Context;
using Nuzzle.Protocol.Types.Game.Context.Roleplay;

namespace Nuzzle.Managers
{
    /// <summary>
    /// The players on one map, and what they are told.
    /// </summary>
    public class MapEngine
    {
        private MapModel _map;
        private List<GameClient> _players = new List<GameClient>();

        public MapEngine(MapModel map)
        {
            _map = map;
        }

        public void AddPlayer(GameClient client)
        {
            // The joining client is told its map first.
            client.Send(new CurrentMapMessage(_map.ID));
            // The arrival is sent before the client is added, so only players already on the map
            // receive it and the newcomer does not receive its own.
            Send(new GameRolePlayShowActorMessage(GetInformations(client)));
            lock (_players)
                _players.Add(client);
        }

        public void RemovePlayer(GameClient client)
        {
            bool removed;
            lock (_players)
                removed = _players.Remove(client);
            // A removal message goes out only if the client was actually on the map, so calling
            // RemovePlayer twice announces the departure once.
            if (removed)
                Send(new GameContextRemoveElementMessage(client.Character.ID));
        }

        public void SendComplementaryInformations(GameClient client)
        {
            List<GameRolePlayCharacterInformations> actors;
            // Lists every player on the map, including the asking client if it has already been
            // added.
            lock (_players)
                actors = _players.Select(GetInformations).ToList();
            client.Send(new MapComplementaryInformationsDataMessage(_map.ID, actors));
        }

        public void Send(NetworkMessage message)
        {
            List<GameClient> players;
            lock (_players)
                players = _players.ToList();
            players.ForEach(x => x.Send(message));
        }

        /// <summary>
        /// Teleports the player to the map, on the cell facing the edge it left by. A map is 14
        /// cells wide and 40 rows high (560 cells); the top and bottom edges are two rows each.
        /// </summary>
        public void SwitchMap(GameClient client, int mapId)
        {
            // Side edges are checked before top and bottom, so corners wrap sideways. Cell 41
            // (column 13) becomes 28, cell 28 becomes 41, cell 5 becomes 537, cell 540 becomes 8,
            // and any other cell is kept.
            var cell = client.Character.CellID;
            if (cell % 14 == 13)
                cell -= 13;
            else if (cell % 14 == 0)
                cell += 13;
            else if (cell < 28)
                cell += 532;
            else if (cell >= 532)
                cell -= 532;
            client.Teleport(mapId, cell);
        }

        private static GameRolePlayCharacterInformations GetInformations(GameClient client)
        {
            var character = client.Character;
            // Built from the character's current cell and direction, narrowed to short and byte.
            return new GameRolePlayCharacterInformations(new ActorAlignmentInformations(0, 0, 0, 0, 0), 0, 0, 0, "", character.Nickname, character.ID,
                character.Look, new EntityDispositionInformations((short)character.CellID, (byte)character.Direction));
        }
    }
}
