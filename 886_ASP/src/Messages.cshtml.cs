/*
 * Renders the page for translating a questionnaire's messages. A "scripts" section loads the
 * messages translation bundle, sets the questionnaire id on the client-side editor object and puts
 * localized texts into two JavaScript objects. A "styles" section links the translate stylesheet.
 * The body builds a header with permission-dependent toolbar buttons and a table header with two
 * language drop-downs bound to the model's translate and reference codes. It then embeds the
 * editor returned by the Translate controller's GetMessagesEditor action. The element ids and v-
 * classes written here are the names the client script can look up.
 */
using System;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using A4Survey.Helpers;

namespace ASP {
/// <summary>
/// Execute reads these model members: Base (questionnaire id, modify permission, both language
/// codes), EnableAutoTranslate, SupportedLanguagesListItems and MessagesType.
/// </summary>
public class _Page_Areas_Survey_Views_Translate_Messages_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Translate.Models.MessagesTranslateModel> {
#line hidden

/// <summary>
/// Casts the request's running application to global_asax, so any other application type makes this
/// getter throw an InvalidCastException.
/// </summary>
protected global_asax ApplicationInstance {
    get {
        return ((global_asax)(this.Context.ApplicationInstance));
    }
}

/// <summary>
/// Output is written in source order, but the two DefineSection calls only register delegates.
/// Their text goes wherever the layout renders those sections, not at this point in the body.
/// </summary>
public override void Execute() {
    
    #line 3 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
  
    DefineSection("scripts", () => {
        

#line default
#line hidden
WriteLiteral("\r\n    ");


#line 5 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
// The bundle's script tags come before the inline script so that messagesTranslationEditor exists
// when the next statement assigns to it.
Write(Scripts.Render("~/bundles/survey/translate/messages"));

#line default
#line hidden
WriteLiteral("\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">messagesTranslationEditor.questionnaireId = ");


#line 6 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                                                       // Written with no surrounding quotes, so the value
                                                       // becomes a bare JavaScript expression; an id of 42
                                                       // is assigned as the number 42.
                                                       Write(Model.Base.QuestionnaireId);
#line default
#line hidden
WriteLiteral("</script>\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"SuccessMessage\": \"");


#line 9 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                          // Html.Raw skips HTML encoding, so each resource text is placed verbatim
                          // inside a double-quoted JavaScript string.
                          Write(Html.Raw(Resources.InlineTexts.SavedChangeSuccess));

#line default
#line hidden
WriteLiteral("\",\r\n            \"SuccessTranslateMessage\": \"");


#line 10 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                                    Write(Html.Raw(Resources.InlineTexts.SuccessTranslateMessages));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CloseButton\": \"");


#line 11 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                        Write(Html.Raw(Resources.Labels.Close));

#line default
#line hidden
WriteLiteral("\",\r\n            \"UnableToAutoTranslate\": \"");


#line 12 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                                 Write(Html.Raw(Resources.InlineTexts.UnableToAutoTranslate));

#line default
#line hidden
// The second object groups the title, message and confirm/cancel labels for the auto-translate
// confirmation, separately from the general texts above.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmTranslateMessageResources = {\r\n            \"Title\": \"" +
"");


#line 16 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                  Write(Html.Raw(Resources.Titles.AutoTranslate));

#line default
#line hidden
WriteLiteral("\",\r\n            \"Message\": \"");


#line 17 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                     Write(Html.Raw(Resources.BlockTexts.AutoTranslateMessages));

#line default
#line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");


#line 18 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                           Write(Html.Raw(Resources.Labels.Confirm));

#line default
#line hidden
WriteLiteral("\",\r\n            \"CancelButton\": \"");


#line 19 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                         Write(Html.Raw(Resources.Labels.Cancel));

#line default
#line hidden
WriteLiteral("\",\r\n        };\r\n    </script>\r\n");


#line 22 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
});

#line default
#line hidden
WriteLiteral("\r\n");


#line 25 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
// This section holds only the translate stylesheet link, placed by the layout like the scripts
// section.
DefineSection("styles", () => {
    

#line default
#line hidden
WriteLiteral("\r\n    ");


#line 26 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
Write(Styles.Render("~/Content/Style/Survey/Translate/css"));

#line default
#line hidden
WriteLiteral("\r\n"); } );

WriteLiteral("\r\n<div");

WriteLiteral(" id=\"translate\"");

WriteLiteral(" class=\"v-translate\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"messagesTranslationEditor\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("            ");


#line 31 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
       // The shared _MainHeader partial is written first inside main-header, ahead of the toolbar.
       Write(Html.Partial("_MainHeader"));

#line default
#line hidden
WriteLiteral("\r\n            <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");


#line 33 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                
#line default
#line hidden

#line 33 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                 // Cancel, Save and Auto-translate render only when translations may be modified.
                 // The print button after this block renders in every case.
                 if (Model.Base.CanModifyTranslations)
                {

#line default
#line hidden
WriteLiteral("                    <div");

WriteLiteral(" class=\"next no-print link-button v-cancel button-cancel\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");


#line 35 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                                                                         Write(Resources.Labels.Cancel);

#line default
#line hidden
WriteLiteral("</div>\r\n");

WriteLiteral("                    <div");

WriteLiteral(" class=\"next button primary no-print v-saveQuestion button-save\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");


#line 36 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                                                                                    Write(Resources.Labels.Save);

#line default
#line hidden
WriteLiteral("</div>\r\n");


#line 37 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                    
#line default
#line hidden

#line 37 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                     // Nested in the permission check, so auto-translate needs both
                     // CanModifyTranslations and EnableAutoTranslate. With EnableAutoTranslate
                     // true but no permission, it is not shown.
                     if (Model.EnableAutoTranslate)
                    {

#line default
#line hidden
WriteLiteral("                        <div");

WriteLiteral(" class=\"next button important no-print v-autoTranslate\"");

WriteLiteral(" data-type=\"next\"");

WriteLiteral(">");


#line 39 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                                                                                             Write(Resources.Labels.AutoTranslate);

#line default
#line hidden
WriteLiteral("</div>\r\n");


#line 40 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                    }

#line default
#line hidden

#line 40 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                     
                }

#line default
#line hidden


#line 42 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                
            
#line default
#line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"button icon-only no-print v-print button-print\"");

// Builds the title attribute from a prefix, a suffix and one value part. The false flag marks the
// label as not literal, so it is encoded before being written.
WriteAttribute("title", Tuple.Create(" title=\"", 2018), Tuple.Create("\"", 2049)
, Tuple.Create(Tuple.Create("", 2026), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Print
, 2026), false)
);

WriteLiteral(">");


#line 44 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                                                                                                               Write(Html.RenderIcon("print"));

#line default
#line hidden
WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n            <table");

WriteLiteral(" id=\"header\"");

WriteLiteral(">\r\n                <thead>\r\n                    <tr>\r\n                        <th");

WriteLiteral(" class=\"index\"");

WriteLiteral("></th>\r\n                        <th");

WriteLiteral(" class=\"item\"");

WriteLiteral("></th>\r\n                        <th");

WriteLiteral(" class=\"translate\"");

WriteLiteral(">\r\n                            <span>");


#line 51 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                             Write(Resources.Labels.Translate);

#line default
#line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                            ");


#line 52 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                       // DropDownListFor takes its name and id from the expression, so posted
                       // values bind back to Base.TranslateLanguageCode. The entry matching the
                       // current code starts selected. Both drop-downs share
                       // SupportedLanguagesListItems and differ only in the bound property and
                       // class.
                       Write(Html.DropDownListFor(
                                model => model.Base.TranslateLanguageCode,
                                Model.SupportedLanguagesListItems,
                                new { @class = "v-translateLanguage" }));

#line default
#line hidden
WriteLiteral("\r\n                        </th>\r\n                        <th");

WriteLiteral(" class=\"reference\"");

WriteLiteral(">\r\n                            <span>");


#line 56 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                             Write(Resources.Labels.Reference);

#line default
#line hidden
WriteLiteral("</span>\r\n");

WriteLiteral("                            ");


#line 57 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
                       // Same list as the translate drop-down. Only the binding to
                       // ReferenceLanguageCode and the v-referenceLanguage class tell the two
                       // apart for the client script.
                       Write(Html.DropDownListFor(
                                model => model.Base.ReferenceLanguageCode,
                                Model.SupportedLanguagesListItems,
                                new { @class = "v-referenceLanguage" }));

#line default
#line hidden
WriteLiteral("\r\n                        </th>\r\n                    </tr>\r\n                </thead>\r\n" +
"            </table>\r\n            <div");

WriteLiteral(" class=\"v-translatorContainer\"");

WriteLiteral(">\r\n");


#line 63 "..\..\Areas\Survey\Views\Translate\Messages.cshtml"
       // RenderAction runs the child action and writes its output straight into the response at
       // this spot, inside v-translatorContainer. The reference code, target code and messagesType
       // go in as route values, so the first editor shown matches the languages preselected in the
       // two drop-downs.
       Html.RenderAction("GetMessagesEditor", "Translate", new { referenceLanguageCode = Model.Base.ReferenceLanguageCode, targetLanguageCode = Model.Base.TranslateLanguageCode, messagesType = Model.MessagesType });

#line default
#line hidden
// Closes the container, main-content, the editor div and the outer translate div in that order;
// the client script can look up the editor and header ids emitted above within this markup.
WriteLiteral("\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");


}
}
}
