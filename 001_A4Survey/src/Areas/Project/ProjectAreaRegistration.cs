/*
 * Registers the MVC route for the Project area unless the OnlyLoginEnabled app setting turns it
 * off.
 */
using System.Web.Configuration;
using System.Web.Mvc;

namespace A4Survey.Areas.Project
{
  public class ProjectAreaRegistration : System.Web.Mvc.AreaRegistration
  {
    public override string AreaName => "Project";

    public override void RegisterArea(System.Web.Mvc.AreaRegistrationContext context)
    {
      var onlyLoginEnabled = WebConfigurationManager.AppSettings["OnlyLoginEnabled"];
      // Only a value that parses as true, in any letter case, skips registration; a missing,
      // empty, unparsable or false setting leaves the route in place.
      if (bool.TryParse(onlyLoginEnabled, out bool LoginEnabled) && LoginEnabled)
            return;
      // URLs take the form Project/{controller}/{action}/{projectId}, for example
      // Project/Quotas/Index/12, with Home and Index as defaults and projectId optional.
      // Controller lookup is limited to the listed namespaces, so a same-named controller
      // elsewhere is not matched, and a controller added in a new namespace must be added to this
      // list.
      context.MapRoute(
          "Project_default",
          "Project/{controller}/{action}/{projectId}",
          new { controller = "Home", action = "Index", projectId = UrlParameter.Optional },
          new[]{
                  "A4Survey.Controllers.Project.Home",
                  "A4Survey.Controllers.Project.Data",
                  "A4Survey.Controllers.Project.Modules",
                  "A4Survey.Controllers.Project.Monitoring",
                  "A4Survey.Controllers.Project.Settings",
                  "A4Survey.Controllers.Project.Quotas",
                  "A4Survey.Controllers.Project.CallBacks",
                  "A4Survey.Controllers.Project.State",
                  "A4Survey.Controllers.Project.Logs",
                  "A4Survey.Controllers.Project.Shared",
                  "A4Survey.Controllers.Project.CaseFilters",
                  "A4Survey.Controllers.Project.Tasks",
                  "A4Survey.Controllers.Project.TaskSchedules",
                  "A4Survey.Controllers.Project.Simulation",
                  "A4Survey.Controllers.Project.FilesManager",
                  "A4Survey.Controllers.Project.Importation",
                  "A4Survey.Controllers.Project.Extraction",
                  "A4Survey.Controllers.Project.ProjectDataViews",
                  "A4Survey.Controllers.Project.Reports",
                  "A4Survey.Controllers.Project.InterviewerAssignment"
          });
    }
  }
}
