/*
 * Filters the in-memory character cache by owner id and returns a new list on each call, which may
 * be empty.
 */
using System.Collections.Generic;
using System.Linq;
using Nuzzle.Database;
using Nuzzle.Database.Models;

namespace Nuzzle.Managers
{
    public static class AccountManager
    {
        public static List<CharacterModel> GetCharactersForAccount(int accountId)
        {
            return DatabaseCache.CharactersCache.Where(x => x.Owner == accountId).ToList();
        }
    }
}
