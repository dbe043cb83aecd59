#pragma warning disable 1591

namespace ASP {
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
    using A4Survey.Controllers;
    
    #nullable restore
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #nullable disable
    
    #nullable restore
    
    #line default
    #line hidden
    
    #nullable disable
    
    #nullable restore
    using Evsano.API;
    
    #line default
    #line hidden
    
    #nullable disable
    
    #nullable restore
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    
    #nullable disable
    using System.Web.UI;
    
    #nullable restore
    
    #line default
    #line hidden
    
    #nullable disable
    
    #nullable restore
    using System.Data.Common;
    
    #line default
    #line hidden
    
    #nullable disable
    
    #nullable restore
    
    #line default
    #line hidden
    
    #nullable disable
    
#line 1 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"

#line default
#line hidden
#nullable disable

#nullable restore

#line default
#line hidden
#nullable disable

#nullable restore

#line default
#line hidden
#nullable disable

#nullable restore

#line default
#line hidden
#nullable disable

#nullable restore

#line default
#line hidden
#nullable disable

#nullable restore
using System.Web;

#line default
#line hidden
#nullable disable

#nullable restore
using System.Web.Routing;

#line default
#line hidden
#nullable disable

#nullable restore

#line default
#line hidden
#nullable disable

    #nullable restore
    public partial class _Page_Areas_Home_Views_Shared_ThemeEditor__EditorBasicPanel_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Models.TemplateEditorModel>
    {
        public _Page_Areas_Home_Views_Shared_ThemeEditor__EditorBasicPanel_cshtml()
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

WriteLiteral(" ID=\"EditorPanel\"");

WriteLiteral(">\r\n    ");

WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"LayoutEdit\"");

WriteLiteral(" data-section=\"layout\"");

WriteLiteral(" class=\"edit-theme-element hidden LayoutEdit v-editThemeElement inEdit flex-contain" +
"er\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 7 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_LayoutEditor.cshtml", Model));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"PageBackgroundEdit\"");

WriteLiteral(" data-section=\"pageBackground\"");

WriteLiteral(" class=\"edit-theme-element hidden PageBackgroundEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 9 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_PageBackgroundEditor.cshtml", new PageBackgroundEditorModel(@Model.Theme, @Model.Language)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"QuestionBackgroundEdit\"");

WriteLiteral(" data-section=\"questionBackground\"");

WriteLiteral(" class=\"edit-theme-element hidden QuestionBackgroundEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 11 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
  Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_QuestionBackgroundEditor.cshtml", new QuestionBackgroundEditorModel(@Model.Theme, Model.Language)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"FrameLeftEdit\"");

WriteLiteral(" data-section=\"frameLeft\"");

WriteLiteral(" class=\"edit-theme-element hidden FrameLeftEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 13 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_FrameEditor.cshtml", new FrameEditorModel(@Model.Theme, ThemeElementType.FRAME_LEFT)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"FrameTopEdit\"");

WriteLiteral(" data-section=\"frameTop\"");

WriteLiteral(" class=\"edit-theme-element hidden FrameTopEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 15 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_FrameEditor.cshtml", new FrameEditorModel(@Model.Theme, ThemeElementType.FRAME_TOP)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"FrameRightEdit\"");

WriteLiteral(" data-section=\"frameRight\"");

WriteLiteral(" class=\"edit-theme-element hidden FrameRightEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 17 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_FrameEditor.cshtml", new FrameEditorModel(@Model.Theme, ThemeElementType.FRAME_RIGHT)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"FrameBottomEdit\"");

WriteLiteral(" data-section=\"frameBottom\"");

WriteLiteral(" class=\"edit-theme-element hidden FrameBottomEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 19 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_FrameEditor.cshtml", new FrameEditorModel(@Model.Theme, ThemeElementType.FRAME_BOTTOM)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n\r\n    ");

WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"NavigationBarTopEdit\"");

WriteLiteral(" data-section=\"navigationBarTop\"");

WriteLiteral(" class=\"edit-theme-element hidden NavigationBarTopEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 23 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_NavigationBarEditor.cshtml", new NavigationBarEditorModel(@Model.Theme, ThemeElementType.NAVIGATIONBAR_TOP, @Model.Language)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"NavigationBarBottomEdit\"");

WriteLiteral(" data-section=\"navigationBarBottom\"");

WriteLiteral(" class=\"edit-theme-element hidden NavigationBarBottomEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 25 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_NavigationBarEditor.cshtml", new NavigationBarEditorModel(@Model.Theme, ThemeElementType.NAVIGATIONBAR_BOTTOM, @Model.Language)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"ProgressBarEdit\"");

WriteLiteral(" data-section=\"progressBar\"");

WriteLiteral(" class=\"edit-theme-element hidden ProgressBarEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 27 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_ProgressBarEditor.cshtml", new ProgressBarEditorModel(@Model.Theme, @Model.Language)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n\r\n    ");

WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"EditBoxEdit\"");

WriteLiteral(" data-section=\"editBox\"");

WriteLiteral(" class=\"edit-theme-element hidden EditBoxEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 31 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_TextBoxEditor.cshtml", new TextboxEditorModel(@Model.Theme)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"DropDownEdit\"");

WriteLiteral(" data-section=\"dropDown\"");

WriteLiteral(" class=\"edit-theme-element hidden DropDownEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 33 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_DropDownEditor.cshtml", new DropDownEditorModel(@Model.Theme)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"TextAreaEdit\"");

WriteLiteral(" data-section=\"textArea\"");

WriteLiteral(" class=\"edit-theme-element hidden TextAreaEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 35 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_TextAreaEditor.cshtml", new TextareaEditorModel(@Model.Theme)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"RadioCheckBoxEdit\"");

WriteLiteral(" data-section=\"radioCheckBox\"");

WriteLiteral(" class=\"edit-theme-element hidden RadioCheckBoxEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 37 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_RadioCheckboxEditor.cshtml", new RadioChekBoxEditorModel(@Model.Theme,@Model.Language)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"SeparatorEdit\"");

WriteLiteral(" data-section=\"separator\"");

WriteLiteral(" class=\"edit-theme-element hidden SeparatorEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 39 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_SeparatorEditor.cshtml", new SeparatorEditorModel(@Model.Theme)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"GridEdit\"");

WriteLiteral(" data-section=\"grid\"");

WriteLiteral(" class=\"edit-theme-element hidden GridEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 41 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_GridSpecificEditor.cshtml", new GridEditorModel(@Model.Theme)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n\r\n    ");

WriteLiteral("\r\n    <div");

WriteLiteral(" id=\"ErrorMessageEdit\"");

WriteLiteral(" data-section=\"errorMessage\"");

WriteLiteral(" class=\"edit-theme-element hidden ErrorMessageEdit v-editThemeElement v-allTextF" +
"ontEdit\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 45 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_ErrorMessageEditor.cshtml", new ErrorMessageEditorModel(@Model.Theme, @Model.Language)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"QuestionNameEdit\"");

WriteLiteral(" data-section=\"questionName\"");

WriteLiteral(" class=\"edit-theme-element hidden QuestionNameEdit v-editThemeElement v-allTextF" +
"ontEdit\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 47 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_QuestionNameEditor.cshtml", new QuestionNameEditorModel(@Model.Theme)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"ShortLabelEdit\"");

WriteLiteral(" data-section=\"shortLabel\"");

WriteLiteral(" class=\"edit-theme-element hidden ShortLabelEdit v-editThemeElement v-allTextFo" +
"ntEdit\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 49 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_QuestionTextEditor.cshtml", new QuestionTextEditorModel(@Model.Theme, @Model.Language, ThemeElementType.SHORT_LABEL_BAR)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"QuestionTextEdit\"");

WriteLiteral(" data-section=\"questionText\"");

WriteLiteral(" class=\"edit-theme-element hidden QuestionTextEdit v-editThemeElement v-allText" +
"FontEdit\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 51 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_QuestionTextEditor.cshtml", new QuestionTextEditorModel(@Model.Theme, @Model.Language, ThemeElementType.SURVEY_TEXT)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"MessageTextEdit\"");

WriteLiteral(" data-section=\"messageText\"");

WriteLiteral(" class=\"edit-theme-element hidden MessageTextEdit v-editThemeElement v-allTextF" +
"ontEdit\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 53 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_QuestionTextEditor.cshtml", new QuestionTextEditorModel(@Model.Theme, Model.Language, ThemeElementType.CUSTOM_TEXT)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"RecallTextEdit\"");

WriteLiteral(" data-section=\"recallText\"");

WriteLiteral(" class=\"edit-theme-element hidden RecallTextEdit v-editThemeElement v-allTextFo" +
"ntEdit\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 55 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_QuestionTextEditor.cshtml", new QuestionTextEditorModel(@Model.Theme, Model.Language, ThemeElementType.RECALL_QUESTION_TEXT)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"ScreenTextEdit\"");

WriteLiteral(" data-section=\"screenText\"");

WriteLiteral(" class=\"edit-theme-element hidden ScreenTextEdit v-editThemeElement v-allTextFo" +
"ntEdit\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 57 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_QuestionTextEditor.cshtml", new QuestionTextEditorModel(@Model.Theme, Model.Language, ThemeElementType.SCREEN_TEXT)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"ChoiceTextEdit\"");

WriteLiteral(" data-section=\"choiceText\"");

WriteLiteral(" class=\"edit-theme-element hidden ChoiceTextEdit v-editThemeElement v-allTextFo" +
"ntEdit\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 59 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_ChoiceTextEditor.cshtml", new ChoiceTextEditorModel(@Model.Theme)));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n    <div");

WriteLiteral(" id=\"AllTextFontEdit\"");

WriteLiteral(" data-section=\"allTextFont\"");

WriteLiteral(" class=\"edit-theme-element hidden AllTextFontEdit v-editThemeElement\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 61 "C:\Program Files (x86)\Acuity4.0\A4Survey\Areas\Home\Views\Shared\ThemeEditor\_EditorBasicPanel.cshtml"
   Write(Html.Partial("~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_AllTextFontEditor.cshtml"));

#line default
#line hidden
#nullable disable

WriteLiteral("\r\n    </div>\r\n</div>");
        }
    }
}
#pragma warning restore 1591
