/*
 * Renders the copy-distribution dialog for a CopyDistributionModel inside the dialog layout.
 * Execute registers a styles section and a scripts section, which the layout places, and then
 * writes a form. The form holds a survey autocomplete bound to the source survey, an empty
 * container for a distributions table, and hidden fields for the selected distribution ids and the
 * destination survey id. It also holds a validation message for those ids and the confirm and
 * cancel controls. The scripts section includes the distribute bundle and then declares a
 * JavaScript resources object of localized labels keyed by short names.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.WebPages;
using System.Web.WebPages.Instrumentation;
using A4Survey.Areas.Survey.Distribute.Models;
using A4Survey.Helpers;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Distribute_CopyDistribution_cshtml : WebViewPage<CopyDistributionModel>
    {
        public override void Execute()
        {
            // Sections defined below are emitted wherever this layout renders them, not where they
            // appear in this method.
            Layout = "~/Views/Shared/_LayoutDialog.cshtml";
            WriteLiteral("\r\n\r\n");

            DefineSection("styles", () =>
            {
                WriteLiteral("\r\n    ");
                Write(Styles.Render("~/Content/Style/Fancybox/css"));
                WriteLiteral("\r\n");
            });
            WriteLiteral("\r\n");

            DefineSection("scripts", () =>
            {
                WriteLiteral("    \r\n    ");
                Write(Scripts.Render("~/bundles/survey/distribute"));
                WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n");

                // Item1 becomes the JavaScript property name and Item2 its localized text. The key
                // need not match the resource name: "SendNow" carries the ExecuteNow label.
                var resources = new[]
                {
                    Tuple.Create("Id", Resources.Labels.Id),
                    Tuple.Create("Name", Resources.Labels.Name),
                    Tuple.Create("Type", Resources.Labels.Type),
                    Tuple.Create("SendDate", Resources.Labels.SendDate),
                    Tuple.Create("Status", Resources.Labels.Status),
                    Tuple.Create("Sent", Resources.Labels.Sent),
                    Tuple.Create("Bounced", Resources.Labels.Bounced),
                    Tuple.Create("Recipients", Resources.Labels.Recipients),
                    Tuple.Create("Started", Resources.Labels.Started),
                    Tuple.Create("Completed", Resources.Labels.Completed),
                    Tuple.Create("ViewStatus", Resources.Labels.ViewStatus),
                    Tuple.Create("ViewDistributionSummary", Resources.Labels.ViewDistributionSummary),
                    Tuple.Create("DisplayAmazonSESInformation", Resources.Labels.DisplayAmazonSESInformation),
                    Tuple.Create("EditDistribution", Resources.Labels.EditDistribution),
                    Tuple.Create("ViewDistribution", Resources.Labels.ViewDistribution),
                    Tuple.Create("ViewEditDistribution", Resources.Labels.ViewEditDistribution),
                    Tuple.Create("EditSchedule", Resources.Labels.EditSchedule),
                    Tuple.Create("Delete", Resources.Labels.Delete),
                    Tuple.Create("Stop", Resources.Labels.Stop),
                    Tuple.Create("SendNow", Resources.Labels.ExecuteNow),
                    Tuple.Create("SendTestEmail", Resources.Labels.SendTestEmail)
                };

                // Separators are chosen so the object literal has no trailing comma. With the 21
                // entries above, i runs 0 to 20. Entries 0 to 19 end with a comma, and entry 20
                // closes its string without one.
                for (int i = 0; i < resources.Length; i++)
                {
                    WriteLiteral("            \"" + resources[i].Item1 + "\": \"");
                    // The label is written as is, without HTML encoding, between the double quotes
                    // opened on the line above.
                    Write(Html.Raw(resources[i].Item2));
                    WriteLiteral(i < resources.Length - 1 ? "\",\r\n" : "\"\r\n");
                }

                WriteLiteral("        };\r\n    </script>\r\n");
            });
            WriteLiteral("\r\n");

            // BeginForm with no arguments posts back to the current URL. Disposing it writes the
            // closing form tag, so every field must be written inside this block.
            using (Html.BeginForm())
            {
                WriteLiteral("    <div class=\"modernEditor compact v-copyDistribution\">\r\n");
                WriteLiteral("        <div class=\"header v-header\">\r\n");
                WriteLiteral("            <div class=\"title\">");
                Write(Resources.InlineTexts.CopyDistribution);
                WriteLiteral("</div>\r\n        </div>\r\n");
                WriteLiteral("        <div class=\"content\">\r\n            ");

                // Source survey
                Write(Html.SectionAutoCompleteFor(x => x.SourceName, x => x.SourceSurveyId, Resources.Labels.SurveyName, new { @class = "h-surveys" }));

                // Distributions
                WriteLiteral("\r\n            <div class=\"section full-width\">\r\n");
                WriteLiteral("                <div class=\"title\">");
                Write(Resources.Labels.Distributions);
                WriteLiteral(":</div>\r\n");
                WriteLiteral("                <div class=\"field\">\r\n");
                WriteLiteral("                    <div class=\"h-distributionsTable\"></div>\r\n                    ");
                // All selected distribution ids travel in this single hidden field, and the
                // validation message below reports errors for the same property.
                Write(Html.HiddenFor(x => x.DistributionIds));
                WriteLiteral("\r\n                </div>                \r\n            </div>\r\n");
                WriteLiteral("            <div class=\"section full-width\">                \r\n");
                WriteLiteral("                <div class=\"error\">");
                Write(Html.ValidationMessageFor(x => x.DistributionIds));
                WriteLiteral("</div>\r\n            </div>\r\n            ");

                // Destination Survey Id
                Write(Html.HiddenFor(x => x.DestinationSurveyId));
                WriteLiteral("\r\n        </div>\r\n");

                WriteLiteral("        <div class=\"footer fixed\">\r\n");
                WriteLiteral("            <input type=\"submit\" id=\"submit\" class=\"button primary v-confirmButton button-confirm\"");
                // The value attribute is filled with the Confirm label. The numeric arguments are
                // position markers and do not change the written markup.
                WriteAttribute("value",
                    new PositionTagged<string>(" value=\"", 2966),
                    new PositionTagged<string>("\"", 2999),
                    new AttributeValue(new PositionTagged<string>("", 2974), new PositionTagged<object>(Resources.Labels.Confirm, 2974), false));
                WriteLiteral(" />\r\n");
                // Cancel is a span rather than a form button, so clicking it calls
                // modalDialog.close() and does not submit the form.
                WriteLiteral("            <span class=\"link-button button-cancel\" onclick=\"return modalDialog.close()\">");
                Write(Resources.Labels.Cancel);
                WriteLiteral("</span>\r\n        </div>\r\n    </div>\r\n");
            }
        }
    }
}
