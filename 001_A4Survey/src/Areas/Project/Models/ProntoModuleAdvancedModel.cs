/*
 * Holds the advanced dialing settings of one Pronto module for an MVC form, and converts them to
 * and from ProntoModuleAdvancedDTO. The DTO constructor turns the DTO's fractional Cadence into a
 * 0–100 percentage, and sets CadenceChecked when the loaded drop rate is 0. Convert reverses this.
 * It sends either a cadence with a zero drop rate or a drop rate with a zero cadence, chosen by
 * CadenceChecked. The other two constructors give form defaults for a new module, with a drop rate
 * of 1, 5 rings and no cadence.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using A4Survey.Models;

namespace A4Survey.Areas.Project.Models
{
    public class ProntoModuleAdvancedModel
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public string Name { get; set; }
        public int Status { get; set; }

        public ModuleType Type { get; set; }

        public ProntoModuleType ProntoModuleType { get; set; }

        public int ProntoNo { get; set; }
        public bool UseAutomaticCallDisposition { get; set; }
        public bool CallProgressAnalysis { get; set; }

        public String TransferOnAnsIVRScriptName { get; set; }
        public String TransferOnAnsMachineIVRScriptName { get; set; }

        /// <summary>
        /// Percentage form of the DTO cadence. The DTO value is multiplied by 100 on load and
        /// divided by 100 in Convert, so a DTO cadence of 0.25 shows here as 25.
        /// </summary>
        [Required, Range(0, 100)]
        public Double Cadence { get; set; }

        [Required, Range(0, 100)]
        public int DesiredDropRate { get; set; }

        [Range(2, 99)]
        public int NbRingBeforeNoAnswer { get; set; }

        public bool TalkToAnsweringMachine { get; set; }

        [Required, Range(0, 10)]
        public int MaxTimeBeforeDrop { get; set; }

        public String TransferOnDropIVRScriptName { get; set; }

        public Int32 CaseProviderId { get; set; }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Chooses cadence mode over drop-rate mode. It is set on load when the converted drop rate
        /// is 0, and Convert reads it to decide which of the two values reaches the DTO.
        /// </summary>
        public bool CadenceChecked { get; set; }

        public ProntoModuleAdvancedModel() : base()
        {
            Type = ModuleType.Pronto;
            CadenceChecked = false;
            DesiredDropRate = 1;
            NbRingBeforeNoAnswer = 5;
            Cadence = 0;
        }

        public ProntoModuleAdvancedModel(ProntoModuleType prontoModuleType) : this()
        {
            ProntoModuleType = prontoModuleType;
        }

        public ProntoModuleAdvancedModel(ProntoModuleAdvancedDTO dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            Type = dto.Type;
            ProntoModuleType = dto.ProntoModuleType;
            Status = dto.Status;

            UseAutomaticCallDisposition = dto.UseAutomaticCallDisposition;
            CallProgressAnalysis = dto.CallProgressAnalysis;

            TransferOnAnsIVRScriptName = dto.TransferOnAnsIVRScriptName;
            TransferOnAnsMachineIVRScriptName = dto.TransferOnAnsMachineIVRScriptName;
            TransferOnDropIVRScriptName = dto.TransferOnDropIVRScriptName;

            Cadence = (dto.Cadence * 100);
            // The drop rate is scaled by 100 only when the DTO carries a cadence. With cadence 0
            // it is only truncated to int, so 3 stays 3. With a nonzero cadence, a rate of 0.03 is
            // multiplied by 100 and rounded by Convert.ToInt32 to 3.
            DesiredDropRate = dto.Cadence == 0 ? (int)dto.DesiredDropRate : System.Convert.ToInt32((dto.DesiredDropRate * 100));
            CadenceChecked = DesiredDropRate == 0 ? true : false;

            NbRingBeforeNoAnswer = dto.NbRingBeforeNoAnswer;
            TalkToAnsweringMachine = dto.TalkToAnsweringMachine;
            MaxTimeBeforeDrop = dto.MaxTimeBeforeDrop;
            CaseProviderId = dto.CaseProviderId;
            ProntoNo = dto.ProntoNo;
            // A positive Id means the module already exists, so the form opens read-only.
            IsReadOnly = dto.Id > 0 ? true : false;
        }

        public ProntoModuleAdvancedDTO Convert()
        {
            var moduleDTO = new ProntoModuleAdvancedDTO()
            {
                Id = this.Id,
                Name = this.Name,
                Type = this.Type,
                ProntoModuleType = this.ProntoModuleType,
                Status = this.Status,

                UseAutomaticCallDisposition = this.UseAutomaticCallDisposition,
                CallProgressAnalysis = this.CallProgressAnalysis,

                TransferOnAnsIVRScriptName = this.TransferOnAnsIVRScriptName,
                TransferOnAnsMachineIVRScriptName = this.TransferOnAnsMachineIVRScriptName,
                TransferOnDropIVRScriptName = this.TransferOnDropIVRScriptName,

                NbRingBeforeNoAnswer = this.NbRingBeforeNoAnswer,
                TalkToAnsweringMachine = this.TalkToAnsweringMachine,
                MaxTimeBeforeDrop = this.MaxTimeBeforeDrop,
                CaseProviderId = this.CaseProviderId,
                ProntoNo = this.ProntoNo
            };

            // Cadence mode sends the percentage back as a fraction, so 25 becomes 0.25, and clears
            // the drop rate. If CadenceChecked is set but Cadence is 0, neither branch runs and
            // neither field is assigned here.
            if (CadenceChecked && Cadence > 0)
            {
                moduleDTO.Cadence = (Cadence / 100);
                moduleDTO.DesiredDropRate = 0;
            }
            else if (!CadenceChecked)
            {
                // Drop-rate mode sends a rate of 0 or below as 1, and clears the cadence.
                moduleDTO.DesiredDropRate = DesiredDropRate > 0 ? DesiredDropRate : 1;
                moduleDTO.Cadence = 0;
                    
            }

            return moduleDTO;
        }
    }
}
