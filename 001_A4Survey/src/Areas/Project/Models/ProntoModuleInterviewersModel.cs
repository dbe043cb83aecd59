/*
 * Holds the interviewer settings of one Pronto module for an MVC form, together with its list of
 * advanced transfer lines, and converts them to and from ProntoModuleInterviewersDTO. Loading from
 * a DTO numbers each line row with private Id and Position counters and marks it Existing.
 * GetEmptyAdvancedLinesAssignmentTemplate then uses the next position for a blank row. Each row
 * carries an ObjectState. Convert and Validate both skip rows marked Deleted. Convert copies the
 * remaining rows to the DTO, and Validate reports repeated phone numbers among them.
 */
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using A4Survey.Models;
using A4Survey.ValidationAttributes;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Id and Position are kept out of model binding, so posted form values cannot set them. They
    /// only serve as counters while rows are loaded from a DTO.
    /// </summary>
    [System.Web.Mvc.Bind(Exclude = "Id,Position")]
    public class ProntoModuleInterviewersModel : IValidatableObject
    {
        /// <summary>
        /// Format strings whose {0} placeholder takes an index, giving indexed field names.
        /// </summary>
        public const string TransferPhoneKey = "AdvanceTransferPhoneNo[{0}]";
        public const string TransferLineKey = "AdvanceTransferLine[{0}]";
        public const string TransferGroupInuseKey = "InUse[{0}]";
        public const string TransferGroupKey = "LineGroupNo[{0}]";
        public const string AdvanvedIvrKey = "AdvanceIVRList[{0}]";

        [Required]
        public string ProjectSoundFileFormat { get; set; }

        public bool Advanced { get; set; }

        public string OnHoldSoundFile { get; set; }
        public string OnHoldSoundFileFormat { get; set; }
        public bool UnrestrainedUserDialing { get; set; }
        public bool Conference { get; set; }
        public bool SentDtmf { get; set; }

        public bool Transfer { get; set; }
        /// <summary>
        /// The DTO constructor does not fill these lists. Convert passes them to the DTO as
        /// references, not copies.
        /// </summary>
        public SortedList<string, string> TransferGroup { get; set; }
        public SortedList<string, string> TransferInUse { get; set; }
        public SortedList<string, string> IVRList { get; set; }

        public List<AdvancedLinesAssignmentModel> AdvancedLinesAssignment { get; set; }

        /// <summary>
        /// Id starts at 0 and is pre-incremented, and Position starts at 1 and is post-incremented.
        /// After loading, Position holds the next free position.
        /// </summary>
        private int Id { get; set; }
        private int Position { get; set; }
        public int ModuleId { get; set; }
        public int ProjectId { get; set; }
        [Required]
        [DirectoryServerName]
        public string Name { get; set; }
        public int Status { get; set; }
        public Evsano.API.Projects.ModuleType Type { get; set; }
        public ProntoModuleType ProntoModuleType { get; set; }

        public int? ProntoNo { get; set; }

        public bool IsReadOnly { get; set; }
        public bool CanModify { get; set; }
        public ProntoModuleInterviewersModel() : base()
        {
            Type = ModuleType.Pronto;
            Id = 0;
            Position = 1;
            this.AdvancedLinesAssignment = new List<AdvancedLinesAssignmentModel>();

        }
        public ProntoModuleInterviewersModel(ProntoModuleType prontoModuleType) : this()
        {
            ProntoModuleType = prontoModuleType;
        }


        public ProntoModuleInterviewersModel(ProntoModuleInterviewersDTO moduleDto) : this()
        {
            Type = ModuleType.Pronto;
            ProntoModuleType = moduleDto.ProntoModuleType;
            this.ModuleId = moduleDto.Id;
            this.Name = moduleDto.Name;
            IsReadOnly = this.ModuleId > 0 ? true : false;
            this.Status = moduleDto.Status;
            this.Type = moduleDto.Type;
            this.ProntoNo = moduleDto.ProntoNo;
            this.ProjectSoundFileFormat = moduleDto.ProjectSoundFileFormat;
            this.Advanced = moduleDto.Advanced;
            this.UnrestrainedUserDialing = moduleDto.UnrestrainedUserDialing;
            this.SentDtmf = moduleDto.SentDtmf;
            this.Conference = moduleDto.Conference;
            this.Transfer = moduleDto.Transfer;
            this.OnHoldSoundFileFormat = moduleDto.OnHoldSoundFileFormat;
            this.OnHoldSoundFile = moduleDto.OnHoldSoundFile;

            // The DTO's list must not be null, since foreach over null throws. Rows get Id 1, 2,
            // 3… and Position 1, 2, 3…, so with two rows this.Position ends at 3. Marking rows
            // Existing makes the RequiredWhen checks apply, and Convert keeps them.
            foreach (var item in moduleDto.AdvancedLinesAssignment)
            {
                this.AdvancedLinesAssignment.Add(
                    new AdvancedLinesAssignmentModel()
                    {
                        Id = ++Id,
                        Position = Position++,
                        Index = item.Index,
                        LineIndex = item.LineIndex,
                        AdvancedPhonNumber = item.AdvancedPhonNumber,
                        AdvancedTransferLine = item.AdvancedTransferLine,
                        ObjectState = ObjectState.Existing
                    });
            }
        }

        public AdvancedLinesAssignmentModel GetEmptyAdvancedLinesAssignmentTemplate()
        {
            // Blank row with Id 0 and the next free position, for example Position 3 after two
            // rows were loaded. Position is not advanced here, so repeated calls return the same
            // position.
            return new AdvancedLinesAssignmentModel(0, this.Position);
        }

        public SelectList ProjectSoundFileFormatList
        {
            get
            {
                // A new SelectList is built on every read. Value is the stored format code and
                // Label is the text shown.
                return new SelectList(new[]
                    {

                        new { Value = "VOX_6", Label = "Vox 6000Hz" },
                        new { Value = "VOX_8", Label = "Vox 8000Hz" },
                        new { Value = "WAVE_8", Label = "Wave 8000Hz" },
                        new { Value = "WAVE_11", Label = "Wave 11025Hz" }
                    },
                    "Value", "Label");
            }
        }


        public SelectList OnHoldSoundFileFormatList
        {
            get
            {
                return new SelectList(new[]
                    {

                        new { Value = "VOX_6", Label = "Vox 6000Hz" },
                        new { Value = "VOX_8", Label = "Vox 8000Hz" },
                        new { Value = "WAVE_8", Label = "Wave 8000Hz" },
                        new { Value = "WAVE_11", Label = "Wave 11025Hz" }
                    },
                    "Value", "Label");
            }
        }

        public ProntoModuleInterviewersDTO Convert()
        {
            var moduleDTO = new ProntoModuleInterviewersDTO()
            {
                Id = this.ModuleId,
                Name = this.Name,
                Type = this.Type,
                ProntoModuleType = this.ProntoModuleType,
                Status = this.Status,
                ProntoNo = this.ProntoNo,
                ProjectSoundFileFormat = this.ProjectSoundFileFormat,
                Advanced = this.Advanced,
                OnHoldSoundFile = this.OnHoldSoundFile,
                OnHoldSoundFileFormat = this.OnHoldSoundFileFormat,
                UnrestrainedUserDialing = this.UnrestrainedUserDialing,
                Conference = this.Conference,
                SentDtmf = this.SentDtmf,
                Transfer = this.Transfer,
                TransferGroup = this.TransferGroup,
                TransferInUse = this.TransferInUse,
                IVRList = this.IVRList
            };

            // Rows marked Deleted are left out, and Id and Position are not sent. Only Index,
            // LineIndex, the phone number and the transfer line reach the DTO.
            if (this.AdvancedLinesAssignment != null)
            {
                foreach (var item in this.AdvancedLinesAssignment.Where(advancedLinesAssignment => advancedLinesAssignment.ObjectState != ObjectState.Deleted))
                {
                    moduleDTO.AdvancedLinesAssignment.Add(
                    new Evsano.API.Projects.DTO.AdvancedLinesAssignment
                    {
                        AdvancedPhonNumber = item.AdvancedPhonNumber,
                        AdvancedTransferLine = item.AdvancedTransferLine,
                        Index = item.Index,
                        LineIndex = item.LineIndex,
                    }
                    );
                }
            }
            return moduleDTO;
        }

        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            var results = new List<ValidationResult>();

            if (this.AdvancedLinesAssignment != null && this.AdvancedLinesAssignment.Count > 0)
            {
                // Deleted rows are ignored. The rest are grouped by phone number, and Skip(1)
                // keeps every row after the first in each group, so three rows sharing a number
                // give two errors. Blank numbers are grouped too, so two empty rows count as
                // duplicates.
                foreach (var duplicate in this.AdvancedLinesAssignment.Where(advancedLine => advancedLine.ObjectState != ObjectState.Deleted).ToArray()
                                     .GroupBy(s => s.AdvancedPhonNumber)
                                     .SelectMany(grp => grp.Skip(1)).ToList())
                {
                    // The error key uses the row's Index field, not its place in the list, so the
                    // message attaches to the form field named with that index.
                    results.Add(
                        new ValidationResult(ErrorMessages.UniqueRequired,
                            new[]
                            {
                                "AdvancedLinesAssignment[" + duplicate.Index + "].AdvancedPhonNumber"
                            })
                        );
                }
            }

            return results;
        }

    }

    /// <summary>
    /// One advanced transfer line row from the form. Its ObjectState tells Convert and Validate
    /// whether to keep or skip the row.
    /// </summary>
    public class AdvancedLinesAssignmentModel
    {
        public int Index { get; set; }
        public int LineIndex { get; set; }
        /// <summary>
        /// Required only for rows that are New, Existing or Updated, so a row marked Deleted may be
        /// left blank.
        /// </summary>
        [RequiredWhen("ObjectState", ObjectState.New, ObjectState.Existing, ObjectState.Updated)]
        public string AdvancedTransferLine { get; set; }
        [RequiredWhen("ObjectState", ObjectState.New, ObjectState.Existing, ObjectState.Updated)]
        public string AdvancedPhonNumber { get; set; }
        /// <summary>
        /// Byte storage behind ObjectState. The property casts both ways, so each ObjectState value
        /// stored here must fit in a byte.
        /// </summary>
        public byte State { get; set; }

        public int Id { get; set; }
        public int Position { get; set; }

        public ObjectState ObjectState
        {
            get
            {
                return (ObjectState)this.State;
            }

            set
            {
                this.State = (byte)value;
            }
        }

        /// <summary>
        /// Index and LineIndex start at -1 and the strings start empty, and every new row starts in
        /// the New state.
        /// </summary>
        public AdvancedLinesAssignmentModel() : base()
        {
            Id = 0;
            Index = -1;
            LineIndex = -1;
            AdvancedTransferLine = string.Empty;
            AdvancedPhonNumber = string.Empty;
            ObjectState = ObjectState.New;
        }

        /// <summary>
        /// Chains to the default constructor for the field defaults, then sets Id and Position.
        /// </summary>
        public AdvancedLinesAssignmentModel(int id, int postion) : this()
        {
            Id = id;
            Position = postion;
        }
    }
}
