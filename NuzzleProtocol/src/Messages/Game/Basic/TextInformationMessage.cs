/*
 * Writes the message type and id, then the parameter count as a short, followed by each parameter
 * as a UTF string.
 */
namespace Nuzzle.Protocol.Messages.Game.Basic
{
    public class TextInformationMessage : NetworkMessage
    {
        public TextInformationMessage(byte msgType, short msgId, string[] parameters) : base(NetworkMessageID.TextInformationMessage)
        {
            WriterBuffer.writeByte(msgType);
            WriterBuffer.writeShort(msgId);
            WriterBuffer.writeShort((short)parameters.Length);
            // An empty parameter array writes a count of 0 and no strings.
            foreach (var p in parameters)
                WriterBuffer.writeUTF(p);
        }
    }
}
