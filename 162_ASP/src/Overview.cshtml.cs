/*
 * Renders the panel overview page as HTML from a PanelOverviewViewModel. Execute first registers a
 * "scripts" section holding the page's JavaScript bundle and an inline resources object of
 * localized labels. It then writes the page body: a header partial, empty table containers, and a
 * block of survey totals. The totals block appears only when the model's Totals is set, and the
 * SMS container only when HasSMS is true. Output order on the page follows the order of the
 * WriteLiteral and Write calls, so moving a call moves the markup it emits.
 */
using Resources;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.UI;
using System.Web.WebPages;
using TelvoTia;
using A4Survey.Areas.Panel.ViewModels;

namespace ASP
{
    /// <summary>
    /// Razor view class for the panel overview page, strongly typed to PanelOverviewViewModel; every Model
    /// access below reads that view model.
    /// </summary>
    public class _Page_Areas_Panel_Views_Home_Overview_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Panel.ViewModels.PanelOverviewViewModel>
    {
        /// <summary>
        /// Parameterless constructor with no body; the page starts with no state of its own and
        /// gets its model and context when it is executed.
        /// </summary>
        public _Page_Areas_Panel_Views_Home_Overview_cshtml()
        {
        }
        /// <summary>
        /// Typed access to the running application object, for code on this page that needs members
        /// of global_asax rather than the base HttpApplication.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // A plain cast, so it throws InvalidCastException if the context's application
                // instance is not a global_asax.
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the whole page into the page's output writer. Section content is only registered
        /// here, and the body markup below is written in the order it appears.
        /// </summary>
        public override void Execute()
        {

            // Registers the "scripts" section. The lambda does not write when DefineSection is
            // called. It runs when the layout renders the section, so its output goes where the
            // layout places it, not at this point in the body.
            DefineSection("scripts", () => {

WriteLiteral("\r\n");


WriteLiteral("    ");


            
            #line 33 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
// Emits the script tag or tags for the "~/bundles/panel/home" bundle. These tags come before the
// inline block below, so bundle code that reads resources as soon as it loads would run before
// that object exists.
Write(Scripts.Render("~/bundles/panel/home"));

            
            #line default
            #line hidden
// Opens an inline script that declares a global resources object. Each entry pairs a fixed key
// with a localized label, and client-side code looks labels up by these keys.
WriteLiteral("\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

// Each value is wrapped in double quotes written as literal text, and the label is written between
// the opening and closing quote.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

            
            #line 38 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
              // Html.Raw returns an IHtmlString, so Write inserts the label text without HTML
              // encoding. The characters of the resource string end up inside the JavaScript
              // string literal exactly as stored.
              Write(Html.Raw(Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Name\": \"");

            
            #line 39 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                Write(Html.Raw(Labels.Name));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"TotalResponses\": \"");

            
            #line 40 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                          Write(Html.Raw(Labels.TotalResponses));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CompletedRespondent\": \"");

            
            #line 41 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                            Write(Html.Raw(Labels.CompletedRespondent));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastAccessed\": \"");

            
            #line 42 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                         Write(Html.Raw(Labels.LastAccessed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 43 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                   Write(Html.Raw(Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Add\": \"");

            
            #line 44 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                Write(Html.Raw(Labels.Add));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EditQuestionnaire\": \"");

            
            #line 45 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                              Write(Html.Raw(Labels.EditQuestionnaire));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Distributions\": \"");

            
            #line 46 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                          Write(Html.Raw(Labels.Distributions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Participation\": \"");

            
            #line 47 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                           Write(Html.Raw(Labels.Participation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 48 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                Write(Html.Raw(Labels.Status));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ScheduledDateTime\": \"");

            
            #line 49 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                             Write(Html.Raw(Labels.ScheduledDateTime));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SurveyName\": \"");

            
            #line 50 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                       // The key here is "SurveyName" while the resource read is SurveyNameGrid.
                       // Client code depends on the key, so renaming the resource needs no script
                       // change, but renaming the key does.
                       Write(Html.Raw(Labels.SurveyNameGrid));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Points\": \"");

            
            #line 51 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                  Write(Html.Raw(Labels.Points));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllSurveys\": \"");

            
            #line 52 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                      Write(Html.Raw(Labels.AllSurveys));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchSurveys\": \"");

            
            #line 53 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                         Write(Html.Raw(Labels.SearchSurveys));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchEmailInvitations\": \"");

            
            #line 54 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   Write(Html.Raw(Labels.SearchEmailInvitations));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchSMSDistributions\": \"");

            
            #line 55 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                    Write(Html.Raw(Labels.SearchSMSDistributions));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Today\": \"");

            
            #line 56 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                  Write(Html.Raw(Labels.Today));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisWeek\": \"");

            
            #line 57 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                     Write(Html.Raw(Labels.ThisWeek));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ThisMonth\": \"");

            
            #line 58 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                      Write(Html.Raw(Labels.ThisMonth));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Custom\": \"");

            
            #line 59 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                    Write(Html.Raw(Labels.Custom));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"From\": \"");

            
            #line 60 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                 Write(Html.Raw(Labels.From));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"To\": \"");

            
            #line 61 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
               Write(Html.Raw(Labels.To));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Active\": \"");

            
            #line 62 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                   Write(Html.Raw(Labels.Active));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PanelSurveys\": \"");

            
            #line 63 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                         // This entry is read from Titles, not Labels, so the value comes from a
                         // different resource class than its neighbours.
                         Write(Html.Raw(Titles.PanelSurveys));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"EmailInvitations\": \"");

            
            #line 64 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                         // The key is the plural "EmailInvitations", but the value is the singular
                         // EmailInvitation label. The same pattern follows for SMSDistributions.
                         Write(Html.Raw(Labels.EmailInvitation));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SMSDistributions\": \"");

            
            #line 65 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                          Write(Html.Raw(Labels.SMSDistribution));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LinkedPanelists\": \"");

            
            #line 66 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                           Write(Html.Raw(Labels.LinkedPanelists));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PanelistCompleted\": \"");

            
            #line 67 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                             Write(Html.Raw(Labels.PanelistCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PanelistNotCompleted\": \"");

            
            #line 68 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                Write(Html.Raw(Labels.PanelistNotCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LinkedSamples\": \"");

            
            #line 69 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                          Write(Html.Raw(Labels.LinkedSamples));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"TotalActiveDays\": \"");

            
            #line 70 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                            Write(Html.Raw(Labels.TotalActiveDays));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PanelPerformance\": \"");

            
            #line 71 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                             Write(Html.Raw(Labels.PanelPerformance));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Panelists\": \"");

            
            #line 72 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                     Write(Html.Raw(Labels.Panelists));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Total\": \"");

            
            #line 73 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                  Write(Html.Raw(Labels.Total));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastWeek\": \"");

            
            #line 74 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                     Write(Html.Raw(Labels.LastWeek));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastMonth\": \"");

            
            #line 75 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                      Write(Html.Raw(Labels.LastMonth));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Last6Months\": \"");

            
            #line 76 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                        Write(Html.Raw(Labels.Last6Months));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"LastYear\": \"");

            
            #line 77 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                     Write(Html.Raw(Labels.LastYear));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"InvitedCompleted\": \"");

            
            #line 78 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                            Write(Html.Raw(Labels.InvitedCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"InvitedNotCompleted\": \"");

            
            #line 79 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.InvitedNotCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"NeverCompleted\": \"");

            
            #line 80 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                            Write(Html.Raw(Labels.NeverCompleted));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"TotalCases\": \"");

            
            #line 81 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                        Write(Html.Raw(Labels.TotalCases));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"From\": \"");

            
            #line 82 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                 Write(Html.Raw(Labels.From));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"To\": \"");

            
            #line 83 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
               Write(Html.Raw(Labels.To));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PanelistParticipated\": \"");

            
            #line 84 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                Write(Html.Raw(Labels.PanelistParticipated));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ParticipationRate\": \"");

            
            #line 85 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                              // The key "ParticipationRate" maps to the PanelistParticipationRate
                              // resource. As elsewhere, only the key is visible to client code.
                              Write(Html.Raw(Labels.PanelistParticipationRate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PanelistResponseRate\": \"");

            
            #line 86 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                              Write(Html.Raw(Labels.PanelistResponseRate));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"OptIn\": \"");

            
            #line 87 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                  Write(Html.Raw(Labels.OptIn));

            
            #line default
            #line hidden
// Closes the last value with no trailing comma, then closes the object and the script tag. Any
// entry added after OptIn needs a comma written before it.
WriteLiteral("\"\r\n        };\r\n</script>\r\n");

            }
            );
// From here on the markup is the page body, rendered in place rather than in a section. The outer
// v-panel div opened here is closed by the very last literal.
WriteLiteral("\r\n<div class=\"v-panel\">\r\n    <div id=\"main-header\">\r\n        ");


            
            #line 94 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
   // Renders the "_MainHeader" partial view inside the main-header div. The partial receives this
   // page's model by default, because no model argument is passed.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
// The h-panelSurveysTable div is written empty; nothing on this page puts content into it. The
// same holds for the email, SMS and performance containers further down.
WriteLiteral("\r\n    </div>\r\n    <div class=\"main-content\">\r\n        <div class=\"h-panelSurveysTabl" +
"e\"></div>\r\n");


            
            #line 97 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
         // Guards the whole totals block, because every line in it dereferences Model.Totals. When
         // Totals is null, none of the totals markup is written, and the page goes straight on to
         // the email invitations container.
         if (Model.Totals != null)
        {

            
            #line default
            #line hidden
WriteLiteral("            <div class=\"h-surveyTotals\">\r\n                <div class=\"title" +
"\">Total (");

            
            #line 100 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                        // The title reads "Total (" followed by the AllPanelSurveys label, a
                        // colon, the survey count and ")". With a label of "Surveys" and
                        // TotalSurveys of 12, it shows "Total (Surveys: 12)".
                        Write(Html.Raw(Labels.AllPanelSurveys));

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 100 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                                       // TotalSurveys is nullable, and "?? 0" turns a
                                                       // missing count into 0, so the title never shows an
                                                       // empty number. Write HTML-encodes the boxed value
                                                       // before output.
                                                       Write(Model.Totals.TotalSurveys ?? 0);

            
            #line default
            #line hidden
WriteLiteral(")</div>\r\n\r\n                <div class=\"line\">\r\n                    <div class=\"l" +
"abel\">");

            
            #line 103 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                       Write(Html.Raw(Labels.TotalCases));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 105 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   // Each totals line follows the same three-div layout: a raw
                                   // label, an empty symbol div, and a stats value. The value uses
                                   // "?? 0" so a null count is shown as 0 rather than left blank.
                                   Write(Model.Totals.TotalCases ?? 0);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"line\">\r\n    " +
"                <div class=\"label\">");

            
            #line 108 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.TotalResponses));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 110 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   Write(Model.Totals.TotalResponses ?? 0);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"line\">\r\n    " +
"                <div class=\"label\">");

            
            #line 113 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.CompletedRespondent));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 115 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   // Pairs the CompletedRespondent label with
                                   // TotalCompletedRespondents. The label name and the property
                                   // name differ, so keep both in step when changing either one.
                                   Write(Model.Totals.TotalCompletedRespondents ?? 0);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"line\">\r\n    " +
"                <div class=\"label\">");

            
            #line 118 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.LinkedPanelists));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 120 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   Write(Model.Totals.TotalLinkedPanelists ?? 0);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"line\">\r\n    " +
"                <div class=\"label\">");

            
            #line 123 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.PanelistCompleted));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 125 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   Write(Model.Totals.TotalPanelistsCompleted ?? 0);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"line\">\r\n    " +
"                <div class=\"label\">");

            
            #line 128 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.PanelistNotCompleted));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 130 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   Write(Model.Totals.TotalPanelistNotCompleted ?? 0);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"line\">\r\n    " +
"                <div class=\"label\">");

            
            #line 133 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.LinkedSamples));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 135 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   Write(Model.Totals.TotalLinkedSamples ?? 0);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"line\">\r\n    " +
"                <div class=\"label\">");

            
            #line 138 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.Points));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 140 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   Write(Model.Totals.TotalPoints ?? 0);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n                <div class=\"line\">\r\n    " +
"                <div class=\"label\">");

            
            #line 143 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                               Write(Html.Raw(Labels.OptIn));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                    <div class=\"symbol\"></div>\r\n                    " +
"<div class=\"stats\">");

            
            #line 145 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
                                   // OptIn is written without a "?? 0" fallback, unlike the counts
                                   // above, so whatever the property holds is passed to Write as
                                   // it is.
                                   Write(Model.Totals.OptIn);

            
            #line default
            #line hidden
// Closes the last stats div, its line, and the h-surveyTotals container. This literal sits inside
// the Totals check, so opening and closing tags are only ever written together.
WriteLiteral("</div>\r\n                </div>\r\n            </div>\r\n");

            
            #line 148 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
        }

            
            #line default
            #line hidden
// Written whether or not Totals exists, so the email invitations container is always on the page,
// right after either the totals block or the surveys container.
WriteLiteral("        <div class=\"h-emailInvitationsTable\"></div>\r\n\r\n");


            
            #line 151 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
         // The SMS distribution container is written only when the model's HasSMS flag is true.
         // When it is false, the page has no h-smsDistributionTable element at all.
         if (Model.HasSMS)
        {

            
            #line default
            #line hidden
// This container is present only under the HasSMS check above. Anything that looks it up must
// allow for it to be absent.
WriteLiteral("            <div class=\"h-smsDistributionTable\"></div>\r\n");


            
            #line 153 "..\..\..\..\Areas\Panel\Views\Home\Overview.cshtml"
        }

            
            #line default
            #line hidden
// Writes the always-present h-panelPerformanceTable container, then closes main-content and the
// outer v-panel div that was opened at the start of the body.
WriteLiteral("\r\n        <div class=\"h-panelPerformanceTable\"></div>\r\n    </div>\r\n</div>");

        }
    }
}
