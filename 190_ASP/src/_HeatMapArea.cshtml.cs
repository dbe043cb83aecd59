#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano;
    using Evsano.Framework;
    using Evsano.Model;
    using Newtonsoft.Json.Linq;
    
    #line default
    #line hidden
    
    #line 3 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 7 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 9 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 10 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 2 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 6 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 4 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 8 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 5 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    #line 1 "..\..\..\..\Areas\Survey\Views\Questionnaire\ReservedControls\_HeatMapArea.cshtml"

    #line default
    #line hidden
    
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1813:AvoidUnsealedAttributes", Justification="The code generator has no way of knowing of whether other partial classes exist.")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/ReservedControls/_HeatMapArea.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_ReservedControls__HeatMapArea_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public _Page_Areas_Survey_Views_Questionnaire_ReservedControls__HeatMapArea_cshtml()
        {
        }
        protected global_asax ApplicationInstance => (global_asax)Context.ApplicationInstance;
        public override void Execute()
        {
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"area v-area\"");

WriteLiteral(" data-index=\"10\"");

WriteLiteral(" data-originalindex=\"11\"");

WriteLiteral(" data-top=\"10\"");

WriteLiteral(" data-left=\"20\"");

WriteLiteral(" data-width=\"200\"");

WriteLiteral(" data-height=\"200\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"v-areaText\"");

WriteLiteral(">12</div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
