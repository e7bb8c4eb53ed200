using System.Collections.Generic;
using System.Linq;
using NightWolf.Sonar;
using Nuzzle.Database.Models;

namespace Nuzzle.Managers
{
    public static class MapManager
    {
        private static Dictionary<int, MapModel> _maps = new Dictionary<int, MapModel>();

        public static void LoadMaps()
        {
            _maps = SonarRecord.FindAll<MapModel>().ToDictionary(x => x.ID);
        }

        /// <summary>
        /// The known map with this id, or null.
        /// </summary>
        public static MapModel GetMap(int id)
        {
            _maps.TryGetValue(id, out var map);
            return map;
        }

        /// <summary>
        /// A path as the client sends it: each key movement is (direction &lt;&lt; 12) | cell.
        /// </summary>
        public class Pathfinding
        {
            private List<short> _movements;
            public List<short> Movements { get => _movements; set => _movements = value; }

            public bool IsEmpty { get => Movements.Count == 0; }

            public short Destination { get => (short)(Movements[Movements.Count - 1] & 0xFFF); }

            public Pathfinding(List<short> keyMovements)
            {
                Movements = keyMovements;
            }
        }
    }
}
