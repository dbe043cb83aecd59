/*
 * Holds a project's call-blending settings for editing. The constructor copies them from a module
 * DTO's nested blend module, and Convert builds a new blend-module DTO from the current values.
 */
using System.ComponentModel.DataAnnotations;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Areas.Project.Models
{
    public class ProntoBlendModel : IValidatableObject
    {
        public bool AutomaticCallBlending { get; set; }
        public string AssociatedProjectName { get; set; }
        public int? AssociatedProjectId { get; set; }
        public bool UseGlobalDoNotCallList { get; set; }

        public ProntoBlendModel() { }
        /// <summary>
        /// Needs moduleDto with ProntoProperties and ProntoBlendModule set, because each is
        /// dereferenced directly to copy the four settings.
        /// </summary>
        public ProntoBlendModel(ModuleDTO moduleDto)
        {
            AutomaticCallBlending = moduleDto.ProntoProperties.ProntoBlendModule.AutomaticCallBlending;
            AssociatedProjectId = moduleDto.ProntoProperties.ProntoBlendModule.AssociatedProjectId;
            AssociatedProjectName = moduleDto.ProntoProperties.ProntoBlendModule.AssociatedProjectName;
            UseGlobalDoNotCallList = moduleDto.ProntoProperties.ProntoBlendModule.UseGlobalDoNotCallList;
        }

        /// <summary>
        /// A null AssociatedProjectId becomes 0, so a missing association and an id of 0 both reach
        /// the DTO as 0.
        /// </summary>
        public ProntoBlendModuleDTO Convert() => new ProntoBlendModuleDTO()
        {
            AutomaticCallBlending = AutomaticCallBlending,
            AssociatedProjectId = AssociatedProjectId ?? 0,
            AssociatedProjectName = AssociatedProjectName,
            UseGlobalDoNotCallList = UseGlobalDoNotCallList
        };

        /// <summary>
        /// Always returns an empty sequence, so this object adds no validation errors of its own.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) => Enumerable.Empty<ValidationResult>();
    }
}
