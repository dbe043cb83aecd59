#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.API.Analyze.DTO;
    using TelvoTia;
    using Evsano.API.Analyze.Enums;
    using A4Survey.Areas.Survey;
    using A4Survey.Areas.Survey.Analyze;
    using A4Survey.Areas.Survey.Analyze.Models;
    using A4Survey.Controllers;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using A4Survey.StateManagement;
    using Evsano.Resources;
    
    #line 1 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    using A4Survey.Areas.Survey.Analyze.Models;
    
    #line default
    #line hidden
    #line 2 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    using Evsano.API.Analyze.DTO;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    using Evsano.API.Analyze.Enums;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Analyze/EditorTemplates/_Filter.cshtml")]
    public class _Page_Areas_Survey_Views_Analyze_EditorTemplates_Filter_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.Analyze.DTO.FilterDTO>
    {
        public _Page_Areas_Survey_Views_Analyze_EditorTemplates_Filter_cshtml()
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

WriteLiteral(" class=\"filter v-reportFilter\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"filter-date clearfix\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"date-label\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");


#line 25 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
       Write(System.TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, A4Survey.StateManagement.Context.Current.Session.TimeZone).ToLongDateString());

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"date-selector\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"h-statusSelector\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button-group\"");

WriteLiteral(">\r\n                    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 503), Tuple.Create("\"", 609)
, Tuple.Create(Tuple.Create("", 511), Tuple.Create("button", 511), true)
, Tuple.Create(Tuple.Create(" ", 517), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {

#line 27 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                  if (Model == null || Model.DateFilterType == DateFilterType.None)
                                                                  {

#line default
#line hidden
WriteLiteralTo(__razor_attribute_value_writer, " ");

WriteLiteralTo(__razor_attribute_value_writer, "selected");

WriteLiteralTo(__razor_attribute_value_writer, " ");


#line 27 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                  }

#line default
#line hidden
})
, 518), false)
);

WriteLiteral(" data-value=\"None\"");

WriteLiteral(">");


#line 27 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                                                             Write(Resources.Labels.Total);

#line default
#line hidden
WriteLiteral("</div>\r\n                    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 684), Tuple.Create("\"", 791)
, Tuple.Create(Tuple.Create("", 692), Tuple.Create("button", 692), true)
, Tuple.Create(Tuple.Create(" ", 698), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {

#line 28 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                    if (Model != null && Model.DateFilterType == DateFilterType.Today)
                                                                    {

#line default
#line hidden
WriteLiteralTo(__razor_attribute_value_writer, " ");

WriteLiteralTo(__razor_attribute_value_writer, "selected");

WriteLiteralTo(__razor_attribute_value_writer, " ");


#line 28 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                    }

#line default
#line hidden
})
, 699), false)
);

WriteLiteral(" data-value=\"Today\"");

WriteLiteral(">");


#line 28 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                                                                 Write(Resources.Labels.Today);

#line default
#line hidden
WriteLiteral("</div>\r\n                    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 867), Tuple.Create("\"", 980)
, Tuple.Create(Tuple.Create("", 875), Tuple.Create("button", 875), true)
, Tuple.Create(Tuple.Create(" ", 881), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {

#line 29 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                          if (Model != null && Model.DateFilterType == DateFilterType.CurrentWeek)
                                                                          {

#line default
#line hidden
WriteLiteralTo(__razor_attribute_value_writer, " ");

WriteLiteralTo(__razor_attribute_value_writer, "selected");

WriteLiteralTo(__razor_attribute_value_writer, " ");


#line 29 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                          }

#line default
#line hidden
})
, 882), false)
);

WriteLiteral(" data-value=\"CurrentWeek\"");

WriteLiteral(">");


#line 29 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                                                                                      Write(Resources.Labels.ThisWeek);

#line default
#line hidden
WriteLiteral("</div>\r\n                    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1065), Tuple.Create("\"", 1179)
, Tuple.Create(Tuple.Create("", 1073), Tuple.Create("button", 1073), true)
, Tuple.Create(Tuple.Create(" ", 1079), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {

#line 30 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                           if (Model != null && Model.DateFilterType == DateFilterType.CurrentMonth)
                                                                           {

#line default
#line hidden
WriteLiteralTo(__razor_attribute_value_writer, " ");

WriteLiteralTo(__razor_attribute_value_writer, "selected");

WriteLiteralTo(__razor_attribute_value_writer, " ");


#line 30 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                           }

#line default
#line hidden
})
, 1080), false)
);

WriteLiteral(" data-value=\"CurrentMonth\"");

WriteLiteral(">");


#line 30 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                                                                                           Write(Resources.Labels.ThisMonth);

#line default
#line hidden
WriteLiteral("</div>\r\n                    <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1266), Tuple.Create("\"", 1374)
, Tuple.Create(Tuple.Create("", 1274), Tuple.Create("button", 1274), true)
, Tuple.Create(Tuple.Create(" ", 1280), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {

#line 31 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                if (Model != null && Model.DateFilterType == DateFilterType.Custom)
                                                                {

#line default
#line hidden
WriteLiteralTo(__razor_attribute_value_writer, " ");

WriteLiteralTo(__razor_attribute_value_writer, "selected");

WriteLiteralTo(__razor_attribute_value_writer, " ");


#line 31 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                }

#line default
#line hidden
})
, 1281), false)
);

WriteLiteral(" data-value=\"Custom\"");

WriteLiteral(">");


#line 31 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                                                                                    Write(Resources.Labels.Custom);

#line default
#line hidden
WriteLiteral("</div>                \r\n                </div>\r\n");

WriteLiteral("                ");


#line 33 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
           Write(Html.HiddenFor(m => m.DateFilterType));

#line default
#line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1560), Tuple.Create("\"", 1681)
, Tuple.Create(Tuple.Create("", 1568), Tuple.Create("filterCustom", 1568), true)
, Tuple.Create(Tuple.Create(" ", 1580), Tuple.Create("v-custom", 1581), true)
, Tuple.Create(Tuple.Create(" ", 1589), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {

#line 34 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                   if (Model != null && Model.DateFilterType != DateFilterType.Custom)
                                                   {

#line default
#line hidden
WriteLiteralTo(__razor_attribute_value_writer, " ");

WriteLiteralTo(__razor_attribute_value_writer, "hidden");

WriteLiteralTo(__razor_attribute_value_writer, " ");


#line 34 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                   }

#line default
#line hidden
})
, 1590), false)
);

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"field date-content readonly-datetimepicker end-date-field\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"ui-helper-hidden-accessible\"");

WriteLiteral("><input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" autofocus=\"autofocus\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" tabindex=\"1\"");

WriteLiteral(" /></span>\r\n");

WriteLiteral("                    ");


#line 36 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
               Write(Resources.Labels.To);

#line default
#line hidden
WriteLiteral(" ");


#line 36 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                           Write(Html.TextBoxFor(m => m.EndDateFilter, new { @class = "toDate v-filter-date-to h-datepicker" }));

#line default
#line hidden
WriteLiteral("\r\n                    <span");

WriteLiteral(" class=\"fa fa-calendar calendarIcon\"");

WriteLiteral("></span>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"field date-content readonly-datetimepicker start-date-field\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"ui-helper-hidden-accessible\"");

WriteLiteral("><input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" autofocus=\"autofocus\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" tabindex=\"1\"");

WriteLiteral(" /></span>\r\n");

WriteLiteral("                    ");


#line 39 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
               Write(Resources.Labels.From);

#line default
#line hidden
WriteLiteral(" ");


#line 39 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                            Write(Html.TextBoxFor(m => m.StartDateFilter, new { @class = "fromDate v-filter-date-from h-datepicker" }));

#line default
#line hidden
WriteLiteral("\r\n                    <span");

WriteLiteral(" class=\"fa fa-calendar calendarIcon\"");

WriteLiteral("></span>\r\n                </div>\r\n");

            
            #line 41 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                  
                if (Model.IsDateOnly)
                {
                

#line default
#line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"field button-field\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"buttonApplyFilterDate\"");

WriteLiteral(" class=\"button primary h-applyFilter apply-filter-date\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2842), Tuple.Create("\"", 2873)
            
            #line 45 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
, Tuple.Create(Tuple.Create("", 2850), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Apply
            
            #line default
            #line hidden
, 2850), false)
);

WriteLiteral(" />\r\n                </div>\r\n");

            
            #line 47 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                }
            

#line default
#line hidden
WriteLiteral("            </div>\r\n        </div>\r\n    </div>\r\n");

WriteLiteral("    ");

            
            #line 51 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
Write(Html.HiddenFor(model => model.IsDateOnly));

#line default
#line hidden
WriteLiteral("\r\n");

            
            #line 52 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
     if (Model.IsDateOnly == false)
    {

#line default
#line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"filter-interview-status\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");


#line 54 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
       Write(Html.LabelFor(model => model.InterviewStatus, Resources.Labels.DispositionCode, new{@class = "title"}));

#line default
#line hidden
WriteLiteral("\r\n");

WriteLiteral("            ");


#line 55 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
       Write(Html.EnumDropDownListCustomFor(model => model.InterviewStatus, new{@class = "v-interview-status"}));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"filter-responses\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");


#line 58 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                     Write(Resources.Labels.ResponsesFilter);

#line default
#line hidden
WriteLiteral("</div>\r\n\r\n");

WriteLiteral("            ");


#line 60 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
       Write(Html.Partial("Logic/_LogicEditor", Model.ResponsesFilter));

#line default
#line hidden
WriteLiteral("\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"filter-action no-print\"");

WriteLiteral(">\r\n            <a");

WriteLiteral(" class=\"link-button h-resetFilter\"");

WriteLiteral(">");


#line 62 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
                                                                   Write(Resources.Labels.ClearFilter);

#line default
#line hidden
WriteLiteral("</a>\r\n            <input");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"buttonApplyFilter\"");

WriteLiteral(" class=\"button primary h-applyFilter\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3803), Tuple.Create("\"", 3840)
            
            #line 63 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
, Tuple.Create(Tuple.Create("", 3811), Tuple.Create<System.Object, System.Int32>(Resources.Labels.ApplyFilter
            
            #line default
            #line hidden
, 3811), false)
);

WriteLiteral(" />\r\n        </div>\r\n");

            
            #line 65 "..\..\Areas\Survey\Views\Analyze\EditorTemplates\_Filter.cshtml"
    }

#line default
#line hidden
WriteLiteral("</div>");

        }
    }
}
#pragma warning restore 1591
