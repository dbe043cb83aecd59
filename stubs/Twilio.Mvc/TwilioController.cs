// Stand-in for Twilio.Mvc (not served): only what the portal calls.
using System.Web.Mvc;

namespace Twilio.TwiML.Mvc
{
    /// <summary>A controller that answers Twilio's webhooks with TwiML.</summary>
    public abstract class TwilioController : Controller
    {
        protected TwiMLResult TwiML(TwilioResponse response)
        {
            return new TwiMLResult(response);
        }
    }

    /// <summary>Writes the TwiML markup of a response as XML.</summary>
    public class TwiMLResult : ActionResult
    {
        public TwiMLResult(TwilioResponse response)
        {
            Response = response;
        }

        public TwilioResponse Response { get; private set; }

        public override void ExecuteResult(ControllerContext context)
        {
            var httpResponse = context.HttpContext.Response;
            httpResponse.ContentType = "application/xml";
            httpResponse.Write(Response.ToString());
        }
    }
}
