/*
 * Returns the _MainHeaderAjax partial, built for the given controller, action and panel id, as an
 * HTML string inside a JSON result.
 */
using System.Web.Mvc;
using A4Survey.Helpers;
using A4Survey.Results;
using A4Survey.Areas.Panel.Models;

namespace A4Survey.Controllers.Panel
{
    public class SharedController : Controller
    {
        public JsonNetActionResult GetMainHeader(string currentController, string currentAction, int panelId)
        {
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "_MainHeaderAjax", new MainHeaderModel(currentController, currentAction, panelId)));
        }
    }
}
