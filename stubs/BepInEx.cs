// Stand-in for BepInEx, the plug-in loader (not here): its attributes, the plug-in base and its log; the config file is read for real.
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;

        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
        }
    }

    public class BepInDependency : Attribute
    {
        public enum DependencyFlags { HardDependency = 1 }

        public BepInDependency(string guid, DependencyFlags flags)
        {
        }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        protected ConfigFile Config;
        protected ManualLogSource Logger = new();

        protected BaseUnityPlugin()
        {
            Config = new ConfigFile(Path.Combine(AppContext.BaseDirectory, "BepInEx", "config", GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigDescription
    {
        public ConfigDescription(string description)
        {
        }
    }

    public class ConfigEntry<T>
    {
        public T Value;
    }

    public class ConfigFile(string path)
    {
        public bool SaveOnConfigSet;
        readonly string[] lines = File.Exists(path) ? File.ReadAllLines(path) : [];

        /// <summary>
        /// Unlike BepInEx, this stub matches the key only, ignoring the section, and never writes
        /// the file or the default back; a key not in the file gives the default.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription description)
        {
            string[] line = lines.Select(text => text.Split('=')).FirstOrDefault(pair => pair[0].Trim() == key);
            return new ConfigEntry<T> { Value = line == null ? defaultValue : (T)Convert.ChangeType(line[1].Trim(), typeof(T)) };
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public void LogWarning(object data) => Console.WriteLine($"[Warning] {data}");
    }
}

namespace HarmonyLib
{
    // HarmonyX, which BepInEx ships, has UnpatchSelf; the real Harmony package does the same by its id.
    public static class HarmonyExtensions
    {
        public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
    }
}
