// Stand-in for the BepInEx loader: only what DarkMode calls.
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using IniParser;
using IniParser.Model;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID = GUID;
        public Version Version = new(Version);
    }

    public record PluginInfo(BepInPlugin Metadata);

    public class BaseUnityPlugin : MonoBehaviour
    {
        public PluginInfo Info;
        public ConfigFile Config;

        public BaseUnityPlugin()
        {
            Info = new(GetType().GetCustomAttribute<BepInPlugin>());
            Config = new("BepInEx/config/" + Info.Metadata.GUID + ".cfg");
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntryBase
    {
        public object DefaultValue, BoxedValue;
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        public T Value
        {
            get => (T)BoxedValue;
            // Setting Value only stores it here; in BepInEx it also raises SettingChanged and,
            // with SaveOnConfigSet on, saves the file.
            set => BoxedValue = value;
        }
    }

    public class ConfigFile(string path) : Dictionary<(string, string), ConfigEntryBase>
    {
        IniData data = File.Exists(path) ? new FileIniDataParser().ReadFile(path) : new();

        /// <summary>
        /// Binding a key again replaces its entry here; BepInEx returns the entry already bound.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description = null)
        {
            string stored = data[section]?[key];
            ConfigEntry<T> entry = new() { DefaultValue = defaultValue, BoxedValue = stored == null ? defaultValue : Convert.ChangeType(stored, typeof(T), CultureInfo.InvariantCulture) };
            this[(section, key)] = entry;
            return entry;
        }

        public void Save()
        {
            foreach (var ((section, key), entry) in this)
            {
                data.Sections.AddSection(section);
                data[section][key] = Convert.ToString(entry.BoxedValue, CultureInfo.InvariantCulture);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new FileIniDataParser().WriteFile(path, data);
        }
    }
}
