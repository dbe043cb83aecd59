/*
 * Renders the panelist export index page as a view with no typed model. Execute first registers a
 * "scripts" section holding two script bundles and an inline script that declares a label
 * dictionary and a permission flag for client code. It then writes the page markup: a header
 * partial, a toolbar whose "New" dropdown links to the export wizard in Excel or CSV format, and
 * an empty extraction table container.
 */
namespace ASP
{
    using System;
    using System.ComponentModel;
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
    
    public class _Page_Areas_Panel_Views_PanelistExportations_Index_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Areas_Panel_Views_PanelistExportations_Index_cshtml()
        {
        }

/// <summary>
/// The cast throws InvalidCastException if the running application object is not a global_asax
/// instance.
/// </summary>
protected global::ASP.global_asax ApplicationInstance
{
    get
    {
        return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
    }
}

        /// <summary>
        /// Everything outside the DefineSection lambda is written into the page body in order,
        /// while the section content is emitted only where the layout renders the "scripts"
        /// section.
        /// </summary>
        public override void Execute()
        {


WriteLiteral("\r\n");



                    // The lambda is stored, not run, at this point, so its output ends up at the
                    // layout's section position rather than here.
                    DefineSection("scripts", () => {

WriteLiteral("\r\n    ");

// Scripts.Render emits script tags for the bundle, and the browser runs them in tag order, so
// panelistExport loads before SampleEditor and before the inline script below.
Write(Scripts.Render("~/bundles/panel/panelistExport"));

WriteLiteral("\r\n    ");

Write(Scripts.Render("~/bundles/panel/SampleEditor"));

// Each label is written with Html.Raw inside a double-quoted JavaScript string, so the text is
// inserted without HTML encoding.
WriteLiteral(@"

    <script type=""text/javascript"">
    var resources = {
        ""Id"": """);

Write(Html.Raw(Resources.Labels.Id));

WriteLiteral("\",\r\n        \"Name\": \"");

Write(Html.Raw(Resources.Labels.Name));

WriteLiteral("\",\r\n        \"Status\": \"");

Write(Html.Raw(Resources.Labels.Status));

WriteLiteral("\",\r\n        \"Type\": \"");

Write(Html.Raw(Resources.Labels.Type));

WriteLiteral("\",\r\n        \"Description\": \"");

Write(Html.Raw(Resources.Labels.Description));

WriteLiteral("\",\r\n        \"LastRun\": \"");

Write(Html.Raw(Resources.Labels.LastRun));

WriteLiteral("\",\r\n        \"NextRun\": \"");

Write(Html.Raw(Resources.Labels.NextRun));

WriteLiteral("\",\r\n        \"ExecuteNow\": \"");

Write(Html.Raw(Resources.Labels.ExecuteNow));

WriteLiteral("\",\r\n        \"CreationDate\": \"");

Write(Html.Raw(Resources.Labels.CreatedOn));

WriteLiteral("\",\r\n        \"Stop\": \"");

Write(Html.Raw(Resources.Labels.Stop));

WriteLiteral("\",\r\n        \"Delete\": \"");

Write(Html.Raw(Resources.Labels.Delete));

WriteLiteral("\",\r\n        \"Rename\": \"");

Write(Html.Raw(Resources.Labels.Rename));

WriteLiteral("\",\r\n        \"Add\": \"");

Write(Html.Raw(Resources.Labels.Add));

WriteLiteral("\",\r\n        \"Manage\": \"");

Write(Html.Raw(Resources.Labels.Manage));

WriteLiteral("\",\r\n        \"ChangeCategory\": \"");

Write(Html.Raw(Resources.Labels.ChangeCategory));

WriteLiteral("\",\r\n        \"EditSchedule\": \"");

Write(Html.Raw(Resources.Labels.EditSchedule));

WriteLiteral("\",\r\n        \"Edit\": \"");

Write(Html.Raw(Resources.Labels.Edit));

WriteLiteral("\",\r\n        \"Copy\": \"");

Write(Html.Raw(Resources.Labels.Copy));

WriteLiteral("\",\r\n        \"History\": \"");

Write(Html.Raw(Resources.Labels.History));

WriteLiteral("\",\r\n        \"NotScheduled\": \"");

Write(Html.Raw(Resources.Labels.NotScheduled));

WriteLiteral("\",\r\n        \"NotAvailable\": \"");

Write(Html.Raw(Resources.Labels.NotAvailable));

WriteLiteral("\",\r\n        \"DownloadFile\": \"");

Write(Html.Raw(Resources.Labels.DownloadFile));

WriteLiteral("\",\r\n        \"Properties\": \"");

Write(Html.Raw(Resources.Labels.Properties));

WriteLiteral("\",\r\n        \"SearchExportPanelists\": \"");

Write(Html.Raw(Resources.Labels.SearchExportPanelists));

WriteLiteral("\"\r\n    };\r\n\r\n    var confirmDeleteTaskResources = {\r\n        \"SingularName\": \"");

// Kept apart from the main resources object and holds only the export task label.
Write(Html.Raw(Resources.Labels.ExportTask));

WriteLiteral("\"\r\n    };\r\n\r\n    var hasPIIReadPermission = ");

// The dynamic ViewBag value is turned into a JavaScript literal, for example a boolean True gives
// "True", then "true". If the entry is missing the dynamic call on null fails at render time.
Write(ViewBag.HasPIIReadPermission.ToString().ToLower());

WriteLiteral(";\r\n\r\n    </script>\r\n");

});



                    WriteLiteral("\r\n<div");

WriteLiteral(" class=\"v-exportPanelists\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"main-header\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

// The shared header partial is rendered inside main-header, ahead of the toolbar.
Write(Html.Partial("_MainHeader"));

WriteLiteral("\r\n        <div");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"button-group dropdown-container h-newExportMenu button-group-new\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"button important dropdown-toggle\"");

WriteLiteral(">\r\n");

WriteLiteral("                    ");

Write(Resources.Labels.New);

WriteLiteral(" <span");

WriteLiteral(" class=\"icon-right fa fa-caret-down\"");

WriteLiteral("></span>\r\n                </div>\r\n                <ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\r\n                    <li");

WriteLiteral(" class=\"h-newExcel\"");

WriteLiteral(">");

// With no controller named, the link targets ExportPanelistWizard on the current controller and
// passes isAdvanced=false and the Excel format as route values.
Write(Html.ActionLink(Resources.Types.Excel, "ExportPanelistWizard", new {isAdvanced = false, extraction = Evsano.API.Enums.ExtractionFormat.Excel}));

WriteLiteral("</li>\r\n                    <li");

WriteLiteral(" class=\"h-newCsv\"");

WriteLiteral(">");

// Same wizard action as the Excel entry, differing only in the CSV extraction format.
Write(Html.ActionLink(Resources.Types.CSV, "ExportPanelistWizard", new {isAdvanced = false, extraction = Evsano.API.Enums.ExtractionFormat.CSV}));

WriteLiteral(@"</li>
                </ul>
            </div>
        </div>
    </div>
    <div");

WriteLiteral(" class=\"main-content\"");

WriteLiteral(">\r\n        <div");

// The container is written empty, and this page puts no rows into it.
WriteLiteral(" class=\"extraction-table v-extractionTable\"");

WriteLiteral("></div>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
