/*
 * Builds the message that points a client at a game server: id, address, port, creation flag and
 * ticket, written in that order.
 */
namespace Nuzzle.Protocol.Messages.Connection
{
    public class SelectedServerDataMessage : NetworkMessage
    {
        public SelectedServerDataMessage(short serverId, string address, short port, bool canCreateNewCharacter, string ticket) : base(NetworkMessageID.SelectedServerDataMessage)
        {
            WriterBuffer.writeShort(serverId);
            WriterBuffer.writeUTF(address);
            WriterBuffer.writeShort(port);
            WriterBuffer.writeBoolean(canCreateNewCharacter);
            WriterBuffer.writeUTF(ticket);
        }
    }
}
