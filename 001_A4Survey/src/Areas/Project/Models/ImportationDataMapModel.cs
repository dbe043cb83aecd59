/*
 * Holds one mapping row between a source field and an interview field as the import page edits it,
 * and converts it to an ImportationDataMapDTO. Rows built from DTOs take a caller-given id. Each
 * row keeps its edit state as a byte in State, exposed as ObjectState.
 */
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Newtonsoft.Json;
using System.Web.Mvc;
namespace A4Survey.Areas.Project.Models
{
    /// <summary>
    /// Model binding skips ObjectState itself, but a posted State byte still binds, and ObjectState
    /// reads from it.
    /// </summary>
    [BindAttribute(Exclude="ObjectState")]
    public class ImportationDataMapModel
    {
        private const string DolQ = "$Q";
        private const string DolI = "$I";
        private const string DolL = "$L";
        private const string DolN = "$N";
        private const string DolCycle = "$CLCA";
        private const string DolMd = "$MD";

        /// <summary>
        /// Defaults for a new row: a question mapped to $I, record 1, column 0, length 1 and
        /// position 1. Id stays 0 until a DTO constructor assigns one.
        /// </summary>
        public ImportationDataMapModel()
        {
            this.Id = 0;
            this.Position = 1;
            this.SourceRecordNo = 1;
            this.SourceLength = 1;
            this.SourceColumn = 0;
            this.SourceFieldName = "";
            this.ImportAsCode = false;
            this.InterviewerFieldName = DolI;
            this.InterviewSkipIfPresent = false;
            this.InterviewSkipIfAbsent = false;
            this.IsQuestion = true;
        }

        /// <summary>
        /// The id comes from the caller, not from the DTO, and State stays 0.
        /// </summary>
        public ImportationDataMapModel(ImportationDataMapDTO dto, int id) : this()
        {
            this.Id = id;
            this.SourceRecordNo = dto.SourceRecordNo;
            this.SourceLength = dto.SourceLength;
            this.SourceColumn = dto.SourceColumn;
            this.SourceFieldName = dto.SourceFieldName;
            this.ImportAsCode = dto.ImportAsCode;
            this.InterviewerFieldName = dto.InterviewerFieldName;
            this.InterviewSkipIfAbsent = dto.InterviewSkipIfAbsent;
            this.InterviewSkipIfPresent = dto.InterviewSkipIfPresent;
            this.IsSystemInformation = dto.IsSystemInformation;
            this.IsQuestion = dto.IsQuestion;
            this.Position = dto.Position;
        }

        public ImportationDataMapDTO Convert(DtsTypes dtsType)
        {
            return new ImportationDataMapDTO
            {
                SourceRecordNo = this.SourceRecordNo,
                SourceColumn = this.SourceColumn,
                Position = this.Position,
                SourceFieldName = this.SourceFieldName,
                InterviewerFieldName = this.InterviewerFieldName,
                SourceLength = this.SourceLength,
                ImportAsCode = this.ImportAsCode,
                InterviewSkipIfAbsent = this.InterviewSkipIfAbsent,
                InterviewSkipIfPresent = this.InterviewSkipIfPresent,
                IsSystemInformation = !string.IsNullOrEmpty(this.InterviewerFieldName) && this.InterviewerFieldName.IndexOf('$') == 0,
                IsQuestion = this.IsQuestion,
            };
        }

        public string InterviewerFieldName { get; set; }

        public int SourceRecordNo { get; set; }

        public int SourceColumn { get; set; }

        public string SourceFieldName { get; set; }
        
        public int SourceLength { get; set; }

        public bool ImportAsCode { get; set; }

        public bool InterviewSkipIfPresent { get; set; }
        
        public bool InterviewSkipIfAbsent { get; set; }

        public bool IsSystemInformation { get; set; }

        public bool IsQuestion { get; set; }
        
        public byte State { get; set; }

        public int Id { get; set; }

        public int Position { get; set; }

        /// <summary>
        /// A plain cast both ways, so any byte in State, listed in the enum or not, comes back as
        /// an ObjectState value.
        /// </summary>
        public ObjectState ObjectState
        {
            get { return (ObjectState)this.State; }
            set { this.State = (byte)value; }
        }
    }
}
