#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using A4Survey;

#line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
using A4Survey.Areas.Survey.Models;

#line default
#line hidden

#line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
using Evsano.Framework;

#line default
#line hidden

#line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
using Evsano.API;

#line default
#line hidden

#line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
using Evsano.Model;

#line default
#line hidden

#line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
using Evsano.Resources;

#line default
#line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "4.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditors/_GridAdvanceEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__GridAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.GridQuestionAdvanceModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__GridAdvanceEditor_cshtml()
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

WriteLiteral(" id=\"QuestionDivision\"");

WriteLiteral(">\r\n\r\n");

WriteLiteral("    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                                                                                                     Write(Model.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n");

            
            #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
    if (!Model.UseS2 || !Model.IsNetPromoter)
    {
        if (!Model.UseS2)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                 Write(Resources.Labels.EnableAxisHighlighting);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"EnableAxisHighlighting\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" ");

            
            #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                                                                                              Write(Model.EnableAxisHighlighting ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                 Write(Resources.Labels.EnableAxisSelection);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"EnableAxisSelection\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" ");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                                                                                             Write(Model.EnableAxisSelection ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            </div>\r\n");

WriteLiteral("            <span");

WriteLiteral(" class=\"warning-content\"");

WriteLiteral(">");

            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                             Write(Resources.InlineTexts.AxisColorsWarningMessage);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"v-repeatHeadersPanel\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 32 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                 Write(Resources.Labels.RepeatHeaders);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"group-source\"");

WriteLiteral(">\r\n                    <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" class=\"v-repeatHeader\"");

WriteLiteral(" ");

            
            #line 34 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                                                 Write(Model.RepeatHeaders.HasValue ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n                </div>\r\n\r\n                <div");

WriteAttribute("class", Tuple.Create(" class=\"", 1617), Tuple.Create("\"", 1703)
, Tuple.Create(Tuple.Create("", 1625), Tuple.Create("v-repeatHeaderValue", 1625), true)
            
            #line 36 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
, Tuple.Create(Tuple.Create(" ", 1644), Tuple.Create<System.Object, System.Int32>(Model.RepeatHeaders.HasValue ? string.Empty : " hidden"
            
            #line default
            #line hidden
, 1645), false)
);

WriteLiteral(">\r\n                    <span>");

            
            #line 37 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                     Write(Resources.Labels.Each);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"RepeatHeader\"");

WriteLiteral(" class=\"v-setting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1845), Tuple.Create("\"", 1873)
            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
, Tuple.Create(Tuple.Create("", 1853), Tuple.Create<System.Object, System.Int32>(Model.RepeatHeaders
            
            #line default
            #line hidden
, 1853), false)
);

WriteLiteral(" />\r\n                    <span>");

            
            #line 39 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                     Write(Resources.Labels.Rows);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                </div>\r\n            </div>\r\n        </div>\r\n");

            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
        if (Model.IsImageChoiceGrid)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 45 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                 Write(Resources.Labels.ImageWidth);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 47 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
               Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.WidthValue, Model.WidthProperty, false, "v-setting")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 52 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                 Write(Resources.Labels.ImageHeight);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 54 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
               Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.HeightValue, Model.HeightProperty, false, "v-setting")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </div>\r\n            </div>\r\n");

            
            #line 57 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
            if (!Model.UseS2)
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 59 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                     Write(Resources.Labels.OnHoverZoom);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"OnHoverZoom\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3057), Tuple.Create("\"", 3081)
            
            #line 61 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
, Tuple.Create(Tuple.Create("", 3065), Tuple.Create<System.Object, System.Int32>(Model.ZoomHover
            
            #line default
            #line hidden
, 3065), false)
);

WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n");

            
            #line 64 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
            }
                        }

                        if (Model.ShowResetOptions)
                        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 68 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
           Write(Html.Partial("Controls/_ResetOptions", new ResetButtonModel(Model.DisplayResetButton, Model.ResetButtonText)));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n");

            
            #line 70 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
        }

        if(Model.IsChoiceGrid || Model.IsImageChoiceGrid)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 73 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                 Write(Resources.Labels.InverseRendering);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"InverseRendering\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" ");

            
            #line 74 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                                                                                          Write(Model.InverseRendering ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n            </div>\r\n");

            
            #line 76 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 78 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                 Write(Resources.Labels.DefaultColumnsWidth);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 80 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
           Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.DefaultColumnsWidth, "DefaultColumnsWidth", false, Model.UseS2, "v-setting")));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 84 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                 Write(Resources.Labels.FirstColumnWidth);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 86 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
           Write(Html.Partial("Controls/_DimensionSelector", new DimensionSelectionModel(Model.FirstColumnWidth, "FirstColumnWidth", false, Model.UseS2, "v-setting")));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 90 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
       Write(Html.Partial("Controls/_EliminateIf", Model.RowEliminateIf));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

WriteLiteral("        <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 94 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
       Write(Html.Partial("Controls/_EliminateIf", Model.ColumnEliminateIf));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n");

            
            #line 96 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 98 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
    if(Model.IsChoiceGrid || Model.IsImageChoiceGrid)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 100 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                             Write(Resources.Labels.DisableAutoCollapse);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <input");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" data-name=\"DisableAutoCollapse\"");

WriteLiteral(" class=\"v-setting\"");

WriteLiteral(" ");

            
            #line 101 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
                                                                                                                         Write(Model.DisableAutoCollapse ? "checked=\"checked\"" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" />\r\n        </div>\r\n");

            
            #line 103 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_GridAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
