#pragma warning disable 1591

namespace ASP
{
    using A4Survey;
    using A4Survey.Helpers;
    using A4Survey.Models;
    using System;
    using System.IO;
    using System.Security.Cryptography;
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
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    using Resources;
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey.Models;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    using A4Survey.Areas.Survey;
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    using draw = System.Drawing;
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    using drawDrawing2D = System.Drawing.Drawing2D;
    
    #line 17 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 21 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 22 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 1 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 2 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 3 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    using A4Survey.Helpers;
    
    #line 4 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 5 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 6 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    using A4Survey.Models;
    
    #line 7 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 8 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 9 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 10 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 11 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 12 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 13 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 14 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 15 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 16 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 18 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 19 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    #line 20 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    
    /// <summary>
    ///Web page base type used for the _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ImageAreaSelectorAdvanceEditor_cshtml.
    /// </summary>
    /// <remarks>This class is generated.</remarks>
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Survey/Views/Questionnaire/AdvanceEditors/_ImageAreaSelectorAdvanceEditor.cshtml" +
        "")]
    public class _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ImageAreaSelectorAdvanceEditor_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Models.ImageAreaSelectorQuestionAdvanceModel>
    {
        #line hidden
        public _Page_Areas_Survey_Views_Questionnaire_AdvanceEditors__ImageAreaSelectorAdvanceEditor_cshtml()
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

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 24 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
            Write(Resources.Labels.ShortText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" data-name=\"shortText\"");

WriteLiteral(" class=\"editable v-setting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 25 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
                                                                                       Write(Model.ShortText);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>        \r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 28 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
            Write(Resources.Labels.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <div");

WriteLiteral(" id=\"CustomErrorMessage\"");

WriteLiteral(" data-name=\"customErrorMessage\"");

WriteLiteral(" class=\"editable v-translatableSetting v-qeRichEditText\"");

WriteLiteral(">");

            
            #line 29 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
                                                                                                                        Write(Model.CustomErrorMessage);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container v-dimensionSelectorContainer\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 32 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
            Write(Resources.Labels.Width);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-dimensionSelector v-widthSelector v-validatePositiveInt\"");

WriteAttribute("value", Tuple.Create(" value=\"", 842), Tuple.Create("\"", 873)
, Tuple.Create(Tuple.Create("", 850), Tuple.Create<System.Object, System.Int32>(Model.WidthValueNoUnit
, 850), false)
);

WriteLiteral(" />\r\n        <select");

WriteLiteral(" class=\"v-dimensionTypeSelector\"");

WriteLiteral(">\r\n            <option");

WriteLiteral(" value=\"px\"");

WriteLiteral(" selected=\"selected\"");

WriteLiteral(">px</option>\r\n        </select>\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" data-name=\"Width\"");

WriteLiteral(" class=\"v-setting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1076), Tuple.Create("\"", 1101)
, Tuple.Create(Tuple.Create("", 1084), Tuple.Create<System.Object, System.Int32>(Model.WidthValue
, 1084), false)
);

WriteLiteral(" />\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"ui-control-container v-dimensionSelectorContainer\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 38 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
            Write(Resources.Labels.Height);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n        <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-dimensionSelector v-heightSelector v-validatePositiveInt\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1342), Tuple.Create("\"", 1374)
, Tuple.Create(Tuple.Create("", 1350), Tuple.Create<System.Object, System.Int32>(Model.HeightValueNoUnit
, 1350), false)
);

WriteLiteral(" />\r\n        <select");

WriteLiteral(" class=\"v-dimensionTypeSelector\"");

WriteLiteral(">\r\n            <option");

WriteLiteral(" value=\"px\"");

WriteLiteral(" selected=\"selected\"");

WriteLiteral(">px</option>\r\n        </select>\r\n        <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" data-name=\"Height\"");

WriteLiteral(" class=\"v-setting\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1578), Tuple.Create("\"", 1604)
, Tuple.Create(Tuple.Create("", 1586), Tuple.Create<System.Object, System.Int32>(Model.HeightValue
, 1586), false)
);

WriteLiteral(" />\r\n    </div>\r\n\r\n");

            
            #line 43 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
     if (!Model.UseS2)
    {

            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container v-dimensionSelectorContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 46 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
                Write(Resources.Labels.HighlightAreaColor);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 48 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
           Write(Html.ColorPickerFor(x => x.HighlightColor, new {@class = "v-setting", data_name = "HighlightColor"}));

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n        </div>\r\n");

            
            #line 51 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"


            
            #line default
            #line hidden
WriteLiteral("        <div");

WriteLiteral(" class=\"ui-control-container v-dimensionSelectorContainer\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

            
            #line 52 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
                Write(Resources.Labels.HighlightAreaOpacity);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            <div");

WriteLiteral(" class=\"field\"");

WriteLiteral(">\r\n                <input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"v-setting v-validatePositiveInt\"");

WriteLiteral(" data-name=\"HighlightOpacity\"");

WriteAttribute("value", Tuple.Create(" value=\"", 2281), Tuple.Create("\"", 2312)
, Tuple.Create(Tuple.Create("", 2289), Tuple.Create<System.Object, System.Int32>(Model.HighlightOpacity
, 2289), false)
);

WriteLiteral(" />\r\n            </div>\r\n        </div>\r\n");

            
            #line 55 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"ui-option-section\"");

WriteLiteral(">\r\n");

WriteLiteral("         ");

            
            #line 57 "..\..\Areas\Survey\Views\Questionnaire\AdvanceEditors\_ImageAreaSelectorAdvanceEditor.cshtml"
   Write(Html.Partial("Controls/_EliminateIf", Model.EliminateIf));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n");

        }
    }
}
#pragma warning restore 1591
