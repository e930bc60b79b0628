/*
 * Inserts the custom options into the host's game-settings tab and takes them out again. Opening
 * the "GameGroup" tab calls AddOptions, which clones the game's own NumberOption and ToggleOption
 * controls as templates, fills them from the custom options and appends them to
 * GameOptionMenuPatch.instance.Children. Opening any other tab only hides them, and closing the
 * menu destroys them, so the next opening clones fresh ones. Both methods return at once on
 * clients that are not host.
 */
using System.Collections.Generic;
using System.Linq;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace hunterlib.Patches
{
    [HarmonyPatch(typeof(CustomPlayerMenu))]
    public class CustomPlayerMenuPatch
    {
        /// <summary>
        /// With destroy false the controls are only hidden and kept for reuse. With true they are
        /// destroyed and the reference is cleared, so AddOptions will instantiate a new one.
        /// </summary>
        public static void deleteOptions(bool destroy)
        {
            if (!AmongUsClient.Instance.AmHost) return;
            foreach (var option in Classes.CustomNumberOption.AllNumberOptions)
            {
                if (option.NumberOption != null)
                {
                    option.NumberOption.gameObject.SetActive(false);
                    if (destroy)
                    {
                        Object.Destroy(option.NumberOption.gameObject);
                        option.NumberOption = null;
                    }
                }
            }

            foreach (var option in Classes.CustomToggleOption.AllToggleOptions)
            {
                if (option.ToggleOption != null)
                {
                    option.ToggleOption.gameObject.SetActive(false);
                    if (destroy)
                    {
                        Object.Destroy(option.ToggleOption.gameObject);
                        option.ToggleOption = null;
                    }
                }
            }
        }

        public static void AddOptions()
        {
            if (!AmongUsClient.Instance.AmHost) return;
            
            // The first existing control of each type found in the scene serves as the template to
            // clone.
            var numberOptionTemplate = Object.FindObjectOfType<NumberOption>();
            var toggleOptionTemplate = Object.FindObjectOfType<ToggleOption>();
            // Keeps only the game's own children and drops any custom control already in the
            // array, so repeated calls do not add it twice.
            var gameChildren = GameOptionMenuPatch.instance.Children.Where(child =>
                Classes.CustomNumberOption.AllNumberOptions.All(option => option.NumberOption != child) &&
                Classes.CustomToggleOption.AllToggleOptions.All(option => option.ToggleOption != child)).ToArray();
            // Layout is game children first, then toggles in reverse list order, then number
            // options in reverse order. With 10 game children, 2 number options and 1 toggle the
            // length is 13: number 0 goes to slot 12, number 1 to slot 11 and toggle 0 to slot 10.
            var childrenArray = new OptionBehaviour[gameChildren.Length +
                                                    Classes.CustomNumberOption.AllNumberOptions.Count +
                                                    Classes.CustomToggleOption.AllToggleOptions.Count];

            gameChildren.CopyTo(childrenArray, 0);
            for (var index = 0; index < Classes.CustomNumberOption.AllNumberOptions.Count; index++)
            {
                var cn = Classes.CustomNumberOption.AllNumberOptions[index];
                // A control kept from a hidden tab is reused, and only a destroyed or never-made
                // one is cloned again.
                if (cn.NumberOption == null) cn.NumberOption = Object.Instantiate(numberOptionTemplate);
                cn.NumberOption.gameObject.SetActive(true);
                cn.NumberOption.TitleText.text = cn.Name;
                cn.NumberOption.Value = cn.Value;
                cn.NumberOption.ValueText.text = cn.Value.ToString();
                childrenArray[childrenArray.Length - 1 - index] = cn.NumberOption;
            }

            for (var index = 0; index < Classes.CustomToggleOption.AllToggleOptions.Count; index++)
            {
                var ct = Classes.CustomToggleOption.AllToggleOptions[index];
                if (ct.ToggleOption == null) ct.ToggleOption = Object.Instantiate(toggleOptionTemplate);
                ct.ToggleOption.gameObject.SetActive(true);
                ct.ToggleOption.TitleText.text = ct.Name;
                ct.ToggleOption.oldValue = ct.Value;
                ct.ToggleOption.CheckMark.enabled = ct.Value;
                childrenArray[
                        childrenArray.Length - Classes.CustomNumberOption.AllNumberOptions.Count - 1 - index] =
                    ct.ToggleOption;
            }

            // Children is replaced as a whole, and UpdatePostfix relies on the custom controls
            // sitting at its tail.
            GameOptionMenuPatch.instance.Children =
                new UnhollowerBaseLib.Il2CppReferenceArray<OptionBehaviour>(childrenArray);
        }

        [HarmonyPostfix]
        [HarmonyPatch(nameof(CustomPlayerMenu.Close))]
        public static void ClosePostfix()
        {
            deleteOptions(true);
        }

        [HarmonyPrefix]
        [HarmonyPatch(nameof(CustomPlayerMenu.OpenTab))]
        public static void OpenTabPrefix(GameObject __0)
        {
            // __0 is the tab object being opened. AddOptions also needs the menu captured by
            // GameOptionMenuPatch.StartPostfix; when either condition fails, the controls are
            // hidden instead.
            if (__0.name == "GameGroup" &&
                GameOptionMenuPatch.instance != null)
                AddOptions();
            else
                deleteOptions(false);
        }
    }
}
