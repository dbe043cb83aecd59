/*
 * Form data for a find-and-recode action on one question: the project and question ids, plus the
 * Find and Recode values.
 */
using A4Survey.ValidationAttributes;
using Evsano.API.Projects;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class FindRecodeModel
    {
        public int ProjectId { get; set; }
        public int QuestionId { get; set; }
        public string Find { get; set; }
        public string Recode { get; set; }
    }
}
