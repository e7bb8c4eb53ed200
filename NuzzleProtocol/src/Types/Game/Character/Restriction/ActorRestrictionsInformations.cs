/*
 * Writes a character's restriction flags as three bytes. The first two bytes each set positions 0
 * to 7, and the third sets positions 0 to 4. Every flag is set to false. The class holds no state,
 * so the output does not depend on the instance. The receiver must still read all three bytes to
 * stay aligned with the fields that follow.
 */
namespace Nuzzle.Protocol.Types.Game.Character.Restriction
{
    public class ActorRestrictionsInformations
    {
        public void Serialize(NetworkMessage message)
        {
            uint flag = 0;
            BooleanByteWrapper.setFlag(ref flag, 0, false);
            BooleanByteWrapper.setFlag(ref flag, 1, false);
            BooleanByteWrapper.setFlag(ref flag, 2, false);
            BooleanByteWrapper.setFlag(ref flag, 3, false);
            BooleanByteWrapper.setFlag(ref flag, 4, false);
            BooleanByteWrapper.setFlag(ref flag, 5, false);
            BooleanByteWrapper.setFlag(ref flag, 6, false);
            BooleanByteWrapper.setFlag(ref flag, 7, false);
            message.WriterBuffer.writeByte((byte)flag);
            // Each byte starts from its own zeroed variable, so flags set for one byte do not
            // carry into the next.
            uint flag2 = 0;
            BooleanByteWrapper.setFlag(ref flag2, 0, false);
            BooleanByteWrapper.setFlag(ref flag2, 1, false);
            BooleanByteWrapper.setFlag(ref flag2, 2, false);
            BooleanByteWrapper.setFlag(ref flag2, 3, false);
            BooleanByteWrapper.setFlag(ref flag2, 4, false);
            BooleanByteWrapper.setFlag(ref flag2, 5, false);
            BooleanByteWrapper.setFlag(ref flag2, 6, false);
            BooleanByteWrapper.setFlag(ref flag2, 7, false);
            message.WriterBuffer.writeByte((byte)flag2);
            uint flag3 = 0;
            BooleanByteWrapper.setFlag(ref flag3, 0, false);
            BooleanByteWrapper.setFlag(ref flag3, 1, false);
            BooleanByteWrapper.setFlag(ref flag3, 2, false);
            BooleanByteWrapper.setFlag(ref flag3, 3, false);
            BooleanByteWrapper.setFlag(ref flag3, 4, false);
            // Only five positions are set in the third byte.
            message.WriterBuffer.writeByte((byte)flag3);
        }
    }
}
