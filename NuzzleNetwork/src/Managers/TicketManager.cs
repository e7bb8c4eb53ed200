using System.Collections.Generic;
using System.Linq;
using Nuzzle.Database.Models;

namespace Nuzzle.Managers
{
    /// <summary>
    /// Hands an account from the login server to the game server; each ticket serves once.
    /// </summary>
    public static class TicketManager
    {
        public class Ticket
        {
            private string _key;
            public string Key { get => _key; set => _key = value; }

            private AccountModel _account;
            public AccountModel Account { get => _account; set => _account = value; }

            public Ticket(string key, AccountModel account)
            {
                Key = key;
                Account = account;
            }
        }

        private static List<Ticket> _tickets = new List<Ticket>();

        public static void AddTicket(Ticket ticket)
        {
            lock (_tickets)
                _tickets.Add(ticket);
        }

        /// <summary>
        /// The ticket with this key, which is removed, or null.
        /// </summary>
        public static Ticket GetAndDestroy(string key)
        {
            lock (_tickets)
            {
                var ticket = _tickets.FirstOrDefault(x => x.Key == key);
                _tickets.Remove(ticket);
                return ticket;
            }
        }
    }
}
