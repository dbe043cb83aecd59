/*
 * Renders the shared header for the SystemNotification area. When the page runs, it asks an HTML
 * helper extension to build the notification page header from the session held by A4Survey's
 * StateManagement context. It writes that result to the output and then a CRLF. The using
 * directives, several repeated inside and outside the namespace, only bring names into scope. The
 * page keeps no state of its own, and everything it reads comes from the current request at the
 * moment Execute runs.
 */
namespace ASP
{
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Compilation;
    using System.Web.Html;
    using System.Web.Http;
    using System.Web.Http.Filters;
    using System.Web.Http.WebHost;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey;
    using SecurityProfileModels;
    
    #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.DataAccess;
    
    #line default
    #line hidden

    #line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Security;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Utilities;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.DataObject;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.ViewModels;
    
    #line default
    #line hidden

    #line 9 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Repository;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models.Index;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models.SortAndFilter;
    
    #line default
    #line hidden

    #line 13 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models.SubList;
    
    #line default
    #line hidden

    #line 15 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Models.Detail;
    
    #line default
    #line hidden

    #line 8 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.CRUD.Factories;
    
    #line default
    #line hidden

    #line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Extensions;
    
    #line default
    #line hidden

    #line 7 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.Utilities.KendoGrid;

    #line default
    #line hidden
    #line 11 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.ApplicationResource;

#line default
#line hidden

using global::System.Data;
using global::System.Data.SqlClient;
using global::System.Security.Principal;
using global::System.Web;
using global::System.Web.Compilation;
using global::System.Web.Html;
using global::System.Web.Http;
using global::System.Web.Http.Filters;
using global::System.Web.Http.WebHost;
using global::System.Web.DynamicData;
using global::System.Web.Mvc;
using global::System.Web.Mvc.Ajax;
using global::System.Web.Mvc.Html;
using global::System.Web.Optimization;
using global::System.Web.Routing;
using global::System.Web.Security;
using global::System.Web.UI;
using global::System.Xml.Linq;
using global::System.Globalization;

#line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.StateManagement;

#line default
#line hidden

#line 3 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.DataAccess;

#line default
#line hidden

#line 2 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Security;

#line default
#line hidden

#line 5 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Utilities;

#line default
#line hidden

#line 16 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.DataObject;

#line default
#line hidden

#line 10 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.ViewModels;

#line default
#line hidden

#line 9 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Repository;

#line default
#line hidden

#line 12 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Models.Index;

#line default
#line hidden

#line 14 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Models.SortAndFilter;

#line default
#line hidden

#line 13 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Models.SubList;

#line default
#line hidden

#line 15 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Models.Detail;

#line default
#line hidden

#line 8 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.CRUD.Factories;

#line default
#line hidden

#line 4 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Extensions;

#line default
#line hidden

#line 7 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.Utilities.KendoGrid;

#line default
#line hidden

#line 11 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
using A4Survey.ApplicationResource;

#line default
#line hidden


    /// <summary>
    /// An MVC view page with a dynamic model. The model is never read here, so the header comes out
    /// the same whatever model the including view passes in.
    /// </summary>
    public class _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        /// <summary>
        /// Empty and parameterless so the framework can create the page without arguments. Members
        /// such as Context and Html are set on the instance by the framework before Execute is
        /// called.
        /// </summary>
        public _Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
        }
        /// <summary>
        /// Typed access to the running application object, exposed as the project's global_asax
        /// class.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the current HttpApplication is not a
                // global_asax. Nothing in Execute reads this property.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page body once per render. The header markup has to come first, because the
        /// template places its line break after the helper call.
        /// </summary>
        public override void Execute()
        {

        #line 18 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
// Context here is A4Survey.StateManagement.Context, named in full because a bare Context inside
// this class would resolve to the page's own HttpContextBase property. Write HTML-encodes its
// argument unless it is an IHtmlString. The helper's result therefore reaches the page as markup
// only if it implements IHtmlString, for example MvcHtmlString; otherwise it appears as escaped
// text.
Write(Html.RenderNotificationPageHeader(A4Survey.StateManagement.Context.Current.Session));

#line default
#line hidden

// WriteLiteral emits the text as is, with no encoding. This CRLF is the newline that follows the
// helper call in the template, so it always lands after the header markup.
WriteLiteral("\r\n");

        }
    }
}

#pragma warning restore 1591
