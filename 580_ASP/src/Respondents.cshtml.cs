/*
 * Writes an HTML page for one survey's respondents, reading from a RespondentsModel and never
 * changing it. Execute is the only method with real work. It first registers a "scripts" section.
 * That section loads two script bundles and an inline script, which hands the browser localized
 * labels, confirmation-dialog texts, permission flags and enum descriptions. Execute then writes
 * the page body. The body holds a header with an actions menu whose items depend on the model's
 * permission flags, a collapsible respondent filter filled by a child action, a hidden survey id,
 * and an empty container for the respondents table. The script section and the body use the same
 * model flags, so the menu and the client variables agree for any one request.
 */
namespace ASP {
    using A4Survey;
    using A4Survey.Areas.Survey.Analyze.Models;
    using A4Survey.Helpers;
    using Evsano.API.Enums;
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
    
    
    /// <summary>
    /// View page typed to RespondentsModel, so Model inside Execute exposes that model's permission
    /// flags, survey id and filter.
    /// </summary>
    public class _Page_Areas_Survey_Views_Analyze_Respondents_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Analyze.Models.RespondentsModel> {
        /// <summary>
        /// Has no setup of its own; all state comes from the Model, Html and Context supplied by
        /// the view engine before Execute runs.
        /// </summary>
        public _Page_Areas_Survey_Views_Analyze_Respondents_cshtml() {
        }
        /// <summary>
        /// Typed access to the running HTTP application object for code in this page.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                // The cast throws InvalidCastException if the application object is not a
                // global_asax, so this getter works only in an application whose global class is
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole page to the response in document order. It does only reads of Model and
        /// Resources, so calling it twice on the same model yields the same markup apart from the
        /// section registration.
        /// </summary>
        public override void Execute() {
// The leading line break is written before the section is registered, so it ends up in the body
// output and not inside the scripts section.
WriteLiteral("\r\n");

// The lambda does not run here. It runs when the layout renders the "scripts" section. If the
// layout never renders a section named "scripts", MVC reports the defined section as unrendered
// and the page fails.
DefineSection("scripts", () => {

WriteLiteral("\r\n    ");

 // The two bundles are written before the inline variables below. Bundle code that reads resources
 // or the permission flags while it loads, rather than later, would therefore find them undefined.
 Write(Scripts.Render("~/bundles/home/respondentFilter"));

WriteLiteral("\r\n    ");

 // Script bundle rendered second, still ahead of the inline block, so it has the same load-order
 // limit as the first bundle.
 Write(Scripts.Render("~/bundles/survey/responses"));

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Opens a JavaScript object literal that maps fixed keys to localized label texts. Each label is
// written raw between double quotes, so the text lands in the string literal unencoded.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
             // Html.Raw skips HTML encoding. The label text is copied as-is into the quoted
             // JavaScript string, for example a label Id becomes "Id": "Id".
             Write(Html.Raw(Resources.Labels.Id));

            
            WriteLiteral("\",\r\n            \"Pin\": \"");

            
             Write(Html.Raw(Resources.Labels.PIN));

            
            WriteLiteral("\",\r\n            \"Email\": \"");

            
             Write(Html.Raw(Resources.Labels.Email));

            
            WriteLiteral("\",\r\n            \"EmailStatus\": \"");

            
             Write(Html.Raw(Resources.Labels.EmailStatus));

            
            WriteLiteral("\",\r\n            \"Phone\": \"");

            
             Write(Html.Raw(Resources.Labels.Phone));

            
            WriteLiteral("\",\r\n            \"PhoneStatus\": \"");

            
             Write(Html.Raw(Resources.Labels.PhoneStatus));

            
            WriteLiteral("\",\r\n            \"Result\": \"");

            
             Write(Html.Raw(Resources.Labels.Result));

            
            WriteLiteral("\",\r\n            \"Active\": \"");

            
             Write(Html.Raw(Resources.Labels.Active));

            
            WriteLiteral("\",\r\n            \"Anonymize\": \"");

            
             Write(Html.Raw(Resources.Labels.Anonymize));

            
            WriteLiteral("\",\r\n            \"Anonymized\": \"");

            
             Write(Html.Raw(Resources.Labels.Anonymized));

            
            WriteLiteral("\",\r\n            \"AnonymizeCase\": \"");

            
             Write(Html.Raw(Resources.Labels.AnonymizeCase));

            
            WriteLiteral("\",\r\n            \"AnonymizeCases\": \"");

            
             Write(Html.Raw(Resources.Labels.AnonymizeCases));

            
            WriteLiteral("\",\r\n            \"AnonymizeSelectedCases\": \"");

            
             Write(Html.Raw(Resources.Labels.AnonymizeSelectedCases));

            
            WriteLiteral("\",\r\n            \"Location\": \"");

            
             Write(Html.Raw(Resources.Labels.Location));

            
            WriteLiteral("\",\r\n            \"Appointment\": \"");

            
             Write(Html.Raw(Resources.Labels.AppointmentDate));

            
            WriteLiteral("\",\r\n            \"AccessExpiration\": \"");

            
             Write(Html.Raw(Resources.Labels.AccessExpiration));

            
            WriteLiteral("\",\r\n            \"OfflineUser\": \"");

            
             Write(Html.Raw(Resources.Labels.OfflineUser));

            
            WriteLiteral("\",\r\n            \"Simulated\": \"");

            
             Write(Html.Raw(Resources.Labels.Simulated));

            
            WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

            
             Write(Html.Raw(Resources.Labels.ModifiedOn));

            
            WriteLiteral("\",\r\n            \"LastActivity\": \"");

            
             Write(Html.Raw(Resources.Labels.LastActivity));

            
            WriteLiteral("\",\r\n            \"ResetCase\": \"");

            
             Write(Html.Raw(Resources.Labels.ResetCase));

            
            WriteLiteral("\",\r\n            \"DeleteCase\": \"");

            
             Write(Html.Raw(Resources.Labels.DeleteCase));

            
            WriteLiteral("\",\r\n            \"ResetCases\": \"");

            
             Write(Html.Raw(Resources.Labels.ResetCases));

            
            WriteLiteral("\",\r\n            \"DeleteCases\": \"");

            
             Write(Html.Raw(Resources.Labels.DeleteCases));

            
            WriteLiteral("\",\r\n            \"Activate\": \"");

            
             Write(Html.Raw(Resources.Labels.Activate));

            
            WriteLiteral("\",\r\n            \"Deactivate\": \"");

            
             Write(Html.Raw(Resources.Labels.Deactivate));

            
            WriteLiteral("\",\r\n            \"Properties\": \"");

            
             Write(Html.Raw(Resources.Labels.Properties));

            
            WriteLiteral("\",\r\n            \"EditResponses\": \"");

            
             Write(Html.Raw(Resources.Labels.EditResponses));

            
            WriteLiteral("\",\r\n            \"ViewModifLogs\": \"");

            
             // The key and the resource name differ here ("ViewModifLogs" takes
             // ResponseModificationsLog). Script reading this object uses the key. The same holds
             // for "Appointment", "Hours" and "DeleteRespondents", whose resources are
             // AppointmentDate, HoursPlu and DeleteRespondent.
             Write(Html.Raw(Resources.Labels.ResponseModificationsLog));

            
            WriteLiteral("\",\r\n            \"ExportResponses\": \"");

            
             Write(Html.Raw(Resources.Labels.ExportResponses));

            
            WriteLiteral("\",\r\n            \"ViewActivityHistory\": \"");

            
             Write(Html.Raw(Resources.Labels.ViewActivityHistory));

            
            WriteLiteral("\",\r\n            \"ViewQuotaStatus\": \"");

            
             Write(Html.Raw(Resources.Labels.ViewQuotaStatus));

            
            WriteLiteral("\",\r\n            \"SelectVariables\": \"");

            
             Write(Html.Raw(Resources.Labels.SelectVariables));

            
            WriteLiteral("\",\r\n            \"ViewFiles\": \"");

            
             Write(Html.Raw(Resources.Labels.ViewFiles));

            
            WriteLiteral("\",\r\n            \"ModifyDisposition\" : \"");

            
             Write(Html.Raw(Resources.Labels.ModifyDisposition));

            
            WriteLiteral("\",\r\n            \"DeleteRespondents\": \"");

            
             Write(Html.Raw(Resources.Labels.DeleteRespondent));

            
            WriteLiteral("\",\r\n            \"ResetLocation\" : \"");

            
             Write(Html.Raw(Resources.Labels.ResetLocation));

            
            WriteLiteral("\",\r\n            \"ActivateCases\": \"");

            
             Write(Html.Raw(Resources.Labels.ActivateCases));

            
            WriteLiteral("\",\r\n            \"DeactivateCases\": \"");

            
             Write(Html.Raw(Resources.Labels.DeactivateCases));

            
            WriteLiteral("\",\r\n            \"AssignUser\": \"");

            
             Write(Html.Raw(Resources.Labels.AssignUser));

            
            WriteLiteral("\",\r\n            \"SetAccessExpirationDate\": \"");

            
             Write(Html.Raw(Resources.Labels.SetAccessExpirationDate));

            
            WriteLiteral("\",\r\n            \"AllUsers\": \"");

            
             Write(Html.Raw(Resources.Labels.AllUsers));

            
            WriteLiteral("\",\r\n            \"ViewResponses\": \"");

            
             Write(Html.Raw(Resources.Labels.ViewResponses));

            
            WriteLiteral("\",\r\n            \"DownloadResponses\": \"");

            
             Write(Html.Raw(Resources.Labels.DownloadResponses));

            
            WriteLiteral("\",\r\n            \"SearchRespondents\": \"");

            
             Write(Html.Raw(Resources.Labels.SearchRespondents));

            
            WriteLiteral("\",\r\n            \"Days\": \"");

            
             Write(Html.Raw(Resources.Labels.Days));

            
            WriteLiteral("\",\r\n            \"Hours\": \"");

            
             // The "Hours" key is filled from the HoursPlu label, not from a resource named Hours.
             Write(Html.Raw(Resources.Labels.HoursPlu));

            
            WriteLiteral("\",\r\n            \"StartedSurveyDays\": \"");

            
             Write(Html.Raw(Resources.Titles.StartedSurveyFilterDay));

            
            WriteLiteral("\",\r\n            \"StartedSurveyHours\": \"");

            
             Write(Html.Raw(Resources.Titles.StartedSurveyFilterHour));

            
            WriteLiteral("\",\r\n            \"TerminatedSurveyDays\": \"");

            
             Write(Html.Raw(Resources.Titles.TerminatedSurveyFilterDay));

            
            WriteLiteral("\",\r\n            \"TerminatedSurveyHours\": \"");

            
             Write(Html.Raw(Resources.Titles.TerminatedSurveyFilterHour));

            
            WriteLiteral("\",\r\n            \"EmailSentDays\": \"");

            
             Write(Html.Raw(Resources.Titles.EmailSentFilterDay));

            
            WriteLiteral("\",\r\n            \"EmailSentHours\": \"");

            
             Write(Html.Raw(Resources.Titles.EmailSentFilterHour));

            
            // Closes resources and starts the first of several dialog resource objects. Each one
            // pairs a Title, a Message and a CheckBoxText with a ConfirmButton label, all written
            // raw.
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetCasesResources = {\r\n            \"Ti" +
"tle\": \"");

            
             Write(Html.Raw(Resources.Titles.ResetCases));

            
            WriteLiteral("\",\r\n            \"Message\": \"");

            
             Write(Html.Raw(Resources.BlockTexts.ResetCases));

            
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
             Write(Html.Raw(Resources.InlineTexts.ResetCasesConfirmation));

            
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
             Write(Html.Raw(Resources.Labels.Reset));

            
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmAnonymizeResources = {\r\n            " +
"\"Title\": \"");

            
             Write(Html.Raw(Resources.Titles.AnonymizeRespondents));

            
            WriteLiteral("\",\r\n            \"Message\": \"");

            
             Write(Html.Raw(Resources.BlockTexts.AnonymizeRespondents));

            
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
             Write(Html.Raw(Resources.InlineTexts.AnonymizeRespondentsConfirmation));

            
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
             Write(Html.Raw(Resources.Labels.Anonymize));

            
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteCasesResources = {\r\n            \"T" +
"itle\": \"");

            
             Write(Html.Raw(Resources.Titles.DeleteCases));

            
            WriteLiteral("\",\r\n            \"Message\": \"");

            
             Write(Html.Raw(Resources.BlockTexts.DeleteCases));

            
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
             Write(Html.Raw(Resources.InlineTexts.DeleteCasesConfirmation));

            
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
             Write(Html.Raw(Resources.Labels.Delete));

            
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteFilteredCasesResources = {\r" +
"\n            \"Title\": \"");

            
             Write(Html.Raw(Resources.Titles.DeleteCases));

            
            WriteLiteral("\",\r\n            \"Message\": \"");

            
             Write(Html.Raw(Resources.BlockTexts.DeleteFilteredCases));

            
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
             Write(Html.Raw(Resources.InlineTexts.DeleteAllCasesConfirmation));

            
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
             Write(Html.Raw(Resources.Labels.Delete));

            
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteAllCasesResources = {\r\n   " +
"         \"Title\": \"");

            
             Write(Html.Raw(Resources.Titles.DeleteCases));

            
            WriteLiteral("\",\r\n            \"Message\": \"");

            
             Write(Html.Raw(Resources.BlockTexts.DeleteAllCases));

            
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
             Write(Html.Raw(Resources.InlineTexts.DeleteAllCasesConfirmation));

            
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
             Write(Html.Raw(Resources.Labels.Delete));

            
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmResetLocationResources = {\r\n    " +
"        \"Title\": \"");

            
             Write(Html.Raw(Resources.Titles.ResetRespondentLocation));

            
            WriteLiteral("\",\r\n            \"Message\": \"");

            
             Write(Html.Raw(Resources.BlockTexts.ResetRespondentLocation));

            
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
             Write(Html.Raw(Resources.InlineTexts.ResetRespondentLocation));

            
            WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
             Write(Html.Raw(Resources.Labels.Reset));

            
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmActiveStatusResources = {\r\n   " +
"         \"Title\": \"");

            
             // Unlike the objects above, the activate and deactivate texts are written without
             // Html.Raw, so Write HTML-encodes them. A quote becomes &quot; inside the JavaScript
             // string. These two objects also have no ConfirmButton key.
             Write(Resources.Titles.ActivateRespondents);

            
            WriteLiteral("\",\r\n            \"Message\": \"");

            
             Write(Resources.BlockTexts.ActivateRespondents);

            
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
             Write(Resources.InlineTexts.ActivateRespondents);

            
            // Closes the activate object and opens the deactivate one, which has the same three
            // keys and the same encoding.
            WriteLiteral("\"\r\n        };\r\n\r\n        var confirmInactiveStatusResources = {\r\n   " +
"         \"Title\": \"");

            
             Write(Resources.Titles.DeactivateRespondents);

            
            WriteLiteral("\",\r\n            \"Message\": \"");

            
             Write(Resources.BlockTexts.DeactivateRespondents);

            
            WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
             Write(Resources.InlineTexts.DeactivateRespondents);

            
            WriteLiteral("\"\r\n        };\r\n\r\n");

WriteLiteral("        ");

 // Whatever this helper returns for Model.CanModify is written inside the same script block, just
 // before the other permission variables.
 Write(SecurityHelper.WriteCanModify(Model.CanModify));

WriteLiteral("\r\n        var canDelete = ");

                  // bool.ToString() gives "True" or "False", and ToLower turns that into the
                  // JavaScript literals true or false. For example, CanDelete = true writes "var
                  // canDelete = true;". Each flag below follows the same pattern.
                  Write(Model.CanDelete.ToString().ToLower());

WriteLiteral(";\r\n        var canChangeRespondentStatus = ");

                              Write(Model.CanModifyRespondentStatus.ToString().ToLower());

WriteLiteral(";\r\n        var canExportResponses = ");

                            Write(Model.CanExportResponses.ToString().ToLower());

WriteLiteral(";\r\n        var hasFiles = ");

                     Write(Model.HasFiles.ToString().ToLower());

WriteLiteral(";\r\n        var isOfflineSurvey = ");

                          Write(Model.IsOfflineSurvey.ToString().ToLower());

WriteLiteral(";\r\n        var isSaaS = ");

                     Write(Model.IsSaaS.ToString().ToLower());

WriteLiteral(";\r\n        var canReadPII = ");

                      Write(Model.CanReadPII.ToString().ToLower());

WriteLiteral(";\r\n    </script>\r\n    \r\n");

WriteLiteral("    ");

 // The enum descriptions are written after the closing script tag but still inside the section.
 // For email invitation statuses, the model chooses which statuses to pass through
 // GetExcludedEmailInvitationStatuses.
 Write(Html.RenderJavascriptEnumDetails<EmailInvitationStatus>(Model.GetExcludedEmailInvitationStatuses()));

WriteLiteral("\r\n");

WriteLiteral("    ");

 // new SMSMessageStatus[1] is a one-element array holding the enum's default (zero) value. It is
 // passed in the same argument position as the email exclusion list above.
 Write(Html.RenderJavascriptEnumDetails<SMSMessageStatus>(new SMSMessageStatus[1]));

WriteLiteral("\r\n");

WriteLiteral("    ");

 // The remaining four enums are rendered with no argument, in contrast to the two calls above that
 // pass a list.
 Write(Html.RenderJavascriptEnumDetails<DispositionCode>());

WriteLiteral("\r\n");

WriteLiteral("    ");

 Write(Html.RenderJavascriptEnumDetails<RespondentNavigationAction>());

WriteLiteral("\r\n");

WriteLiteral("    ");

 Write(Html.RenderJavascriptEnumDetails<RespondentLocation>());

WriteLiteral("\r\n");

WriteLiteral("    ");

 Write(Html.RenderJavascriptEnumDetails<OptionLastActivityType>());

WriteLiteral("\r\n");

});

// The page body starts here. The "v-" and "h-" class names on elements below are the only link
// between this markup and any script. Renaming one breaks the script lookup without any error on
// the server.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"respondents v-respondents\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

 // The _MainHeader partial is rendered with this view's model and context and is written inside
 // the main-header div, ahead of the toolbar.
 Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"button-group dropdown-container button-group-actions\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button dropdown-toggle\"");

// Writes the title attribute of the Actions toggle from Resources.Labels.Actions. The false flag
// marks the value as non-literal, so it is HTML-encoded like the button text that follows.
WriteAttribute("title", Tuple.Create(" title=\"", 8255), Tuple.Create("\"", 8288)
            
            #line 230 "Respondents.cshtml"
, Tuple.Create(Tuple.Create("", 8263), Tuple.Create<System.Object, System.Int32>(Resources.Labels.Actions
            
            #line default
            #line hidden
, 8263), false)
);

// The visible button text repeats the title label and is followed by a caret icon span.
WriteLiteral(">");

                                                                                           Write(Resources.Labels.Actions);

WriteLiteral("<span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

// Each menu item below is written only when its model condition holds. If every condition is
// false, the list is written empty and the Actions button opens an empty menu.
WriteLiteral(">\r\n");

            
            #line 232 "Respondents.cshtml"
                     // Find and replace is written only when the user can modify. Its link is
                     // href="#", so what it does depends on script bound to the h-findAndReplace
                     // class.
                     if (Model.CanModify)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <li");

WriteLiteral(" class=\"h-findAndReplace\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                                                      Write(Resources.Labels.FindAndReplace);

WriteLiteral("</a></li>\r\n");

            
            #line 234 "Respondents.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 235 "Respondents.cshtml"
          
                     // View files depends only on Model.HasFiles and not on any permission flag.
                     // The same value is also exposed to script as hasFiles.
                     if (Model.HasFiles)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <li");

WriteLiteral(" class=\"h-viewFiles\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                                                Write(Resources.Labels.ViewFiles);

WriteLiteral("</a></li>\r\n");

            
            #line 237 "Respondents.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 238 "Respondents.cshtml"
                     // Both panel items need a panel-linked survey and modify rights together. If
                     // either is false, neither item nor its divider is written.
                     if (Model.SurveyIsLinkedToPanel && Model.CanModify)
                    {

            
            #line default
            #line hidden
// Each group writes its own divider before its items. For example, with CanModify and HasFiles
// false but CanDelete true, the menu opens with a divider and then "Delete all".
WriteLiteral("                    <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

WriteLiteral("                    <li");

WriteLiteral(" class=\"h-synchronizePanelData\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                                                          Write(Resources.Labels.SynchronizePanelData);

WriteLiteral("</a></li>\r\n");

WriteLiteral("                    <li");

WriteLiteral(" class=\"h-synchronizePanelHistory\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                                                              Write(Resources.Labels.History);

WriteLiteral("</a></li>\r\n");

            
            #line 242 "Respondents.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 243 "Respondents.cshtml"
                     // Delete all is tied to CanDelete, the same flag written to script as
                     // canDelete, so the menu item and the client-side flag cannot disagree.
                     if (Model.CanDelete)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

WriteLiteral("                    <li");

WriteLiteral(" class=\"h-deleteAllCases\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                                                        Write(Resources.Labels.DeleteAll);

WriteLiteral("</a></li>\r\n");

            
            #line 245 "Respondents.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("                    ");

            
            #line 246 "Respondents.cshtml"
                     // The export item carries both h-exportSummary and button-export classes and
                     // is shown only when CanExportResponses is true, matching canExportResponses
                     // in the script.
                     if (Model.CanExportResponses)
                    {

            
            #line default
            #line hidden
WriteLiteral("                    <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

WriteLiteral("                    <li");

WriteLiteral(" class=\"h-exportSummary button-export\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

                                                                      Write(Resources.Labels.Export);

WriteLiteral("</a></li>\r\n");

            
            #line 248 "Respondents.cshtml"
                    }

            
            #line default
            #line hidden
// Closes the menu, toolbar and header. The main content then starts with a collapsible filter box.
WriteLiteral("                </ul>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"respondent-filter-container section-box collapsible\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"section-header\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"fa fa-fw fa-caret-right\"");

WriteLiteral("></span>");

                                     Write(Resources.Labels.RespondentFilter);

WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"section-content\"");

// The filter content starts hidden. The right-pointing caret in the header matches this collapsed
// state, and opening it is left to script.
WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n");

            
            #line 266 "Respondents.cshtml"
                 // RenderAction writes the Shared controller's _RespondentFilter output straight
                 // into the response at this point. It passes the survey id and the current filter
                 // as route values.
                 Html.RenderAction("_RespondentFilter", "Shared", new { surveyId = Model.SurveyId, respondentFilter = Model.RespondentFilter });

            
            #line default
            #line hidden
WriteLiteral("\r\n            </div>\r\n            <div");

WriteLiteral(" class=\"section-footer clearfix\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"title v-respondentFilterSummary\"");

WriteLiteral(">");

                                                      // Write HTML-encodes the filter's string form as the
                                                      // summary text. A null RespondentFilter writes
                                                      // nothing here.
                                                      Write(Model.RespondentFilter);

WriteLiteral("</div>\r\n                <div");

WriteLiteral(" style=\"text-align: center\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"link-button v-createFilterMessage\"");

WriteLiteral(">");

                                                              Write(Resources.InlineTexts.CreateFilterMessage);

WriteLiteral("</div>\r\n                </div>\r\n                <div");

WriteLiteral(" class=\"buttons\"");

// The Clear and Apply buttons also start hidden. Only the "create filter" link is visible in the
// footer when the page first loads.
WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"link-button h-clearFilter\"");

WriteLiteral(">");

                                                      Write(Resources.Labels.ClearFilter);

WriteLiteral("</div>\r\n                    <div");

WriteLiteral(" class=\"button primary h-applyFilter\"");

WriteLiteral(">");

                                                        Write(Resources.Labels.ApplyFilter);

WriteLiteral("</div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n");

WriteLiteral("        ");

 // Writes a hidden input named SurveyId holding the model's survey id, so script on the page can
 // read which survey it is working on.
 Write(Html.HiddenFor(x => x.SurveyId));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"h-respondents-table\"");

// The respondents table container is written empty and closes the page. Any rows must be added to
// it after load, since nothing here fills it.
WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
