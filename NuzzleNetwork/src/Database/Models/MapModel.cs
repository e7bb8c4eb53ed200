/*
 * A map row from the maps table. Each instance makes its own MapEngine, which tracks the players
 * on that map.
 */
using System.ComponentModel.DataAnnotations.Schema;
using NightWolf.Sonar;
using Nuzzle.Managers;

namespace Nuzzle.Database.Models
{
    [Table("maps")]
    public class MapModel : SonarRecord
    {
        private int _id;
        public int ID { get => _id; set => _id = value; }

        private MapEngine _engine;
        public MapEngine Engine { get => _engine; }

        public MapModel()
        {
            // The engine is made in the constructor, so it exists as soon as the record is loaded.
            _engine = new MapEngine(this);
        }
    }
}
