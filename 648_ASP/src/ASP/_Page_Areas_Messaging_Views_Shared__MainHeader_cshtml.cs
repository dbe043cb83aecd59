/*
 * Renders the messaging shared main header: Execute writes a header built from the current
 * session, then a line break. Warning 1591 (missing XML docs) is off for the file and restored at
 * its end.
 */
#pragma warning disable 1591

namespace ASP
{
    using Microsoft.Ajax.Utilities;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.Web.WebPages;
    
    /// <summary>
    /// _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml
    /// </summary>
    public class _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Messaging_Views_Shared__MainHeader_cshtml()
        {
        }
        /// <summary>
        /// The cast throws InvalidCastException if the running application instance isn't a
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
// Write HTML-encodes any value that isn't an IHtmlString, so header markup goes out raw only if
// RenderPageHeader returns one.
Write(Html.RenderPageHeader(A4Survey.StateManagement.Context.Current.Session));

WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
