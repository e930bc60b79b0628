/*
 * Describes one numeric game option with bounds and a step size. Create builds one and registers
 * it in a static list that the menu, HUD and sync code iterate.
 */
using System.Collections.Generic;

namespace hunterlib.Classes
{
    public class CustomNumberOption
    {
        public static List<CustomNumberOption> AllNumberOptions;

        public float MaxValue { get; set; }
        public float MinValue { get; set; }
        public string Name { get; set; }
        public float Value { get; set; }
        public float Increment { get; set; }
        public NumberOption NumberOption { get; set; }

        public static CustomNumberOption Create(string name, float value = 30f, float maxValue = 40f,
            float minValue = 10f,
            float increment = 2.5f)
        {
            var result = new CustomNumberOption
            {
                MaxValue = maxValue,
                MinValue = minValue,
                Value = value,
                Name = name,
                Increment = increment
            };
            // AllNumberOptions is null until HunterPlugin.Load assigns it, so Create must not run
            // before Load.
            AllNumberOptions.Add(result);
            return result;
        }
    }
}
