/*
 * Replaces the plus and minus buttons for custom number options. The control's title text selects
 * the option, the value moves by one Increment within its bounds, the control is updated and the
 * new value goes out in RPC 254. Built-in options fall through to the game's code.
 */
using System;
using HarmonyLib;
using Hazel;

namespace hunterlib.Patches
{
    [HarmonyPatch(typeof(NumberOption))]
    public static class NumberOptionPatch
    {
        [HarmonyPrefix]
        [HarmonyPatch(nameof(NumberOption.Increase))]
        public static bool IncreasePrefix(NumberOption __instance)
        {
            foreach (var option in Classes.CustomNumberOption.AllNumberOptions)
            {
                // Matching is by displayed title, which AddOptions set to Name, and the first
                // match wins.
                if (option.Name == __instance.TitleText.text)
                {
                    // Example: value 38.5 with increment 2.5 and max 40 gives 41, which is clamped
                    // to 40.
                    option.Value = Math.Clamp(option.Value + option.Increment,
                        option.MinValue, option.MaxValue);
                    option.NumberOption.oldValue = option.Value;
                    option.NumberOption.Value = option.Value;
                    option.NumberOption.ValueText.text = option.Value.ToString();
                    var writer = AmongUsClient.Instance.StartRpc(PlayerControl.LocalPlayer.NetId,
                        254, SendOption.Reliable);
                    writer.Write(option.Name);
                    writer.Write(option.Value);
                    writer.EndMessage();
                    // Returning false skips the game's own Increase for this control.
                    return false;
                }
            }

            return true;
        }

        [HarmonyPrefix]
        [HarmonyPatch(nameof(NumberOption.Decrease))]
        public static bool DecreasePrefix(NumberOption __instance)
        {
            foreach (var option in Classes.CustomNumberOption.AllNumberOptions)
            {
                if (option.Name == __instance.TitleText.text)
                {
                    // At the lower bound the value stays put: 11 - 2.5 = 8.5 is clamped to 10 when
                    // the minimum is 10.
                    option.Value = Math.Clamp(option.Value - option.Increment,
                        option.MinValue, option.MaxValue);
                    option.NumberOption.oldValue = option.Value;
                    option.NumberOption.Value = option.Value;
                    option.NumberOption.ValueText.text = option.Value.ToString();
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
