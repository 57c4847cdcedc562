// Small working replacement for Jotunn, the modding library (not here): the members this plug-in calls.
using System.Reflection;
using System.Runtime.CompilerServices;
using Jotunn.Configs;
using Jotunn.Entities;
using UnityEngine;

namespace Jotunn
{
    public static class Main
    {
        public const string ModGuid = "com.jotunn.jotunn";
    }

    public static class Logger
    {
        public static void LogMessage(object data) => Console.WriteLine(data);
    }
}

namespace Jotunn.Utils
{
    public enum CompatibilityLevel { ClientMustHaveMod }

    public enum VersionStrictness { Minor }

    public class NetworkCompatibility : Attribute
    {
        public NetworkCompatibility(CompatibilityLevel level, VersionStrictness strictness)
        {
        }
    }

    public static class AssetUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AssetBundle LoadAssetBundleFromResources(string name)
        {
            Assembly assembly = Assembly.GetCallingAssembly();
            string resource = assembly.GetManifestResourceNames().FirstOrDefault(resourceName => resourceName.EndsWith(name));
            return resource == null ? null : AssetBundle.LoadFromStream(assembly.GetManifestResourceStream(resource));
        }
    }
}

namespace Jotunn.Configs
{
    public class PieceConfig
    {
        public string PieceTable;
        public string CraftingStation;
        public RequirementConfig[] Requirements;
    }

    public class RequirementConfig
    {
        public string Item;
        public int Amount;
        public bool Recover;
    }
}

namespace Jotunn.Entities
{
    public class CustomPiece
    {
        public GameObject PiecePrefab;
        public PieceConfig PieceConfig;

        /// <summary>
        /// The fixReference argument is ignored here, while Jotunn uses it to resolve mocked
        /// references when the piece is registered.
        /// </summary>
        public CustomPiece(GameObject prefab, bool fixReference, PieceConfig config)
        {
            PiecePrefab = prefab;
            PieceConfig = config;
        }
    }
}

namespace Jotunn.Managers
{
    public class PieceManager
    {
        public static readonly PieceManager Instance = new();
        readonly List<CustomPiece> pieces = new();

        public void AddPiece(CustomPiece piece) => pieces.Add(piece);

        public CustomPiece GetPiece(string name) => pieces.Find(piece => piece.PiecePrefab.name == name);
    }

    public static class PrefabManager
    {
        public static Action OnVanillaPrefabsAvailable;
    }

    public class ConfigurationSynchronizationEventArgs
    {
        public bool InitialSynchronization;
    }

    public static class SynchronizationManager
    {
        public static Action<object, ConfigurationSynchronizationEventArgs> OnConfigurationSynchronized;

        // Stands in for the server: its config reaching this peer.
        public static void Synchronize(bool initial) => OnConfigurationSynchronized?.Invoke(null, new ConfigurationSynchronizationEventArgs { InitialSynchronization = initial });
    }
}

namespace Jotunn.Extensions
{
    public static class Extensions
    {
    }
}
