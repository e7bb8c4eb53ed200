/*
 * Adds a name to the roleplay actor record and places it after the actor fields when serialized.
 */
using Nuzzle.Protocol.Types.Game.Look;

namespace Nuzzle.Protocol.Types.Game.Context.Roleplay
{
    public class GameRolePlayNamedActorInformations : GameRolePlayActorInformations
    {
        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public GameRolePlayNamedActorInformations(string name, int contextID, EntityLook look, EntityDispositionInformations disposition)
            : base(contextID, look, disposition)
        {
            Name = name;
        }

        /// <summary>
        /// Marked new, so it hides the base Serialize; calling through a base-type reference writes
        /// no Name.
        /// </summary>
        public new void Serialize(NetworkMessage message)
        {
            base.Serialize(message);
            message.WriterBuffer.writeUTF(Name);
        }
    }
}
