/*
 * Holds a character's alignment data and writes it into a message. Serialize emits, in order,
 * three bytes (side, value, grade), a short for deshonor and an int for character power.
 * ActorExtendedAlignmentInformations writes these same fields first and then its own. A reader on
 * the other side must consume the fields in this exact order and at these exact sizes.
 */
using Nuzzle.Protocol;

namespace Nuzzle.Protocol.Types.Game.Character.Alignment
{
    public class ActorAlignmentInformations
    {
        private byte _alignmentSide;
        public byte AlignmentSide { get => _alignmentSide; set => _alignmentSide = value; }

        private byte _alignmentValue;
        public byte AlignmentValue { get => _alignmentValue; set => _alignmentValue = value; }

        private byte _alignmentGrade;
        public byte AlignmentGrade { get => _alignmentGrade; set => _alignmentGrade = value; }
        private short _deshonor;
        public short Deshonor { get => _deshonor; set => _deshonor = value; }

        private int _characterPower;
        public int CharacterPower { get => _characterPower; set => _characterPower = value; }

        public ActorAlignmentInformations(byte alignmentSide, byte alignmentValue, byte alignmentGrade, short deshonor, int characterPower)
        {
            AlignmentSide = alignmentSide;
            AlignmentValue = alignmentValue;
            AlignmentGrade = alignmentGrade;
            Deshonor = deshonor;
            CharacterPower = characterPower;
        }

        /// <summary>
        /// Serialize is not virtual, so a call made through this type writes only these five
        /// fields, even when the object is an extended instance.
        /// </summary>
        public void Serialize(NetworkMessage message)
        {
            message.WriterBuffer.writeByte(AlignmentSide);
            message.WriterBuffer.writeByte(AlignmentValue);
            message.WriterBuffer.writeByte(AlignmentGrade);
            message.WriterBuffer.writeShort(Deshonor);
            message.WriterBuffer.writeInt(CharacterPower);
        }
    }
}
