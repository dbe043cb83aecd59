namespace ASP {
    using System.CodeDom.Compiler;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey;
    using A4Survey.Areas.Survey.Models;
    using A4Survey.Controllers;
    using A4Survey.Helpers;
    using Resources;
    
    #line 1 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Helpers;
    
    #line default
    #line hidden
    using Evsano.API.Enums.Settings;
    using Evsano.API.Entities;
    using Torrira.SAT.DAL.Entities;
    using Resources;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "4.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditors/_LookupTableAdvanceEditor.c" +
        "shtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__LookupTableAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.LookupTableQuestionAdvanceModel> {

        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            WriteLiteral("\r\n");

WriteLiteral("\r\n<div id=\"QuestionDivision\">\r\n    <div class=\"ui-control-container\">\r\n        <div cl" +
"ass=\"label\">");

            
            #line 12 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                          Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral(@"</div>
        <div id=""CustomErrorMessage"" data-name=""customErrorMessage"" class=""editable v-translatableSetting v-qeRichEditText"">");

            
            #line 13 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                                  Write(Model.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div class=\"ui-control-container\">\r\n        <div c" +
"lass=\"label\">");

            
            #line 17 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                          Write(Resources.Labels.PageSize);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div class=\"field\">\r\n            ");

            
            #line 19 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
       Write(Html.DropDownListFor(m => m.PageSize, Model.PageSizes, new { @class = "v-setting", @data_name = "PageSize" }));

            
            #line default
            #line hidden
WriteLiteral(@"
        </div>
    </div>

    <div class=""ui-control-container"">
        <div class=""label"">");

            
            #line 24 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                      Write(Resources.Labels.SortOrder);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div class=\"field lookup-sort-column\">\r\n            <input id=\"Loo" +
"kupTableSortColumn\" data-name=\"SortColumn\" type=\"text\" class=\"v-setting v-selectLoo" +
"kupSortColumn\" value=\"");

            
            #line 26 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                                 Write(Model.SortColumn);

            
            #line default
            #line hidden
WriteLiteral("\" />\r\n            ");

            
            #line 27 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
       Write(Html.DropDownListFor(m => m.SortDirection, Model.SortDirections, new { @class = "v-setting", @data_name = "SortDirection" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n");

            
            #line 30 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
    
            
            #line default
            #line hidden
            
            #line 30 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
     if (!Model.UseS2)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div class=\"ui-control-container\">\r\n            <div class=\"label\">");

            
            #line 33 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                          Write(Resources.Labels.EnableColumnFilters);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div class=\"field\">\r\n                <label class=\"custom-ch" +
"eckbox-container\">\r\n                    ");

            
            #line 36 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
               Write(Html.CheckBoxFor(m => m.EnableColumnFilters, new { @class = "v-setting", @data_name = "ColumnFilters" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                    <span class=""checkmark""></span>
                </label>
            </div>
        </div>
");

            
            #line 40 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 42 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
    
            
            #line default
            #line hidden
            
            #line 42 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
     if (Model.UseS2 && Model.EnableLookUpTableUpgrades)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div class=\"boxed-container\" data-section=\"SearchBarForAllColumns\">\r\n      " +
"      <!-- Search Bar for all columns -->\r\n            <div class=\"ui-control-co" +
"ntainer\">\r\n                <div class=\"label\">");

            
            #line 48 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                              Write(Resources.Labels.SearchBarForAllColumns);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    <label class=\"" +
"custom-checkbox-container title\">\r\n                        ");

            
            #line 51 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                   Write(Html.CheckBoxFor(m => m.SearchBarForAllColumns, new { @class = "v-setting", @data_name = "SearchBarForAllColumns" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                        <span class=""checkmark""></span>
                    </label>
                </div>
            </div>

            <!-- Hide table by default -->
            <div id=""SearchBarForAllColumnsSection""");

WriteLiteral(" style=\"");

WriteLiteral("display:");

            
            #line 59 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                 Write(Model.SearchBarForAllColumns ? "block" : "none");

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                <div class=\"ui-control-container\" style=\"margin-right: 0;\">\r\n" +
"                    <div class=\"label\">");

            
            #line 61 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.HideTableByDefault);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"field\">\r\n                        <label class" +
"=\"custom-checkbox-container\">\r\n                            ");

            
            #line 64 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                       Write(Html.CheckBoxFor(m => m.HideTableByDefault, new { @class = "v-setting", @data_name = "HideTableByDefault" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                            <span class=""checkmark""></span>
                        </label>
                    </div>
                </div>
                <!-- Hide column header -->
                <div class=""ui-control-container"" style=""margin-right: 0;"">
                    <div class=""label"">");

            
            #line 69 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.HideTableHeader);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"field\">\r\n                        <label class" +
"=\"custom-checkbox-container\">\r\n                            ");

            
            #line 72 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                       Write(Html.CheckBoxFor(m => m.HideTableHeader, new { @class = "v-setting", @data_name = "HideTableHeader" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                            <span class=""checkmark""></span>
                        </label>
                    </div>
                </div>
                <!-- Hide column header -->
                <div class=""ui-control-container"" style=""margin-right: 0;"">
                    <div class=""label"">");

            
            #line 77 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.HideTablePageNavigation);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"field\">\r\n                        <label class" +
"=\"custom-checkbox-container\">\r\n                            ");

            
            #line 80 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                       Write(Html.CheckBoxFor(m => m.HideTablePageNavigation, new { @class = "v-setting", @data_name = "HideTablePageNavigation" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                            <span class=""checkmark""></span>
                        </label>
                    </div>
                </div>
            </div>
        </div>
        <!-- Display All, Selected and Unselected tabs -->
        <div class=""boxed-container"" data-section=""DisplayAllSelectedAndUnselectedTabs"">
            <div class=""ui-control-container"">
                <div class=""label"">");

            
            #line 89 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                              Write(Resources.Labels.DisplayAllSelectedAndUnselectedTabs);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    <label class=\"" +
"custom-checkbox-container title\">\r\n                        ");

            
            #line 92 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                   Write(Html.CheckBoxFor(m => m.DisplayAllSelectedAndUnselectedTabs, new { @class = "v-setting", @data_name = "DisplayAllSelectedAndUnselectedTabs" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                        <span class=""checkmark""></span>
                    </label>
                </div>
            </div>
            <div id=""DisplayAllSelectedAndUnselectedTabsSection""");

WriteLiteral(" style=\"");

WriteLiteral("display:");

            
            #line 97 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                                                   Write(Model.DisplayAllSelectedAndUnselectedTabs ? "block" : "none");

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(@">
                <!-- All -->
                <div class=""ui-control-container"">
                    <div class=""label"">");

            
            #line 100 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.LookupTableAll);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div id=\"LookupTableAll\" data-name=\"LookupTableAll\" cla" +
"ss=\"editable v-translatableSetting v-qeRichEditText\">");

            
            #line 101 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                  Write(Model.LookupTableAll);

            
            #line default
            #line hidden
WriteLiteral(@"</div>
                </div>

                <!-- Selected -->
                <div class=""ui-control-container"">
                    <div class=""label"">");

            
            #line 106 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.LookupTableSelected);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div id=\"LookupTableSelected\" data-name=\"LookupTableSele" +
"cted\" class=\"editable v-translatableSetting v-qeRichEditText\">");

            
            #line 107 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                          Write(Model.LookupTableSelected);

            
            #line default
            #line hidden
WriteLiteral(@"</div>
                </div>

                <!-- Unselected -->
                <div class=""ui-control-container"">
                    <div class=""label"">");

            
            #line 112 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.LookupTableUnselected);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div id=\"LookupTableUnselected\" data-name=\"LookupTableUns" +
"elected\" class=\"editable v-translatableSetting v-qeRichEditText\">");

            
            #line 113 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                            Write(Model.LookupTableUnselected);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n");

            
            #line 117 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
        

            
            #line default
            #line hidden
WriteLiteral(@"        <!-- Allow Respondent to add custom choices -->
        <div class=""boxed-container"" data-section=""AllowRespondentToAddCustomChoice"">

            <div class=""ui-control-container"">
                <div class=""label"">");

            
            #line 122 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                              Write(Resources.Labels.AllowRespondentToAddCustomChoice);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div class=\"field\">\r\n                    <label class=\"" +
"custom-checkbox-container title\">\r\n                        ");

            
            #line 125 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                   Write(Html.CheckBoxFor(m => m.AllowRespondentToAddCustomChoice, new { @class = "v-setting", @data_name = "AllowRespondentToAddCustomChoice" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                        <span class=""checkmark""></span>
                    </label>
                </div>
            </div>
            <div id=""AllowRespondentToAddCustomChoiceSection""");

WriteLiteral(" style=\"");

WriteLiteral("display:");

            
            #line 130 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                       Write(Model.AllowRespondentToAddCustomChoice ? "block" : "none");

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(@">
                <!-- Add choice button label Add Choice -->
                <div class=""ui-control-container"">
                    <div class=""label"">");

            
            #line 133 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.LookupTableAddChoiceButtonLabel);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div id=\"LookupTableAddChoiceButtonLabel\" data-name=\"Looku" +
"pTableAddChoiceButtonLabel\" class=\"editable v-translatableSetting v-qeRichEditTex" +
"t\">");

            
            #line 134 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                                                                                                                                 Write(Model.LookupTableAddChoiceButtonLabel);

            
            #line default
            #line hidden
WriteLiteral(@"</div>
                </div>

                <!-- Anonymous Respondent Input -->
                <div class=""ui-control-container"">
                    <div class=""label"">");

            
            #line 139 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.AnonymousRespondentInput);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"field\">\r\n                        ");

            
            #line 141 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                   Write(Html.EnumDropDownListCustomFor(m => m.AnonymousRespondentInput, exclude_none: true, htmlAttributes: new { @class = "v-setting", @data_name = "AnonymousRespondentInput" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                    </div>
                </div>

                <!-- Logged-in Respondent Input -->
                <div class=""ui-control-container"">
                    <div class=""label"">");

            
            #line 147 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.LoggedInRespondentInput);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"field\">\r\n                        ");

            
            #line 149 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                   Write(Html.EnumDropDownListCustomFor(m => m.LoggedInRespondentInput, exclude_none: true, htmlAttributes: new { @class = "v-setting", @data_name = "LoggedInRespondentInput" }));

            
            #line default
            #line hidden
WriteLiteral(@"
                    </div>
                </div>

                <!-- Phone Agent Input -->
                <div class=""ui-control-container"">
                    <div class=""label"">");

            
            #line 155 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                                  Write(Resources.Labels.PhoneAgentInput);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"field\">\r\n                        ");

            
            #line 157 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                   Write(Html.EnumDropDownListCustomFor(m => m.PhoneAgentInput, exclude_none: true, htmlAttributes: new { @class = "v-setting", @data_name = "PhoneAgentInput" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n                    </div>\r\n                </div>\r\n            </div>\r\n     " +
"   </div>\r\n");

            
            #line 164 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
        
    }

    
            #line default
            #line hidden
WriteLiteral("\r\n    <div class=\"boxed-container\">\r\n        <div class=\"ui-control-container look" +
"up-table-filter v-lookupFilter\">\r\n            <div class=\"label\">");

            
            #line 168 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                          Write(Resources.Labels.Filter);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 169 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
            
            
            #line default
            #line hidden
            
            #line 169 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
             ISkipLogic filter = Model.FilterLogic ?? new SkipLogic();

            
            #line default
            #line hidden
            
            #line 170 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
              ;
            
            #line default
            #line hidden
            
            #line 171 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
             filter.HasExtendedOperators = true;

            
            #line default
            #line hidden
            
            #line 172 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
                var logicModel = new LogicEditorModel
                {
                    SkipLogic = filter,
                    IsLookupTable = Model.UseS2 && Model.EnableLookUpTableUpgrades
                };
            
            #line default
            #line hidden
            
            #line 177 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
          ;

            
            #line default
            #line hidden
WriteLiteral("            ");

            
            #line 178 "E:\TorriraLiveTest\Torrira.Online.ReportingModule\Areas\Survey\Views\Questionnaire\AdvanceEditors\_LookupTableAdvanceEditor.cshtml"
       Write(Html.Partial("Logic/_LogicEditor", logicModel));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
