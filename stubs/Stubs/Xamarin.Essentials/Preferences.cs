// Stand-in for Xamarin.Essentials.Preferences, whose real one throws on plain .NET.
// Values are kept as text in preferences.json in FileSystem.AppDataDirectory, so that they last
// across launches as on a phone. SecureStorage keeps its values the same way, in a file of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Only the string, bool, int and DateTime overloads exist, unlike Xamarin.Essentials, which
    /// also has long, double, float and shared-name ones; each call loads one JSON file of strings
    /// and each change rewrites it whole, where Essentials uses the platform's own preference
    /// store.
    /// </summary>
    public static class Preferences
    {
        static readonly object gate = new object();

        const string FileName = "preferences.json";

        public static string Get(string key, string defaultValue) => Read(key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) => Read(key) is string value ? bool.Parse(value) : defaultValue;

        public static int Get(string key, int defaultValue) => Read(key) is string value ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public static DateTime Get(string key, DateTime defaultValue) => Read(key) is string value ? DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : defaultValue;

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value.ToString());

        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Set(string key, DateTime value) => Write(key, value.ToString("o", CultureInfo.InvariantCulture));

        public static void Remove(string key) => Write(key, null);

        static string Read(string key) => Read(FileName, key);

        static void Write(string key, string value) => Write(FileName, key, value);

        internal static string Read(string fileName, string key)
        {
            lock (gate)
            {
                return Load(fileName).TryGetValue(key, out var value) ? value : null;
            }
        }

        internal static void Write(string fileName, string key, string value)
        {
            lock (gate)
            {
                var values = Load(fileName);
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                File.WriteAllText(Path.Combine(FileSystem.AppDataDirectory, fileName), JsonSerializer.Serialize(values));
            }
        }

        static Dictionary<string, string> Load(string fileName)
        {
            string path = Path.Combine(FileSystem.AppDataDirectory, fileName);
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }
    }
}
