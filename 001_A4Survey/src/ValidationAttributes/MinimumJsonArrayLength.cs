using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace A4Survey.ValidationAttributes
{
    /// <summary>
    /// Validates a JSON array string by deserializing it into a list of the given type and checking
    /// the item count.
    /// </summary>
    public class MinimumJsonArrayLength : ValidationAttribute
    {
        /// <summary>
        /// Name of the dependant property being evaluated
        /// </summary>
        private string dependentProperty;

        /// <summary>
        /// Value of the dependant property that changes the outcome of validation
        /// </summary>
        private object[] targetValues;

        private int minlength;

        private Type jsonDeserializeType;

        private bool hasDependantCondition;

        /// <summary>
        /// General Validator
        /// </summary>
        /// <param name="minimumCount">Minimum count required</param>
        /// <param name="jsonDeserializeType">The type to deserialize all json items into</param>
        public MinimumJsonArrayLength(int minimumCount, Type jsonDeserializeType)
        {
            this.minlength = minimumCount;
            this.jsonDeserializeType = jsonDeserializeType;
            this.ErrorMessageResourceType = typeof(Resources.ErrorMessages);
            this.ErrorMessageResourceName = "MinimumListCountException";
        }

        /// <summary>
        /// Validator with dependant property conditions
        /// </summary>
        /// <param name="minimumCount">Minimum Count Required</param>
        /// <param name="jsonDeserializeType">The type to deserialize all json items into</param>
        /// <param name="dependentProperty">The dependant property that needs to have the targetedValue</param>
        /// <param name="targetValues">Values of the dependant property that cause the evalutation to shortcircuit</param>
        public MinimumJsonArrayLength(int minimumCount, Type jsonDeserializeType, string dependentProperty, params object[] targetValues)
            : this(minimumCount, jsonDeserializeType)
        {
            this.dependentProperty = dependentProperty;
            this.targetValues = targetValues;
            this.hasDependantCondition = true;
        }

        /// <summary>
        /// Custom validation error message
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public override string FormatErrorMessage(string name)
        {
            // The error text receives the minimum count as its {0} argument.
            return string.Format(CultureInfo.CurrentUICulture, this.ErrorMessageString, this.minlength.ToString());
        }

        /// <summary>
        /// Will check that the JSON object deserializes to the at least the required amout of Type objects
        /// </summary>
        /// <param name="value">JSON object to deserialize</param>
        /// <param name="validationContext"></param>
        /// <returns>Successful validation result</returns>
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Without a dependent condition the count is always checked. With one, it is checked
            // only when the dependent property matches a target value, and validation passes
            // otherwise.
            if (!this.hasDependantCondition || this.IsDependentConditionValid(validationContext))
            {
                // A null value fails even when the minimum is zero.
                if (value == null)
                {
                    return new ValidationResult(this.ErrorMessage);
                }

                // For example, "[{...},{...}]" with a minimum of 2 passes.
                if (this.CountFromJsonString(value.ToString()) >= this.minlength)
                {
                    return ValidationResult.Success;
                }

                return new ValidationResult(this.ErrorMessage);
            }
            return ValidationResult.Success;
        }

        /// <summary>
        /// Deserializes the json string into the provided type.
        /// </summary>
        /// <param name="json">JSON string array to deserialize</param>
        /// <returns>Count of Deserialized objects</returns>
        private int CountFromJsonString(string json)
        {
            var settingsForDeserialization = new JsonSerializerSettings();
            // Type names inside the JSON are never used to pick the types that get created.
            settingsForDeserialization.TypeNameHandling = TypeNameHandling.None;
            Type toDeserialiseTo = typeof(List<>).MakeGenericType(jsonDeserializeType);

            // Malformed JSON or items that do not fit the type throw instead of failing
            // validation.
            return (JsonConvert.DeserializeObject(json, toDeserialiseTo, settingsForDeserialization) as IList).Count;
        }

        /// <summary>
        /// Checks if specified dependant conditions are met
        /// </summary>
        /// <param name="validationContext"></param>
        /// <returns>True if the dependant condition has been met</returns>
        private bool IsDependentConditionValid(ValidationContext validationContext)
        {
            // A property name that does not exist gives null, so the condition is not met.
            var dependentValue = validationContext.ObjectType.GetProperty(this.dependentProperty)?.GetValue(validationContext.ObjectInstance);
            bool result = false;

            if (dependentValue != null)
            {
                foreach (var targetValue in this.targetValues)
                {
                    // Values are compared as strings, so an enum target matches by name. For
                    // example, "Weekly" matches the enum value Weekly.
                    result |= dependentValue.ToString().Equals(targetValue.ToString());
                }
            }
            return result;
        }

    }
}
