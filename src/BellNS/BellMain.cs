/*
 * Registers a BepInEx plugin, built on Jotunn, that loads an embedded asset bundle, adds a bell
 * piece to the Hammer build table and binds two client settings for the bell's sound radius. A
 * Harmony patch on Game.Start registers a routed RPC that carries a bell's ZDO id. Bell.Interact
 * sends this RPC to everybody, and each receiver rings its own loaded copy of the matching bell.
 * The Harmony patches applied in Awake are removed again in OnDestroy.
 */
using System;
using BepInEx;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Extensions;
using Jotunn.Managers;
using Jotunn.Utils;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace BellNS
{
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    [BepInDependency(Jotunn.Main.ModGuid, BepInDependency.DependencyFlags.HardDependency)]
    [NetworkCompatibility(CompatibilityLevel.ClientMustHaveMod, VersionStrictness.Minor)]
    internal class BellMain : BaseUnityPlugin
    {
        public const string PluginGUID = "org.bepinex.plugins.bid.bell";
        public const string PluginName = "Bell";
        public const string PluginVersion = "0.1.2";
        private readonly Harmony harmony = new Harmony(PluginGUID);

        public static ConfigEntry<int> BellMinRadiusConfig;
        public static ConfigEntry<int> BellMaxRadiusConfig;
        
        /// <summary>
        /// Matches bells by their whole ZDO uid, creator and ID, which the RPC carries.
        /// </summary>
        private static void Christianity_Bell(long sender, ZDOID uid)
        {
            // This scans every Bell loaded on this client on each call, so a bell that is not
            // loaded here is not found and nothing rings.
            foreach (Bell bell in FindObjectsOfType<Bell>())
            {
                ZDO zdo = bell.GetComponent<ZNetView>().GetZDO();
                // Bells whose view has no ZDO are skipped rather than compared.
                if (zdo != null && uid.Equals(zdo.m_uid))
                {
                    bell.RingBell();
                }
            }
        }
        
        private void Awake()
        {
            // If the bundle cannot be loaded, the early return skips config binding, piece
            // registration and Harmony patching, so the RPC is never registered.
            AssetBundle assetBundle = AssetUtils.LoadAssetBundleFromResources("bell");
            if (assetBundle == null)
            {
                print("Error loading assetbundle bell");
                return;
            }
            CreateConfigValues();
            AddStatusEffects();
            AddCustomItemConversions();
            AddItemsWithConfigs();
            // An exception while adding content is logged as a warning, and Awake still goes on to
            // recipes and patching.
            try
            {
                AddItems(assetBundle);
                AddCreatures(assetBundle);
                AddPieces(assetBundle);
            }
            catch (Exception ex)
            {
                Logger.LogWarning($"Exception caught while adding custom creatures: {ex}");
            }
            finally
            {
                // Unload(false) frees the bundle but keeps assets that were already loaded, such
                // as the bell prefab passed to the piece.
                assetBundle.Unload(false);
            }

            // The handler runs later, once the vanilla prefabs exist, not during Awake.
            PrefabManager.OnVanillaPrefabsAvailable += AddClonedItems;
            AddRecipes();
            // This applies the nested GameStartPatch, among others.
            harmony.PatchAll();
        }

        private void OnDestroy()
        {
            harmony.UnpatchSelf();
        }

        private void CreateConfigValues()
        {
            // Each change to a bound value is written to the config file straight away.
            Config.SaveOnConfigSet = true;
            // Bell.RingBell copies these two values onto the AudioSource each time a bell rings,
            // so a changed value takes effect on the next ring.
            BellMinRadiusConfig = Config.Bind("Client config", "BellSoundMinRadius", 20, new ConfigDescription("Radius the bell sound is heard at max level"));
            BellMaxRadiusConfig = Config.Bind("Client config", "BellSoundMaxRadius", 100, new ConfigDescription("Radius the bell sound flattens out to 0"));
            
            // The handler only logs, and it tells the first sync apart from later ones.
            SynchronizationManager.OnConfigurationSynchronized += (obj, attr) =>
            {
                if (attr.InitialSynchronization)
                {
                    Jotunn.Logger.LogMessage("Initial Config sync event received");
                }
                else
                {
                    Jotunn.Logger.LogMessage("Config sync event received");
                }
            };
        }

        private void AddStatusEffects()
        {
            
        }

        private void AddCustomItemConversions()
        {
            
        }

        private void AddItemsWithConfigs()
        {
            
        }

        private void AddClonedItems()
        {
            
        }

        private void AddItems(AssetBundle bellAssetBundle)
        {

        }

        private void AddCreatures(AssetBundle bellAssetBundle)
        {
            
        }

        private void AddPieces(AssetBundle bellAssetBundle)
        {
            // The prefab must be named "bell" in the bundle. Both materials have Recover set, so
            // they are returned when the piece is removed.
            GameObject bell = bellAssetBundle.LoadAsset<GameObject>("bell");
            PieceManager.Instance.AddPiece(new CustomPiece(bell, true, new PieceConfig
            {
                PieceTable = "Hammer",
                Requirements = new []
                {
                    new RequirementConfig { Item = "Wood", Recover = true, Amount = 2 },
                    new RequirementConfig { Item = "Bronze", Recover = true, Amount = 15 }
                },
                CraftingStation = "forge",
            }));
        }

        private void AddRecipes()
        {

        }

        [HarmonyPatch(typeof(Game), nameof(Game.Start))]
        public static class GameStartPatch
        {
            /// <summary>
            /// As a Prefix, this runs before Game.Start on each game start, so the RPC name is
            /// known before any bell sends it.
            /// </summary>
            private static void Prefix()
            {
                ZRoutedRpc.instance.Register<ZDOID>(
                    "Christianity_Bell", Christianity_Bell);
            }
        }
        
        public static void debug(string text, Vector3 pos)
        {
        }
    }
}
