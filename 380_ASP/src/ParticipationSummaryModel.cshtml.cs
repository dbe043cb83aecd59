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
    using TelvoTia;
    using A4Survey.Areas.Survey;
    using A4Survey.Areas.Survey.Analyze;
    using A4Survey.Controllers;
    using Evsano.API.Analyze.DTO;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using A4Survey.StateManagement;
    using A4Survey.Areas.Survey.Analyze.Models;
    using Evsano.Resources;
    
    #line 1 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\ParticipationSummaryModel.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Analyze/EditorTemplates/ParticipationSummaryModel.cshtml")]
    public class _Page_Areas_Survey_Views_Analyze_EditorTemplates_ParticipationSummaryModel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Analyze.Models.ParticipationSummaryModel>
    {
        public _Page_Areas_Survey_Views_Analyze_EditorTemplates_ParticipationSummaryModel_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"section\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");


#line 6 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\ParticipationSummaryModel.cshtml"
            Write(Resources.Labels.TotalResponses);

#line default
#line hidden
WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"stats\"");

WriteLiteral(">");


#line 7 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\ParticipationSummaryModel.cshtml"
                  Write(Model.TotalResponses);

#line default
#line hidden
WriteLiteral("</div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section middle\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");


#line 9 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\ParticipationSummaryModel.cshtml"
            Write(Resources.Labels.CompletionRate);

#line default
#line hidden
WriteLiteral("</div>\r\n    <div");

WriteLiteral(" class=\"stats\"");

WriteLiteral(">");


#line 10 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\ParticipationSummaryModel.cshtml"
                  Write(Model.CompletionRate);

#line default
#line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"percent\"");

WriteLiteral(">%</span></div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"section largerLabel\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");


#line 12 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\ParticipationSummaryModel.cshtml"
            Write(Resources.Labels.AvgCompletionTime);

#line default
#line hidden
WriteLiteral(" <span");

WriteLiteral(" class=\"italic\"");

WriteLiteral(">(");


#line 12 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\ParticipationSummaryModel.cshtml"
                                                                                 Write(Resources.Labels.Mins);

#line default
#line hidden
WriteLiteral(")</span></div>\r\n    <div");

WriteLiteral(" class=\"stats\"");

WriteLiteral(">");


#line 13 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\ParticipationSummaryModel.cshtml"
                  Write(Model.AvgCompletionTime);

#line default
#line hidden
WriteLiteral("</div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
