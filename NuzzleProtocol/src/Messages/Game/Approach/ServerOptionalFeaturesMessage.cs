/*
 * Builds a list of feature ids: a two-byte count, then each id as a four-byte int; an empty list
 * writes only a count of 0.
 */
using System.Collections.Generic;

namespace Nuzzle.Protocol.Messages.Game.Approach
{
    public class ServerOptionalFeaturesMessage : NetworkMessage
    {
        public ServerOptionalFeaturesMessage(List<int> features) : base(NetworkMessageID.ServerOptionalFeaturesMessage)
        {
            WriterBuffer.writeShort((short)features.Count);
            features.ForEach(x => WriterBuffer.writeInt(x));
        }
    }
}
