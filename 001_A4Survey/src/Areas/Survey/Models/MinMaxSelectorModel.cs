/*
 * Decides whether a min or max setting holds a literal value or a variable reference, and sets CSS
 * display values so that only the matching input is shown.
 */
using System;
using System.Web;

namespace A4Survey.Areas.Survey.Models
{
    public class MinMaxSelectorModel
    {
        public MinMaxSelectorModel()
        {

        }
        public MinMaxSelectorModel(string value, string dataName, string validationClass)
        {
            Value = value ?? string.Empty;
            DataName = dataName;
            ValidationClass = validationClass;

            int nbValue;
            DateTime dateValue;
            // Blank, integer or parseable date text counts as an entered value, so "10" shows the
            // value box; anything else, such as "Age", is treated as a variable and shows the
            // variable selector instead.
            if (string.IsNullOrWhiteSpace(value) || int.TryParse(value, out nbValue) || DateTime.TryParse(value, out dateValue))
            {
                SelectedType = "EnterValue";
                UseVariableDisplay = "none";
                EnterValueDisplay = "inline-block";
            }
            else
            {
                SelectedType = "UseVariable";
                UseVariableDisplay = "inline-block";
                EnterValueDisplay = "none";
            }
        }

        public string Value { get; set; }
        public string DataName { get; set; }
        public string ValidationClass { get; set; }
        public string SelectedType { get; set; }
        public string UseVariableDisplay { get; set; }
        public string EnterValueDisplay { get; set; }
    }
}
