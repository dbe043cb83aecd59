/*
 * Runs the portal's JSON, grid and workbook action results against a fake response and checks what
 * they write. Execute builds a controller context over a response that keeps written text, stream
 * bytes and added headers. It runs the result, requires the JSON content type and parses the text.
 * The workbook test instead reads the captured stream bytes and headers directly.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Portal.Tests
{
    // The portal's grids and pickers get their data as JsonNetActionResult.
    public class ResultTests
    {
        /// <summary>
        /// Keeps everything a result writes so the tests can read it back: text in Body, stream
        /// bytes in Output and headers in Added.
        /// </summary>
        class Response : HttpResponseBase
        {
            public readonly StringWriter Body = new StringWriter();
            public override string ContentType { get; set; }
            public override void Write(string s) => Body.Write(s);
            public readonly MemoryStream Output = new MemoryStream();
            public override Stream OutputStream => Output;
            public readonly System.Collections.Specialized.NameValueCollection Added = new System.Collections.Specialized.NameValueCollection();
            public override void AddHeader(string name, string value) => Added.Add(name, value);
        }

        class Http : HttpContextBase
        {
            public readonly Response Output = new Response();
            public override HttpResponseBase Response => Output;
        }

        /// <summary>
        /// Gives the results a controller of the portal's own base type to run with.
        /// </summary>
        class PortalController : A4Survey.Controllers.Controller { }

        static JObject Execute(ActionResult result)
        {
            var http = new Http();
            var controller = new PortalController();
            result.ExecuteResult(new ControllerContext(http, new RouteData(), controller));
            // Each JSON result is expected to set this content type before its text is parsed.
            Assert.Equal("application/json", http.Output.ContentType);
            return JObject.Parse(http.Output.Body.ToString());
        }

        [Fact]
        public void JsonResultShowsDatesInUserTimeZoneEncodesHtmlAndCarriesPermissionsAsThePageReadsThem()
        {
            var session = PortalTestContext.NewSession();
            session.Language = "en";
            session.TimeZone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Paris");
            var permissions = new MultiModeObjectPermissionsDTO { IsAdministrator = true };

            // With Paris as the session's zone, 12:00 UTC on 15 January (one hour ahead in winter)
            // should come out as 13:00 in the given format.
            var json = Execute(new JsonNetActionResult(new { Date = new DateTime(2020, 1, 15, 12, 0, 0, DateTimeKind.Utc), Name = "<b>", Permissions = permissions }, dateTimeFormat: "yyyy-MM-dd HH:mm", encodeHTML: true));

            Assert.Equal("2020-01-15 13:00", (string)json["Date"]);
            Assert.Equal("&lt;b&gt;", (string)json["Name"]);
            // Permissions are expected as Base64 of UTF-8 JSON, so the test undoes both layers
            // before reading IsAdministrator.
            Assert.True((bool)JObject.Parse(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)json["Permissions"])))["IsAdministrator"]);
        }

        [Fact]
        public void GridResultRoundsNumbersAndTranslatesEnumsAndBooleans()
        {
            var session = PortalTestContext.NewSession();
            session.Language = "en";
            session.TimeZone = TimeZoneInfo.Utc;

            var json = Execute(new JsonNetGridActionResult(new { Rate = 12.3456, Share = 0.127m, Type = DistributionType.Email, Other = DistributionType.Weblink, Active = true }));

            // Numbers are expected rounded to two places, so 12.3456 gives 12.35 and 0.127 gives
            // 0.13; true is expected as Yes.
            Assert.Equal(12.35, (double)json["Rate"]);
            Assert.Equal(0.13m, (decimal)json["Share"]);
            Assert.Equal("DistributionTypeEmail", (string)json["Type"]);
            Assert.Equal("Weblink", (string)json["Other"]);
            Assert.Equal("Yes", (string)json["Active"]);
        }

        [Fact]
        public void WorkbookResultDownloadsTheWorkbookInTheChosenFormatUnderItsFileName()
        {
            var workbook = new Aspose.Cells.Workbook();
            workbook.Worksheets[0].Cells["A1"].PutValue("Quota");
            workbook.Worksheets[0].Cells["B2"].PutValue("a,b");
            var http = new Http();

            // UTF-8 without a byte-order mark keeps the saved bytes starting with the cell text,
            // so the expected string can be compared directly.
            new WorkbookFileResult(workbook, new Aspose.Cells.TxtSaveOptions(Aspose.Cells.SaveFormat.CSV) { Encoding = new System.Text.UTF8Encoding(false) }, "text/csv", "quotas.csv")
                .ExecuteResult(new ControllerContext(http, new RouteData(), new PortalController()));

            Assert.Equal("text/csv", http.Output.ContentType);
            Assert.Contains("quotas.csv", http.Output.Added["Content-Disposition"]);
            // Row 1 is Quota and then an empty B1; row 2 is an empty A2 and then a,b, quoted
            // because it holds a comma. Line ends are normalised to CRLF before comparing.
            Assert.Equal("Quota,\r\n,\"a,b\"\r\n", System.Text.Encoding.UTF8.GetString(http.Output.Output.ToArray()).Replace(Environment.NewLine, "\r\n"));
        }
    }
}
