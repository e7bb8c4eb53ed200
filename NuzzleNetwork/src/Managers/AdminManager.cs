/*
 * Runs console commands for accounts whose OpLevel is above 0. The first word picks the command,
 * and only "teleport" is known; any other input gets an error line.
 */
using System;
using Nuzzle.Network;
using Nuzzle.Protocol.Enums;

namespace Nuzzle.Managers
{
    public static class AdminManager
    {
        /// <summary>
        /// The admin console, for accounts whose OpLevel is above 0: "teleport MAP CELL".
        /// </summary>
        public static void ClientCommand(GameClient client, string content)
        {
            if (client.Account.OpLevel <= 0)
            {
                client.ConsoleMessage("You don't have the rights to use the console.", ConsoleMessageTypeEnum.CONSOLE_ERR_MESSAGE);
                return;
            }

            // Repeated spaces are dropped, so "teleport  12  300" still gives the three words
            // "teleport", "12" and "300".
            var args = content.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Empty or all-space input gives no words, so the switch gets "" and falls to the
            // default branch.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "teleport":
                    int mapId, cellId;
                    // Needs exactly two numbers after the word, and the map must be one that
                    // MapManager loaded. Only the map is checked; the cell is passed on as parsed.
                    if (args.Length == 3 && int.TryParse(args[1], out mapId) && int.TryParse(args[2], out cellId) && MapManager.GetMap(mapId) != null)
                    {
                        client.Teleport(mapId, cellId);
                        client.ConsoleMessage("Teleported to map " + mapId + ", cell " + cellId + ".", ConsoleMessageTypeEnum.CONSOLE_INFO_MESSAGE);
                    }
                    else
                    {
                        client.ConsoleMessage("Usage: teleport MAP CELL, to a known map.", ConsoleMessageTypeEnum.CONSOLE_ERR_MESSAGE);
                    }
                    break;
                default:
                    client.ConsoleMessage("Unknown command '" + content + "'.", ConsoleMessageTypeEnum.CONSOLE_ERR_MESSAGE);
                    break;
            }
        }
    }
}
