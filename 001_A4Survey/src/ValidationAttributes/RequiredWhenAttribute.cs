using System;
using System.ComponentModel.DataAnnotations;

namespace A4Survey.ValidationAttributes
{
    /// <summary>
    /// A ValidationAttribute that makes a field required only
    /// if a dependant field has a specific value.
    /// </summary>
    public class RequiredWhenAttribute : RequiredAttribute
    {
        /// <summary>
        /// Name of the dependant property being evaluated
        /// </summary>
        private string dependentProperty;

        /// <summary>
        /// Value of the dependant property that triggers the requirement
        /// </summary>
        private object[] targetValues;

        /// <summary>
        /// Required When Validator
        /// </summary>
        /// <param name="dependentProperty">The dependant property that needs to have the targetedValue</param>
        /// <param name="targetValues">Values of the dependant property that trigger a requirement</param>
        public RequiredWhenAttribute(string dependentProperty, params object[] targetValues)
        {
            this.dependentProperty = dependentProperty;
            this.targetValues = targetValues;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A missing dependent property gives null, so the field is not required.
            var instance = validationContext.ObjectType.GetProperty(dependentProperty)?.GetValue(validationContext.ObjectInstance);
            bool result = false;
            if (instance != null){
                foreach(var targetvalue in targetValues){
                    // Values are compared by their string forms, so an enum target matches by its
                    // name.
                    result |= instance.ToString().Equals(targetvalue.ToString());
                }
            }

            if (result)
            {
                return base.IsValid(value, validationContext);
            }
            return ValidationResult.Success;
        }
    }
}
