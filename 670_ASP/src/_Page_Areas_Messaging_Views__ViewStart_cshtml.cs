/*
 * Sets the layout used by views in the Messaging area, running as a view start page before those
 * views render, so each one picks up the Settings area's shared layout unless it sets Layout
 * itself.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    public class _Page_Areas_Messaging_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        #line hidden
        #pragma warning disable 219, 414
        /// <summary>
        /// Casts the running application object to global_asax, so an application of any other type
        /// makes the cast throw.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        #pragma warning restore 219, 414
        public _Page_Areas_Messaging_Views__ViewStart_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Areas\Messaging\Views\_ViewStart.cshtml"
                    
      // The path points into the Settings area, not Messaging, so both areas share one layout file
      // and editing it changes both.
      Layout = "~/Areas/Settings/Views/Shared/_Layout.cshtml";

    
            #line default
            #line hidden
        }
    }
}
