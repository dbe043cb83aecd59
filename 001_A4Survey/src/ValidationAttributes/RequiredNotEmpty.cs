/*
 * Treats null and empty strings as missing and reports the RequiredField resource message. Values
 * that are not strings get the standard required check.
 */
using Resources;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.ValidationAttributes
{
    public class RequiredNotEmpty : RequiredAttribute
    {
        public RequiredNotEmpty()
        {
            ErrorMessageResourceType = typeof(ErrorMessages);
            ErrorMessageResourceName = "RequiredField";
        }
        public override bool IsValid(object value)
        {
            if (value is string)
            {
                // Whitespace-only strings count as present here.
                return !string.IsNullOrEmpty((string)value);
            }

            return base.IsValid(value);
        }
    }
}
