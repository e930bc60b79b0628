/*
 * Appends every custom option to the settings text the game builds for the HUD, one "Name: value"
 * line each, with toggles shown as On or Off. The settings font is scaled by HudScale even when
 * DrawHudString turns the extra lines off.
 */
using HarmonyLib;

namespace hunterlib.Patches
{
    [HarmonyPatch(typeof(GameOptionsData))]
    public class GameOptionsDataPatch
    {
        [HarmonyPostfix]
        [HarmonyPatch(nameof(GameOptionsData.ToHudString))]
        public static void ToHudStringPostfix(GameOptionsData __instance, ref string __result)
        {
            DestroyableSingleton<HudManager>.Instance.GameSettings.fontSize = 2f * HunterPlugin.HudScale;
            if (!HunterPlugin.DrawHudString) return;
            foreach (var option in Classes.CustomNumberOption.AllNumberOptions)
                __result += string.Format("{0}: {1}\n", option.Name, option.Value);
            foreach (var option in Classes.CustomToggleOption.AllToggleOptions)
                __result += option.Name + ": " + (option.Value ? "On" : "Off") + "\n";
        }
    }
}
