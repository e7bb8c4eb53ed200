/*
 * Builds an IdentificationSuccessMessage payload field by field; the receiver must read the fields
 * back in exactly this order.
 */
namespace Nuzzle.Protocol.Messages.Connection
{
    public class IdentificationSuccessMessage : NetworkMessage
    {
        public IdentificationSuccessMessage(string nickname, bool hasRight, bool wasAleadyConnected, int accountID,
                                            byte communautyID, string secretQuestion, double subscriptionEndDate) : base(NetworkMessageID.IdentificationSuccessMessage)
        {
            uint flag = 0;
            // The two booleans share one flag byte at positions 0 and 1, and that byte is written
            // ahead of the nickname.
            BooleanByteWrapper.setFlag(ref flag, 0, hasRight);
            BooleanByteWrapper.setFlag(ref flag, 1, wasAleadyConnected);
            WriterBuffer.writeByte((byte)flag);
            WriterBuffer.writeUTF(nickname);
            WriterBuffer.writeInt(accountID);
            WriterBuffer.writeByte(communautyID);
            WriterBuffer.writeUTF(secretQuestion);
            WriterBuffer.writeDouble(subscriptionEndDate);
        }
    }
}
