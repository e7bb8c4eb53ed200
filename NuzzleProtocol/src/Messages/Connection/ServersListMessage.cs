/*
 * Writes the server count as a short, then lets each server entry append its own fields to this
 * message.
 */
using Nuzzle.Protocol.Types.Connection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nuzzle.Protocol.Messages.Connection
{
    public class ServersListMessage : NetworkMessage
    {
        public ServersListMessage(List<Types.Connection.GameServerInformations> servers) : base(NetworkMessageID.ServersListMessage)
        {
            WriterBuffer.writeShort((short)servers.Count);
            // Entries are written in list order, each immediately after the previous one.
            servers.ForEach(x => x.Serialize(this));
        }
    }
}
