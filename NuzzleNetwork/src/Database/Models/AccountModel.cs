/*
 * An account row from the accounts table: login name, stored password, display name, operator
 * level and ban value, plus a list of characters kept in memory. GetCharacter searches only that
 * in-memory list and gives null when no character there has the id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using NightWolf.Sonar;

namespace Nuzzle.Database.Models
{
    [Table("accounts")]
    public class AccountModel : SonarRecord
    {
        private int _id;
        public int ID { get => _id; set => _id = value; }

        private string _username;
        public string Username { get => _username; set => _username = value; }

        private string _password;
        public string Password { get => _password; set => _password = value; }

        private string _pseudo;
        public string Pseudo { get => _pseudo; set => _pseudo = value; }

        private int _opLevel;
        /// <summary>
        /// AdminManager opens the console only when this is above 0.
        /// </summary>
        public int OpLevel { get => _opLevel; set => _opLevel = value; }

        private int _banned;
        public int Banned { get => _banned; set => _banned = value; }

        /// <summary>
        /// Starts empty rather than null, so GetCharacter works before any characters are put here.
        /// </summary>
        private List<CharacterModel> _characters = new List<CharacterModel>();
        public List<CharacterModel> Characters { get => _characters; set => _characters = value; }

        public CharacterModel GetCharacter(int id)
        {
            return Characters.FirstOrDefault(x => x.ID == id);
        }
    }
}
