/*
 * Holds whether the user may create projects on the data views page.
 */
using Evsano.API.Projects.DTO;
using System.Web;
using System.Web.Mvc;

namespace A4Survey.Areas.Project.Models
{
    public class ProjectDataViewsModel
    {
        public bool CanCreateProjects { get; set; }
    }
}
