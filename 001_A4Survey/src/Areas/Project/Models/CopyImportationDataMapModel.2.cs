/*
 * Holds the form values for copying an importation task from another project and turns them into
 * an ImportationFieldMappingDTO through Convert. The constructor leaves every string non-null and
 * DtsType at None. Convert reads ProjectId, SourceId, TaskId, DtsType, SelectedSourceValue,
 * FileDelimiter and FilePath; the other properties stay on the model.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;

namespace A4Survey.Areas.Project.Models
{
    public class CopyImportationDataMapModel
    {
        public CopyImportationDataMapModel()
        {
            DtsType = DtsTypes.None;
            FilePath = string.Empty;
            ImportationDataMapJson = string.Empty;
            SelectedSourceValue = string.Empty;
            FileDelimiter = string.Empty;
            FullCopy = true;
        }

        public DtsTypes DtsType { get; set; }

        public int ProjectId { get; set; }

        public string FilePath { get; set; }

        public string ImportationDataMapJson { get; set; }

        public string SelectedSourceValue { get; set; }

        public string FileDelimiter { get; set; }

        [Required]
        public string SourceName { get; set; }

        public int SourceId { get; set; }

        [Required]
        public string TaskName { get; set; }

        public bool FullCopy { get; set; } = true;

        public Guid TaskId { get; set; }

        public ImportationFieldMappingDTO Convert()
        {
            // FilePath first loses every double quote, then is trimmed and HTML-decoded, so
            // "C:\in\a&amp;b.csv" with surrounding quotes and spaces becomes C:\in\a&b.csv. A null
            // or blank path gives an empty string.
            return new ImportationFieldMappingDTO
            {
                ProjectId = ProjectId,
                SourceProjectId = SourceId,
                SourceTaskId = TaskId.ToString(),
                DtsType = DtsType,
                SelectedSourceValue = SelectedSourceValue,
                Delimiter = FileDelimiter,
                FilePath =
                    !string.IsNullOrWhiteSpace(FilePath)
                        ? HttpUtility.HtmlDecode(FilePath.Replace("\"", string.Empty).Trim())
                        : string.Empty
            };
        }
    }
}
