/*
 * Captures the game's options menu when it starts so the custom controls can be added. On every
 * update it lays them out below the last built-in option and stretches the scroll range to fit
 * them.
 */
using System.Linq;
using HarmonyLib;
using UnityEngine;

namespace hunterlib.Patches
{
    [HarmonyPatch(typeof(GameOptionsMenu))]
    public static class GameOptionMenuPatch
    {
        /// <summary>
        /// Shared with CustomPlayerMenuPatch, which reads and replaces this menu's Children. It
        /// stays null until the first Start.
        /// </summary>
        public static GameOptionsMenu instance;

        [HarmonyPostfix]
        [HarmonyPatch(nameof(GameOptionsMenu.Start))]
        public static void StartPostfix(GameOptionsMenu __instance)
        {
            instance = __instance;
            CustomPlayerMenuPatch.AddOptions();
        }

        [HarmonyPostfix]
        [HarmonyPatch(nameof(GameOptionsMenu.Update))]
        public static void UpdatePostfix(GameOptionsMenu __instance)
        {
            // Picks the last game child, which sits just before the custom block that AddOptions
            // appends. With 20 children and 3 custom options the index is 20 - 4 = 16.
            var optionBehaviourBefore =
                __instance.Children[
                    __instance.Children.Count - (Classes.CustomNumberOption.AllNumberOptions.Count +
                        Classes.CustomToggleOption.AllToggleOptions.Count + 1)];
            for (var i = 0; i < Classes.CustomNumberOption.AllNumberOptions.Count; i++)
            {
                var customNumberOption = Classes.CustomNumberOption.AllNumberOptions[i];
                if (customNumberOption.NumberOption == null) continue;
                // Number option i is placed (i + 1) rows of 0.5 units below that child. Toggles
                // continue after all the number options, so the first toggle sits at row count +
                // 1.
                customNumberOption.NumberOption.transform.position = optionBehaviourBefore.transform.position -
                                                                     new Vector3(0f, 0.5f * (i + 1), 0);
            }

            for (var index = 0; index < Classes.CustomToggleOption.AllToggleOptions.Count; index++)
            {
                var customToggleOption = Classes.CustomToggleOption.AllToggleOptions[index];
                if (customToggleOption.ToggleOption == null) continue;
                customToggleOption.ToggleOption.transform.position = optionBehaviourBefore.transform.position -
                                                                     new Vector3(0f, 0.5f * (index + 1 +
                                                                             Classes.CustomNumberOption
                                                                                 .AllNumberOptions.Count),
                                                                         0);
            }

            // The scroll limit grows by 0.5 for each child beyond seven. With 20 children the
            // maximum is 13 * 0.5 + 0.13 = 6.63.
            __instance.GetComponentInParent<Scroller>().YBounds.max =
                (__instance.Children.Length - 7) * 0.5f + 0.13f;
        }
    }
}
