/*
 * Renders the page header by passing the A4Survey.StateManagement session to the RenderPageHeader
 * HTML helper, then writes a line break.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;
using A4Survey.StateManagement;
using System.Web.WebPages.Instrumentation;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using A4Survey;
namespace ASP
{
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<Object>
    {
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast to global_asax throws if the running application is of another type.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
 // The fully qualified name selects the A4Survey.StateManagement Context, not this page's own
 // Context property.
 Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}
