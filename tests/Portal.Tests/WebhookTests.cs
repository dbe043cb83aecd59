using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Xunit;

namespace Portal.Tests
{
    // The delivery webhooks of the portal's Home area (job 4), as Twilio and Mailjet post to them.
    public class WebhookTests
    {
        public WebhookTests()
        {
            Torrira.Diagnostic.Logger.Initialize(Evsano.Framework.Application.Unknown); // as EvsanoConfig does at the start
        }

        class Request : HttpRequestBase
        {
            readonly NameValueCollection form;
            public Request(NameValueCollection form) { this.form = form; }
            public override string this[string key] => form[key];
            public override NameValueCollection Form => form;
            public override int ContentLength => 0;
            public override byte[] BinaryRead(int count) => new byte[count];
        }

        class JsonRequest : HttpRequestBase
        {
            readonly Stream body;
            public JsonRequest(string json) { body = new MemoryStream(Encoding.UTF8.GetBytes(json)); }
            public override string ContentType => "application/json";
            public override Stream InputStream => body;
        }

        class Web : HttpContextBase
        {
            readonly HttpRequestBase request;
            public Web(NameValueCollection form) { request = new Request(form); }
            public Web(HttpRequestBase request) { this.request = request; }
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
    
        // A batch of Mailjet events that carry no invitation payload is answered 200 (Mailjet posts again
        // otherwise), and nothing is recorded.
        [Fact]
        public void MailjetEventsWithoutAnInvitationPayloadAreAnswered200()
        {
            var controller = new A4Survey.Controllers.Home.MailjetWebHookController();
            var json = "[{\"event\":\"sent\",\"email\":\"ann@example.com\"},{\"event\":\"open\",\"email\":\"bob@example.com\"}]";
            controller.ControllerContext = new ControllerContext(new Web(new JsonRequest(json)), new RouteData(), controller);

            var result = Assert.IsType<HttpStatusCodeResult>(controller.SetMessageStatus());

            Assert.Equal(200, result.StatusCode);
        }
    }
}
