/*
 * Holds one pairing of a source field and an interview field with an IsMapped flag. A new instance
 * starts unmapped at position 1, column 1 and length 1, with empty names.
 */
namespace A4Survey.Areas.Project.Models
{
    public class ImportationFieldMappingModel
    {
        public ImportationFieldMappingModel()
        {
            Position = 1;
            SourceLength = 1;
            SourceColumn = 1;
            SourceFieldName = "";
            InterviewerFieldName = "";
            IsQuestion = false;
            IsMapped = false;
        }

        public int Position { get; set; }

        public int SourceLength { get; set; }

        public int SourceColumn { get; set; }

        public string SourceFieldName { get; set; }

        public string InterviewerFieldName { get; set; }

        public bool IsQuestion { get; set; }

        public bool IsMapped { get; set; }
    }
}
