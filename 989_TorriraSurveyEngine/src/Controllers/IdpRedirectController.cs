using System;
using System.Web;
using System.Web.Mvc;

namespace Torrira.SurveyEngine.Controllers
{
    /// <summary>
    /// Controller for the IdP to redirect the Torrira Survey Engine about successful externalAuthentificatio
    /// to the final destination
    /// </summary>
    public class IdpRedirectController : Controller
    {
        /// <summary>
        /// The default view
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            // Renders the default view only; the action takes no parameters and does nothing else.
            return View();
        }
    }
}
