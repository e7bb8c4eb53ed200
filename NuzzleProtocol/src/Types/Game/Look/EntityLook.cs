/*
 * Describes how an entity looks: a bones id and three int lists for skins, indexed colors and
 * scales. Serialize writes the bones id, then each list prefixed by its count as a short. Skins
 * and scales go out as shorts, while colors go out as full ints. A zero count for sub-entities
 * ends the output.
 */
using Nuzzle.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nuzzle.Protocol.Types.Game.Look
{
    public class EntityLook
    {
        private short _bonesID;
        public short BonesID { get => _bonesID; set => _bonesID = value; }

        private List<int> _skins;
        public List<int> Skins { get => _skins; set => _skins = value; }

        private List<int> _indexedColors;
        public List<int> IndexedColors { get => _indexedColors; set => _indexedColors = value; }

        private List<int> _scales;
        public List<int> Scales { get => _scales; set => _scales = value; }

        public EntityLook(short bonesId, List<int> skins, List<int> indexedColors, List<int> scales)
        {
            BonesID = bonesId;
            Skins = skins;
            IndexedColors = indexedColors;
            Scales = scales;
        }

        public void Serialize(NetworkMessage message)
        {
            message.WriterBuffer.writeShort(BonesID);
            // All three lists must be non-null, because reading Count on a null list throws.
            message.WriterBuffer.writeShort((short)Skins.Count);
            // Skin values are narrowed to short on write, so only values within short range arrive
            // unchanged; the same holds for scales below.
            Skins.ForEach(x => message.WriterBuffer.writeShort((short)x));
            message.WriterBuffer.writeShort((short)IndexedColors.Count);
            IndexedColors.ForEach(x => message.WriterBuffer.writeInt(x));
            message.WriterBuffer.writeShort((short)Scales.Count);
            Scales.ForEach(x => message.WriterBuffer.writeShort((short)x));
            // Written as an empty count, so the receiver reads no sub-entity entries.
            message.WriterBuffer.writeShort(0); // SubEntities
        }

    }
}
