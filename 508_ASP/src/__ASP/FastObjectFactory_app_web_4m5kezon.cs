/*
 * Holds a static method that builds the Survey area's view-start page with a direct constructor
 * call. The class itself cannot be instantiated and keeps no state, so every call to the method
 * yields a separate page object.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Http;
    using System.Web.Routing;
    using Umbraco.Core;
    using Umbraco.Core.Models;
    using Umbraco.Web;
    using Umbraco.Web.Mvc;
    using UmbracoOfMVC;
    using Umbraco.Core.Dynamics;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Web.UI.DataVisualization.Charting;
    using Microsoft.CSharp;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.WebControls.Adapters;
    using System.Web.UI.Adapters;
    using System.Web.DynamicData;
    using System.Web.UI.MobileControls;
    using System.Web.UI.MobileControls.Adapters;
    using System.Xml.XPath;
    using System.Web.Hosting;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.Management;
    using System.Security.Principal;
    using System.Security.Policy;
    using Umbraco.Core.Models;
    using umbraco;
    using Umbraco.Web;
    using Umbraco.Core;
    using Umbraco.Core.Cache;
    using Umbraco.Core.Configuration;
    using Umbraco.Core.PropertyEditors;
    using Umbraco.Core.Models.Membership;
    using Umbraco.Core.Xml;
    using Umbraco.Core.Persistence.Querying;
    using Umbraco.Web.Models;
    using Umbraco.Web.Mvc;
    using Umbraco.Web.Security;
    using Umbraco.Web.WebApi;
    using Umbraco.Core.Dynamics;
    using System.Web.Http;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using ClientDependency.Core;
    using ClientDependency.Core.Mvc;
    using umbraco.cms.businesslogic;
    
    
    /// <summary>
    /// Being internal, this type can only be named by code in the same assembly.
    /// </summary>
    internal class FastObjectFactory_app_web_4m5kezon {
        
        /// <summary>
        /// This private constructor is the only one declared, so no instance can be created from
        /// outside the class. The type serves only as a holder for its static method.
        /// </summary>
        private FastObjectFactory_app_web_4m5kezon() {
        }
        
        /// <summary>
        /// The return type is object rather than the page type, so a caller must cast the result to
        /// ASP._Page_Areas_Survey_Views__ViewStart_cshtml or to ViewStartPage before using its
        /// members.
        /// </summary>
        private static object Create_ASP__Page_Areas_Survey_Views__ViewStart_cshtml() {
            // A new page is built on every call and nothing is cached. State such as the Layout
            // set during Execute never carries over from one returned instance to the next.
            return new ASP._Page_Areas_Survey_Views__ViewStart_cshtml();
        }
    }
}
