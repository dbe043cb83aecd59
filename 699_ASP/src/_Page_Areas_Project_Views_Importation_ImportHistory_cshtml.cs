/*
 * Renders the import history dialog inside a shared dialog layout. The "styles" section adds the
 * Fancybox stylesheet bundle. The "scripts" section adds the importation script bundle and writes
 * two JavaScript objects of localized texts. The body writes a header title, a button for
 * cancelling the last wave, an empty table container and a footer link that closes the modal.
 */
using System.Web.Mvc;
using System.Web.Optimization;
using System.Web.WebPages;
using System.Web.WebPages.Instrumentation;
using Evsano.Resources;

namespace ASP
{
    public class _Page_Areas_Project_Views_Importation_ImportHistory_cshtml : WebViewPage<object>
    {
        /// <summary>
        /// Casts the current application object to global_asax; a cast like this throws
        /// InvalidCastException if the object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get { return (global_asax)Context.ApplicationInstance; }
        }

        public override void Execute()
        {
            // The two named sections below are written wherever this layout renders them, not
            // where they are defined here.
            Layout = "~/Areas/Project/Views/Shared/_LayoutDialog.cshtml";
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
                WriteLiteral("\r\n    ");
                Write(Scripts.Render("~/bundles/project/importation"));
                // The "resources" object maps fixed property names to localized column labels;
                // note that "ActionId" takes the WaveID label. Renaming a key changes what any
                // script reading this object sees.
                WriteLiteral("\r\n\r\n    <script type=\"text/javascript\">\r\n        var resources = {\r\n            \"ActionId\": \"");
                Write(Html.Raw(Labels.WaveID));
                WriteLiteral("\",\r\n            \"DataSourceName\": \"");
                Write(Html.Raw(Labels.DataSourceName));
                WriteLiteral("\",\r\n            \"Count\": \"");
                Write(Html.Raw(Labels.Count));
                WriteLiteral("\",\r\n            \"FirstCase\": \"");
                Write(Html.Raw(Labels.FirstCase));
                WriteLiteral("\",\r\n            \"LastCase\": \"");
                Write(Html.Raw(Labels.LastCase));
                WriteLiteral("\",\r\n            \"DateTime\": \"");
                Write(Html.Raw(Labels.DateTime));
                WriteLiteral("\",\r\n            \"User\": \"");
                Write(Html.Raw(Labels.User));
                // A second object holds the title and message shown when confirming the
                // cancellation of the last wave.
                WriteLiteral("\"\r\n        };\r\n\r\n        var confirmCancelImportationWaveResources = {\r\n            \"Title\": \"");
                Write(Html.Raw(Titles.CancelLastWave));
                WriteLiteral("\",\r\n            \"Message\": \"");
                Write(Html.Raw(BlockTexts.CancelLastWave));
                WriteLiteral("\"\r\n        };\r\n    </script>\r\n");
            });

            WriteLiteral("\r\n<div class=\"h-importationHistory modernEditor compact\">\r\n    <div class=\"header\">\r\n        <div class=\"title\">");
            Write(Titles.ImportationHistory);
            // This button has no onclick, so any click behaviour depends on script bound to its
            // h-cancel-lastwave class.
            WriteLiteral("</div>\r\n    </div>\r\n    <div class=\"content\">\r\n        <div class=\"button h-cancel-lastwave\"");
            // The title attribute repeats the button label; passing false marks the value as not
            // literal, so it is HTML-encoded.
            WriteAttribute(
                "title",
                new PositionTagged<string>(" title=\"", 1226),
                new PositionTagged<string>("\"", 1266),
                new AttributeValue(
                    new PositionTagged<string>("", 1234),
                    new PositionTagged<object>(Labels.CancelLastWave, 1234),
                    false));
            WriteLiteral(">");
            Write(Labels.CancelLastWave);
            // The table container is written empty for script to fill. The footer link returns the
            // result of modalDialog.close() from its onclick.
            WriteLiteral("</div>\r\n        <div class=\"h-importHistoryTable\"></div>\r\n    </div>\r\n    <div class=\"footer fixed\">\r\n        <span class=\"link-button button-cancel\" onclick=\"return modalDialog.close()\">");
            Write(Labels.Cancel);
            WriteLiteral("</span>\r\n    </div>\r\n</div>");
        }
    }
}
