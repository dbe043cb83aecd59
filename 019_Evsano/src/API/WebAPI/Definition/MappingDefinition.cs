/*
 * A single column mapping for a sample import, tying a survey variable to a source field name or a
 * one-based column position, with a cross-field check that one of the two is present.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition
{
    [DataContract]
    public class MappingDefinition : IValidatableObject
    {
        public MappingDefinition(string variableName, string field, int columnPosition)
        {
            this.VariableName = variableName;
            this.Field= field;
            this.ColumnPosition= columnPosition;
        }

        [DataMember(IsRequired = true)]
        [Required]
        [Description("The mapped variable name in the survey")]
        public string VariableName { get; set; }

        [DataMember()]
        [Description("The source field in the importation")]
        public string Field { get; set; }

        [DataMember()]
        [Description("One-based column position for csv and excel")]
        public int ColumnPosition { get; set; }

        /// <summary>
        /// Fails only when both are missing. Field "" with ColumnPosition 0 yields the error, while
        /// Field "" with ColumnPosition 3, or Field "email" with ColumnPosition 0, passes.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            if ( (string.IsNullOrEmpty(Field) && ColumnPosition <= 0) )
            {
                yield return new ValidationResult("The fields Field or ColumnPosition are required.");
            }
        }
    }
}
