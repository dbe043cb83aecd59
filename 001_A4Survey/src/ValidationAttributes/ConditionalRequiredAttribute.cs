using System.ComponentModel.DataAnnotations;
using Resources;

namespace A4Survey.ValidationAttributes
{
    // Abstract class with the main logic for whether or not to apply the required validation
    public abstract class ConditionalRequiredAttribute : RequiredAttribute
    {
        public abstract bool IsEnabled<TModel>(TModel model);
                 
        /// <summary>
        /// When the attribute is disabled the value is never checked, not even for null.
        /// </summary>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (IsEnabled(validationContext.ObjectInstance))
                return base.IsValid(value, validationContext);
            return ValidationResult.Success;
        }
    }
}
