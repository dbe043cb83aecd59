/*
 * Holds a size selector's setting name, current value, fallback value and extra CSS classes. Every
 * argument is optional and defaults to property "Size", no value, "Medium" and no classes.
 */
using Evsano.Data;
using A4Survey.StateManagement;
using Evsano.API.Entities;
using Resources;

namespace A4Survey.Areas.Survey.Models
{
    public class SizeSelectorModel
    {
        public SizeSelectorModel(string property = "Size", string value = null, string defaultValue = "Medium", string classNames = null)
        {
            Value = value;
            DefaultValue = defaultValue;
            Property = property;
            ClassNames = classNames;
        }

        public string Value { get; set; }
        public string DefaultValue { get; set; }
        public string Property { get; set; }
        public string ClassNames { get; set; }
    }
}
