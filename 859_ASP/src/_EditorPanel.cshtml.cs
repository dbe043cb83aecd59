#pragma warning disable 1591

namespace ASP {
    #line 1 "..\..\Areas\Home\Views\Shared\ThemeEditor\_EditorPanel.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Home\Views\Shared\ThemeEditor\_EditorPanel.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Home\Views\Shared\ThemeEditor\_EditorPanel.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Home\Views\Shared\ThemeEditor\_EditorPanel.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.API;
    using Evsano.Resources;
    
    #line 5 "..\..\Areas\Home\Views\Shared\ThemeEditor\_EditorPanel.cshtml"
    using A4Survey.Models;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Areas\Home\Views\Shared\ThemeEditor\_EditorPanel.cshtml"
    using A4Survey.Controllers;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Home\Views\Shared\ThemeEditor\_EditorPanel.cshtml"
    using A4Survey;
    
    #line default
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Areas/Home/Views/Shared/ThemeEditor/_EditorPanel.cshtml")]
    public class _Page_Areas_Home_Views_Shared_ThemeEditor__EditorPanel_cshtml : System.Web.Mvc.WebViewPage<object> {
        
        #line hidden
        public _Page_Areas_Home_Views_Shared_ThemeEditor__EditorPanel_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("<div");

WriteLiteral(" ID=\"EditorPanel\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"PageBackgroundEdit\"");

WriteLiteral(" data-section=\"pageBackground\"");

WriteLiteral(" class=\"edit-theme-element hidden PageBackgroundEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"PageBodyEdit\"");

WriteLiteral(" data-section=\"body\"");

WriteLiteral(" class=\"edit-theme-element hidden BodyEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"PageHeaderEdit\"");

WriteLiteral(" data-section=\"pageHeader\"");

WriteLiteral(" class=\"edit-theme-element hidden PageHeaderEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"ProgressBarEdit\"");

WriteLiteral(" data-section=\"progressBar\"");

WriteLiteral(" class=\"edit-theme-element hidden ProgressBarEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"SurveyShortcutsEdit\"");

WriteLiteral(" data-section=\"surveyShortcuts\"");

WriteLiteral(" class=\"edit-theme-element hidden SurveyShortcutsEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"PrintResponsesButtonEdit\"");

WriteLiteral(" data-section=\"printResponsesButton\"");

WriteLiteral(" class=\"edit-theme-element hidden PrintResponsesButtonEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    \r\n    <div");

WriteLiteral(" id=\"BackButtonEdit\"");

WriteLiteral(" data-section=\"backButton\"");

WriteLiteral(" class=\"edit-theme-element hidden BackButtonEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"NextButtonEdit\"");

WriteLiteral(" data-section=\"nextButton\"");

WriteLiteral(" class=\"edit-theme-element hidden NextButtonEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"QuitButtonEdit\"");

WriteLiteral(" data-section=\"quitButton\"");

WriteLiteral(" class=\"edit-theme-element hidden QuitButtonEdit v-editThemeElement\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" id=\"NavigationBarEdit\"");

WriteLiteral(" data-section=\"navigationBar\"");

WriteLiteral(" class=\"edit-theme-element hidden NavigationBarEdit v-editThemeElement\"");

WriteLiteral("></div>  \r\n\r\n    <div");

WriteLiteral(" id=\"ErrorMessageEdit\"");

WriteLiteral(" data-section=\"errorMessage\"");

WriteLiteral(" class=\"edit-theme-element hidden ErrorMessageEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"PageTitleEdit\"");

WriteLiteral(" data-section=\"pageTitle\"");

WriteLiteral(" class=\"edit-theme-element hidden PageTitleEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n\r\n    <div");

WriteLiteral(" id=\"QuestionBlockEdit\"");

WriteLiteral(" data-section=\"questionBlock\"");

WriteLiteral(" class=\"edit-theme-element hidden QuestionBlockEdit v-editThemeElement\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" id=\"QuestionNameEdit\"");

WriteLiteral(" data-section=\"questionName\"");

WriteLiteral(" class=\"edit-theme-element hidden QuestionNameEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"QuestionChoicesEdit\"");

WriteLiteral(" data-section=\"choiceList\"");

WriteLiteral(" class=\"edit-theme-element hidden ChoiceListEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"QuestionBackgroundEdit\"");

WriteLiteral(" data-section=\"questionBackground\"");

WriteLiteral(" class=\"edit-theme-element hidden QuestionBackgroundEdit v-editThemeElement\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" id=\"QuestionTextEdit\"");

WriteLiteral(" data-section=\"questionText\"");

WriteLiteral(" class=\"edit-theme-element hidden QuestionTextEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"QuestionClearButtonEdit\"");

WriteLiteral(" data-section=\"questionClearButton\"");

WriteLiteral(" class=\"edit-theme-element hidden QuestionClearButtonEdit v-editThemeElement\"");

WriteLiteral("></div>  \r\n    \r\n    <div");

WriteLiteral(" id=\"ChoiceTextEdit\"");

WriteLiteral(" data-section=\"choiceText\"");

WriteLiteral(" class=\"edit-theme-element hidden ChoiceTextEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"RadioButtonEdit\"");

WriteLiteral(" data-section=\"radioButton\"");

WriteLiteral(" class=\"edit-theme-element hidden RadioButtonEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"CheckBoxEdit\"");

WriteLiteral(" data-section=\"checkBox\"");

WriteLiteral(" class=\"edit-theme-element hidden CheckBoxEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"EditBoxEdit\"");

WriteLiteral(" data-section=\"editBox\"");

WriteLiteral(" class=\"edit-theme-element hidden EditBoxEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"DropDownEdit\"");

WriteLiteral(" data-section=\"dropDown\"");

WriteLiteral(" class=\"edit-theme-element hidden DropDownEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"TextAreaEdit\"");

WriteLiteral(" data-section=\"textArea\"");

WriteLiteral(" class=\"edit-theme-element hidden TextAreaEdit v-editThemeElement\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" id=\"GridEdit\"");

WriteLiteral(" data-section=\"grid\"");

WriteLiteral(" class=\"edit-theme-element hidden GridEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"LookupTableEdit\"");

WriteLiteral(" data-section=\"lookupTable\"");

WriteLiteral(" class=\"edit-theme-element hidden LookupTableEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"SelectedImageChoiceEdit\"");

WriteLiteral(" data-section=\"selectedImageChoice\"");

WriteLiteral(" class=\"edit-theme-element hidden SelectedImageChoiceEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"SelectedImageAreaEdit\"");

WriteLiteral(" data-section=\"selectedImageArea\"");

WriteLiteral(" class=\"edit-theme-element hidden SelectedImageAreaEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"CardSortEdit\"");

WriteLiteral(" data-section=\"cardSort\"");

WriteLiteral(" class=\"edit-theme-element hidden CardSortEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"DragDropRankingEdit\"");

WriteLiteral(" data-section=\"dragDropRanking\"");

WriteLiteral(" class=\"edit-theme-element hidden DragDropRankingEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n\r\n    <div");

WriteLiteral(" id=\"PageFooterEdit\"");

WriteLiteral(" data-section=\"pageFooter\"");

WriteLiteral(" class=\"edit-theme-element hidden PageFooterEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n\r\n    <div");

WriteLiteral(" id=\"PageSetupEdit\"");

WriteLiteral(" data-section=\"pageSetup\"");

WriteLiteral(" class=\"edit-theme-element hidden PageSetupEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"AdvancedSettingsEdit\"");

WriteLiteral(" data-section=\"advancedSettings\"");

WriteLiteral(" class=\"edit-theme-element hidden AdvancedSettingsEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n    <div");

WriteLiteral(" id=\"StarRatingEdit\"");

WriteLiteral(" data-section=\"starRating\"");

WriteLiteral(" class=\"edit-theme-element hidden StarRatingEdit v-editThemeElement\"");

WriteLiteral("></div>\r\n    <div");

WriteLiteral(" id=\"LanguageSelectorEdit\"");

WriteLiteral(" data-section=\"languageSelector\"");

WriteLiteral(" class=\"edit-theme-element hidden LanguageSelectorEdit v-editThemeElement\"");

WriteLiteral("></div> \r\n</div>");

        }
    }
}
#pragma warning restore 1591
