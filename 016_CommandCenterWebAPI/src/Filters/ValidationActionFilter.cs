/*
 * Action filter that rejects a request before the action runs whenever the model state is invalid.
 * For each key that has errors, only the first error is kept. Its ErrorMessage is used, or, when
 * that is empty, the message of its exception. The results are collected into a JSON object keyed
 * by model state key and returned in a 400 Bad Request response.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;

namespace CommandCenter.WebAPI.Filters
{
    public class ValidationActionFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(System.Web.Http.Controllers.HttpActionContext actionContext)
        {
            if (!actionContext.ModelState.IsValid)
            {
                JObject error = new JObject();

                foreach (string key in actionContext.ModelState.Keys)
                {
                    var state = actionContext.ModelState[key];
                    if (state.Errors.Any())
                    {
                        var modelStateError = state.Errors.First();
                        string userErrorMessage = modelStateError.ErrorMessage;
                        if (string.IsNullOrEmpty(userErrorMessage) && modelStateError.Exception != null)
                        {
                            userErrorMessage = modelStateError.Exception.Message;
                        }

                        error[key] = userErrorMessage;
                    }
                }

                // The object is serialized to a string first, so it reaches the client as the
                // error response's message text rather than as a nested object.
                string result = JsonConvert.SerializeObject(error);

                actionContext.Response = actionContext.Request.CreateErrorResponse(HttpStatusCode.BadRequest, result);
            }
        }
    }
}
