/*
 * Makes every page that runs this view-start use one fixed shared layout.
 */
using System.Web.Mvc;

namespace Areas.Panel.Views
{
    public class PanelViewStart : ViewStartPage
    {
        public PanelViewStart()
        {
        }

        public override void Execute()
        {
            // The leading tilde resolves the path from the application root.
            Layout = "~/Areas/Panel/Views/Shared/_Layout.cshtml";
        }
    }
}
