/*
 * Handles clicks on custom toggle controls. A title that matches an option's Name flips its Value,
 * updates the check mark and broadcasts the new state in RPC 254, then returns false so the game's
 * Toggle does not run. Other toggles return true and behave normally.
 */
using HarmonyLib;
using Hazel;

namespace hunterlib.Patches
{
    [HarmonyPatch]
    public static class ToggleButtonPatch
    {
        [HarmonyPatch(typeof(ToggleOption), nameof(ToggleOption.Toggle))]
        public static bool Prefix(ToggleOption __instance)
        {
            foreach (var option in Classes.CustomToggleOption.AllToggleOptions)
            {
                if (option.Name == __instance.TitleText.text)
                {
                    
                    option.Value = !option.Value;
                    option.ToggleOption.oldValue = option.Value;
                    option.ToggleOption.CheckMark.enabled = option.Value;
                    var writer = AmongUsClient.Instance.StartRpc(PlayerControl.LocalPlayer.NetId,
                        254, SendOption.Reliable);
                    writer.Write(option.Name);
                    writer.Write(option.Value);
                    writer.EndMessage();
                    return false;
                }
            }

            return true;
        }
    }
}
