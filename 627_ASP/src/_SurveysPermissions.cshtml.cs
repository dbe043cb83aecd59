/*
 * Renders the survey permissions panel of a user settings form: a fieldset holding a table with
 * Allow and Deny column headers and one row per permission, each row drawn by the _PermissionRow
 * partial from a PermissionModel. Execute reads the allowed values, denied values and exclusion
 * mode from Model.SurveyPermissions once. It then emits two hidden inputs carrying those values,
 * followed by parent rows and tbody sections of child rows. Most rows are checked against the
 * survey values, while feature rows use Model.FeatureAllowed and FeatureDenied with exclusion mode
 * off. The EnableAutoTranslate setting decides which translate parent flag is shown and whether
 * the auto-translate row appears.
 */
using Evsano.Framework.Configuration;
using Evsano.Resources;
using Evsano.Framework;
using System.Web.Routing;
using System.Web.Mvc.Html;
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web;
using System.Web.Helpers;
using System.Web.WebPages;
using A4Survey.Areas.Settings.Models;

namespace ASP
{
    /// <summary>
    /// The view is typed to PermissionsModel. Execute dereferences Model.SurveyPermissions before
    /// writing anything, so a null model or a null SurveyPermissions makes it throw a
    /// NullReferenceException and produce no output.
    /// </summary>
    public class _Page_Areas_Settings_Views_Users__SurveysPermissions_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Settings.Models.PermissionsModel>
    {
        public _Page_Areas_Settings_Views_Users__SurveysPermissions_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax. If the application object is of
        /// another type, the cast throws InvalidCastException when the property is read.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Output is emitted strictly in call order, so moving any Write or WriteLiteral call moves
        /// the matching markup or row within the table.
        /// </summary>
        public override void Execute()
        {
	// These three values are read once and passed to every survey row below, so all those rows
	// share the same allowed set, denied set and exclusion mode.
	var allowedPermissions = Model.SurveyPermissions.Allowed;
	var deniedPermissions = Model.SurveyPermissions.Denied;
	var exclusionMode = Model.SurveyPermissions.ExclusionMode;

            WriteLiteral("\r\n\r\n<div");
            WriteLiteral(" class=\"permissionTable\"");
            WriteLiteral(">\r\n");
            WriteLiteral("    ");
// HiddenFor takes the input name from the expression, here SurveyPermissions.Allowed, so a posted
// form binds the value back to the same model property. The anonymous object replaces the id
// derived from the expression with the fixed id "allowed".
Write(Html.HiddenFor(x => x.SurveyPermissions.Allowed, new { id = "allowed" }));

            WriteLiteral("\r\n");
            WriteLiteral("    ");
// This is the same pattern for the denied value, with the fixed id "denied".
Write(Html.HiddenFor(x => x.SurveyPermissions.Denied, new { id = "denied" }));

            WriteLiteral(@"

    <fieldset>
        <legend class=""bold"">&nbsp;");
                        // Write HTML-encodes resource strings, so localized text cannot inject
                        // markup. The &nbsp; literals pad the legend on both sides.
                        Write(Resources.Titles.Surveys);

            WriteLiteral("&nbsp;</legend>\r\n        <table>\r\n            <tr>\r\n                <th class=\"thSubMenu\"></th>\r\n                <th class=\"thCheckBox\"><span>");
                                       Write(Resources.Labels.Allow);

            WriteLiteral("</span></th>\r\n                <th class=\"thCheckBox\"><span>");
                                       Write(Resources.Labels.Deny);

            WriteLiteral("</span></th>\r\n            </tr>\r\n\r\n");
            WriteLiteral("            ");
          // This first row sits outside every tbody. It uses the literal flag value 1, checks it
          // against the feature sets rather than the survey sets, carries the classes
          // "section_feature feature_specific", and passes false for exclusion mode.
          Write(Html.Partial("_PermissionRow", new PermissionModel(1, Model.FeatureAllowed, Model.FeatureDenied, Resources.Titles.AccessSurvey, "section_feature feature_specific", false)));

            WriteLiteral("\r\n\r\n            <tbody>\r\n");
            WriteLiteral("                ");
              // The GENERAL parent row gets its own tbody. Each later parent row is written
              // directly before the tbody holding its children.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.GENERAL, allowedPermissions, deniedPermissions, Resources.Titles.General, "parent-row", exclusionMode)));

            WriteLiteral("\r\n            </tbody>\r\n\r\n            <tbody");
            // Each tbody id names the group whose child rows it contains.
            WriteLiteral(" id=\"Survey\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.VIEW, allowedPermissions, deniedPermissions, Resources.Labels.View, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.MODIFY_STATUS, allowedPermissions, deniedPermissions, Resources.Labels.ModifyStatus, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              // The optional last argument is a string holding other flag values, each turned into
              // its decimal form by Convert.ToString(long). Here MODIFY_SURVEY is given
              // MODIFY_STATUS, which is rendered in the row just above it.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.MODIFY_SURVEY, allowedPermissions, deniedPermissions, Resources.Labels.ModifySurvey, string.Empty, exclusionMode, Convert.ToString((long)SurveyPermissionFlags.MODIFY_STATUS))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              // string.Join puts commas between the values. For flag values 4 and 8, for example,
              // the argument would be "4,8".
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.DEPLOY_SURVEY, allowedPermissions, deniedPermissions, Resources.Labels.DeploySurvey, string.Empty, exclusionMode,
                    string.Join(",", Convert.ToString((long)SurveyPermissionFlags.MODIFY_STATUS), Convert.ToString((long)SurveyPermissionFlags.MODIFY_SURVEY)))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.DELETE_SURVEY, allowedPermissions, deniedPermissions, Resources.Labels.DeleteSurvey, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              // VIEW_CHANGELOG takes its value from SurveyPermissionFlags but is checked against
              // the feature sets with exclusion mode off, as is the SIMULATION row below.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.VIEW_CHANGELOG, Model.FeatureAllowed, Model.FeatureDenied, Resources.Labels.ViewChangeLog, "feature_specific",  false)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.SIMULATION, Model.FeatureAllowed, Model.FeatureDenied, Resources.Labels.Simulation, "feature_specific",  false)));

            WriteLiteral("\r\n            </tbody>\r\n\r\n");
            WriteLiteral("            ");
          // The EDIT parent row is written between tbodies, directly before the Questionnaire
          // group it heads.
          Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.EDIT, allowedPermissions, deniedPermissions, Resources.Titles.Edit, "parent-row", exclusionMode)));

            WriteLiteral("\r\n\r\n            <tbody");
            WriteLiteral(" id=\"Questionnaire\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.VIEW_QUESTIONNAIRE, allowedPermissions, deniedPermissions, Resources.Titles.ViewQuestionnaire, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              // MODIFY_QUESTIONNAIRE names VIEW_QUESTIONNAIRE in its last argument, following the
              // same pattern as the other modify rows.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.MODIFY_QUESTIONNAIRE, allowedPermissions, deniedPermissions, Resources.Titles.ModifyQuestionnaire, string.Empty,
                    exclusionMode, Convert.ToString((long)SurveyPermissionFlags.VIEW_QUESTIONNAIRE))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.VIEW_QUOTAS, allowedPermissions, deniedPermissions, Resources.Labels.ViewQuota, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.MODIFY_QUOTAS, allowedPermissions, deniedPermissions, Resources.Labels.ModifyQuotas, string.Empty,
                    exclusionMode, Convert.ToString((long)SurveyPermissionFlags.VIEW_QUOTAS))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              // The last arguments form a chain within this group: MODIFY_QUOTA_DEFINITION names
              // MODIFY_QUOTAS, which in turn names VIEW_QUOTAS.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.MODIFY_QUOTA_DEFINITION, allowedPermissions, deniedPermissions, Resources.Labels.ModifyQuotaDefinition, string.Empty,
                    exclusionMode, Convert.ToString((long)SurveyPermissionFlags.MODIFY_QUOTAS))));

            WriteLiteral("\r\n            </tbody>\r\n\r\n\r\n");
 // Both translate branches use the same label and the same parent-row class, and differ only in
 // the flag value. The same EnableAutoTranslate test appears again below for the auto-translate
 // row, so the two checks must be changed together.
 if (Model.SurveyPermissions.EnableAutoTranslate)
{
      Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.TRANSLATE, allowedPermissions, deniedPermissions, Resources.Titles.Translate, "parent-row", exclusionMode)));

            WriteLiteral("\r\n");
}
else
{
      Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.TRANSLATE_DEPRECATED, allowedPermissions, deniedPermissions, Resources.Titles.Translate, "parent-row", exclusionMode)));

            WriteLiteral("\r\n");
}

            WriteLiteral("            <tbody");
            WriteLiteral(" id=\"Translation\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                ");
              // The Translation group reuses the generic View and Modify labels, so this parent
              // row is the only thing on screen that separates them from the Survey group rows.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.VIEW_TRANSLATION, allowedPermissions, deniedPermissions, Resources.Labels.View, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.MODIFY_TRANSLATION, allowedPermissions, deniedPermissions, Resources.Labels.Modify, string.Empty, exclusionMode, Convert.ToString((long)SurveyPermissionFlags.VIEW_TRANSLATION))));

            WriteLiteral("\r\n\r\n");
 if (Model.SurveyPermissions.EnableAutoTranslate)
{
          // AUTO_TRANSLATE is rendered only when auto-translate is enabled, and it names
          // MODIFY_TRANSLATION in its last argument. Unlike other rows, no newline literal follows
          // it, so the closing tbody comes directly after it.
          Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.AUTO_TRANSLATE, allowedPermissions, deniedPermissions, Resources.Labels.AutoTranslate, string.Empty, exclusionMode, Convert.ToString((long)SurveyPermissionFlags.MODIFY_TRANSLATION))));
}

            WriteLiteral("            </tbody>\r\n\r\n\r\n");
            WriteLiteral("            ");
      Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.DISTRIBUTE, allowedPermissions, deniedPermissions, Resources.Titles.Distribute, "parent-row", exclusionMode)));

            WriteLiteral("\r\n\r\n            <tbody");
            WriteLiteral(" id=\"Distribute\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                ");
              // The Distribute group pairs VIEW_DISTRIBUTION with MODIFY_DISTRIBUTION, which names
              // it. IMPORT_SAMPLE, the last row of the group, names no other flag.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.VIEW_DISTRIBUTION, allowedPermissions, deniedPermissions, Resources.Labels.ViewDistribution, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.MODIFY_DISTRIBUTION, allowedPermissions, deniedPermissions, Resources.Labels.ModifyDistribution, string.Empty,
                    exclusionMode, Convert.ToString((long)SurveyPermissionFlags.VIEW_DISTRIBUTION))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.IMPORT_SAMPLE, allowedPermissions, deniedPermissions, Resources.Titles.ImportSample, string.Empty, exclusionMode)));

            WriteLiteral("\r\n            </tbody>\r\n\r\n\r\n");
            WriteLiteral("            ");
      Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.ANALYZE, allowedPermissions, deniedPermissions, Resources.Titles.Analyze, "parent-row", exclusionMode)));

            WriteLiteral("\r\n\r\n            <tbody");
            WriteLiteral(" id=\"Result\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                ");
              // The Result group mixes flags from DynamicResultSetPermissionFlags,
              // SurveyPermissionFlags and ResultSetPermissionFlags. Each is cast to long and
              // checked against the same survey allowed and denied values.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)DynamicResultSetPermissionFlags.View, allowedPermissions, deniedPermissions, Resources.Labels.ViewSurveyStatus, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.VIEW_QUICK_RESULTS, allowedPermissions, deniedPermissions, Resources.Labels.ViewQuickResults, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.VIEW_OFFLINE_ACTIVITY, allowedPermissions, deniedPermissions, Resources.Labels.ViewOfflineActivity, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)ResultSetPermissionFlags.VIEW_RESPONDENT, allowedPermissions, deniedPermissions, Resources.Labels.ViewRespondent, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              // MODIFY_RESPONDENT, MODIFY_RESPONDENT_STATUS and DELETE_RESPONDENT all name
              // VIEW_RESPONDENT in their last argument.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)ResultSetPermissionFlags.MODIFY_RESPONDENT, allowedPermissions, deniedPermissions, Resources.Labels.ModifyRespondent, string.Empty,
                    exclusionMode, Convert.ToString((long)ResultSetPermissionFlags.VIEW_RESPONDENT))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)ResultSetPermissionFlags.MODIFY_RESPONDENT_STATUS, allowedPermissions, deniedPermissions, Resources.Labels.ModifyRespondentStatus, string.Empty,
                    exclusionMode, Convert.ToString((long)ResultSetPermissionFlags.VIEW_RESPONDENT))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)ResultSetPermissionFlags.DELETE_RESPONDENT, allowedPermissions, deniedPermissions, Resources.Labels.DeleteRespondent, string.Empty,
                    exclusionMode, Convert.ToString((long)ResultSetPermissionFlags.VIEW_RESPONDENT))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              // EXPORT_RESPONSE comes from SurveyPermissionFlags but names a
              // ResultSetPermissionFlags value, VIEW_RESPONDENT, in its last argument.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.EXPORT_RESPONSE, allowedPermissions, deniedPermissions, Resources.Titles.ExportResponses, string.Empty,
                    exclusionMode, Convert.ToString((long)ResultSetPermissionFlags.VIEW_RESPONDENT))));

            WriteLiteral("\r\n            </tbody>\r\n\r\n\r\n");
            WriteLiteral("            ");
      Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.OFFLINE, allowedPermissions, deniedPermissions, Resources.Titles.Offline, "parent-row", exclusionMode)));

            WriteLiteral("\r\n\r\n            <tbody");
            WriteLiteral(" id=\"MobileOffline\"");
            WriteLiteral(">\r\n");
            WriteLiteral("                ");
              // This feature row passes the literal string "16777216" as its last argument instead
              // of a value converted from a flag. It is checked against the feature sets with
              // exclusion mode off.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.USE_MOBILE_OFFLINE_APP, Model.FeatureAllowed, Model.FeatureDenied, Resources.Labels.UseMobileOfflineApp, "feature_specific", false, "16777216")));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.CASE_ASSIGNMENT_RULES, allowedPermissions, deniedPermissions, Resources.Titles.CaseAssignmentRules, string.Empty, exclusionMode)));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              // USER_QUOTAS names VIEW_QUOTAS, a flag whose row is rendered in the Questionnaire
              // group, so this reference crosses group boundaries.
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.USER_QUOTAS, allowedPermissions, deniedPermissions, Resources.Titles.UserQuotas, string.Empty,
                    exclusionMode, Convert.ToString((long)SurveyPermissionFlags.VIEW_QUOTAS))));

            WriteLiteral("\r\n\r\n");
            WriteLiteral("                ");
              Write(Html.Partial("_PermissionRow", new PermissionModel((long)SurveyPermissionFlags.QUALITY_CONTROL, allowedPermissions, deniedPermissions, Resources.Titles.QualityControl, string.Empty, exclusionMode)));

            // Closes the table, the fieldset and the permissionTable div opened at the start of
            // Execute.
            WriteLiteral("\r\n            </tbody>\r\n        </table>\r\n    </fieldset>\r\n</div>");
        }
    }
}
