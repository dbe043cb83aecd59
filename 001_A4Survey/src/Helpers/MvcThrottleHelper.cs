/*
 * Replaces the response a ThrottlingFilter gives, once a client exceeds its request quota, with
 * the "RateLimited" view, passing the throttle message in ViewData["Message"].
 */
using System.Net;
using System.Web.Mvc;
using System.Web.Routing;
using MvcThrottle;

namespace A4Survey.Helpers
{
	public class MvcThrottleHelper : ThrottlingFilter
	{
		protected override ActionResult QuotaExceededResult(RequestContext filterContext, string message, HttpStatusCode responseCode, string requestId)
		{
			var viewResult = new ViewResult();

			viewResult.ViewName = "RateLimited";

			viewResult.ViewData["Message"] = message;

			return viewResult;
		}
	}

}
