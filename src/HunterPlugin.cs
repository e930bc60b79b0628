/*
 * Entry point that BepInEx loads into the game: it creates the shared option registries and
 * applies the Harmony patches. DrawHudString and HudScale are static switches read by the HUD
 * settings patch.
 */
using System.Collections.Generic;

using BepInEx;
using BepInEx.IL2CPP;
using BepInEx.Logging;
using HarmonyLib;
using Hazel;
using UnhollowerBaseLib;
using UnityEngine;
using BepInEx.Configuration;
using hunterlib.Classes;

namespace hunterlib
{
    [BepInPlugin(Id, null, null)]
    [BepInProcess("Among Us.exe")]
    [BepInDependency("gg.reactor.api", BepInDependency.DependencyFlags.HardDependency)]
    public class HunterPlugin : BasePlugin
    {
        public const string Id = "hunter.reactor.lib";

        public Harmony Harmony { get; } = new Harmony(Id);

        public static bool DrawHudString { get; set; } = true;

        public static float HudScale { get; set; } = 1f;

        public override void Load()
        {
            // The registries are created before PatchAll, since every patch iterates them.
            CustomNumberOption.AllNumberOptions = new List<CustomNumberOption>();
            CustomToggleOption.AllToggleOptions = new List<CustomToggleOption>();
            Harmony.PatchAll();
        }
    }
}
