/*
 * Plugin entry point that sets up the Orb C.A.R.T. when BepInEx loads it. Awake stores the
 * instance and logger in static properties, binds the config, applies every Harmony patch in this
 * assembly, then builds the item with OrbCartBuilder and registers its ItemAttributes with
 * REPOLib. The config entries are bound before anything else runs, and TryGetTint reads the bound
 * TintColor entry later and writes to Log when parsing fails.
 */
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using REPOLib.Modules;
using System;
using System.Reflection;
using UnityEngine;

namespace OrbCart
{
    [BepInPlugin(Guid, Name, Version)]
    [BepInDependency("REPOLib")]
    public class Plugin : BaseUnityPlugin
    {
        public const string Guid = "OrbCart";
        public const string Name = "OrbCart";
        public const string Version = "1.0.6";

        // Hex (RRGGBB or RRGGBBAA) tint for the cart body; empty keeps the Pocket C.A.R.T.'s colours.
        private const string DefaultTint = "B88CFFFF";

        internal static Plugin Instance { get; private set; } = null!;
        internal static ManualLogSource Log { get; private set; } = null!;

        internal static ConfigEntry<float> Capacity = null!;
        private static ConfigEntry<string> TintColor = null!;

        internal static readonly float PriceMultiplier = 1.5f;

        internal static readonly bool Decals = true;

        internal static readonly float HatchFill = 1.0f;
        internal static readonly float HatchOffset = -0.15f;
        internal static readonly bool HatchStretch = true;

        private void Awake()
        {
            Instance = this;
            // Log is set first because TryGetTint and the error paths below write to it.
            Log = Logger;
            BindConfig();

            // PatchAll picks up every [HarmonyPatch] class here, including the inside-box checker
            // postfix.
            new Harmony(Guid).PatchAll(typeof(Plugin).Assembly);

            var item = OrbCartBuilder.Build();
            // A failed build only logs; the Harmony patches stay applied and nothing is
            // registered.
            if (item == null)
            {
                Log.LogError("Orb C.A.R.T. could not be built; the item will not be available.");
                return;
            }
            // A null result from RegisterItem is treated as a refusal.
            if (Items.RegisterItem(item.GetComponent<ItemAttributes>()) == null)
            {
                Log.LogError("REPOLib refused to register the Orb C.A.R.T.");
                return;
            }
            Log.LogInfo($"{Name} {Version} loaded. Orb C.A.R.T. registered (capacity ${Capacity.Value:N0}).");
        }

        // Lets the host choose the total capacity (in dollars); all players get it through the host's sync.
        private void BindConfig()
        {
            // Defaults to $100,000 and is held between $1,000 and $10,000,000 by the acceptable
            // range.
            Capacity = Config.Bind(
                "General", "Capacity", 100000f,
                new ConfigDescription(
                    "Total orb value (in $) the Orb C.A.R.T. holds before it is full. The screen shows stored value as a percentage of this. " +
                    "The host's value is used and synced to everyone; it applies to carts spawned after the change.",
                    new AcceptableValueRange<float>(1000f, 10000000f)));

            TintColor = Config.Bind(
                "Visuals", "TintColor", DefaultTint,
                "Tint colour for the cart body as a hex colour (RRGGBB or RRGGBBAA, e.g. B88CFFFF). Leave empty to keep the same colours as the Pocket C.A.R.T. Requires a restart.");

            // This runs after both Bind calls, so every current key is already bound and only
            // stale keys remain orphaned.
            RemoveOldSettings();
        }

        // Drops orphaned settings left by earlier versions from the config file.
        private void RemoveOldSettings()
        {
            // If the property can't be found, the null-conditional yields null and nothing is
            // cleared.
            var orphaned = typeof(ConfigFile)
                .GetProperty("OrphanedEntries", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                ?.GetValue(Config) as System.Collections.Generic.Dictionary<ConfigDefinition, string>;
            if (orphaned != null && orphaned.Count > 0)
            {
                orphaned.Clear();
                Config.Save();
            }
        }

        // Parses the configured tint; returns false to keep the cloned cart's colours.
        internal static bool TryGetTint(out Color tint)
        {
            tint = Color.white;
            // For example, " #b88cff " becomes "b88cff", and an unbound entry counts as empty.
            var value = (TintColor?.Value ?? "").Trim().TrimStart('#');
            if (value.Length == 0) return false;
            // The '#' is put back because the HTML parser expects it on hex colours.
            if (ColorUtility.TryParseHtmlString("#" + value, out tint)) return true;
            Log.LogWarning($"TintColor '{TintColor!.Value}' isn't a valid hex colour; keeping the Pocket C.A.R.T.'s colours.");
            return false;
        }
    }
}
