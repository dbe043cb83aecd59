/*
 * Holds one advanced filter condition (a name, a type and two values), either set directly or
 * parsed from a colon-separated string.
 */
namespace Torrira.Agent.UIHelper.DTO
{
    public class AdvancedFilterCondition
    {
        public AdvancedFilterCondition()
        {

        }

        public AdvancedFilterCondition(string filter)
        {
            // Needs at least four parts: "Age:gt:18:" gives an empty OtherValue, fewer parts throw
            // IndexOutOfRangeException, and parts past the fourth are ignored.
            var splittedFilter = filter.Split(':');

            this.Name = splittedFilter[0];
            this.Type = splittedFilter[1];
            this.Value = splittedFilter[2];
            this.OtherValue = splittedFilter[3];
        }

        public string Name { get; set; }

        public string Value { get; set; }

        public string OtherValue { get; set; }

        public string Type { get; set; }
    }
}
