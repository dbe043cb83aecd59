/*
 * Sets the default layout for views in the Project area: its Execute runs before each of those
 * views renders and assigns the shared layout they inherit.
 */
namespace ASP {
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using WebMatrix.Data;
    using WebMatrix.WebData;
    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.EntityFramework;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin.Security;
    using FieldMIDENO_CPMS;
    using FieldMIDENO_CPMS.Models;
    using System.Security.Principal;
    using System.Data.Entity;
    using System.Security.Claims;
    
    public class _Page_Areas_Project_Views__ViewStart_cshtml : ViewStartPage
    {
        
        public _Page_Areas_Project_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws
        /// InvalidCastException if that object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)this.Context.ApplicationInstance;
            }
        }
        
        public override void Execute()
        {
            // The "~" path resolves from the application root, so the layout must exist at exactly
            // this location.
            this.Layout = "~/Areas/Project/Views/Shared/_Layout.cshtml";
        }
    }
}
