/*
 * Builds one chat message and sends it either to the sender's map or to every game client that has
 * a selected character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nuzzle.Network;
using Nuzzle.Protocol.Enums;
using Nuzzle.Protocol.Messages.Game.Chat;

namespace Nuzzle.Managers
{
    public static class ChatManager
    {
        /// <summary>
        /// The global channel reaches the sender's map; any other channel reaches every player.
        /// </summary>
        public static void ChatMessage(GameClient client, string content, byte channel)
        {
            // The time is stamped as Unix seconds, cast to int.
            var message = new ChatServerMessage(client.Character.ID, client.Character.Nickname, client.Account.ID, channel, content,
                (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), "");
            if (channel == (byte)ChatChannelsMultiEnum.CHANNEL_GLOBAL)
            {
                client.Character.Map.Engine.Send(message);
            }
            else
            {
                List<GameClient> players;
                // The list is copied under the lock and the sends run outside it, so a slow send
                // does not hold up connections being added.
                lock (GameServer.Clients)
                    players = GameServer.Clients.Where(x => x.Character != null).ToList();
                players.ForEach(x => x.Send(message));
            }
        }
    }
}
