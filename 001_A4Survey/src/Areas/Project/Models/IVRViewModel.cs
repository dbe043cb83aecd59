/*
 * Holds an IVR module's scripts, each a DNIS, script name and line limit, plus the phone template,
 * and converts them to and from a ModuleDTO. Init empties the script list and resets the IVRID and
 * Position counters to 1. Loading from a DTO then numbers each script from those counters and
 * marks it Updated. Convert sends only scripts not marked Deleted, and Validate reports
 * case-insensitive duplicate DNIS values among those same scripts.
 */
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace A4Survey.Areas.Project.Models
{
    public class IVRViewModel : ProntoModel, IValidatableObject
    {
        #region Constructor
        public IVRViewModel() { Init(); }

        public IVRViewModel(int projectId, string sessionLanguage, SampleAssignmentModeType sampleAssignmentType, bool manualDialer = false)
            : base(projectId, sessionLanguage, sampleAssignmentType)
        {
            this.Init();
            this.SetTypes(manualDialer);
        }

        public IVRViewModel(int projectId, ModuleDTO moduleDto, SampleAssignmentModeType sampleAssignmentType)
            : base(projectId, moduleDto, sampleAssignmentType)
        {
            Init();
            this.PhoneTemplate = moduleDto.ProntoProperties.PhoneTemplate;
            this.PhoneTemplateId = moduleDto.ProntoProperties.PhoneTemplateId;
            // The post-increments number scripts in order: three loaded scripts get Id and
            // Position 1, 2 and 3, which leaves both counters at 4. ToList runs the projection at
            // once, so each counter moves once per script.
            this.IvrScripts = moduleDto.ProntoProperties.ProntoIvrModule.IvrScripts.Select(ivrScript =>
                new IvrScriptModel
                {
                    Id = this.IVRID++,
                    Position = this.Position++,
                    Dnis = ivrScript.Dnis,
                    ScriptName = ivrScript.ScriptName,
                    MaxLines = ivrScript.MaxLines,
                    ObjectState = ObjectState.Updated
                }).ToList();
        }

        public void Init()
        {
            LineAssignment.IsAdvanced = true;
            LineAssignment.IsInbound = true;
            this.IvrScripts = new List<IvrScriptModel>();
            this.IVRID = 1;
            this.Position = 1;
        }

        /// <summary>
        /// The template gets this module's Id, and as its second constructor argument either 0
        /// (when maxLines is 0) or the current Position. Position itself is not advanced.
        /// </summary>
        public IvrScriptModel GetEmptyIvrScriptTemplate(string dnisName = "DNIS", int maxLines = 0)
        {
            return new IvrScriptModel(this.Id, maxLines == 0 ? 0 : this.Position)
            {
                Dnis = dnisName,
                MaxLines = maxLines,
                ScriptName = string.Empty
            };
        }

        #endregion

        public override ModuleDTO Convert()
        {
            var projectDto = base.Convert();
            //add Properties
            var prontoProperties = new ProntoIvrModuleDTO();
            // If IvrScripts is null, an empty IVR block is still attached. A null ScriptName is
            // sent as a single space.
            if (IvrScripts != null)
            {
                foreach (var ivrScript in IvrScripts.Where(ivrScript => ivrScript.ObjectState != ObjectState.Deleted))
                {
                    prontoProperties.IvrScripts.Add(new IvrScriptDTO()
                    {
                        Dnis = ivrScript.Dnis,
                        ScriptName = ivrScript.ScriptName ?? " ",
                        MaxLines = ivrScript.MaxLines
                    });
                }
            }

            projectDto.ProntoProperties.ProntoIvrModule = prontoProperties;

            projectDto.ProntoProperties.PhoneTemplate = this.PhoneTemplate;
            projectDto.ProntoProperties.PhoneTemplateId = this.PhoneTemplateId;

            return projectDto;
        }

        public List<IvrScriptModel> IvrScripts { get; set; }
        public int IVRID { get; set; }
        public int Position { get; set; }

        [Required]
        public int PhoneTemplateId { get; set; }

        [Required]
        public string PhoneTemplate { get; set; }

        /// <summary>
        /// A manual dialer gives Type Manual and any other case gives Pronto, while
        /// ProntoModuleType is IVR either way. The parameter has no default, so every caller must
        /// pass it.
        /// </summary>
        public override void SetTypes(bool isManualDialer)
        {
            if (isManualDialer)
            {
                this.Type = ModuleType.Manual;
                this.IsManual = true;
            }
            else
            {
                Type = ModuleType.Pronto;
                this.IsManual = false;
            }
            this.ProntoModuleType = ProntoModuleType.IVR;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var validationResults = new List<ValidationResult>();
            // Scripts are grouped by lower-cased DNIS, and every member after the first in a group
            // is reported, so "Sales", "SALES" and "sales" yield two errors, for the second and
            // third. The key uses Position - 1 as the list index, which matches the row only while
            // positions run 1, 2, 3 in list order.
            foreach (var duplicateDns in IvrScripts.Where(ivrScript => ivrScript.ObjectState != ObjectState.Deleted).ToArray()
                .GroupBy(s => s.Dnis.ToLower()).SelectMany(grp => grp.Skip(1)).ToList())
            {
                validationResults.Add(new ValidationResult(ErrorMessages.UniqueDNIS, new[] { "IvrScripts[" + (duplicateDns.Position - 1) + "].Dnis" }));
            }
            return validationResults;
        }
    }
}
