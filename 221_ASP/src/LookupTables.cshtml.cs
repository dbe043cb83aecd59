/*
 * Renders the survey lookup tables settings page and, in the __ASP namespace, provides static
 * factory methods that create this and related settings page classes. The page's bool model is the
 * edit permission: it is written as a JavaScript canModifySettings flag and also decides whether
 * the toolbar shows a New button. The scripts section loads the surveys settings bundle and
 * defines objects of localized grid labels and delete-confirmation texts. The body holds the main
 * header, a toolbar, an empty tables container and a hidden delete popup.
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
    /// A bool model is a value type, so Model is never null and the if below tests it directly
    /// without a cast.
    /// </summary>
    public class _Page_Areas_Settings_Views_Surveys_LookupTables_cshtml : System.Web.Mvc.WebViewPage<bool> {
        public _Page_Areas_Settings_Views_Surveys_LookupTables_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute() {
            // Handed to the layout under the name "scripts"; its body runs when the layout renders
            // that section, so this script block does not appear inside the markup written below.
            DefineSection("scripts", new System.Web.WebPages.SectionWriter(() => {

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(Scripts.Render("~/bundles/settings/surveys"));

WriteLiteral("\r\n\r\n    <script");

WriteLiteral(" type=\"text/javascript\"");

// Each key is paired with a resource text written through Html.Raw, landing unencoded between
// double quotes as a JavaScript string; some keys, such as CreationDate and LastModifiedBy, map to
// differently named resource members.
WriteLiteral(">\r\n        var resources = {\r\n            \"Id\": \"");

Write(Html.Raw(Resources.Labels.Id));

WriteLiteral("\",\r\n            \"LookUpTableName\": \"");

Write(Html.Raw(Resources.Labels.LookupTableNameGrid));

WriteLiteral("\",\r\n            \"RowCount\": \"");

Write(Html.Raw(Resources.Labels.RowCount));

WriteLiteral("\",\r\n            \"CreationDate\": \"");

Write(Html.Raw(Resources.Labels.CreatedOn));

WriteLiteral("\",\r\n            \"LastModificationDate\": \"");

Write(Html.Raw(Resources.Labels.LastModifiedOn));

WriteLiteral("\",\r\n            \"CreatedBy\": \"");

Write(Html.Raw(Resources.Labels.CreatedBy));

WriteLiteral("\",\r\n            \"LastModifiedBy\": \"");

Write(Html.Raw(Resources.Labels.LastModifiedByGrid));

WriteLiteral("\",\r\n            \"Delete\": \"");

Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n            \"Import\": \"");

Write(Html.Raw(Resources.Labels.Import));

WriteLiteral("\",\r\n            \"Export\": \"");

Write(Html.Raw(Resources.Labels.Export));

WriteLiteral("\",\r\n            \"Properties\": \"");

Write(Html.Raw(Resources.Labels.Properties));

WriteLiteral("\",\r\n            \"LookupTableProperties\": \"");

Write(Html.Raw(Resources.Titles.LookupTableProperties));

WriteLiteral("\",\r\n            \"SearchSurveysLookupTables\": \"");

Write(Html.Raw(Resources.Labels.SearchSurveysLookupTables));

WriteLiteral("\"\r\n        };\r\n\r\n        var confirmDeleteResources = {\r\n            \"Title\": \"");

Write(Html.Raw(Resources.Titles.DeleteLookupTable));

WriteLiteral("\",\r\n            \"Message\": \"");

Write(Html.Raw(Resources.BlockTexts.DeleteLookupTable));

WriteLiteral("\",\r\n            \"ConfirmButton\": \"");

Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n            \"CheckBoxText\": \"");

Write(Html.Raw(Resources.InlineTexts.DeleteLookupTableConfirmation));

WriteLiteral("\"\r\n        };\r\n\r\n        var canModifySettings = ");

// bool.ToString yields "True" or "False" and ToLower turns that into a JavaScript literal, e.g. a
// true model emits var canModifySettings = true;.
Write(Model.ToString().ToLower());

WriteLiteral(";\r\n    </script>\r\n");

            }));

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-lookupTables\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n");

     // Tests the same value as the script flag, so the New button is present exactly when the
     // client is told settings may be modified.
     if (Model)
    {

WriteLiteral("                <div");

WriteLiteral(" class=\"button important h-addTable button-new\"");

WriteLiteral(">");

// Write HTML-encodes this label, unlike the Html.Raw values elsewhere on the page.
Write(Resources.Labels.New);

WriteLiteral("</div>\r\n");

    }

WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"v-tablesTable\"");

WriteLiteral("></div>\r\n    </div>    \r\n    <div");

WriteLiteral(" id=\"deleteTableContainer\"");

// The hidden class keeps the delete popup out of view on load; its heading reuses the
// BlockTexts.DeleteLookupTable text also sent as the confirmation Message above.
WriteLiteral(" class=\"basic-popup-message delete-container hidden h-popupMessage\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"deleteTitle\"");

WriteLiteral(">");

Write(Html.Raw(Resources.BlockTexts.DeleteLookupTable));

WriteLiteral("</span>\r\n        <div");

WriteLiteral(" class=\"delete-content\"");

WriteLiteral(" style=\"margin: 10px 0px;\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"conflict-items v-conflictItems\"");

WriteLiteral(">\r\n                <span>");

Write(Html.Raw(Resources.InlineTexts.DeleteTablesConflicts));

WriteLiteral("</span>\r\n                <ul");

WriteLiteral(" class=\"item-container-list\"");

WriteLiteral(" style=\"padding: 5px 10px;\"");

// The conflict list is emitted with no items; nothing in this view fills it.
WriteLiteral("></ul>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>");

        }
    }
}
namespace __ASP {
    using System;
    
    /// <summary>
    /// Holds one parameterless static creator per page class, each returning a new instance typed
    /// as object, so a caller must cast it to the page type.
    /// </summary>
    internal class FastObjectFactory_app_web_frbabvyj
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated, leaving only its static
        /// members usable.
        /// </summary>
        private FastObjectFactory_app_web_frbabvyj() {}

        /// <summary>
        /// Nine creators follow with this shape: no arguments, a new page object on each call and
        /// no shared state.
        /// </summary>
        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_LookupTablesTranslations_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Surveys_LookupTablesTranslations_cshtml();
        }

        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_EditSampleProvider_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Surveys_EditSampleProvider_cshtml();
        }

        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_ImportLookupTable_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Surveys_ImportLookupTable_cshtml();
        }

        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_LookupTables_cshtml()
        {
            // Creates the lookup tables view defined earlier in this file.
            return new ASP._Page_Areas_Settings_Views_Surveys_LookupTables_cshtml();
        }

        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_CustomProperties_cshtml()
        {
            // Creates the custom properties page class; each call returns a separate object, so
            // nothing set on one page instance carries over to the next.
            return new ASP._Page_Areas_Settings_Views_Surveys_CustomProperties_cshtml();
        }

        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_EditSurveyCustomPropertyDefinition_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Surveys_EditSurveyCustomPropertyDefinition_cshtml();
        }

        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_LookupTableProperties_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Surveys_LookupTableProperties_cshtml();
        }

        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_DefaultMessages_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Surveys_DefaultMessages_cshtml();
        }

        private static object Create_ASP__Page_Areas_Settings_Views_Surveys_SampleProviders_cshtml()
        {
            return new ASP._Page_Areas_Settings_Views_Surveys_SampleProviders_cshtml();
        }
    }
}
