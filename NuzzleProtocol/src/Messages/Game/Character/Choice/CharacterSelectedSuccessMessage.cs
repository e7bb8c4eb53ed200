/*
 * Sends the selected character's base information by letting the information object append its
 * fields to this message.
 */
using Nuzzle.Protocol.Types.Game.Character.Choice;

namespace Nuzzle.Protocol.Messages.Game.Character.Choice
{
    public class CharacterSelectedSuccessMessage : NetworkMessage
    {
        public CharacterSelectedSuccessMessage(CharacterBaseInformations infos) : base(NetworkMessageID.CharacterSelectedSuccessMessage)
        {
            infos.Serialize(this);
        }
    }
}
