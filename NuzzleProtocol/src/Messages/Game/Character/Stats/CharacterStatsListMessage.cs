/*
 * Builds an outgoing stats-list message. Its whole payload is the given characteristics, which
 * write themselves into this message's buffer through their own Serialize.
 */
using Nuzzle.Protocol.Types.Game.Character.Characteristic;

namespace Nuzzle.Protocol.Messages.Game.Character.Stats
{
    public class CharacterStatsListMessage : NetworkMessage
    {
        public CharacterStatsListMessage(CharacterCharacteristicsInformations stats) : base(NetworkMessageID.CharacterStatsListMessage)
        {
            stats.Serialize(this);
        }
    }
}
