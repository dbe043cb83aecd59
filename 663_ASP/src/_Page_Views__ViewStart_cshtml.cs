/*
 * Sets the default layout for MVC views. This view-start page runs before a view renders, and its
 * Execute assigns the shared layout path, so views use that layout unless they set their own.
 */
namespace ASP
{
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Security;
    using System.Security.Cryptography;
    using System.Transactions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.Util;
    using System.Xml.Serialization;
    
    
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        
        public _Page_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax. The cast throws
        /// InvalidCastException if that object is of another type.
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
            
            #line 6 "..\..\Views\_ViewStart.cshtml"
  
    // The leading ~ resolves to the application root.
    Layout = "~/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
