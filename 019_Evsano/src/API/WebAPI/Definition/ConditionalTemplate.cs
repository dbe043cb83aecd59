using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Evsano.WebAPI.Attributes;

namespace Evsano.API.WebAPI.Definition
{
    /// <summary>
    /// Use to defined a template and it's condition 
    /// </summary>
    [DataContract]
    public class ConditionalTemplate
    {
        /// <summary>
        /// The Template Id.
        /// </summary>
        [DataMember(IsRequired =true)]
        [Required]
        [Range(1,int.MaxValue)]
        [EmailTemplateExistsValidation]
        [Description("Conditional Template Id.")]
        public int TemplateId { get;set; }

        /// <summary>
        /// The condition to be evaluated.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Condition using Torrira Online syntax i.e. discrete and or continuous expressions.")]
        public string Condition { get; set; }
    }
}
