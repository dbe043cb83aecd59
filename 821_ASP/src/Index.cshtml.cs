/*
 * Renders a project's quota management page from a QuotasModel. Execute registers two sections
 * with DefineSection. The "styles" section holds a CSS bundle. The "scripts" section holds the
 * quotas script bundle, then an inline script and a series of enum-detail helper outputs. The
 * inline script builds localized text objects and sets flags on a global `quotas` object, and it
 * depends on that object already existing when it runs. Execute then writes the page body: a
 * toolbar with an Actions menu and a New menu, header notices, summary figures, an empty
 * h-quotasTable container and four raw HTML blocks taken from the model. Model.IsInterviewerActive
 * being true removes every editing entry from the toolbar, and Model.Active and
 * Model.OutdatedStrata decide which notices appear. Warning 1591 about missing XML documentation
 * is switched off for the file and restored after the namespace.
 */
#pragma warning disable 1591

namespace ASP
{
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
    using Evsano.Resources;
    using A4Survey;
    using A4Survey.Areas.Project;
    using A4Survey.Helpers;
    using A4Survey.Models;
    
    #line 2 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
    using Evsano.API.Enums;
    
    #line default
    #line hidden
    using Evsano.Framework;
    
    #line 3 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
    using A4Survey.Areas.Project.Models;
    
    #line default
    #line hidden
    
    
    #line 20 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
    
    
    #line default
    #line hidden
    
    #line 23 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
    
    
    #line default
    #line hidden
    
    #line 26 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
    
    #line default
    #line hidden
    /// <summary>
    /// The page derives from WebViewPage&lt;QuotasModel&gt;, so every Model access below is typed
    /// to QuotasModel. All output is produced by Execute, and nothing is stored between requests.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Project_Views_Quotas_Index_cshtml : System.Web.Mvc.WebViewPage<QuotasModel>
    {
        /// <summary>
        /// The constructor is empty. The page keeps no fields of its own, and every value it writes
        /// comes from Model, Resources or helper calls made inside Execute.
        /// </summary>
        public _Page_Areas_Project_Views_Quotas_Index_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the current HttpContext's application instance to global_asax. If the
                // running application object is of any other type, the cast throws
                // InvalidCastException instead of returning null.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes the page in one pass. The two DefineSection calls only register delegates at this
        /// point; their lambdas run later, when the layout renders the "styles" and "scripts"
        /// sections. This means the body markup after them is written to this page's output first,
        /// and the sections' text appears wherever the layout places it.
        /// </summary>
        public override void Execute()
        {
// Leading line break before the section definitions; it becomes part of the body output, not of
// any section.
WriteLiteral("\r\n");
            
            #line 17 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
 
    // The styles section contains nothing but the quotas CSS bundle. If the layout never renders a
    // "styles" section, the delegate is simply not invoked.
    base.DefineSection("styles", () => {

WriteLiteral("\r\n    ");

            
            #line 19 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
// Styles.Render resolves the virtual bundle path "~/Content/Style/Survey/Quotas/css" through
// System.Web.Optimization and writes the resulting link markup. Whether that is one bundled file
// or several depends on the optimization settings of the application, not on this page.
Write(Styles.Render("~/Content/Style/Survey/Quotas/css"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 21 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
    });
    // The scripts section's order matters. The bundle is written first, and the inline script
    // after it assigns properties on `quotas` without declaring it. Moving the bundle below the
    // inline script, or dropping it, would make those assignments fail when `quotas` is undefined
    // at that moment.
    base.DefineSection("scripts", () => {

WriteLiteral("\r\n    ");

            
            #line 24 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
// Writes the quotas script bundle. It is the only script this page emits ahead of the inline block
// that reads and assigns `quotas`.
Write(Scripts.Render("~/bundles/project/quotas"));

            
            #line default
            #line hidden
// Starts the inline script, which declares the global `resources` object as a JavaScript object
// literal. Each value is a quoted string whose contents are written by the following Write calls.
WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// From here to the end of `resources`, each value is written through Html.Raw. That means the
// resource text is inserted without HTML encoding, and the localized text ends up verbatim between
// the JavaScript double quotes.
WriteLiteral(">\r\n        var resources = {\r\n            \"ProjectId\": \"");

            
            #line 28 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    // The "ProjectId" key is filled from Resources.Labels.Project, the same
                    // resource the "Project" key uses on the next entry, so both keys carry
                    // identical text.
                    Write(Html.Raw(Resources.Labels.Project));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Project\": \"");

            
            #line 29 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
             Write(Html.Raw(Resources.Labels.Project));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Id\": \"");

            
            #line 30 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
      Write(Html.Raw(Resources.Labels.Id));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"StratumId\": \"");

            
            #line 31 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Stratum));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Criterion\": \"");

            
            #line 32 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Criterion));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Frequence\": \"");

            
            #line 33 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.Freq));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Status\": \"");

            
            #line 34 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Html.Raw(Resources.Labels.Status));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Label\": \"");

            
            #line 35 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
           Write(Html.Raw(Resources.Labels.Label));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Objective\": \"");

            
            #line 36 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
               Write(Html.Raw(Resources.Labels.Quota));

            
            #line default
            #line hidden
// "Objective_Perc" is composed of the Quota label followed by the literal " (%)". For example, if
// the label text is "Quota", the script receives "Quota (%)".
WriteLiteral("\",\r\n            \"Objective_Perc\": \"");

            
            #line 37 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                // Same resource as the "Objective" key above; only the literal suffix written
                // after it differs.
                Write(Html.Raw(Resources.Labels.Quota));

            
            #line default
            #line hidden
WriteLiteral(" (%)\",\r\n            \"Unused\": \"");

            
            #line 38 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
           Write(Html.Raw(Resources.Labels.Unused));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Online\": \"");

            
            #line 39 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Html.Raw(Resources.Labels.Online));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Completed\": \"");

            
            #line 40 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
              Write(Html.Raw(Resources.Labels.Completed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ToDo\": \"");

            
            #line 41 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
          Write(Html.Raw(Resources.Labels.ToDo));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Schedule\": \"");

            
            #line 42 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
              Write(Html.Raw(Resources.Labels.QuotasSchedule));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Group\": \"");

            
            #line 43 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
           Write(Html.Raw(Resources.Labels.Group));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Role\": \"");

            
            #line 44 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
          Write(Html.Raw(Resources.Labels.Role));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Weight\": \"");

            
            #line 45 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Html.Raw(Resources.Labels.Weight));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"StatusOpen\": \"");

            
            #line 46 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                // The three status texts come from Resources.Types rather than Resources.Labels.
                // The shorter "Open", "HalfOpen" and "Close" keys that follow use separate Labels
                // entries.
                Write(Html.Raw(Resources.Types.QuotaStatusOpen));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"StatusHalfOpen\": \"");

            
            #line 47 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.Types.QuotaStatusHalfOpen));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"StatusClosed\": \"");

            
            #line 48 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                 Write(Html.Raw(Resources.Types.QuotaStatusClosed));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Open\": \"");

            
            #line 49 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
          Write(Html.Raw(Resources.Labels.Open));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"HalfOpen\": \"");

            
            #line 50 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
             Write(Html.Raw(Resources.Labels.HalfOpen));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Close\": \"");

            
            #line 51 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
           Write(Html.Raw(Resources.Labels.Close));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Properties\": \"");

            
            #line 52 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
               Write(Html.Raw(Resources.Labels.Properties));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Delete\": \"");

            
            #line 53 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Html.Raw(Resources.Labels.Delete));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ModifyObjective\": \"");

            
            #line 54 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.ModifyQuota));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"InsertStratumAbove\": \"");

            
            #line 55 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.InsertStratumAbove));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"InsertStratumBelow\": \"");

            
            #line 56 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.InsertStratumBelow));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Browse\": \"");

            
            #line 57 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
           Write(Html.Raw(Resources.Labels.Browse));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"IncrementQuestion\": \"");

            
            #line 58 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    Write(Html.Raw(Resources.Labels.IncrementQuestion));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AttributeEmpty\": \"");

            
            #line 59 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                   // The keys from here use ErrorMessages and InlineTexts resources, still
                   // inserted raw, in the same quoted-string form as the labels above.
                   Write(Html.Raw(Resources.ErrorMessages.AttributeEmpty));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"StrataRequired\": \"");

            
            #line 60 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.ErrorMessages.StrataRequired));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CalculateUpdated\": \"");

            
            #line 61 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                     Write(Html.Raw(Resources.InlineTexts.CalculateUpdated));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CopyStrata\": \"");

            
            #line 62 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
               Write(Html.Raw(Resources.InlineTexts.CopyStrata));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ValidityPeriod\": \"");

            
            #line 63 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.ValidityPeriod));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SurveyStartingMonth\": \"");

            
            #line 64 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                      Write(Html.Raw(Resources.Labels.SurveyStartingMonth));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"BreakdownTimeInterval\": \"");

            
            #line 65 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.BreakdownTimeInterval));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SampleLoadDayOfWeek\": \"");

            
            #line 66 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                       Write(Html.Raw(Resources.Labels.SampleLoadDayOfWeek));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"QuotaBuffer\": \"");

            
            #line 67 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.QuotaBuffer));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"QuotaPeriod\": \"");

            
            #line 68 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.QuotaPeriod));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"FrequencyPeriod\": \"");

            
            #line 69 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                   Write(Html.Raw(Resources.Labels.FrequencyPeriod));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ToDoPeriod\": \"");

            
            #line 70 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.ToDoPeriod));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PercentPeriod\": \"");

            
            #line 71 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.PercentPeriod));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"DefaultStatus\": \"");

            
            #line 72 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                Write(Html.Raw(Resources.Labels.DefaultStatus));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"AllQuotas\": \"");

            
            #line 73 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
               // "AllQuotas" and "SearchQuotas" take their text from the AllStrata and
               // SearchStrata resources, so the key names and resource names differ.
               Write(Html.Raw(Resources.Labels.AllStrata));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"SearchQuotas\": \"");

            
            #line 74 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                 Write(Html.Raw(Resources.Labels.SearchStrata));

            
            #line default
            #line hidden
// The split literal joins into the key "SingularName". The `resources` object is closed here and
// `confirmDeleteStrataResources` is opened, holding the singular and plural names of a stratum.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteStrataResources = {\r\n            \"S" +
"ingularName\": \"");

            
            #line 78 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.Stratum));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"PlurialName\": \"");

            
            #line 79 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                        Write(Html.Raw(Resources.Labels.Strata));

            
            #line default
            #line hidden
// Closes the delete-strata names and opens `confirmDeleteAllStrataResources`, which carries a
// title, a message, checkbox text and the confirm button label.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteAllStrataResources = {\r\n            " +
"\"Title\": \"");

            
            #line 83 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    // Unlike the entries above, these values use plain Write, which HTML-encodes
                    // strings. For example, a title containing an apostrophe reaches the script as
                    // &#39; rather than as the character itself. This encoded form continues
                    // through the recompute-counters object.
                    Write(Resources.Titles.DeleteAllStrata);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 84 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    Write(Resources.BlockTexts.DeleteAllStrata);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

            
            #line 85 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                        Write(Resources.InlineTexts.DeleteAllStrataConfirmation);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 86 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                         Write(Resources.Labels.Delete);

            
            #line default
            #line hidden
// Opens `confirmReindexResources`: title, message and a confirm label. The Confirm label is shared
// with the calculate and recompute dialogs.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmReindexResources = {\r\n            \"Tit" +
"le\": \"");

            
            #line 90 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Resources.Titles.Reindex);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 91 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Resources.BlockTexts.ReindexQuotas);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 92 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                         Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
// Opens `confirmCalculateResources`, built the same way as the reindex object, with HTML-encoded
// values.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmCalculateResources = {\r\n            \"Titl" +
"e\": \"");

            
            #line 96 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Resources.Titles.Calculate);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 97 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Resources.BlockTexts.Calculate);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 98 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                         Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
// Opens `confirmRecalculateCountersResources`. Its Title and Message come from the
// RecomputeCounters resources.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmRecalculateCountersResources = {\r\n       " +
"     \"Title\": \"");

            
            #line 102 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    Write(Resources.Titles.RecomputeCounters);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 103 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    Write(Resources.BlockTexts.RecomputeCounters);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

            
            #line 104 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                         Write(Resources.Labels.Confirm);

            
            #line default
            #line hidden
// Opens `confirmAffectQuotasResources`. Here Html.Raw is used again, so its Title and Message are
// written unencoded, unlike the three dialog objects just before it.
WriteLiteral("\"\r\n        };\r\n\r\n        var confirmAffectQuotasResources = {\r\n            " +
"\"Title\": \"");

            
            #line 108 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    Write(Html.Raw(Resources.Titles.Quotas));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n            \"Message\": \"");

            
            #line 109 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            Write(Html.Raw(Resources.BlockTexts.AffectQuotas));

            
            #line default
            #line hidden
// Sets flags on `quotas`. Each boolean goes through ToString and then ToLower, because
// bool.ToString yields "True" or "False". For example, IsRoles being true is written as
// `quotas.isRoleAssignment = true;`, which is a valid JavaScript literal, whereas "True" would be
// read as an undefined identifier.
WriteLiteral("\"\r\n        };\r\n\r\n        quotas.isRoleAssignment = ");

            
            #line 112 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                           Write(Model.IsRoles.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        quotas.isSmooth = ");

            
            #line 113 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                    Write(Model.Smooth.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        quotas.isTrackingEnabled = ");

            
            #line 114 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                              // Two tracking flags are sent: the page's own IsTrackingEnabled and
                              // the separate IsTrackingEnabledGlobal. Both use the same lower-case
                              // conversion.
                              Write(Model.IsTrackingEnabled.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        quotas.isTrackingEnabledGlobal = ");

            
            #line 115 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                    Write(Model.IsTrackingEnabledGlobal.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        quotas.defaultStartingMonthCode = ");

            
            #line 116 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                    // The starting-month code is written without quotes, so the
                                    // text ToValueString produces is taken as a bare JavaScript
                                    // expression. The name on the next assignment is written
                                    // inside quotes as a string.
                                    Write(Model.DefaultStartingSurveyMonth.ToValueString());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        quotas.defaultStartingMonthName = \"");

            
            #line 117 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                       // Write on this value writes its string form HTML-encoded
                                       // into a quoted JavaScript string, giving the client a
                                       // display name to go with the code assigned just above.
                                       Write(Model.DefaultStartingSurveyMonth);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        quotas.defaultSampleLoadDayCode = ");

            
            #line 118 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                   // Same pairing as the starting month: an unquoted code from
                                   // ToValueString here, and an encoded, quoted name from the
                                   // plain value next.
                                   Write(Model.DefaultSampleLoadDay.ToValueString());

            
            #line default
            #line hidden
WriteLiteral(";\r\n        quotas.defaultSampleLoadDayName = \"");

            
            #line 119 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                      Write(Model.DefaultSampleLoadDay);

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        quotas.objective = ");

            
            #line 120 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                     // SurveyObjective is written unquoted, so whatever its string form is becomes
                     // a bare JavaScript expression assigned to quotas.objective. The same value
                     // is also shown as text in the page body's Objective summary.
                     Write(Model.SurveyObjective);

            
            #line default
            #line hidden
WriteLiteral(";\r\n        quotas.isInterviewerActive = ");

            
            #line 121 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                 // IsInterviewerActive is passed to the client as a lower-case
                                 // boolean. The same flag is also tested on the server below to
                                 // leave editing menu entries out of the markup.
                                 Write(Model.IsInterviewerActive.ToString().ToLower());

            
            #line default
            #line hidden
// Ends the inline script. The enum-detail outputs follow it, still inside the scripts section.
WriteLiteral(";\r\n    </script>\r\n\r\n");

WriteLiteral("    ");

            
            #line 125 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
// Calls the RenderJavascriptEnumDetails helper once per enum type, and each result is written into
// the scripts section after the inline script. There are six calls: three Evsano.API.Enums types,
// System.DayOfWeek, and two period and interval enums.
Write(Html.RenderJavascriptEnumDetails<Evsano.API.Enums.QuotaStatus>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 126 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
Write(Html.RenderJavascriptEnumDetails<Evsano.API.Enums.QuotaDefaultStatus>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 127 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
Write(Html.RenderJavascriptEnumDetails<Evsano.API.Enums.MonthOfYear>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 128 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
// System.DayOfWeek is the base-library enum. It is rendered through the same helper as the project
// enums that cover the sample load day.
Write(Html.RenderJavascriptEnumDetails<System.DayOfWeek>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 129 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
Write(Html.RenderJavascriptEnumDetails<Evsano.API.Enums.ValidityPeriodTypes>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 130 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
Write(Html.RenderJavascriptEnumDetails<Evsano.API.Enums.BreakdownTimeIntervalTypes>());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 131 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
    });
    
            
            #line default
            #line hidden
// Page body starts here. The outer div carries a `v-quotas` class, and inside it sit the header
// and the main content.
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"quotas v-quotas\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 134 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
   // The shared _MainHeader partial view is rendered inside #main-header, ahead of the toolbar.
   Write(Html.Partial("_MainHeader"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <span");

// The outdated-strata panel is always written, and only its visibility depends on the model.
WriteLiteral(" class=\"outdated-strata-panel v-outdatedStrataPanel\"");

// Builds the style attribute from a literal "display:" plus a value picked by OutdatedStrata. The
// literal part is flagged true, so it is written as is; the model-derived part is flagged false,
// so it is encoded. For example, OutdatedStrata = 3 gives style="display: inline-block", while 0
// or any negative count gives style="display:none".
WriteAttribute("style", Tuple.Create(" style=\"", 6523), Tuple.Create("\"", 6594)
, Tuple.Create(Tuple.Create("", 6531), Tuple.Create("display:", 6531), true)
            
            #line 136 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
, Tuple.Create(Tuple.Create("", 6539), Tuple.Create<System.Object, System.Int32>(Model.OutdatedStrata > 0 ? " inline-block" : "none"
            
            #line default
            #line hidden
, 6539), false)
);

WriteLiteral(">\r\n");

WriteLiteral("                ");

            
            #line 137 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
           // The panel shows the recalculation-required text followed by a link carrying the class
           // h-calculate. The Actions menu uses the same class on its Calculate entry, but that
           // entry is hidden when an interviewer is active; this panel link is not.
           Write(Resources.Labels.QuotaRecalculationRequired);

            
            #line default
            #line hidden
WriteLiteral("<a");

WriteLiteral(" href=\"#\"");

WriteLiteral(" class=\"h-calculate link-button\"");

WriteLiteral(">");

            
            #line 137 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                 Write(Resources.Labels.Calculate);

            
            #line default
            #line hidden
WriteLiteral("</a>                \r\n            </span>\r\n                    \r\n            <div");

// Actions dropdown: a toggle button with a caret icon, followed by an unordered menu list.
WriteLiteral(" class=\"button-group dropdown-container h-browse-menu button-group-actions\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"button dropdown-toggle\"");

WriteLiteral(">");

            
            #line 140 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                            Write(Resources.Labels.Actions);

            
            #line default
            #line hidden
WriteLiteral("<span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span></div>\r\n                    <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n");

            
            #line 142 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 142 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                         // While an interviewer is active, the settings, copy-strata-definition
                         // and delete-all entries are left out, together with their two dividers.
                         // They are not just hidden; they are absent from the markup.
                         if (!Model.IsInterviewerActive)
                        {
            
            #line default
            #line hidden
WriteLiteral("                            <li");

WriteLiteral(" class=\"h-settings\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 144 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                   Write(Resources.Labels.Settings);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

WriteLiteral("                            <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

WriteLiteral("                            <li");

WriteLiteral(" class=\"h-copyStrataDefFrom button-copyfrom\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 147 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                                            Write(Resources.Labels.CopyStrataDefFrom);

            
            #line default
            #line hidden
// The copy entry carries two classes, h-copyStrataDefFrom and button-copyfrom; the trailing spaces
// inside the literal are part of the output.
WriteLiteral("</a></li>                            \r\n");

WriteLiteral("                            <li");

WriteLiteral(" class=\"h-deleteAll\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 148 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                      Write(Resources.Labels.DeleteAll);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

WriteLiteral("                            <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");

            
            #line 150 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                        }
            
            #line default
            #line hidden
// The Import/Export item and its submenu are always written. Only the CSV import entry inside it
// depends on interviewer activity.
WriteLiteral("                        <li");

WriteLiteral(" class=\"h-importExport\"");

WriteLiteral(">\r\n                            <a><span");

WriteLiteral(" class=\"item-label\"");

WriteLiteral(">");

            
            #line 152 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                   Write(Resources.Labels.ImportExport);

            
            #line default
            #line hidden
WriteLiteral("</span><span");

WriteLiteral(" class=\"icon submenu-icon\"");

WriteLiteral("><i");

WriteLiteral(" class=\"fa fa-caret-right\"");

WriteLiteral("></i></span></a>\r\n                            <ul");

WriteLiteral(" class=\"dropdown-submenu left\"");

WriteLiteral(">\r\n");

            
            #line 154 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                
            
            #line default
            #line hidden
            
            #line 154 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                 // CSV import is offered only when no interviewer is active. CSV
                                 // and Excel export stay available in both cases.
                                 if (!Model.IsInterviewerActive)
                                {
            
            #line default
            #line hidden
WriteLiteral("                                    <li");

WriteLiteral(" class=\"h-importCSV button-importcsv\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 156 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                                               Write(Resources.Labels.ImportFromCSV);

            
            #line default
            #line hidden
WriteLiteral("</a></li>                                    \r\n");

            
            #line 157 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                }
            
            #line default
            #line hidden
WriteLiteral("                                <li");

WriteLiteral(" class=\"h-exportCSV button-exportcsv\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 158 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                                          Write(Resources.Labels.ExportToCSV);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                                <li");

WriteLiteral(" class=\"h-exportExcel button-exportexcel\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 159 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                                              Write(Resources.Labels.ExportToExcel);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                            </ul>\r\n                        </li>\r\n\r\n       " +
"                 <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n\r\n                        <li");

// The reindex entry is always present, whatever the interviewer state.
WriteLiteral(" class=\"h-reIndex\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 164 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                Write(Resources.Labels.ReIndex);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 165 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                        
            
            #line default
            #line hidden
            
            #line 165 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                         // The Calculate menu entry is omitted while an interviewer is active,
                         // though Recompute Counters just after it is kept.
                         if (!Model.IsInterviewerActive)
                        {
            
            #line default
            #line hidden
WriteLiteral("                            <li");

WriteLiteral(" class=\"h-calculate\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 167 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                   Write(Resources.Labels.Calculate);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");

            
            #line 168 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                        }
            
            #line default
            #line hidden
WriteLiteral("                        <li");

WriteLiteral(" class=\"h-recomputeCounters\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 169 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                               Write(Resources.Labels.RecomputeCounters);

            
            #line default
            #line hidden
WriteLiteral("</a></li>                        \r\n                        <li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n                        <li");

WriteLiteral(" class=\"h-viewReport\"");

WriteLiteral("><a");

// The report link's href is Model.QuotasReportUrl, written as an encoded attribute value.
// target="_blank" then opens the report in a new browsing context.
WriteAttribute("href", Tuple.Create(" href=\"", 9176), Tuple.Create("\"", 9205)
            
            #line 171 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
, Tuple.Create(Tuple.Create("", 9183), Tuple.Create<System.Object, System.Int32>(Model.QuotasReportUrl
            
            #line default
            #line hidden
, 9183), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 171 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                                                                                      Write(Resources.Labels.ViewQuotasReport);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n                    </ul>\r\n                </div>\r\n\r\n");

            
            #line 175 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                
            
            #line default
            #line hidden
            
            #line 175 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                 // The New dropdown, with its stratum, multiple strata and definition wizard
                 // options, is written only when no interviewer is active. That leaves no way to
                 // add strata from this page's markup during interviewing.
                 if (!Model.IsInterviewerActive)
                {
            
            #line default
            #line hidden
            
            #line 177 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
               // RenderButtonDropDown receives three ButtonDropDownOptionModel items, each pairing
               // a label with an anonymous object holding a CSS class. It also receives the button
               // text, the container classes and a last string argument, "important".
               Write(Html.RenderButtonDropDown(new[] { 
                        new ButtonDropDownOptionModel(Resources.Labels.Stratum, new { @class = "h-addStratum" }), 
                        new ButtonDropDownOptionModel(Resources.Labels.MultipleStrata, new { @class = "h-addMultipleStrata" }), 
                        new ButtonDropDownOptionModel(Resources.Labels.DefinitionWizard, new { @class = "h-openStrataWizard" }) }, 
                        Resources.Labels.New, "h-addStrataMenu button-group-new", "important"));

            
            #line default
            #line hidden
            
            #line 181 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n        <div");

WriteLiteral(" class=\"header-info\"");

WriteLiteral(">\r\n");

            
            #line 183 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            
            
            #line default
            #line hidden
            
            #line 183 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
             // When Model.Active is false, a warning is shown with the quotas-inactive text and an
             // h-settings link. This link is written even while an interviewer is active, although
             // the Actions menu's settings entry is then left out.
             if (!Model.Active)
            {
            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteLiteral(" class=\"page-warning-container v-inactiveQuotasMessage\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" class=\"service-stopped-message\"");

WriteLiteral(">");

            
            #line 185 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                                               Write(Resources.InlineTexts.QuotasInactive);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n                    <div");

WriteLiteral(" class=\"h-settings link-button\"");

WriteLiteral(">");

            
            #line 186 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                              Write(Resources.Labels.EditSettings);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n                </div>\r\n");

            
            #line 188 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            <span");

WriteLiteral(" class=\"survey-count v-surveyCount\"");

// The survey-count span is written with an empty inner span, so the page renders no count text
// here.
WriteLiteral("><span></span></span>\r\n        </div>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"page-title quotasInfo\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"info\"");

WriteLiteral(">");

            
            #line 194 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                             // Summary line of four figures: objective, frequency,
                                             // to-do and percentage. Each value is encoded by
                                             // Write and prefixed by its label and ": ".
                                             Write(Resources.Labels.Objective);

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 194 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                              Write(Model.SurveyObjective);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"info\"");

WriteLiteral(">");

            
            #line 195 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                             Write(Resources.Labels.Frequency);

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 195 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                              Write(Model.Frequency);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"info\"");

WriteLiteral(">");

            
            #line 196 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                             Write(Resources.Labels.ToDo);

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 196 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                           Write(Model.ToDo);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n            <span");

WriteLiteral(" class=\"info\"");

WriteLiteral(">");

            
            #line 197 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                             Write(Resources.Labels.Percentage);

            
            #line default
            #line hidden
WriteLiteral(": ");

            
            #line 197 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
                                                               // Math.Round to 2 decimals uses the default
                                                               // midpoint-to-even rule. For example, 2.125 becomes
                                                               // 2.12, not 2.13. The rounded number is then written
                                                               // in the current culture's number format.
                                                               Write(System.Math.Round(Model.Percentage, 2));

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n        </div>\r\n\r\n        <div");

// The quotas table container is written empty, so no quota rows come from this markup.
WriteLiteral(" class=\"h-quotasTable\"");

WriteLiteral("></div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 201 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
   // ScheduleOptions, RoleOptions, IncQuestionOptions and BreakdownTimeIntervalOptions are written
   // through Html.Raw. Whatever markup the model holds is inserted unencoded, so these properties
   // must already contain the final HTML.
   Write(Html.Raw(Model.ScheduleOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 202 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
   Write(Html.Raw(Model.RoleOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 203 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
   Write(Html.Raw(Model.IncQuestionOptions));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("        ");

            
            #line 204 "..\..\Areas\Project\Views\Quotas\Index.cshtml"
   Write(Html.Raw(Model.BreakdownTimeIntervalOptions));

            
            #line default
            #line hidden
// Closes the main content div and the outer quotas div, which ends the body output of Execute.
WriteLiteral("\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
