/*
 * Starts the game listener from the "Game" settings section and keeps its clients in a shared
 * list.
 */
using System.Collections.Generic;

namespace Nuzzle.Network
{
    public static class GameServer
    {
        public static List<GameClient> Clients = new List<GameClient>();

        public static void Start()
        {
            BaseClient.Listen("Game", Clients, socket => new GameClient(socket));
        }
    }
}
