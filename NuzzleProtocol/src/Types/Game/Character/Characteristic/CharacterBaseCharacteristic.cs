/*
 * Holds one characteristic split into four parts: base value, item and mount bonus, alignment gift
 * bonus and context modifier. Serialize writes the four parts as shorts in that order. The
 * constructor uses @base because base is a C# keyword.
 */
namespace Nuzzle.Protocol.Types.Game.Character.Characteristic
{
    public class CharacterBaseCharacteristic
    {
        private short _base;
        public short Base { get => _base; set => _base = value; }

        private short _objectsAndMountBonus;
        public short ObjectsAndMountBonus { get => _objectsAndMountBonus; set => _objectsAndMountBonus = value; }

        private short _alignGiftBonus;
        public short AlignGiftBonus { get => _alignGiftBonus; set => _alignGiftBonus = value; }

        private short _contextModif;
        public short ContextModif { get => _contextModif; set => _contextModif = value; }

        public CharacterBaseCharacteristic(short @base, short objectsAndMountBonus, short alignGiftBonus, short contextModif)
        {
            Base = @base;
            ObjectsAndMountBonus = objectsAndMountBonus;
            AlignGiftBonus = alignGiftBonus;
            ContextModif = contextModif;
        }

        /// <summary>
        /// The field order here is the wire order, so reordering these lines changes the format the
        /// receiver expects.
        /// </summary>
        public void Serialize(NetworkMessage message)
        {
            message.WriterBuffer.writeShort(Base);
            message.WriterBuffer.writeShort(ObjectsAndMountBonus);
            message.WriterBuffer.writeShort(AlignGiftBonus);
            message.WriterBuffer.writeShort(ContextModif);
        }
    }
}
