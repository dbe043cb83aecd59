/*
 * Holds one advanced filter clause (name, type, value and a second value), either assigned
 * property by property or parsed from a single "||"-delimited string.
 */
using CommandCenter.API.Enums;
using System;

namespace CommandCenter.API
{
    public class AdvancedFilterCondition
    {
        public AdvancedFilterCondition()
        {
        }

        public AdvancedFilterCondition(string filter)
        {
            // Needs at least four segments in Name||Type||Value||OtherValue order. Fewer segments
            // throw IndexOutOfRangeException, and extra segments are ignored. For example,
            // "Age||between||18||30" gives Name Age, Type between, Value 18 and OtherValue 30.
            var arr = filter.Split(new[] { "||" }, StringSplitOptions.None);
            this.Name = arr[0];
            this.Type = arr[1];
            this.Value = arr[2];
            this.OtherValue = arr[3];
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public string OtherValue { get; set; }

        public string Type { get; set; }
    }
}
