/*
 * Holds one respondent row as the view shows it: the project and respondent ids, interviewers,
 * result and callback date as strings, status flags, the current tab, the row index and the
 * location.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using Evsano.API.Projects.DTO;
using Evsano.API;

namespace A4Survey.Areas.Project.Models
{
    public class RespondentViewModel
    {
        public int ProjectId { get; set; }
        public string RespondentId { get; set; }
        public string Interviewers { get; set; }
        public int CurrentTab { get; set; }
        public string Result { get; set; }
        public string CallbackDate { get; set; }
        public bool Blocked { get; set; }
        public bool Online { get; set; }
        public bool Locked { get; set; }
        public int RowIndex { get; set; }
        public string Location { get; set; }
    }
}
