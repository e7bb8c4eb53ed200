/*
 * Adds an entity look to the minimal character data, serialized after the base fields. Serialize
 * hides the base method with new rather than overriding it, so which version runs depends on the
 * variable's static type.
 */
using Nuzzle.Protocol.Types.Game.Look;

namespace Nuzzle.Protocol.Types.Game.Character
{
    public class CharacterMinimalPlusLookInformations : CharacterMinimalInformations
    {
        private EntityLook _look;
        public EntityLook Look { get => _look; set => _look = value; }

        public CharacterMinimalPlusLookInformations(int id, byte level, string name, EntityLook look) : base(id, level, name)
        {
            Look = look;
        }

        public new void Serialize(NetworkMessage message)
        {
            base.Serialize(message);
            Look.Serialize(message);
        }
    }
}
