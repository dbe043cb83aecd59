/*
 * Sets the default layout page for views under the Survey area: the MVC runtime runs Execute
 * before such a view renders, so any view there that sets no layout of its own inherits the Survey
 * shared layout.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using TeltalinGateKeeperForm;
    using TeltalinGateKeeperForm.Controllers;
    using TeltalinGateKeeperForm.Areas;
    using TeltalinGateKeeperForm.Areas.Admin;
    using TeltalinGateKeeperForm.Areas.Admin.Controllers;
    using TeltalinGateKeeperForm.Areas.Admin.Controllers.Api;
    using TeltalinGateKeeperForm.Areas.Clients;
    using TeltalinGateKeeperForm.Areas.Clients.Controllers;
    using TeltalinGateKeeperForm.Areas.Survey;
    using TeltalinGateKeeperForm.Areas.Survey.Controllers;
    using TeltalinGateKeeperForm.Models;
    
    #line 1 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
    /// <summary>
    /// Deriving from ViewStartPage is what makes MVC run this page ahead of each view in its folder
    /// and below.
    /// </summary>
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Survey_Views__ViewStart_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running HttpApplication is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {

#line 2 "..\..\Areas\Survey\Views\_ViewStart.cshtml"
  
    // The leading tilde resolves from the application root, so the path holds regardless of the
    // requested URL; a view assigning Layout itself overrides this value.
    Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
