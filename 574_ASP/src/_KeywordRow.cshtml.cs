#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using A4Survey;
    
    #line 1 "D:\ProjectDev\repos\AcuityRoot\A4Survey\A4Survey\Areas\Project\Views\CaseFilters\_KeywordRow.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    using A4Survey.Areas.Project.Models;
    using A4Survey.Helpers;
    
    #line 2 "D:\ProjectDev\repos\AcuityRoot\A4Survey\A4Survey\Areas\Project\Views\CaseFilters\_KeywordRow.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Project/Views/CaseFilters/_KeywordRow.cshtml")]
    public class _Page_Areas_Project_Views_CaseFilters__KeywordRow_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.KeywordRowModel>
    {
        public _Page_Areas_Project_Views_CaseFilters__KeywordRow_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 5 "D:\ProjectDev\repos\AcuityRoot\A4Survey\A4Survey\Areas\Project\Views\CaseFilters\_KeywordRow.cshtml"
  
    int rowIndex = Model.RowIndex;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<tr");

WriteAttribute("id", Tuple.Create(" id=\"", 102), Tuple.Create("\"", 122)
, Tuple.Create(Tuple.Create("", 107), Tuple.Create("KeywordRow", 107), true)
, Tuple.Create(Tuple.Create("", 117), Tuple.Create<System.Object, System.Int32>(rowIndex, 117), false)
);

WriteAttribute("class", Tuple.Create(" class=\"", 123), Tuple.Create("\"", 182)
, Tuple.Create(Tuple.Create("", 131), Tuple.Create("keywordRow", 131), true)
, Tuple.Create(Tuple.Create("", 141), Tuple.Create<System.Object, System.Int32>(rowIndex, 141), false)
, Tuple.Create(Tuple.Create(" ", 146), Tuple.Create("v-keywordRow", 147), true)
, Tuple.Create(Tuple.Create(" ", 159), Tuple.Create("v-questionEditableItem", 160), true)
);

WriteLiteral(">\r\n    <td>\r\n        <span");

WriteLiteral(" class=\"v-itemIndex\"");

WriteLiteral(">");

            
            #line 9 "D:\ProjectDev\repos\AcuityRoot\A4Survey\A4Survey\Areas\Project\Views\CaseFilters\_KeywordRow.cshtml"
                                    Write(Model.RowIndex);

            
            #line default
            #line hidden
WriteLiteral("</span>     \r\n    </td>\r\n    <td>   \r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-keyword condition\"");

WriteAttribute("id", Tuple.Create(" id=\"", 337), Tuple.Create("\"", 354)
, Tuple.Create(Tuple.Create("", 342), Tuple.Create("keyword", 342), true)
, Tuple.Create(Tuple.Create("", 349), Tuple.Create<System.Object, System.Int32>(rowIndex, 349), false)
);

WriteAttribute("name", Tuple.Create(" name=\"", 355), Tuple.Create("\"", 374)
, Tuple.Create(Tuple.Create("", 362), Tuple.Create("keyword", 362), true)
, Tuple.Create(Tuple.Create("", 369), Tuple.Create<System.Object, System.Int32>(rowIndex, 369), false)
);

WriteLiteral(" data-value=\"");

            
            #line 11 "D:\ProjectDev\repos\AcuityRoot\A4Survey\A4Survey\Areas\Project\Views\CaseFilters\_KeywordRow.cshtml"
                                                                        Write(Model.AutoCompleteValue);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("placeholder", Tuple.Create(" placeholder=\"", 413), Tuple.Create("\"", 441)
, Tuple.Create(Tuple.Create("", 427), Tuple.Create<System.Object, System.Int32>(Model.Keyword, 427), false)
);

WriteLiteral(" />\r\n    </td>\r\n    <td>                    \r\n        <span");

WriteLiteral(" class=\"v-itemCondition\"");

WriteLiteral(">");

            
            #line 14 "D:\ProjectDev\repos\AcuityRoot\A4Survey\A4Survey\Areas\Project\Views\CaseFilters\_KeywordRow.cshtml"
                                        Write(Resources.Labels.And);

            
            #line default
            #line hidden
WriteLiteral("</span>     \r\n    </td>\r\n    <td>\r\n");

WriteLiteral("        ");

            
            #line 17 "D:\ProjectDev\repos\AcuityRoot\A4Survey\A4Survey\Areas\Project\Views\CaseFilters\_KeywordRow.cshtml"
   Write(IconsHelpers.RenderIcon(Html, "times", "h-deleteRow h-deleteKeywordRow", Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </td>\r\n</tr>");

        }
    }
}
#pragma warning restore 1591
