/*
 * Renders the Advanced Analytics part of a user's permission settings. It writes two hidden inputs
 * holding the allowed and denied bit masks, then a table whose rows are each drawn by the
 * _PermissionRow partial from a bit value, a pair of masks, a label and a CSS class. Rows come in
 * groups: a parent row in its own tbody, whose bit value is the sum of its children's bits,
 * followed by an id-tagged tbody holding View, Create/Update and Modify rows. Model flags decide
 * which groups appear. Every group row shares the same masks, read once into locals at the top.
 */
namespace ASP {
    using TelvoTia;
    using System;
    using System.Dynamic;
    using System.Web;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Resources;
    using A4Survey.Areas.Settings.Models;
    
    
    /// <summary>
    /// The view is typed to PermissionsModel, so Model inside Execute exposes
    /// AdvancedAnalyticsPermissions and the feature flags directly.
    /// </summary>
    public class _Page_Areas_Settings_Views_Users__SentimentAnalysisPermissions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.PermissionsModel> {
        public _Page_Areas_Settings_Views_Users__SentimentAnalysisPermissions_cshtml() {
        }
        /// <summary>
        /// Casts the running application object to global_asax; an application of any other type
        /// would make this getter throw InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Emits markup strictly in document order: WriteLiteral writes fixed markup unencoded,
        /// Write HTML-encodes plain strings, and partial results pass through as already-rendered
        /// HTML.
        /// </summary>
        public override void Execute() {

// The masks are copied into locals once, so every group row below tests its bit against the same
// Allowed and Denied values.
long allowed = Model.AdvancedAnalyticsPermissions.Allowed;
long denied = Model.AdvancedAnalyticsPermissions.Denied;
int exclusionMode = Model.AdvancedAnalyticsPermissions.ExclusionMode;


WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"permissionTable\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 11 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
// HiddenFor names the input after the model path, so the current Allowed mask posts back to
// AdvancedAnalyticsPermissions.Allowed even for bits whose rows are hidden; the "allowed" class
// gives the markup a selector for this input.
Write(Html.HiddenFor(x => x.AdvancedAnalyticsPermissions.Allowed, new { @class = "allowed" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 12 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
// Same as the Allowed input, for the Denied mask; the "denied" class distinguishes the two inputs.
Write(Html.HiddenFor(x => x.AdvancedAnalyticsPermissions.Denied, new { @class = "denied" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n    <fieldset>\r\n        <legend");

WriteLiteral(" class=\"bold\"");

WriteLiteral(">&nbsp;");

            
            #line 15 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
                       // Resource title, HTML-encoded by Write and padded with non-breaking spaces
                       // inside the legend.
                       Write(Titles.AdvancedAnalytics);

            
            #line default
            #line hidden
WriteLiteral("&nbsp;</legend>\r\n        <table>\r\n            <tr>\r\n                <th");

WriteLiteral(" class=\"thSubMenu\"");

WriteLiteral("></th>\r\n                <th");

WriteLiteral(" class=\"thCheckBox\"");

WriteLiteral("><span>");

            
            #line 18 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
                                Write(Labels.Allow);

            
            #line default
            #line hidden
WriteLiteral("</span></th>\r\n                <th");

WriteLiteral(" class=\"thCheckBox\"");

WriteLiteral("><span>");

            
            #line 19 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
                                Write(Labels.Deny);

            
            #line default
            #line hidden
WriteLiteral("</span></th>\r\n            </tr>\r\n\r\n");

WriteLiteral("            ");

            
            #line 22 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
            // This row takes the model's FeatureAllowed and FeatureDenied masks instead of the
            // Advanced Analytics pair, so bit 67108864 is checked against a different permission
            // set from every other row in the table.
            Write(Html.Partial("_PermissionRow", new PermissionModel(67108864L, Model.FeatureAllowed, Model.FeatureDenied, Titles.AccessAdvancedAnalytics, "section_feature feature_specific")));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\r\n");

            
            #line 25 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
             // Sentiment and NPS rows appear only when Torrira Intelligence is enabled. When it
             // is off, their bits are still kept in the hidden masks but cannot be edited here.
             if (Model.EnableTorriraIntelligence)
            {
                
            
            #line default
            #line hidden
WriteLiteral("                <tbody>\r\n");

WriteLiteral("                    ");

            
            #line 28 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // Parent bit 112 equals 16 + 32 + 64, the three child bits in the Dashboard tbody
               // below, so the header row spans the whole group; "parent-row" marks it as a group
               // header.
               Write(Html.Partial("_PermissionRow", new PermissionModel(112L, allowed, denied, Titles.SentimentAnalysisDashboard, "parent-row")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </tbody>\r\n");

WriteLiteral("                <tbody");

WriteLiteral(" id=\"Dashboard\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 31 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // View row for the sentiment group: bit 16 against the shared masks, with no extra
               // CSS class.
               Write(Html.Partial("_PermissionRow", new PermissionModel(16L, allowed, denied, Labels.View, String.Empty)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 34 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // The extra arguments pass false and the View bit as the text "16", tying
               // Create/Update to the View row of the same group; Modify below passes the same
               // reference.
               Write(Html.Partial("_PermissionRow", new PermissionModel(32L, allowed, denied, Labels.CreateUpdate, String.Empty, false, Convert.ToString(16L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 37 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               Write(Html.Partial("_PermissionRow", new PermissionModel(64L, allowed, denied, Labels.Modify, String.Empty, false, Convert.ToString(16L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </tbody>\r\n");

WriteLiteral("                <tbody>\r\n");

WriteLiteral("                    ");

            
            #line 40 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // Unlike the other groups, the NPS parent and its single View child both use bit
               // 256, so header and child test the same bit.
               Write(Html.Partial("_PermissionRow", new PermissionModel(256L, allowed, denied, Titles.NpsDashboard, "parent-row")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </tbody>\r\n");

WriteLiteral("                <tbody");

WriteLiteral(" id=\"NpsDashboard\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 43 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // Only a View row exists for NPS, so the NpsDashboard tbody holds one row.
               Write(Html.Partial("_PermissionRow", new PermissionModel(256L, allowed, denied, Labels.View, String.Empty)));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </tbody>\r\n");

            
            #line 45 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 46 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
             // Text highlighter rows appear with Torrira Intelligence or with
             // ShowAdvancedAnalyticsWithoutLicense, and then only if IsTextHighlighterEnabled is
             // also true.
             if (Model.EnableTorriraIntelligence || Model.ShowAdvancedAnalyticsWithoutLicense)
            {
                
            
            #line default
            #line hidden
            
            #line 48 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
                 if(Model.IsTextHighlighterEnabled)
                {

            
            #line default
            #line hidden
WriteLiteral("                <tbody>\r\n");

WriteLiteral("                    ");

            
            #line 51 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // Parent bit 28672 equals 4096 + 8192 + 16384, the View, Create/Update and Modify
               // bits listed in the TextHighlighterDashboard tbody.
               Write(Html.Partial("_PermissionRow", new PermissionModel(28672L, allowed, denied, Titles.TextHighlighterDashboard, "parent-row")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </tbody>\r\n");

WriteLiteral("                <tbody");

WriteLiteral(" id=\"TextHighlighterDashboard\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 54 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               Write(Html.Partial("_PermissionRow", new PermissionModel(4096L, allowed, denied, Labels.View, String.Empty)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 57 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // Create/Update and Modify in this group refer to the View bit as the text "4096",
               // following the same pattern as the sentiment group.
               Write(Html.Partial("_PermissionRow", new PermissionModel(8192L, allowed, denied, Labels.CreateUpdate, String.Empty, false, Convert.ToString(4096L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 60 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               Write(Html.Partial("_PermissionRow", new PermissionModel(16384L, allowed, denied, Labels.Modify, String.Empty, false, Convert.ToString(4096L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </tbody>\r\n");

            
            #line 62 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
                }
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 64 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
             // Heat map rows need both flags; ShowAdvancedAnalyticsWithoutLicense alone does not
             // show them, unlike the text highlighter rows.
             if (Model.EnableTorriraIntelligence && Model.IsImageHeatMapEnabled)
            {
                
            
            #line default
            #line hidden
WriteLiteral("                <tbody>\r\n");

WriteLiteral("                    ");

            
            #line 67 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // Parent bit 458752 equals 65536 + 131072 + 262144, the three child bits in the
               // ImageHeatMap tbody.
               Write(Html.Partial("_PermissionRow", new PermissionModel(458752L, allowed, denied, Titles.ImageHeatMapDashboard, "parent-row")));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </tbody>\r\n");

WriteLiteral("                <tbody");

WriteLiteral(" id=\"ImageHeatMap\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

            
            #line 70 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               Write(Html.Partial("_PermissionRow", new PermissionModel(65536L, allowed, denied, Labels.View, String.Empty)));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 73 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               // Create/Update and Modify here refer to the View bit as the text "65536".
               Write(Html.Partial("_PermissionRow", new PermissionModel(131072L, allowed, denied, Labels.CreateUpdate, String.Empty, false, Convert.ToString(65536L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("                    ");

            
            #line 76 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
               Write(Html.Partial("_PermissionRow", new PermissionModel(262144L, allowed, denied, Labels.Modify, String.Empty, false, Convert.ToString(65536L))));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </tbody>\r\n");

            
            #line 78 "..\..\Areas\Settings\Views\Users\_SentimentAnalysisPermissions.cshtml"
            }

            
            #line default
            #line hidden
// Closes the table, fieldset and div opened at the top; this runs whichever groups were shown, so
// the markup stays balanced even when no conditional group renders.
WriteLiteral("        </table>\r\n    </fieldset>\r\n</div>");

        }
    }
}
