/*
 * Sets the default layout for Razor views in the Project area. ASP.NET MVC runs this view-start
 * page before each view there, and Execute assigns the shared layout path that those views render
 * inside unless a view sets its own.
 */
using ASP;
using System.Security;
using System.Security.Permissions;
using System.Web;
using System.Web.Configuration;
using System.Web.Hosting;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Profile;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.WebPages;
using System.Web.WebPages.Html;
using System.Web.WebPages.Instrumentation;
using System.Xml.XPath;
using System.Data.Linq;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;

namespace ASP {
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class _Page_Areas_Project_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml() {
        }
        
        /// <summary>
        /// Casts the request's application object to global_asax, so the cast throws
        /// InvalidCastException if the application runs under a different type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        public override void Execute() {
            
            // The leading "~" resolves from the application root, not from this folder.
            this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
