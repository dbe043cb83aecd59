/*
 * Defines an MVC view page for a ScheduleDefinitionModel whose two section writers emit the
 * Fancybox stylesheet bundle and the schedule script bundle, each on its own indented line.
 */
namespace ASP {
    using System.Web;
    using System.Web.Configuration;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;
    using System.Web.Profile;
    using A4Survey.Models;
    using Evsano.Framework.Schedule.Definitions;
    using System.Web.SessionState;
    using A4Survey;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Optimization;
    using A4Survey.Extension;
    using Evsano.API;
    
    /// <summary>
    /// _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml
    /// </summary>
    public class _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.ScheduleDefinitionModel> {

        public _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml() {
        }

        /// <summary>
        /// Casts the current request's application object to global_asax, so the cast throws if the
        /// application is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get { return (global_asax)Context.ApplicationInstance; }
        }

        private void WriteTopSection()
        {
WriteLiteral("\r\n");

WriteLiteral("    ");

// Styles.Render returns the link markup for the bundle registered at this virtual path.
Write(Styles.Render("~/Content/Style/Fancybox/css"));

WriteLiteral("\r\n");
        }

        private void WriteBottomSection()
        {
WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/schedule"));

WriteLiteral("\r\n");
        }
    }
}
