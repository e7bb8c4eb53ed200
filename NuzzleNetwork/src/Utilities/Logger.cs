/*
 * Writes timestamped console lines in a colour for each level, one writer at a time.
 */
using System;

namespace Nuzzle.Utilities
{
    public static class Logger
    {
        private static object _lock = new object();

        public static void Basic(string message)
        {
            Write(ConsoleColor.Gray, message);
        }

        public static void Debug(string message)
        {
            Write(ConsoleColor.DarkGray, message);
        }

        public static void Error(string message)
        {
            Write(ConsoleColor.Red, message);
        }

        private static void Write(ConsoleColor color, string message)
        {
            // The lock keeps one caller's colour change, line and colour reset together, so
            // concurrent log lines do not mix colours.
            lock (_lock)
            {
                Console.ForegroundColor = color;
                Console.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + message);
                Console.ResetColor();
            }
        }
    }
}
