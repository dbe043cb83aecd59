#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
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
    
    #line 1 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
    
    #line default
    #line hidden
    using A4Survey.Areas.Survey.Helpers;
    
    #line 2 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line default
    #line hidden
    using System;
    using System.Web;
    
    #line 3 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/Editors/_HeatMapEditor.cshtml")]
    public class _Page_Areas_Survey_Views_Questionnaire_Editors__HeatMapEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.HeatMapModel>
    {
        public _Page_Areas_Survey_Views_Questionnaire_Editors__HeatMapEditor_cshtml()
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
WriteLiteral("<div");

WriteLiteral(" class=\"editor-content\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"question-main-content\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 8 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
       Write(Html.Partial("Controls/_QuestionBasic", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"image-area-selector-editor-container heatMapEditorContainer\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 10 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
       Write(Html.Partial("ReservedControls/_HeatMapSelectorEditor", Model.Selector));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"heatmap-image-settings-header\"");

WriteLiteral(">");

            
            #line 12 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
                                                                                                   Write(Labels.HeatMapImageSetting);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" class=\"heatmap-image-settings display-settings\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"heatmap-sub-section\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 14 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
                                                   Write(Labels.OutlineColor);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" hidden");

WriteLiteral(" id=\"heatMapOutlineColorText\"");

WriteLiteral(" class=\"v-setting v-outlineColor\"");

WriteLiteral(" data-name=\"OutlineColor\"");

WriteAttribute("value", Tuple.Create(" value=\"", 788), Tuple.Create("\"", 815)
, Tuple.Create(Tuple.Create("", 796), Tuple.Create<System.Object, System.Int32>(Model.OutlineColor
, 796), false)
);

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"color\"");

WriteLiteral(" id=\"heatMapOutlineColor\"");

WriteLiteral(" class=\"\"");

WriteAttribute("value", Tuple.Create(" value=\"", 888), Tuple.Create("\"", 915)
, Tuple.Create(Tuple.Create("", 896), Tuple.Create<System.Object, System.Int32>(Model.OutlineColor
, 896), false)
);

WriteLiteral(">\r\n            </div>\r\n\r\n            <div");

WriteLiteral(" class=\"heatmap-sub-section\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 18 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
                                                   Write(Labels.OutlineSize);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(" id=\"buttonToggleHeatMap\"");

WriteLiteral(">\r\n                    <button");

WriteLiteral(" class=\"v-outlineWeightBtn\"");

WriteLiteral("><span><hr");

WriteAttribute("class", Tuple.Create(" class=\"", 1186), Tuple.Create("\"", 1210)
, Tuple.Create(Tuple.Create("", 1194), Tuple.Create<System.Object, System.Int32>(Model.ClassName
, 1194), false)
);

WriteLiteral(" />");

            
            #line 20 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
                                                                                                 Write(Model.OutlineWeight);

            
            #line default
            #line hidden
WriteLiteral("</span></button>\r\n                    <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" hidden");

WriteLiteral(" id=\"heatMapOutlineWeight\"");

WriteLiteral(" data-name=\"OutlineWeight\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting v-outlineWeight\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1405), Tuple.Create("\"", 1433)
, Tuple.Create(Tuple.Create("", 1413), Tuple.Create<System.Object, System.Int32>(Model.OutlineWeight
, 1413), false)
);

WriteLiteral(" />\r\n                    <div");

WriteLiteral(" class=\"heatmapOutlineSizeToggle\"");

WriteLiteral(">\r\n                        <ul");

WriteLiteral(" id=\"oulineSizeOptions\"");

WriteLiteral(">\r\n                            <li");

WriteLiteral(" class=\"option-oulineSize\"");

WriteLiteral(" value=\"1\"");

WriteLiteral("><hr");

WriteLiteral(" class=\"one\"");

WriteLiteral(" />1</li>\r\n                            <li");

WriteLiteral(" class=\"option-oulineSize\"");

WriteLiteral(" value=\"2\"");

WriteLiteral("><hr");

WriteLiteral(" class=\"two\"");

WriteLiteral(" />2</li>\r\n                            <li");

WriteLiteral(" class=\"option-oulineSize\"");

WriteLiteral(" value=\"3\"");

WriteLiteral("><hr");

WriteLiteral(" class=\"three\"");

WriteLiteral(" />3</li>\r\n                            <li");

WriteLiteral(" class=\"option-oulineSize\"");

WriteLiteral(" value=\"4\"");

WriteLiteral("><hr");

WriteLiteral(" class=\"four\"");

WriteLiteral(" />4</li>\r\n                            <li");

WriteLiteral(" class=\"option-oulineSize\"");

WriteLiteral(" value=\"5\"");

WriteLiteral("><hr");

WriteLiteral(" class=\"five\"");

WriteLiteral(" />5</li>\r\n                        </ul>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 32 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
       Write(Html.Partial("Controls/_AdvanceSection"));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"question-main-options\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"inner-content\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

            
            #line 35 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
       Write(Html.Partial("Controls/_CommonOptions", Model.CommonOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n            <div>\r\n                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 39 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
                                                   Write(Labels.MinRequiredAnswers);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"MinRequiredAnswers\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting v-minRequiredAnswers\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2694), Tuple.Create("\"", 2727)
, Tuple.Create(Tuple.Create("", 2702), Tuple.Create<System.Object, System.Int32>(Model.MinRequiredAnswers
, 2702), false)
);

WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"item-divider\"");

WriteLiteral("></div>\r\n\r\n                <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 43 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
                                                   Write(Labels.MaxAllowedAnswers);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" data-name=\"MaxAllowedAnswers\"");

WriteLiteral(" class=\"v-validatePositiveInt v-setting v-maxAllowedAnswers\"");

WriteAttribute("value", Tuple.Create(" value=\"", 3144), Tuple.Create("\"", 3176)
, Tuple.Create(Tuple.Create("", 3152), Tuple.Create<System.Object, System.Int32>(Model.MaxAllowedAnswers
, 3152), false)
);

WriteLiteral(" />\r\n                    </div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"item-divider\"");

WriteLiteral("></div>\r\n            </div>\r\n\r\n");

WriteLiteral("            ");

            
            #line 51 "E:\Projects\A4Survey\Areas\Survey\Views\Questionnaire\Editors\_HeatMapEditor.cshtml"
       Write(Html.Partial("Controls/_CommonActions", Model.Basic));

            
            #line default
            #line hidden
WriteLiteral("\r\n        </div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
