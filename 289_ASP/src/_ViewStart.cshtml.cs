/*
 * Sets the default page layout for views in the Panel area. The framework runs this view-start
 * page's Execute before rendering each view under that area, and the Layout it assigns becomes the
 * starting value for those views. A view can still assign its own Layout to override it.
 */
namespace ASP {
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    using System.Runtime.CompilerServices;
    using System.Security.Principal;
    using System.Transactions;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Http;
    using System.Web.Http.OData;
    using System.Web.Http.OData.Builder;
    using System.Web.Http.OData.Extensions;
    using System.Web.Http.OData.Query;
    using System.Web.Http.OData.Query.Expressions;
    using System.Web.Http.Routing;
    using System.Web.Instrumentation;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.DataVisualization.Charting;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    
    public class _Page_Areas_Panel_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        
        #line hidden

        public _Page_Areas_Panel_Views__ViewStart_cshtml()
        {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; an application object of
        /// any other type makes this throw InvalidCastException.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            
            #line 1 "..\..\Areas\Panel\Views\_ViewStart.cshtml"
  
    // The leading "~" resolves the path against the application root, so it does not depend on the
    // requesting view's folder.
    Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";

#line default
#line hidden
        }
    }
}
