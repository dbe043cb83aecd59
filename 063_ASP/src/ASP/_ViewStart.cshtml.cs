namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.UI;
    using WebGrease.Css.Extensions;
    using System.Web.Http;
    using System.Web.UI.WebControls;
    using SurveyApp.Dependency;
    using SurveyApp.Models;
    using SurveyApp.Resourses;
using SurveyApp.Models.Queries;
    using SurveyApp.Areas.Survey.Models;
    using SurveyApp.Models.QueryBuilding;
    
    /// <summary>
    /// _Page_Areas_Survey_Views__ViewStart_cshtml
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/_ViewStart.cshtml")]
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {

        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }

protected global_asax ApplicationInstance {
                get {
                    return ((global_asax)(this.Context.ApplicationInstance));
                }
        }

	public override void Execute() {

Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

        }
    }
}
