/*
 * Makes random character names and checks them against the cached characters. A name is drawn
 * again until no character has it, ignoring case.
 */
using System;
using System.Linq;
using Nuzzle.Database;

namespace Nuzzle.Managers
{
    public static class CharacterManager
    {
        private const string Consonants = "bcdfghjklmnprstvz";
        private const string Vowels = "aeiou";

        /// <summary>
        /// A name of 5 to 8 letters, consonants and vowels in turn, that no character has.
        /// </summary>
        public static string GetRandomName()
        {
            string name;
            do
            {
                // The upper bound of Next is exclusive, so the length is 5, 6, 7 or 8.
                var letters = new char[Random.Shared.Next(5, 9)];
                for (int i = 0; i < letters.Length; i++)
                {
                    // Even positions take consonants and odd positions take vowels, so a 5-letter
                    // name follows the pattern consonant, vowel, consonant, vowel, consonant.
                    var choices = i % 2 == 0 ? Consonants : Vowels;
                    letters[i] = choices[Random.Shared.Next(choices.Length)];
                }
                letters[0] = char.ToUpper(letters[0]);
                name = new string(letters);
            }
            while (ExistName(name));
            return name;
        }

        public static bool ExistName(string name)
        {
            // Comparison ignores case, so "Baro" counts as taken when "baro" exists.
            return DatabaseCache.CharactersCache.Any(x => string.Equals(x.Nickname, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
