using System.Net;
using System.Web.Mvc;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.S2.Filters
{
    /// <summary>
    /// Logs what the actions throw. The survey application's calls (AJAX) get the error as JSON, with
    /// the survey engine's own message for its refusals; pages get the standard error handling.
    /// </summary>
    public class HandleAndLogErrorAttribute : HandleErrorAttribute
    {
        public override void OnException(ExceptionContext filterContext)
        {
            if (filterContext.ExceptionHandled || filterContext.Exception == null)
                return;

            Torrira.Diagnostic.Logger.Error(filterContext.Exception);

            if (!filterContext.HttpContext.Request.IsAjaxRequest())
            {
                base.OnException(filterContext);
                return;
            }

            var surveyEngineException = filterContext.Exception as SurveyEngineException;
            filterContext.HttpContext.Response.StatusCode = (int)(surveyEngineException != null ? HttpStatusCode.BadRequest : HttpStatusCode.InternalServerError);
            filterContext.HttpContext.Response.TrySkipIisCustomErrors = true;
            filterContext.ExceptionHandled = true;
            filterContext.Result = new JsonResult
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new
                {
                    success = false,
                    code = surveyEngineException?.ErrorMessageCode.ToString(),
                    message = filterContext.Exception.Message
                }
            };
        }
    }
}
