/*
 * Holds base roleplay actor data: a context ID, a look and a disposition, written as the int ID
 * followed by the look block and then the disposition block. Serialize is not virtual, so a call
 * through a variable of this type writes only these three parts, even for a subclass instance.
 * Look and Disposition must be set before it is called.
 */
using Nuzzle.Protocol.Types.Game.Look;

namespace Nuzzle.Protocol.Types.Game.Context.Roleplay
{
    public class GameRolePlayActorInformations
    {
        private int _contextID;
        public int ContextID { get => _contextID; set => _contextID = value; }

        private EntityLook _look;
        public EntityLook Look { get => _look; set => _look = value; }

        private EntityDispositionInformations _disposition;
        public EntityDispositionInformations Disposition { get => _disposition; set => _disposition = value; }

        public GameRolePlayActorInformations(int contextID, EntityLook look, EntityDispositionInformations disposition)
        {
            ContextID = contextID;
            Look = look;
            Disposition = disposition;
        }

        public void Serialize(NetworkMessage message)
        {
            message.WriterBuffer.writeInt(ContextID);
            Look.Serialize(message);
            Disposition.Serialize(message);
        }
    }
}
