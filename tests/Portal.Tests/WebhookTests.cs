using System.Collections.Specialized;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Xunit;

namespace Portal.Tests
{
    // The delivery webhooks of the portal's Home area (job 4), as Twilio posts to them.
    public class WebhookTests
    {
        class Request : HttpRequestBase
        {
            readonly NameValueCollection form;
            public Request(NameValueCollection form) { this.form = form; }
            public override string this[string key] => form[key];
            public override NameValueCollection Form => form;
            public override int ContentLength => 0;
            public override byte[] BinaryRead(int count) => new byte[count];
        }

        class Web : HttpContextBase
        {
            readonly HttpRequestBase request;
            public Web(NameValueCollection form) { request = new Request(form); }
            public override HttpRequestBase Request => request;
        }

        // An incoming SMS with no text is answered with the default reply as TwiML, and no sender is looked up.
        [Fact]
        public void AnIncomingSmsWithNoTextIsAnsweredWithTheDefaultReply()
        {
            var controller = new TelvoTia.Controllers.Home.TwilioWebhookController();
            var form = new NameValueCollection { { "Body", " " }, { "From", "+15550100" }, { "To", "+15550199" } };
            controller.ControllerContext = new ControllerContext(new Web(form), new RouteData(), controller);

            var result = Assert.IsType<Twilio.TwiML.Mvc.TwiMLResult>(controller.Reply());

            Assert.Contains("<Message>" + Resources.InlineTexts.TwilioDefaultMessage + "</Message>", result.Response.ToString());
        }
    }
}
