using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Helpers
{
    /// <summary>
    /// Renders a partial view to a string, for the actions that hand a page a piece of markup inside a JSON answer
    /// (main headers, editors, permission panels). Written from its callers, which call it both as
    /// AjaxHelpers.RenderRazorViewToString(context, ...) and as an extension of the controller context.
    /// </summary>
    public static class AjaxHelpers
    {
        public static string RenderRazorViewToString(this ControllerContext context, string viewName, object model)
        {
            context.Controller.ViewData.Model = model;
            ViewEngineResult result = ViewEngines.Engines.FindPartialView(context, viewName);
            if (result.View == null)
            {
                throw new InvalidOperationException(string.Format("The partial view '{0}' was not found. Searched: {1}", viewName, string.Join(", ", result.SearchedLocations ?? Enumerable.Empty<string>())));
            }

            using (var writer = new StringWriter())
            {
                var viewContext = new ViewContext(context, result.View, context.Controller.ViewData, context.Controller.TempData, writer);
                result.View.Render(viewContext, writer);
                result.ViewEngine.ReleaseView(context, result.View);
                return writer.ToString();
            }
        }
    }
}
