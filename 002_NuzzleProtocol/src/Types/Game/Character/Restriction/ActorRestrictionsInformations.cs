namespace Nuzzle.Protocol.Types.Game.Character.Restriction
{
    public class ActorRestrictionsInformations
    {
        /// <summary>
        /// Always writes three bytes, two covering eight flags and one covering five. Every flag is
        /// passed as false.
        /// </summary>
        public void Serialize(NetworkMessage message)
        {
            // The byte count must stay at three even though no flag is ever set, or the fields
            // after this block shift.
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
            uint flag_ = 0;
            BooleanByteWrapper.setFlag(ref flag_, 0, false);
            BooleanByteWrapper.setFlag(ref flag_, 1, false);
            BooleanByteWrapper.setFlag(ref flag_, 2, false);
            BooleanByteWrapper.setFlag(ref flag_, 3, false);
            BooleanByteWrapper.setFlag(ref flag_, 4, false);
            BooleanByteWrapper.setFlag(ref flag_, 5, false);
            BooleanByteWrapper.setFlag(ref flag_, 6, false);
            BooleanByteWrapper.setFlag(ref flag_, 7, false);
            message.WriterBuffer.writeByte((byte)flag_);
            uint flag_1 = 0;
            BooleanByteWrapper.setFlag(ref flag_1, 0, false);
            BooleanByteWrapper.setFlag(ref flag_1, 1, false);
            BooleanByteWrapper.setFlag(ref flag_1, 2, false);
            BooleanByteWrapper.setFlag(ref flag_1, 3, false);
            BooleanByteWrapper.setFlag(ref flag_1, 4, false);
            message.WriterBuffer.writeByte((byte)flag_1);
        }
    }
}
