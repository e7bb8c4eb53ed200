/*
 * Adds breed and sex to the minimal character information that carries look data. Serialize writes
 * the inherited fields first, then the breed byte and the sex boolean.
 */
using Nuzzle.Protocol.Types.Game.Character.Choice;
using Nuzzle.Protocol.Types.Game.Look;

namespace Nuzzle.Protocol.Types.Game.Character.Choice
{
    public class CharacterBaseInformations : CharacterMinimalPlusLookInformations
    {
        private byte _breed;
        public byte Breed { get => _breed; set => _breed = value; }

        private bool _sex;
        public bool Sex { get => _sex; set => _sex = value; }

        public CharacterBaseInformations(byte breed, bool sex, int id, byte level, string name, EntityLook look) : base(id, level, name, look)
        {
            Breed = breed;
            Sex = sex;
        }

        /// <summary>
        /// This method is chosen by the declared type, so a variable typed as the base class writes
        /// no breed or sex.
        /// </summary>
        public void Serialize(NetworkMessage message)
        {
            base.Serialize(message);
            message.WriterBuffer.writeByte(Breed);
            message.WriterBuffer.writeBoolean(Sex);
        }

    }
}
