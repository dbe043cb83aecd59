/*
 * Holds a respondent's id, result and callback date as strings for the responses page of a
 * project.
 */
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.ComponentModel.DataAnnotations;
using System.Web;
using Evsano.API;

namespace A4Survey.Areas.Project.Models
{
    public class ResponsesModel
    {
        public int ProjectId { get; set; }
        public string RespondentId { get; set; }
        public string Result { get; set; }
        public string CallbackDate { get; set; }
    }
}
