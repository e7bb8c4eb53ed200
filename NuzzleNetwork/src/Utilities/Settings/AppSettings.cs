/*
 * Holds the settings read from an XML file as flat "Section.Key" strings and returns them as text
 * or as integers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Nuzzle.Utilities.Settings
{
    public static class AppSettings
    {
        private static Dictionary<string, string> _elements = new Dictionary<string, string>();
        public static Dictionary<string, string> Elements { get => _elements; }

        /// <summary>
        /// Reads the settings file: each element of a section becomes the setting "Section.Key".
        /// </summary>
        public static void Load(string path)
        {
            // <Root><Database><Host>x</Host></Database></Root> gives "Database.Host" = "x". Two
            // elements with the same section and key make ToDictionary throw.
            _elements = XDocument.Load(path).Root.Elements()
                .SelectMany(section => section.Elements().Select(element => (Name: section.Name + "." + element.Name, element.Value)))
                .ToDictionary(setting => setting.Name, setting => setting.Value);
        }

        public static string GetStringElement(string name)
        {
            // An unknown name throws KeyNotFoundException.
            return _elements[name];
        }

        public static int GetIntElement(string name)
        {
            // A value that is not a whole number makes int.Parse throw.
            return int.Parse(_elements[name]);
        }
    }
}
