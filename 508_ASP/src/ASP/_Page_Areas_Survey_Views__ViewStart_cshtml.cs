/*
 * Sets the default Razor layout for views in the Survey area. As an MVC view-start page, its
 * Execute runs before any view in this folder or its subfolders renders, and the Layout it assigns
 * becomes that view's layout. A typed accessor also exposes the running HTTP application as the
 * project's global_asax class.
 */
namespace ASP {
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Runtime.CompilerServices;
    using System.Security.Policy;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Mail;
    using System.Web.Management;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.Adapters;
    using System.Web.UI.DataVisualization.Charting;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.MobileControls;
    using System.Web.UI.MobileControls.Adapters;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.Adapters;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.WebParts.Adapters;
    using System.Xml.XPath;
    using Microsoft.CSharp;
    using ClientDependency.Core;
    using ClientDependency.Core.Mvc;
    using System.Runtime.CompilerServices;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Razor;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Umbraco.Core;
    using Umbraco.Core.Cache;
    using Umbraco.Core.Configuration;
    using Umbraco.Core.Persistence.Querying;
    using Umbraco.Core.Dynamics;
    using Umbraco.Core.Models;
    using Umbraco.Core.Models.Membership;
    using Umbraco.Core.PropertyEditors;
    using Umbraco.Core.Strings;
    using Umbraco.Core.Xml;
    using Umbraco.Web;
    using Umbraco.Web.Models;
    using Umbraco.Web.Mvc;
    using Umbraco.Web.Security;
    using Umbraco.Web.WebApi;
    using UmbracoOfMVC;
    using umbraco;
    using umbraco.cms.businesslogic;
    
    
    /// <summary>
    /// Deriving from ViewStartPage is what makes Execute run ahead of each view under this folder.
    /// Views there can still set Layout themselves to replace the value assigned here.
    /// </summary>
    public class _Page_Areas_Survey_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        
        public _Page_Areas_Survey_Views__ViewStart_cshtml() {
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException if the current application instance is not
        /// a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Runs once per view render, before the view's own body executes.
        /// </summary>
        public override void Execute() {

// The leading ~ makes the path resolve from the application root, whichever view triggered this
// page.
Layout = "~/Areas/Survey/Views/Shared/_Layout.cshtml";
        }
    }
}
