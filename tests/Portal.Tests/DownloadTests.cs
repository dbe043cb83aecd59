using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Evsano.Framework.Configuration;
using Xunit;

namespace Portal.Tests
{
    // The Project area's downloads of a file written before to the temp folder, sent through ExportHelper.
    public class DownloadTests : IDisposable
    {
        readonly IConfigService start = ConfigManager.ApplicationConfig;
        readonly string tempFolder = Path.GetTempPath();

        class Response : HttpResponseBase
        {
            public readonly NameValueCollection Sent = new NameValueCollection();
            public string Body;
            public override string ContentType { get; set; }
            public override void AppendHeader(string name, string value) { Sent.Add(name, value); }
            public override void TransmitFile(string filename) { Body = File.ReadAllText(filename); }
            public override void Flush() { }
        }

        class Web : HttpContextBase
        {
            public readonly Response Sent = new Response();
            public override HttpResponseBase Response => Sent;
        }

        // The central settings as the start hands them on, with the temp folder given here.
        public DownloadTests()
        {
            var settings = new DBConfigService("Data Source=127.0.0.1;Initial Catalog=EvsanoConfiguration", "A4Survey");
            typeof(Torrira.Configuration.DBConfigService).GetField("properties", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(settings, new Hashtable { { "TempFolder", tempFolder } });
            ConfigManager.ApplicationConfig = settings;
        }

        public void Dispose()
        {
            ConfigManager.ApplicationConfig = start;
        }

        static Response Use(Controller controller)
        {
            var web = new Web();
            controller.ControllerContext = new ControllerContext(web, new RouteData(), controller);
            return web.Sent;
        }

        // The file is named as ExportHelper joins the temp folder and the name.
        string Written(string content)
        {
            string name = Guid.NewGuid() + ".xml";
            File.WriteAllText(tempFolder + @"\" + name, content);
            return name;
        }

        // Job 48: the CAPI sync history that the export wrote goes out once as a CSV attachment, then is gone.
        [Fact]
        public void SyncHistoryExportIsSentOnceAsACsvAttachment()
        {
            var controller = new A4Survey.Controllers.Project.Logs.DiagnosticsController();
            var response = Use(controller);
            string name = Written("Interviewer,Date");

            controller.GetSynchHistoriesFile(name);

            Assert.Equal("Interviewer,Date", response.Body);
            Assert.Equal("attachment; filename=InterviewerSynchHistory.csv", response.Sent["Content-Disposition"]);
            Assert.False(File.Exists(tempFolder + @"\" + name));
        }

        // Job 49: a saved simulation is sent as the project's simulation XML; a name with a path is refused.
        [Fact]
        public void SavedSimulationIsSentAsTheProjectsXmlAndANameWithAPathIsRefused()
        {
            var controller = new A4Survey.Controllers.Project.Simulation.SimulationController();
            var response = Use(controller);
            string name = Written("<Simulation />");

            controller.GetSimulationFile(7, name);

            Assert.Equal("<Simulation />", response.Body);
            Assert.Equal("text/xml", response.ContentType);
            Assert.Equal("attachment; filename=Project_7_Simulation.xml", response.Sent["Content-Disposition"]);
            Assert.Equal(400, Assert.Throws<HttpException>(() => controller.GetSimulationFile(7, "../" + name)).GetHttpCode());
        }
    }
}
