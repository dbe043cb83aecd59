/*
 * Sets the shared layout for views under the Library area by assigning one app-relative layout
 * path when the page executes.
 */
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Compilation;
using System.Web.Profile;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASP
{
    public class _Page_Areas_Library_Views__ViewStart_cshtml : global::System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Library_Views__ViewStart_cshtml()
            : base()
        {
        }

        /// <summary>
        /// Gives the current request's application object typed as global_asax; the cast throws if
        /// the running application object is another type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute()
        {
#line 1 "..\..\Areas\Library\Views\_ViewStart.cshtml"
  
    // The leading "~" resolves the path from the application root.
    Layout = "~/Areas/Library/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
