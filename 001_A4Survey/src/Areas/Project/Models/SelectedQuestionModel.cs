/*
 * Mirrors SelectedQuestionDTO for the view layer. The DTO constructor copies eight fields in, and
 * Convert builds a fresh DTO from the same eight, so a round trip keeps them.
 */
using Evsano.API.Projects.DTO;

namespace A4Survey.Areas.Project.Models
{
    public class SelectedQuestionModel
    {
        public SelectedQuestionModel()
        {
        }

        /// <summary>
        /// Expects a non-null dto, because every line dereferences it.
        /// </summary>
        public SelectedQuestionModel(SelectedQuestionDTO dto)
        {
            Id = dto.Id;
            Name = dto.Name;
            DisplayName = dto.DisplayName;
            IsSystemVariable = dto.IsSystemVariable;
            IsOpenEnd = dto.IsOpenEnd;
            RecordPosition = dto.RecordPosition;
            ColumnPosition = dto.ColumnPosition;
            FieldLength = dto.FieldLength;
        }

        /// <summary>
        /// Returns a new DTO on each call, so changes to the result do not touch this model.
        /// </summary>
        public SelectedQuestionDTO Convert()
        {
            return new SelectedQuestionDTO
            {
                Id = Id,
                Name = Name,
                DisplayName = DisplayName,
                IsSystemVariable = IsSystemVariable,
                IsOpenEnd = IsOpenEnd,
                RecordPosition = RecordPosition,
                ColumnPosition = ColumnPosition,
                FieldLength = FieldLength,
            };
        }

        public int Id { get; set; }

        public string Name { get; set; }
        
        public string DisplayName { get; set; }
        
        /// <summary>
        /// Nullable, and a null passes through both conversions unchanged, as does ColumnPosition.
        /// </summary>
        public int? RecordPosition { get; set; }
        
        public int? ColumnPosition { get; set; }

        public bool IsSystemVariable { get; set; }

        public bool IsOpenEnd { get; set; }

        public int FieldLength { get; set; }

        /// <summary>
        /// Neither conversion reads or writes Rank or RecordPos, so after building from a DTO they
        /// stay 0 and null, and Convert drops them.
        /// </summary>
        public int Rank { get; set; }

        public int? RecordPos { get; set; }

    }
}
