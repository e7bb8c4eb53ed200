using System;
using System.Security.Cryptography;
using System.Text;
using Nuzzle.Utilities.Settings;

namespace Nuzzle.Utilities
{
    public static class Basic
    {
        private const string Characters = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        public static string RandomString(int length)
        {
            return RandomNumberGenerator.GetString(Characters, length);
        }

        /// <summary>
        /// The MD5 hash of the UTF-8 text, as lowercase hexadecimal.
        /// </summary>
        public static string MD5EncodePassword(string password)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(password)));
        }

        /// <summary>
        /// Replaces each setting's name ("Section.Key") in the text by its value.
        /// </summary>
        public static string ReplaceBySettingsVar(string text)
        {
            foreach (var setting in AppSettings.Elements)
            {
                text = text.Replace(setting.Key, setting.Value);
            }
            return text;
        }
    }
}
