/*
 * Keeps clients' custom option values in line with the host over RPC 254, whose payload is an
 * option name followed by a float or a bool. When a player other than the host's own starts, the
 * host sends one message per option. HandleRpc applies any such message, whether it comes from
 * this join or from a menu change, to the option with that name.
 */
using System;
using HarmonyLib;
using Hazel;

namespace hunterlib.Patches.Net
{
    [HarmonyPatch(typeof(PlayerControl), nameof(PlayerControl.HandleRpc))]
    class HandleRpc
    {
        static void Postfix(byte __0, MessageReader __1)
        {
            // Messages with any other RPC id are left to the game.
            if (__0 != 254) return;
            var name = __1.ReadString();
            foreach(var option in Classes.CustomNumberOption.AllNumberOptions)
            {
                if (option.Name != name) continue;
                // The value is read only after a name match. A NaN is dropped and any other value
                // is clamped, so 50 with bounds 10 to 40 becomes 40.
                var val = __1.ReadSingle();
                if (float.IsNaN(val)) continue;
                option.Value = Math.Clamp(val, option.MinValue, option.MaxValue);
            }

            foreach (var option in Classes.CustomToggleOption.AllToggleOptions)
            {
                if (option.Name != name) continue;
                option.Value = __1.ReadBoolean();
            }
        }
    }

    [HarmonyPatch(typeof(PlayerControl), nameof(PlayerControl.Start))]
    class StartPlayer
    {
        static void Postfix(PlayerControl __instance)
        {
            if (AmongUsClient.Instance?.AmHost == true)
            {
                // The host's own player is skipped, and each other player that starts triggers a
                // full resend of every option.
                if (!__instance.AmOwner)
                {
                    foreach (var option in Classes.CustomNumberOption.AllNumberOptions)
                    {
                        var writer = AmongUsClient.Instance.StartRpc(PlayerControl.LocalPlayer.NetId,
                            254, SendOption.Reliable);
                        writer.Write(option.Name);
                        writer.Write(option.Value);
                        writer.EndMessage();
                    }

                    foreach (var option in Classes.CustomToggleOption.AllToggleOptions)
                    {
                        var writer = AmongUsClient.Instance.StartRpc(PlayerControl.LocalPlayer.NetId,
                            254, SendOption.Reliable);
                        writer.Write(option.Name);
                        writer.Write(option.Value);
                        writer.EndMessage();
                    }
                }
            }
        }
    }
}
