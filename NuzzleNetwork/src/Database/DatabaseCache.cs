using System.Collections.Generic;
using System.Linq;
using NightWolf.Sonar;
using Nuzzle.Database.Models;

namespace Nuzzle.Database
{
    public static class DatabaseCache
    {
        public static int CHARACTER_NEXT_ID = 1;
        public static List<CharacterModel> CharactersCache = new List<CharacterModel>();
        public static List<BreedModel> BreedsCache = new List<BreedModel>();

        /// <summary>
        /// Loads the characters and breeds; the next character id is one above the highest.
        /// </summary>
        public static void Load()
        {
            CharactersCache = SonarRecord.FindAll<CharacterModel>();
            BreedsCache = SonarRecord.FindAll<BreedModel>();
            CHARACTER_NEXT_ID = CharactersCache.Select(x => x.ID).DefaultIfEmpty(0).Max() + 1;
        }
    }
}
