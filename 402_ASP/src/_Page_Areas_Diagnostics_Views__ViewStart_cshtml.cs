/*
 * Sets the default layout that Razor views in the Diagnostics area pick up when this view-start
 * page runs before them.
 */
namespace ASP
{
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebSockets;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    
    /// <summary>
    ///_Page_Areas_Diagnostics_Views__ViewStart_cshtml
    ///</summary>
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
        }
        /// <summary>
        /// Casts the current request's application object to global_asax, so reading it throws
        /// InvalidCastException if the application object is of another type.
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
            // Views can still override this app-relative path by assigning their own Layout.
            Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";
        }
    }
}
