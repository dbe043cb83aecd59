/*
 * Validates phone values against a default pattern: up to 32 allowed characters, an optional @,
 * then up to 32 more. Failures report the InvalidPhoneNumber resource message.
 */
using Resources;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.ValidationAttributes
{
    public class PhoneNumberValidator : RegularExpressionAttribute
    {
        public PhoneNumberValidator(string pattern = @"^([+,a-zA-Z0-9_'.-\\s]){0,32}@{0,1}([a-zA-Z0-9_'.-\\s]){0,32}$")
            :base(pattern)
        {
            ErrorMessageResourceName = "InvalidPhoneNumber";
            ErrorMessageResourceType = typeof(ErrorMessages);
        }
    }
}
