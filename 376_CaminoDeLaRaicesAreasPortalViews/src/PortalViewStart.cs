/*
 * View-start page that gives the views it precedes the shared site layout.
 */
using System.Web.Mvc;

namespace CaminoDeLaRaices.Areas.Portal.Views
{
    public class PortalViewStart : ViewStartPage
    {
        public PortalViewStart()
        {
        }

        public override void Execute()
        {
            // The "~" resolves from the application root, not this area.
            Layout = "~/Views/Shared/_Layout.cshtml";
        }
    }
}
