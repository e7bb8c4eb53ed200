/*
 * Starts the login listener from the "Login" settings section and keeps its clients in a shared
 * list.
 */
using System.Collections.Generic;

namespace Nuzzle.Network
{
    public static class LoginServer
    {
        public static List<LoginClient> Clients = new List<LoginClient>();

        public static void Start()
        {
            BaseClient.Listen("Login", Clients, socket => new LoginClient(socket));
        }
    }
}
