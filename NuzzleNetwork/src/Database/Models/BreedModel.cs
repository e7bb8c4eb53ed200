/*
 * A breed row from the breeds table: the default colours for each gender, stored as
 * comma-separated text, and the start map and cell.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using NightWolf.Sonar;

namespace Nuzzle.Database.Models
{
    [Table("breeds")]
    public class BreedModel : SonarRecord
    {
        private int _id;
        public int ID { get => _id; set => _id = value; }

        /// <summary>
        /// The five default colours of a male character, comma-separated.
        /// </summary>
        private string _maleColorsList;
        public string MaleColorsList { get => _maleColorsList; set => _maleColorsList = value; }

        private string _femaleColorsList;
        public string FemaleColorsList { get => _femaleColorsList; set => _femaleColorsList = value; }

        private int _startMap;
        public int StartMap { get => _startMap; set => _startMap = value; }

        private int _startCell;
        public int StartCell { get => _startCell; set => _startCell = value; }

        /// <summary>
        /// The list is parsed again on each read, so "1,2,3" gives [1, 2, 3]; any entry that is not
        /// a whole number makes int.Parse throw.
        /// </summary>
        public List<int> MaleColors { get => MaleColorsList.Split(',').Select(int.Parse).ToList(); }

        public List<int> FemaleColors { get => FemaleColorsList.Split(',').Select(int.Parse).ToList(); }
    }
}
