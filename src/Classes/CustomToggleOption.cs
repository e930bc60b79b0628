/*
 * Describes one on/off game option. Create registers it in a static list that the menu, HUD,
 * toggle and sync patches iterate, and HunterPlugin.Load must create that list first.
 */
using System.Collections.Generic;

namespace hunterlib.Classes
{
    public class CustomToggleOption
    {
        public static List<CustomToggleOption> AllToggleOptions;

        public string Name { get; set; }
        public bool Value { get; set; }
        public ToggleOption ToggleOption { get; set; }

        public static CustomToggleOption Create(string name, bool value = true)
        {
            var result = new CustomToggleOption
            {
                Name = name,
                Value = value
            };
            AllToggleOptions.Add(result);
            return result;
        }
    }
}
