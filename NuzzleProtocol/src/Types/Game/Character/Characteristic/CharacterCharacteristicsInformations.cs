/*
 * Carries a character's statistics for the stats-list message and writes them into that message's
 * buffer. Plain numbers are written directly. The alignment block and the action and movement
 * point blocks are written inline in the same buffer by their own Serialize methods. The
 * constructor stores every argument as given, with no check.
 */
using Nuzzle.Protocol.Types.Game.Character.Alignment;

namespace Nuzzle.Protocol.Types.Game.Character.Characteristic
{
    public class CharacterCharacteristicsInformations
    {
        private double _experience;
        public double Experience { get => _experience; set => _experience = value; }

        private int _kamas;
        public int Kamas { get => _kamas; set => _kamas = value; }

        private short _statsPoints;
        public short StatsPoints { get => _statsPoints; set => _statsPoints = value; }

        private short _spellsPoints;
        public short SpellsPoints { get => _spellsPoints; set => _spellsPoints = value; }

        private ActorExtendedAlignmentInformations _alignmentInfos;
        public ActorExtendedAlignmentInformations AlignmentInfos { get => _alignmentInfos; set => _alignmentInfos = value; }

        private int _lifePoints;
        public int LifePoints { get => _lifePoints; set => _lifePoints = value; }

        private int _maxLifePoints;
        public int MaxLifePoints { get => _maxLifePoints; set => _maxLifePoints = value; }

        private CharacterBaseCharacteristic _actionPoints;
        public CharacterBaseCharacteristic ActionPoints { get => _actionPoints; set => _actionPoints = value; }

        private CharacterBaseCharacteristic _movementPoints;
        public CharacterBaseCharacteristic MovementPoints { get => _movementPoints; set => _movementPoints = value; }

        public CharacterCharacteristicsInformations(double experience, int kamas, short statsPoints, short spellsPoints, ActorExtendedAlignmentInformations alignmentInfos,
                                                    int lifePoints, int maxLifePoints, CharacterBaseCharacteristic actionPoints, CharacterBaseCharacteristic movementPoints)
        {
            Experience = experience;
            Kamas = kamas;
            StatsPoints = statsPoints;
            SpellsPoints = spellsPoints;
            AlignmentInfos = alignmentInfos;
            LifePoints = lifePoints;
            MaxLifePoints = maxLifePoints;
            ActionPoints = actionPoints;
            MovementPoints = movementPoints;
        }

        /// <summary>
        /// The fixed order is: experience as a double; kamas as an int; stats and spell points as
        /// shorts; the alignment block; life and max life as ints; then the action and movement
        /// point blocks. AlignmentInfos, ActionPoints and MovementPoints must be non-null.
        /// Otherwise the call throws NullReferenceException partway through, after earlier fields
        /// are already in the buffer.
        /// </summary>
        public void Serialize(NetworkMessage message)
        {
            message.WriterBuffer.writeDouble(Experience);
            message.WriterBuffer.writeInt(Kamas);
            message.WriterBuffer.writeShort(StatsPoints);
            message.WriterBuffer.writeShort(SpellsPoints);
            // The alignment block sits between the spell points and the life points. Its size
            // therefore decides where a reader finds LifePoints and everything after it.
            AlignmentInfos.Serialize(message);
            message.WriterBuffer.writeInt(LifePoints);
            message.WriterBuffer.writeInt(MaxLifePoints);
            ActionPoints.Serialize(message);
            MovementPoints.Serialize(message);
        }
    }
}
