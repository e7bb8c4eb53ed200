/*
 * Reads the selected server id from an incoming message as a single short.
 */
using Nuzzle.Protocol;

namespace Nuzzle.Protocol.Messages.Connection
{
    public class ServerSelectionMessage : NetworkMessage
    {
        public short ServerID;

        public ServerSelectionMessage(NetworkMessageReader reader) : base(reader)
        {
            ServerID = reader.Reader.readShort();
        }
    }
}
