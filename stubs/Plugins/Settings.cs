// Stand-in for Xam.Plugins.Settings: string settings kept across starts in settings.json in the data
// folder (JALRIFEN_DATA, else a folder under the user's home).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);

        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        static string FilePath
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("JALRIFEN_DATA")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".jalrifen");
                Directory.CreateDirectory(folder);
                return Path.Combine(folder, "settings.json");
            }
        }

        /// <summary>
        /// The file is read afresh on each call and is the only store, whereas the plugin keeps
        /// values in the platform's preferences.
        /// </summary>
        static Dictionary<string, string> Load()
            => File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public string GetValueOrDefault(string key, string defaultValue)
        {
            lock (this)
                return Load().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            lock (this)
            {
                var values = Load();
                values[key] = value;
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));
                return true;
            }
        }
    }
}
