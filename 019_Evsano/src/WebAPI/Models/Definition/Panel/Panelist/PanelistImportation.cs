/*
 * Carries a request to import panelists from an uploaded delimited file into a panel, optionally
 * into one of its groups. Attributes mark the panel id, import type, file name and file bytes as
 * required and keep PanelId at 1 or more. Validate adds the cross-field rules on the separator and
 * group settings and returns every failure at once, so a caller can report them all together.
 */
using Evsano.API.Enums.Panel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Net.Http;
using Torrira;
using System.Web.Http;

namespace Evsano.WebAPI.Models.Definition.Panel.Panelist
{
    [DataContract]
    public class PanelistImportation : IValidatableObject
    {
        [Required] [DataMember(IsRequired = true)] [Description("The panel id for importation"), Range(1, int.MaxValue)]
        public int PanelId { get; set; }

        [Required] [DataMember(IsRequired = true)] [Description("The type of panelist importation")]
        public PanelistImportationType PanelistImportationType { get; set; }

        [Required] [DataMember(IsRequired = true)] [Description("The name of imported file")]
        public string Filename { get; set; }

        [Required] [DataMember(IsRequired = true)] [Description("Data to use for the importation")]
        public byte[] FileData { get; set; }

        /// <summary>
        /// The backing field starts as a comma, so an object whose Separator is never set keeps
        /// ','. The DefaultValue attribute below only documents that value and does not assign it.
        /// </summary>
        private char _separator = ',';

        [DataMember(IsRequired = false)] [Description("The separator used in the imported file, only \",\" and \";\" are supported")] [DefaultValue(',')]
        public char Separator
        {
            get => _separator;
            set => _separator = value;
        }

        private bool _importIntoGroup = false;
        [DataMember(IsRequired = false)] [Description("Import into a group or not")] [DefaultValue(false)]
        public bool ImportIntoGroup
        {
            get => _importIntoGroup;
            set => _importIntoGroup = value;
        }

        [DataMember(IsRequired = false)] [Description("The panel group id for importation")]
        public int GroupId { get; set; } = 0;

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();

            if (!Enum.TryParse<PanelistImportationType>(PanelistImportationType.ToString(), out PanelistImportationType result))
            {
                results.Add(new ValidationResult($"Invalid panelist importation type: {PanelistImportationType}", new[] { nameof(PanelistImportationType) }));
            }

            // Only a comma or a semicolon passes; a tab or a pipe adds one failure tied to
            // Separator.
            if (Separator != ',' && Separator != ';')
            {
                results.Add(new ValidationResult("Invalid separator. Only ',' and ';' are allowed.", new[] { nameof(Separator) }));
            }

            // ImportIntoGroup and GroupId must agree. True with GroupId 0 fails here and false
            // with GroupId 5 fails below, while false with 0 and true with 5 both pass.
            if (ImportIntoGroup && GroupId <= 0)
            {
                results.Add(new ValidationResult("GroupId must be greater than 0 when ImportIntoGroup is true.", new[] { nameof(GroupId) }));
            }

            if (!ImportIntoGroup && GroupId > 0)
            {
                results.Add(new ValidationResult("ImportIntoGroup must be true than when GroupId is specified.", new[] { nameof(ImportIntoGroup) }));
            }

            // The list is never null; an empty list means the object passed every rule checked
            // here.
            return results;
        }
    }
}
