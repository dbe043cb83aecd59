/*
 * Renders the body of a dialog that shows and manages changes to one questionnaire. Execute fills
 * the "styles" and "scripts" sections, emits markup, and hands the result to the dialog layout,
 * which places the sections. The scripts section defines global JavaScript objects: the
 * "resources" object holds column and status captions, and three objects hold title, message and
 * button texts for the apply, reject and restore confirmations. The body carries the questionnaire
 * id and name in hidden inputs, a security block for the current client, and an empty container
 * for the changes table.
 */
namespace ASP {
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
    
    #line 1 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    using A4Survey.Areas.Project.Models;
    
    #line 6 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    using A4Survey.Controllers;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    using A4Survey.StateManagement;
    
    #line default
    #line hidden
    
    using Evsano.API.MultiMode;
    
    #line 9 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    
    #line default
    #line hidden
    
    using global::Resources;
    
    #line 10 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    using Resources;
    
    #line default
    #line hidden
    
    
    #line 11 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    /// <summary>
    /// The view is typed to QuestionnaireChangesModel, but Model is read only through the two
    /// HiddenFor calls; every other value comes from resource classes or the state-management
    /// context.
    /// </summary>
    public class _Page_Areas_Project_Views_Home_QuestionnaireChanges_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Project.Models.QuestionnaireChangesModel> {
        public _Page_Areas_Project_Views_Home_QuestionnaireChanges_cshtml() {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; if the application object is of
        /// another type, the cast throws InvalidCastException instead of returning null.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Runs once per request and writes output strictly in the order of its calls. The section
        /// lambdas passed to DefineSection are only stored here; their Write calls run later, when
        /// the layout renders each section.
        /// </summary>
        public override void Execute() {
            
            #line 2 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
              
                // Razor applies the layout after Execute returns, wrapping this page's output, so
                // the assignment only has to happen before the method ends.
                Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 7 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
  
    // The "styles" section holds only the Fancybox stylesheet bundle. Razor throws when a page
    // defines a section that its layout never renders, so the dialog layout must render "styles".
    DefineSection("styles", () => {
            
            #line default
            #line hidden
WriteLiteral("\r\n    ");

            
            #line 9 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
// Styles.Render emits link tags for the bundle: a single bundled URL when optimizations are on, or
// one tag per file when they are off.
Write(Styles.Render("~/Content/Style/Fancybox/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 10 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 13 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
// The "scripts" section holds the questionnaire bundle, followed by the inline objects that the
// bundle's code can look up by their global names.
DefineSection("scripts", () => {
            
            #line default
            #line hidden
WriteLiteral("\r\n    ");

            
            #line 15 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
// These script tags come before the inline block, so bundle code that runs immediately on load
// would find the variables below still undefined. Code that reads them must run after this block
// has executed.
Write(Scripts.Render("~/bundles/project/questionnaires"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Each value goes through Html.Raw, so the label text appears unencoded between the double quotes
// of a JavaScript string literal. The keys are fixed and must match whatever the client code looks
// up.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 18 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
               Write(Html.Raw(Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Alias\": \"");

            
            #line 19 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                 Write(Html.Raw(Labels.Alias));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 20 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                  Write(Html.Raw(Labels.Status));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Action\": \"");

            
            #line 21 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                  Write(Html.Raw(Labels.Action));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

            
            #line 22 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                     Write(Html.Raw(Labels.ModifiedOn));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Pending\": \"");

            
            #line 23 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                   Write(Html.Raw(Labels.Pending));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Applied\": \"");

            
            #line 24 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                   Write(Html.Raw(Labels.Applied));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Error\": \"");

            
            #line 25 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                  Write(Html.Raw(Labels.Error));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Apply\": \"");

            
            #line 26 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                  Write(Html.Raw(Labels.Apply));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Reject\": \"");

            
            #line 27 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                   Write(Html.Raw(Labels.Reject));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Recycle\": \"");

            
            #line 28 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                    Write(Html.Raw(Labels.Recycle));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifiedBy\": \"");

            
            #line 29 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                      Write(Html.Raw(Labels.ModifiedBy));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Rejected\": \"");

            
            #line 30 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                     Write(Html.Raw(Labels.Rejected));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllChanges\": \"");

            
            #line 31 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                      Write(Html.Raw(Labels.AllChanges));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchChanges\": \"");

            
            #line 32 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                         Write(Html.Raw(Labels.SearchChanges));

            
            #line default
            #line hidden
// The three confirmation objects share the keys Title, Message and ConfirmButton, so one dialog
// routine can take any of them. Apply, reject and restore differ only in which resource texts fill
// those keys.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmCommitChangesResources = {\r\n            \"Titl" +
"e\": \"");

            
            #line 36 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
              // Unlike the labels above, these texts go through Write, so they are HTML-encoded.
              // Inside a script string any entity such as &#39; reaches the dialog literally
              // instead of as the character.
              Write(Resources.Titles.ApplyChanges);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 37 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                 Write(Resources.BlockTexts.ApplyQuestionnaireChanges);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 38 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                         Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDiscardChangesResources = {\r\n            \"Title" +
"\": \"");

            
            #line 42 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
              Write(Resources.Titles.RejectChanges);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 43 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                 Write(Resources.BlockTexts.RejectQuestionnaireChanges);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 44 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                         Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmUndiscardChangesResources = {\r\n            \"" +
"Title\": \"");

            
            #line 48 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
              Write(Resources.Titles.RestoreChanges);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 49 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                 Write(Resources.BlockTexts.UndiscardPendingChanges);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 50 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                         // Here Confirm goes through Html.Raw, while the apply and reject objects
                         // write the same label through encoding Write. The restore button text is
                         // therefore emitted unencoded.
                         Write(Html.Raw(Labels.Confirm));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n        };\r\n    </script>\r\n");

            
            #line 53 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
});

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

// The outer div carries the dialog's styling classes; "v-questionnaireChanges" scopes this
// particular view.
WriteLiteral(" class=\"modernEditor compact v-questionnaireChanges\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"header\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"title\"");

WriteLiteral(">");

            
            #line 57 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                  Write(Resources.Titles.QuestionnaireChanges);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n    </div>\r\n    <div");

// The content container has the id "translate". It holds the hidden fields, the security block and
// the table placeholder.
WriteLiteral(" id=\"translate\"");

WriteLiteral(" class=\"content\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 60 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
   // HiddenFor writes an input of type hidden whose name and id are "QuestionnaireId" and whose
   // value comes from Model.QuestionnaireId. The name matches the model property, so the field can
   // be located by that name.
   Write(Html.HiddenFor(m => m.QuestionnaireId));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 61 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
   Write(Html.HiddenFor(m => m.QuestionnaireName));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 62 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
   // The fully qualified name is required because a bare "Context" inside the page resolves to the
   // inherited HttpContext property, not to the state-management class. The call passes the
   // session's client id together with the questionnaire object type.
   Write(Html.SecurityInfo(A4Survey.StateManagement.Context.Current.Session.ClientId, ObjectType.QUESTIONNAIRE));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

// The page writes this div empty, so no change rows are rendered on the server in this view.
WriteLiteral(" class=\"h-questionnaireChangesTable\"");

WriteLiteral("></div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"footer\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"link-button button-close\"");

// The handler calls a global modalDialog object, which must exist in the page when the button is
// clicked. Its return value becomes the click's return value.
WriteLiteral(" onclick=\"return modalDialog.close()\"");

WriteLiteral(">");

            
            #line 68 "..\..\Areas\Project\Views\Home\QuestionnaireChanges.cshtml"
                                                                  // The Close label goes through Write and is
                                                                  // HTML-encoded, which is correct here because it
                                                                  // lands in element content rather than in a script
                                                                  // string.
                                                                  Write(Resources.Labels.Close);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
