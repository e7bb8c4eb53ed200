/*
 * Writes the required protocol version and then the current protocol version as two ints.
 */
namespace Nuzzle.Protocol.Messages.Handshake
{
    public class ProtocolRequired : NetworkMessage
    {
        public ProtocolRequired(int requiredVersion, int currentVersion) : base(NetworkMessageID.ProtocolRequired)
        {
            WriterBuffer.writeInt(requiredVersion);
            WriterBuffer.writeInt(currentVersion);
        }
    }
}
