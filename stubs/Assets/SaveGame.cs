// Stand-in for the SaveGameFree asset (BayatGames.SaveGameFree): one file per identifier under
// Application.persistentDataPath, holding the value as invariant text; enums by name.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    public static class SaveGame
    {
        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier);

        public static void Save<T>(string identifier, T obj)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(identifier), Convert.ToString(obj, CultureInfo.InvariantCulture));
        }

        public static T Load<T>(string identifier) => Load(identifier, default(T));

        public static T Load<T>(string identifier, T defaultValue)
        {
            string path = PathOf(identifier);
            if (!File.Exists(path)) return defaultValue;
            string text = File.ReadAllText(path);
            try
            {
                if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), text);
                // Classes, lists and other types that Convert.ChangeType cannot build from text
                // come back as defaultValue here, though SaveGameFree serializes such objects.
                return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception) { return defaultValue; }
        }
    }
}
