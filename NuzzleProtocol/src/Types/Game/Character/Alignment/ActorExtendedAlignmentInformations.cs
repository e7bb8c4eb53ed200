/*
 * Extends the alignment data with honor values and a PvP flag. Serialize writes the base alignment
 * fields first and then appends honor, the lower grade floor and the next grade floor as three
 * shorts, followed by the PvP boolean. This Serialize hides the base method rather than overriding
 * it. The extra fields are therefore written only when the call is made through a variable typed
 * as this class.
 */
using Nuzzle.Protocol;

namespace Nuzzle.Protocol.Types.Game.Character.Alignment
{
    public class ActorExtendedAlignmentInformations : ActorAlignmentInformations
    {
        private short _honor;
        public short Honor { get => _honor; set => _honor = value; }

        private short _honorGradeFloor;
        public short HonorGradeFloor { get => _honorGradeFloor; set => _honorGradeFloor = value; }

        private short _honorNextGradeFloor;
        public short HonorNextGradeFloor { get => _honorNextGradeFloor; set => _honorNextGradeFloor = value; }

        private bool _pvpEnabled;
        public bool PvpEnabled { get => _pvpEnabled; set => _pvpEnabled = value; }

        public ActorExtendedAlignmentInformations(short honor, short honorGradeFloor, short honorNextGradeFloor, bool pvpEnabled, byte alignmentSide, byte alignmentValue, byte alignmentGrade, short deshonor, int characterPower) : base(alignmentSide, alignmentValue, alignmentGrade, deshonor, characterPower)
        {
            Honor = honor;
            HonorGradeFloor = honorGradeFloor;
            HonorNextGradeFloor = honorNextGradeFloor;
            PvpEnabled = pvpEnabled;
        }

        public void Serialize(NetworkMessage message)
        {
            // The base fields come first, so the receiver reads side, value, grade, deshonor and
            // power before any honor field.
            base.Serialize(message);
            message.WriterBuffer.writeShort(Honor);
            message.WriterBuffer.writeShort(HonorGradeFloor);
            message.WriterBuffer.writeShort(HonorNextGradeFloor);
            message.WriterBuffer.writeBoolean(PvpEnabled);
        }
    }
}
