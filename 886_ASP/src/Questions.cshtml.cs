/*
 * Builds the translation page for one survey question and writes its markup in document order. The
 * "scripts" section loads the translate-questions bundle, then sets
 * questionTranslationEditor.questionnaireId and declares three global objects of localized strings
 * for client code. The "styles" section adds the translate stylesheet bundle. The body always
 * renders the _MainHeader partial and the outer containers. The toolbar, the question and language
 * selectors and the editor itself appear only when Model.QuestionId is not 0. The editor comes
 * from the GetQuestionEditor child action, which gets the same question id and language codes that
 * the dropdowns show.
 */
#pragma warning disable 1591

namespace ASP {
    #line 1 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
    using A4Survey;
    
    #line default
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
    
#line 2 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Associates this class with the view's virtual path, which is the key MVC uses to find and
    /// run it for Translate/Questions.
    /// </summary>
    [System.Web.WebPages.PageVirtualPath("~/Areas/Survey/Views/Translate/Questions.cshtml")]
    public class _Page_Areas_Survey_Views_Translate_Questions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.QuestionsTranslateModel>
    {
        public _Page_Areas_Survey_Views_Translate_Questions_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax with a direct cast, so it throws
        /// InvalidCastException if the application object is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Runs the whole view once per request. WriteLiteral emits fixed markup unchanged, while
        /// Write HTML-encodes its value unless that value is already an IHtmlString.
        /// </summary>
        public override void Execute()
        {
            // DefineSection only registers this delegate; its content is produced where the layout
            // renders the "scripts" section, not at this point in the body.
            DefineSection("scripts", () => {
WriteLiteral("\r\n");

WriteLiteral("    ");

// The inline script below assigns a property on questionTranslationEditor, so that object must
// already exist when the script runs; the bundle's script tags are therefore emitted first.
Write(global::System.Web.Optimization.Scripts.Render(
#line 45 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                new string[] { "~/bundles/survey/translate/questions" }
));

WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        questionTranslationEditor.questionnaireId = ");

// Written without surrounding quotes, so the model value's text becomes a bare JavaScript
// expression rather than a string.
Write(
#line 49 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                             Model.Base.QuestionnaireId

#line default
#line hidden
);

WriteLiteral(";\r\n\r\n        var resources = {\r\n            \"Id\": \"");

// Each resource value goes through Html.Raw between double quotes, so it is not encoded; its text
// must therefore be valid as-is inside a JavaScript string literal.
Write(
#line 52 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
            Html.Raw(Resources.Labels.Id)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"SuccessMessage\": \"");

Write(
#line 53 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
             Html.Raw(Resources.InlineTexts.SavedChangeSuccess)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"SuccessTranslateQuestions\": \"");

Write(
#line 54 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                      Html.Raw(Resources.InlineTexts.SuccessTranslateQuestions)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"CloseButton\": \"");

Write(
#line 55 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
             Html.Raw(Resources.Labels.Close)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"UnableToAutoTranslate\": \"");

Write(
#line 56 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                   Html.Raw(Resources.InlineTexts.UnableToAutoTranslate)

#line default
#line hidden
);

// These object literals are declared with var at the top level of a script element, so they become
// globals that later scripts can read by name.
WriteLiteral("\"\r\n        };\r\n\r\n        var multiEditResources = {\r\n            \"Title\": \"");

Write(
#line 59 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
            Html.Raw(Resources.Titles.Edit)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(
#line 60 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                 Html.Raw(Resources.Labels.Save)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"CancelButton\": \"");

Write(
#line 61 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                 Html.Raw(Resources.Labels.Cancel)

#line default
#line hidden
);

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmTranslateQuestionResources = {\r\n            \"Title\": \"");

Write(
#line 64 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
            Html.Raw(Resources.Titles.AutoTranslate)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"Message\": \"");

Write(
#line 65 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
              Html.Raw(Resources.BlockTexts.AutoTranslateSurvey)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(
#line 66 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                 Html.Raw(Resources.Labels.Confirm)

#line default
#line hidden
);

WriteLiteral("\",\r\n            \"CancelButton\": \"");

Write(
#line 67 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                 Html.Raw(Resources.Labels.Cancel)

#line default
#line hidden
);

WriteLiteral("\",\r\n        };\r\n</script>\r\n");

});

WriteLiteral("\r\n");

// Like the scripts section, this delegate only runs where the layout renders "styles";
// Styles.Render emits the link tags for the translate CSS bundle.
DefineSection("styles", () => {
WriteLiteral("\r\n");

WriteLiteral("    ");

Write(global::System.Web.Optimization.Styles.Render(
#line 70 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                              new string[] { "~/Content/Style/Survey/Translate/css" }
));

WriteLiteral("\r\n");

});

WriteLiteral("\r\n<div");

WriteLiteral(" id=\"translate\"");

WriteLiteral(" class=\"v-translate\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"questionTranslationEditor\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");

// Html.Partial with only a view name passes this view's current model and ViewData to _MainHeader.
Write(System.Web.Mvc.Html.PartialExtensions.Partial(this.Html, "_MainHeader"));

WriteLiteral("\r\n");

        
        #line 78 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
         // A QuestionId of 0 skips the whole toolbar. The same check guards the selectors and
         // editor further down, so a 0 id yields only the header partial and empty containers.
         if (Model.QuestionId != 0)
        {

        
        #line default
        #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

        
        #line 80 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                     // Cancel, Save, Save and Next and, when enabled, Auto Translate all depend on
                     // this flag. The print button sits outside it and shows for any non-zero
                     // QuestionId.
                     if (Model.Base.CanModifyTranslations)
                    {

        
        #line default
        #line hidden
WriteLiteral("                        <div");

// Each toolbar button here carries data-type="next"; the buttons differ only by their v- class
// names, which is what distinguishes them in the markup.
WriteLiteral(" class=\"next no-print link-button v-cancel button-cancel\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");

Write(
#line 81 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                         Resources.Labels.Cancel

#line default
#line hidden
);

WriteLiteral("</div>\r\n");

WriteLiteral("                        <div");

WriteLiteral(" class=\"next button primary no-print v-saveQuestion button-save\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");

Write(
#line 82 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                                       Resources.Labels.Save

#line default
#line hidden
);

WriteLiteral("</div>\r\n");

WriteLiteral("                        <div");

WriteLiteral(" class=\"next button primary no-print v-saveQuestionAndNext\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");

Write(
#line 83 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                         Resources.Labels.SaveAndNext

#line default
#line hidden
);

WriteLiteral("</div>\r\n");

        
        #line 84 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                         // Nested inside the CanModifyTranslations block, so the auto-translate
                         // button needs both that flag and EnableAutoTranslate to be true.
                         if (Model.EnableAutoTranslate)
                        {

        
        #line default
        #line hidden
WriteLiteral("                            <div");

WriteLiteral(" class=\"next button important no-print v-autoTranslate\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");

Write(
#line 85 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                                                     Resources.Labels.AutoTranslate

#line default
#line hidden
);

WriteLiteral("</div>\r\n");

        
        #line 86 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                        }
                    }

        
        #line default
        #line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"button icon-only no-print v-print button-print\"");

// The false flag marks Resources.Labels.Print as a value to be HTML-attribute encoded. If that
// value is null, WriteAttribute leaves the title attribute out entirely.
WriteAttribute("title", Tuple.Create(" title=\"", 2519), Tuple.Create("\"", 2550)
            
            #line 88 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
, Tuple.Create(Tuple.Create("", 2527), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Print
            
            #line default
            #line hidden
, 2527), false)
);

WriteLiteral(">");

Write(
#line 88 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                     IconsHelpers.RenderIcon(Html, "print")

#line default
#line hidden
);

WriteLiteral("</div>\r\n                </div>\r\n");

        
        #line 90 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
        }

        
        #line default
        #line hidden
WriteLiteral("        </div>\r\n        <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n");

        
        #line 92 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
         // Repeats the toolbar's QuestionId check, so the selectors and editor appear under
         // exactly the same condition as the toolbar.
         if (Model.QuestionId != 0)
        {

        
        #line default
        #line hidden
WriteLiteral("                <table");

WriteLiteral(" id=\"header\"");

WriteLiteral(">\r\n                    <thead>\r\n                        <tr>\r\n                            <th");

WriteLiteral(" colspan=\"2\"");

WriteLiteral(" class=\"index question-chooser\"");

WriteLiteral(">\r\n                                <div");

WriteLiteral(" id=\"questionNavigation\"");

WriteLiteral(" class=\"no-print\"");

WriteLiteral(" style=\"white-space: nowrap;\"");

WriteLiteral(">\r\n                                    <span");

// Previous and next both use v-switchQuestion and differ only in their data-type attribute,
// previous or next.
WriteLiteral(" class=\"previous button icon-only primary v-switchQuestion\"");

WriteLiteral(" data-type=\"previous\"");

WriteLiteral("><span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

Write(
#line 95 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                                              Resources.Labels.Previous

#line default
#line hidden
);

WriteLiteral("</span>");

Write(
#line 95 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                                                                       IconsHelpers.RenderIcon(Html, "chevron-left")

#line default
#line hidden
);

WriteLiteral("</span>\r\n");

WriteLiteral("                                    ");

// Bound to QuestionId, so the helper marks as selected the item in QuestionsListItems whose value
// matches the current id. The element gets name and id QuestionId.
Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor<A4Survey.Areas.Survey.Translate.Models.QuestionsTranslateModel, int>(Html, (model => model.QuestionId), Model.QuestionsListItems, new {
            @class = "v-questionSelector" }));

WriteLiteral("\r\n                                    <span");

WriteLiteral(" class=\"next button icon-only primary v-switchQuestion\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral("><span");

WriteLiteral(" class=\"label\"");

WriteLiteral(">");

Write(
#line 99 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                                         Resources.Labels.Next

#line default
#line hidden
);

WriteLiteral("</span>");

Write(
#line 99 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                                                                                                                                    IconsHelpers.RenderIcon(Html, "chevron-right")

#line default
#line hidden
);

WriteLiteral("</span>\r\n                                </div>\r\n                            </th>\r\n                            <th");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n                                <span>");

Write(
#line 103 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                 Resources.Labels.Translate

#line default
#line hidden
);

WriteLiteral("</span>\r\n");

WriteLiteral("                                ");

// Both language dropdowns share SupportedLanguagesListItems, but each takes its selected item from
// its own bound property. Here that is Base.TranslateLanguageCode, giving the name
// Base.TranslateLanguageCode and the id Base_TranslateLanguageCode.
Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor<A4Survey.Areas.Survey.Translate.Models.QuestionsTranslateModel, string>(Html, (model => model.Base.TranslateLanguageCode), Model.SupportedLanguagesListItems, new {
            @class = "v-translateLanguage" }));

WriteLiteral("\r\n                            </th>\r\n                            <th");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">\r\n                                <span>");

Write(
#line 108 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
                                 Resources.Labels.Reference

#line default
#line hidden
);

WriteLiteral("</span>\r\n");

WriteLiteral("                                ");

// Same list as the translate dropdown, but the selection comes from Base.ReferenceLanguageCode, so
// the two selectors can show different languages.
Write(System.Web.Mvc.Html.SelectExtensions.DropDownListFor<A4Survey.Areas.Survey.Translate.Models.QuestionsTranslateModel, string>(Html, (model => model.Base.ReferenceLanguageCode), Model.SupportedLanguagesListItems, new {
            @class = "v-referenceLanguage" }));

WriteLiteral("\r\n                            </th>\r\n                        </tr>\r\n                    </thead>\r\n                </table>\r\n");

WriteLiteral("                <div");

WriteLiteral(" class=\"v-translatorContainer\"");

WriteLiteral(">\r\n");

// RenderAction runs the Translate controller's GetQuestionEditor action during this render and
// writes its output straight into the page at this point. The route values hand it the same
// question id and language codes that the dropdowns above display.
System.Web.Mvc.Html.ChildActionExtensions.RenderAction(this.Html, "GetQuestionEditor", "Translate", new {
        questionId = Model.QuestionId,
        referenceLanguageCode = Model.Base.ReferenceLanguageCode,
        translateLanguageCode = Model.Base.TranslateLanguageCode });

WriteLiteral("\r\n                </div>\r\n");

        
        #line 122 "..\..\Areas\Survey\Views\Translate\Questions.cshtml"
        }

        
        #line default
        #line hidden
// Closes the outer translate, questionTranslationEditor and main-content divs, which are opened
// whatever QuestionId is.
WriteLiteral("        </div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
