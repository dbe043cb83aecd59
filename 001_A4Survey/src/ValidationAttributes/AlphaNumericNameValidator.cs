/*
 * Requires one or more ASCII letters, digits or underscores by default, and reports the
 * InvalidName resource message on failure.
 */
using Resources;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.ValidationAttributes
{
    public class AlphaNumericNameValidator : RegularExpressionAttribute
    {
        public AlphaNumericNameValidator(string pattern = "^[A-Za-z\\d_]+$")
            : base(pattern)
        {
            ErrorMessageResourceName = "InvalidName";
            ErrorMessageResourceType = typeof(ErrorMessages);
        }
    }
}
