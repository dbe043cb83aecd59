/*
 * Renders the schedule editor's head assets for a page bound to a ScheduleDefinitionModel: one
 * private method writes the Fancybox stylesheet bundle, the other writes the schedule script
 * bundle, each framed by a line break and four-space indent.
 */
namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using Evsano.API;
    using TelvoTia;
    using TelvoTia.Models;
    using Evsano.Framework.AccessControl;
    using Evsano.Framework.API;
    using Evsano.Resources;

#line default
#line hidden

    public partial class _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml : System.Web.Mvc.WebViewPage<TelvoTia.Models.ScheduleDefinitionModel>
    {
        public _Page_Areas_Home_Views_Shared_ScheduleEditor_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        private void RenderStylesSection() {

WriteLiteral("\r\n");


WriteLiteral("    ");


#line 6 "..\..\..\Areas\Home\Views\Shared\ScheduleEditor.cshtml"
// Styles.Render emits link tags for every file in the bundle, or one combined link when bundling
// optimizations are on.
Write(Styles.Render("~/Content/Style/Fancybox/css"));

#line default
#line hidden

WriteLiteral("\r\n");

        }
        private void RenderScriptsSection() {

WriteLiteral("\r\n");


WriteLiteral("    ");


#line 9 "..\..\..\Areas\Home\Views\Shared\ScheduleEditor.cshtml"
// The script tags written here depend on the bundle registered under this virtual path.
Write(Scripts.Render("~/bundles/schedule"));

#line default
#line hidden

WriteLiteral("\r\n");

        }
    }
}
