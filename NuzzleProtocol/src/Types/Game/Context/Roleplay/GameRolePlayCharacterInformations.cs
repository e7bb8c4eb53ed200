/*
 * Adds alignment data to the humanoid roleplay information. Serialize writes every inherited field
 * first and then the alignment fields. The alignment must be set before Serialize is called,
 * because a null Alignment throws a NullReferenceException when its Serialize is invoked.
 */
using Nuzzle.Protocol.Types.Game.Character.Alignment;
using Nuzzle.Protocol.Types.Game.Look;

namespace Nuzzle.Protocol.Types.Game.Context.Roleplay
{
    public class GameRolePlayCharacterInformations : GameRolePlayHumanoidInformations
    {
        /// <summary>
        /// The type id written before this type where a list or message holds it.
        /// </summary>
        public const short TypeID = 36;

        /// <summary>
        /// Set through the constructor; Serialize reads it without a null check.
        /// </summary>
        ActorAlignmentInformations _alignment;
        public ActorAlignmentInformations Alignment
        {
            get => _alignment;
            set => _alignment = value;
        }
        public GameRolePlayCharacterInformations(ActorAlignmentInformations alignment, byte emoteID, double emoteStartTime, short titleID, string titleParam, string name, int contextID, EntityLook look, EntityDispositionInformations disposition) : base(emoteID, emoteStartTime, titleID, titleParam, name, contextID, look, disposition)
        {
            Alignment = alignment;
        }

        public void Serialize(NetworkMessage message)
        {
            base.Serialize(message);
            // The call goes through the declared type ActorAlignmentInformations, whose Serialize
            // is not virtual, so only the five base alignment fields are written here.
            Alignment.Serialize(message);
        }

    }
}
