/*
 * Builds an outgoing message that shows one roleplay character. The payload is the character
 * type's ID as a short, followed by the character's serialized fields, the same per-actor layout
 * the map data message uses.
 */
using Nuzzle.Protocol.Types.Game.Context.Roleplay;

namespace Nuzzle.Protocol.Messages.Game.Context.Roleplay
{
    public class GameRolePlayShowActorMessage : NetworkMessage
    {
        public GameRolePlayShowActorMessage(GameRolePlayCharacterInformations informations) : base(NetworkMessageID.GameRolePlayShowActorMessage)
        {
            WriterBuffer.writeShort(GameRolePlayCharacterInformations.TypeID);
            informations.Serialize(this);
        }
    }
}
