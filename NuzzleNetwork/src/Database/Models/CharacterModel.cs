/*
 * A character row from the characters table, with views that are rebuilt on each read: its map
 * from the loaded maps, its breed from the breed cache, and its look from skin, colours and scale.
 * The two To... methods turn the row into the protocol types sent to clients, and the
 * characteristics are worked out from the level alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using NightWolf.Sonar;
using Nuzzle.Managers;
using Nuzzle.Protocol.Types.Game.Character.Alignment;
using Nuzzle.Protocol.Types.Game.Character.Characteristic;
using Nuzzle.Protocol.Types.Game.Character.Choice;
using Nuzzle.Protocol.Types.Game.Look;

namespace Nuzzle.Database.Models
{
    [Table("characters")]
    public class CharacterModel : SonarRecord
    {
        private int _id;
        public int ID { get => _id; set => _id = value; }

        private string _nickname;
        public string Nickname { get => _nickname; set => _nickname = value; }

        private int _owner;
        public int Owner { get => _owner; set => _owner = value; }

        private int _breed;
        public int Breed { get => _breed; set => _breed = value; }

        private int _gender;
        public int Gender { get => _gender; set => _gender = value; }

        /// <summary>
        /// The indexed colours, comma-separated: (index &lt;&lt; 24) | colour.
        /// </summary>
        private string _colors;
        public string Colors { get => _colors; set => _colors = value; }

        private int _skin;
        public int Skin { get => _skin; set => _skin = value; }

        private int _scal;
        public int Scal { get => _scal; set => _scal = value; }

        private int _level;
        public int Level { get => _level; set => _level = value; }

        private int _mapID;
        public int MapID { get => _mapID; set => _mapID = value; }

        private int _cellID;
        public int CellID { get => _cellID; set => _cellID = value; }

        private int _direction;
        public int Direction { get => _direction; set => _direction = value; }

        /// <summary>
        /// The map is looked up in MapManager on each read; an id with no loaded map gives null.
        /// </summary>
        public MapModel Map { get => MapManager.GetMap(MapID); }

        /// <summary>
        /// Null when the breed id is not in the loaded breed cache.
        /// </summary>
        public BreedModel BreedData { get => DatabaseCache.BreedsCache.FirstOrDefault(x => x.ID == Breed); }

        public EntityLook Look
        {
            // Empty entries are skipped, so an empty Colors string gives an empty colour list
            // instead of a parse error.
            get => new EntityLook(1, new List<int> { Skin }, Colors.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList(), new List<int> { Scal });
        }

        public CharacterBaseInformations ToCharacterBaseInformations()
        {
            // Gender 1 maps to true. Breed and Level are narrowed to a byte, so only values from 0
            // to 255 come through unchanged.
            return new CharacterBaseInformations((byte)Breed, Gender == 1, ID, (byte)Level, Nickname, Look);
        }

        /// <summary>
        /// From the level: 50 + 5 x level life points, 5 points a level past the first to share
        /// among the stats, one spell point a level past the first; 6 action and 3 movement points.
        /// </summary>
        public CharacterCharacteristicsInformations ToCharacterCharacteristicsInformations()
        {
            // Level 1 gives 55 life points, 0 stat points and 0 spell points; level 10 gives 100,
            // 45 and 9.
            var lifePoints = 50 + 5 * Level;
            return new CharacterCharacteristicsInformations(0, 0, (short)(5 * (Level - 1)), (short)(Level - 1),
                new ActorExtendedAlignmentInformations(0, 0, 0, false, 0, 0, 0, 0, 0), lifePoints, lifePoints,
                new CharacterBaseCharacteristic(6, 0, 0, 0), new CharacterBaseCharacteristic(3, 0, 0, 0));
        }
    }
}
