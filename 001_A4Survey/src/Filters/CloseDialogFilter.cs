using System.Web.Mvc;

namespace A4Survey.Filters
{
    /// <summary>
    /// On a dialog's post that went through (no error, the model valid), tells the page to close the dialog: the
    /// ViewBag.CloseDialog flag that the other dialog actions set themselves. Written from its callers.
    /// </summary>
    public class CloseDialogFilter : ActionFilterAttribute
    {
        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            if (filterContext.Exception == null && filterContext.Controller.ViewData.ModelState.IsValid)
            {
                filterContext.Controller.ViewBag.CloseDialog = true;
            }
        }
    }
}
