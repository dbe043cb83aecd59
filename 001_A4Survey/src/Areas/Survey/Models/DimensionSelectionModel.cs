/*
 * Splits a dimension string such as "50%" or "120px" into its number and its unit for an editor.
 * The constructors turn a null value into an empty string and record which unit options to remove.
 */
using System.Linq;

namespace A4Survey.Areas.Survey.Models
{
    public class DimensionSelectionModel
    {
        public DimensionSelectionModel()
        {
        }

        public DimensionSelectionModel(string value, string property, bool removePercentageOption, string settingClass = "v-setting")
        {
            Property = property;
            Value = value ?? string.Empty;
            SettingClass = settingClass;
            RemovePercentageUnit = removePercentageOption;
        }
        
        /// <summary>
        /// Chains to the first constructor, which sets the value, property, class and percentage
        /// flag, and then adds only the pixel flag.
        /// </summary>
        public DimensionSelectionModel(string value, string property, bool removePercentageOption, bool removePixelOption, string settingClass = "v-setting") : this(value, property, removePercentageOption, settingClass)
        {
            RemovePixelUnit = removePixelOption;
        }
        
        public bool RemovePercentageUnit { get; set; }
        public bool RemovePixelUnit { get; set; }
        public string Property { get; set; }
        public string Value { get; set; }
        public string SettingClass { get; set; }

        public string UnitValue
        {
            get
            {
                // A "%" anywhere strips one trailing character, otherwise "px" anywhere strips
                // two, so "120px" gives "120", "50%" gives "50" and "75" stays "75".
                var unitCharLength = Value.Contains('%') ? 1 : Value.Contains("px") ? 2 : 0;
                var valueNumber = Value.Substring(0, Value.Length - unitCharLength);

                return valueNumber;
            }
        }
        
        public bool PercentageSelected
        {
            get
            {
                // True whenever the value contains "%": "50%" is a percentage, while "120px" and
                // "" are not.
                return Value.Contains('%');
            }
        }
    }
}
