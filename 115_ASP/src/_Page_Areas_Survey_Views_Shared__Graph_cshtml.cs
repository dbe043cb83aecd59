/*
 * Renders a chart placeholder from a string model: a drop-down offering pie, column and bar chart
 * types, and an empty container holding a spinning loading icon. The container carries Model in
 * data-src, names displayHighGraph in data-lazyLoad-callback and starts with data-loaded="false".
 * The chart is therefore drawn later in the browser; the server writes only these hooks and
 * fetches no chart data itself.
 */
namespace ASP
{
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"

    
    #line default
    #line hidden
    
    #line 1 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"

    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"

    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"

    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"

    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web;

    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web.Helpers;

    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web.Mvc;

    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web.Mvc.Ajax;

    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web.Mvc.Html;

    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web.Routing;

    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web.Security;

    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web.UI;

    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Shared\_Graph.cshtml"
using System.Web.WebPages;

    
    #line default
    #line hidden
    using System.Runtime.CompilerServices;

    #line hidden

    /// <summary>
    /// Model is a plain string, and its only use is as the data-src value of the chart container.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Shared__Graph_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        #line hidden

        public _Page_Areas_Survey_Views_Shared__Graph_cshtml()
        {
        }

        /// <summary>
        /// Exposes the running application as global_asax. The cast throws if the application
        /// object has another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Writes the whole fragment in one pass with no branches, so every render produces the
        /// same markup apart from the localized labels and Model.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"chart v-chartControl no-print\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"chartTypeSelector v-chartTypeSelector no-print\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" id=\"ChartType\"");

WriteLiteral(" class=\"h-chartTypeSelector\"");

WriteLiteral(">\r\n            <option");

// The option values pie, column and bar are fixed strings that do not depend on language. Only the
// visible labels come from resources, so localizing the page never changes the submitted values.
WriteLiteral(" value=\"pie\"");

WriteLiteral(">");


                                        Write(Resources.Types.Pie);

                
                #line default
                #line hidden
                WriteLiteral("</option>\r\n            <option");

WriteLiteral(" value=\"column\"");

WriteLiteral(">");


                                              Write(Resources.Types.Column);

                
                #line default
                #line hidden
                WriteLiteral("</option>\r\n            <option");

WriteLiteral(" value=\"bar\"");

WriteLiteral(">");


                                           Write(Resources.Types.Bar);

                
                #line default
                #line hidden
                WriteLiteral("</option>\r\n        </select>\r\n    </div>    \r\n    <div");

WriteLiteral(" id=\"container\"");

// The h-lazyLoad class, together with the data-lazyLoad-callback, data-src and data-loaded
// attributes below, forms the hooks on this container. The inline style keeps it at least 399px
// wide and centres it with automatic side margins.
WriteLiteral(" class=\"chartContainer v-hcChart h-lazyLoad\"");

WriteLiteral(" style=\"min-width: 399px; margin: 0 auto;\"");

WriteLiteral(" data-lazyLoad-callback=\"displayHighGraph\"");

WriteLiteral(" data-src=\"");


                // Write HTML-encodes Model, so a quote in the string cannot end the data-src
                // attribute early. For example, a value containing & is written as &amp; and read
                // back by the browser as &.
                Write(Model);

WriteLiteral("\"");

// Starts as false on every render; nothing in this markup ever sets it to true.
WriteLiteral(" data-loaded=\"false\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"loading-icon\"");

WriteLiteral("><span");

// Font Awesome classes draw a spinning circle icon that is shown while the container is still
// empty.
WriteLiteral(" class=\"fa fa-circle-o-notch fa-spin fa-fw\"");

WriteLiteral("></span></div>\r\n    </div>\r\n</div>");


        }
    }
}
#pragma warning restore 1591
