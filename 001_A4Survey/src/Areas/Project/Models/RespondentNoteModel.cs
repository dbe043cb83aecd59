/*
 * Holds a respondent's notes with the case id, result and project name for display.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Evsano.API.Projects.DTO;

namespace A4Survey.Areas.Project.Models
{
    public class RespondentNoteModel
    {
        public RespondentNoteModel(List<NoteDTO> noteDTOs, string result, string projectName)
        {
            Notes = noteDTOs;
            // The case id comes from the first note; with no notes it is an empty string.
            CaseId = noteDTOs.Any() ? noteDTOs[0].RespondentId : "";
            Result = result;
            ProjectName = projectName;
        }

        public List<NoteDTO> Notes { get; set; }

        public string CaseId { get; set; }

        public string Result { get; set; }

        public string ProjectName { get; set; }
    }
}
