/*
 * Entry point. It loads the settings, opens the database, fills the character and breed caches and
 * the maps, and then opens both listeners.
 */
using System;
using System.IO;
using System.Threading;
using NightWolf.Sonar;
using Nuzzle.Database;
using Nuzzle.Managers;
using Nuzzle.Network;
using Nuzzle.Utilities;
using Nuzzle.Utilities.Settings;

namespace Nuzzle
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Start();
            // The listeners run on socket callbacks, so the main thread sleeps forever to keep the
            // process alive.
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Loads the settings, connects the database, loads the caches and maps, then starts the
        /// login and game servers.
        /// </summary>
        public static void Start()
        {
            // This must come first, because the connection string and both listeners read
            // AppSettings.
            AppSettings.Load(Path.Combine(AppContext.BaseDirectory, "Settings.xml"));
            SonarRecord.Connect("Server=" + AppSettings.GetStringElement("Database.Host") + ";Port=" + AppSettings.GetIntElement("Database.Port")
                + ";User ID=" + AppSettings.GetStringElement("Database.User") + ";Password=" + AppSettings.GetStringElement("Database.Password")
                + ";Database=" + AppSettings.GetStringElement("Database.Name"));
            // The caches are filled before the servers start, so the first clients see the loaded
            // characters, breeds and maps.
            DatabaseCache.Load();
            MapManager.LoadMaps();
            LoginServer.Start();
            GameServer.Start();
            Logger.Basic("Nuzzle started");
        }
    }
}
