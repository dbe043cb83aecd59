/*
 * Renders the survey custom properties settings page. A scripts section loads the surveys settings
 * bundle and defines JavaScript objects holding localized grid labels, delete-confirmation texts
 * and a canModifySettings flag. The body holds the shared main header, a toolbar and an empty
 * table container. The edit permission is read twice from ViewData["CanModifySettings"], once for
 * the script flag and once to decide whether the New button is rendered, so both always reflect
 * the same value.
 */
namespace ASP {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evsano.Resources;

    /// <summary>
    /// Model is dynamic and never read; everything this page needs comes from ViewData and the
    /// resource classes.
    /// </summary>
    public class _Page_Areas_Settings_Views_Surveys_CustomProperties_cshtml : System.Web.Mvc.WebViewPage<dynamic> {
        public _Page_Areas_Settings_Views_Surveys_CustomProperties_cshtml() {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; an application of any other type makes
        /// this getter throw InvalidCastException.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("\r\n");

// The section body runs only when the layout renders the section named "scripts", so its output
// lands where the layout places it, not at this point in the body.
DefineSection("scripts", new System.Web.WebPages.SectionWriter(() => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/settings/surveys"));

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var resources = {\r\n            \"Properties\" : \"");

// Html.Raw writes each label unencoded between the literal double quotes, so the resource text
// becomes a JavaScript string value as it stands.
Write(Html.Raw(Resources.Labels.Properties));

WriteLiteral("\",\r\n            \"Delete\" : \"");

Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n            \"Id\": \"");

Write(Html.Raw(Resources.Labels.Id));

WriteLiteral("\",\r\n            \"CustomPropertyName\" : \"");

Write(Html.Raw(Resources.Labels.CustomPropertyName));

WriteLiteral("\",\r\n            \"CreatedBy\": \"");

Write(Html.Raw(Resources.Labels.CreatedBy));

WriteLiteral("\",\r\n            \"CreatedOn\": \"");

Write(Html.Raw(Resources.Labels.CreatedOn));

WriteLiteral("\",\r\n            \"ModifiedBy\": \"");

Write(Html.Raw(Resources.Labels.ModifiedBy));

WriteLiteral("\",\r\n            \"ModifiedOn\": \"");

Write(Html.Raw(Resources.Labels.ModifiedOn));

WriteLiteral("\",\r\n            \"SearchCustomProperties\": \"");

Write(Html.Raw(Resources.Labels.SearchCustomProperties));

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteCustomPropertyDefinitionResources = {\r\n            \"Title\": \"");

Write(Html.Raw(Resources.Titles.DeleteCustomProperties));

WriteLiteral("\",\r\n            \"Message\": \"");

Write(Html.Raw(Resources.BlockTexts.DeleteCustomProperties));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n            \"CancelButton\": \"");

Write(Html.Raw(Resources.Labels.Cancel));

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

Write(Html.Raw(Resources.InlineTexts.DeleteCustomPropertiesConfirmation));

WriteLiteral("\"\r\n        };\r\n\r\n        var canModifySettings = ");

// Turns the boolean into a JavaScript literal: true becomes "True" through ToString and then
// "true" through ToLower. A missing entry makes ToString throw NullReferenceException.
Write(ViewData["CanModifySettings"].ToString().ToLower());

WriteLiteral(";\r\n    </script>\r\n");

}));

WriteLiteral("\r\n<div");

WriteLiteral(" id=\"surveyCustomProperties\"");

WriteLiteral(" class=\"surveyCustomProperties v-surveyCustomProperties\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

                // Unboxes the same ViewData entry; a missing or non-boolean value throws here, so
                // the entry must be set as a bool for the page to render.
                if ((bool)ViewData["CanModifySettings"])
                {

WriteLiteral("                <div");

WriteLiteral(" class=\"button important h-addCustomProperty button-new\"");

WriteLiteral(">");

// Write without Html.Raw HTML-encodes the label, unlike the script values above.
Write(Resources.Labels.New);

WriteLiteral("</div>\r\n");

                }

WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-customProprertiesTable\"");

WriteLiteral("></div>\r\n    </div>\r\n</div>\r\n");

        }
    }
}
