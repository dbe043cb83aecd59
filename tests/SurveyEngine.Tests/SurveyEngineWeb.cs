using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace SurveyEngine.Tests
{
    /// <summary>
    /// The survey engine web app as its start joins it: an ASP.NET application over 989's web root
    /// (Global.asax, Web.config, the page files naming the compiled views) with the engine's
    /// assemblies in bin/, where the SQL Server at 127.0.0.1 does not answer. Requests go through the
    /// whole pipeline (application start, request module, error handler).
    /// </summary>
    internal static class SurveyEngineWeb
    {
        private static readonly Lazy<SurveyEngineHost> host = new Lazy<SurveyEngineHost>(Start);

        private static SurveyEngineHost Start()
        {
            string testBin = Path.GetDirectoryName(typeof(SurveyEngineWeb).Assembly.Location);
            string webRoot = Path.GetFullPath(Path.Combine(testBin, "../../../../989_TorriraSurveyEngine"));
            string root = Path.Combine(Path.GetTempPath(), "surveyengine-tests-" + Guid.NewGuid().ToString("N"), "web");
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            foreach (string file in Directory.GetFiles(webRoot, "*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(webRoot.Length + 1);
                if (relative.StartsWith("src") || relative.StartsWith("bin") || !(relative.EndsWith(".config") || relative.EndsWith(".asax") || relative.EndsWith(".aspx") || relative.EndsWith(".ashx") || relative.EndsWith(".Master")))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, relative)));
                File.Copy(file, Path.Combine(root, relative));
            }
            foreach (string file in Directory.GetFiles(testBin))
            {
                File.Copy(file, Path.Combine(root, "bin", Path.GetFileName(file)));
            }
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => { try { Directory.Delete(Path.GetDirectoryName(root), true); } catch (IOException) { } };
            return (SurveyEngineHost)ApplicationHost.CreateApplicationHost(typeof(SurveyEngineHost), "/", root);
        }

        /// <summary>Requests the page with the query string; gives the status, the Location header and the body.</summary>
        public static Response Get(string page, string query = "")
        {
            string[] result = host.Value.Get(page, query);
            return new Response { Status = int.Parse(result[0]), Location = result[1], Body = result[2] };
        }

        /// <summary>The link token of a respondent's uploaded file, as the application encrypts it.</summary>
        public static string FileToken(int clientId, int surveyId, int respondentId, string variable, int matrix)
        {
            return host.Value.FileToken(string.Format("{0};{1};{2};{3};{4}", clientId, surveyId, respondentId, variable, matrix));
        }

        /// <summary>A setting of the application's configuration.</summary>
        public static string Setting(string name)
        {
            return host.Value.Setting(name);
        }

        public class Response
        {
            public int Status;
            public string Location;
            public string Body;
        }
    }

    public class SurveyEngineHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }

        public string FileToken(string fields)
        {
            return HttpUtility.UrlEncode(Torrira.Util.Encrypter.Encrypt(fields));
        }

        public string Setting(string name)
        {
            return Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetString(name);
        }

        public string[] Get(string page, string query)
        {
            var output = new StringWriter();
            var request = new Request(page, query, output);
            HttpRuntime.ProcessRequest(request);
            request.Done.WaitOne(TimeSpan.FromSeconds(120));
            return new[] { request.Status.ToString(), request.Location, output.ToString() };
        }

        private class Request : SimpleWorkerRequest
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public int Status;
            public string Location;

            private readonly TextWriter output;

            public Request(string page, string query, TextWriter output) : base(page, query, output) { this.output = output; }

            /// <summary>A file the response transmits is written out, as a web server sends it.</summary>
            public override void SendResponseFromFile(string filename, long offset, long length)
            {
                using (var reader = new StreamReader(filename))
                {
                    output.Write(reader.ReadToEnd().Substring((int)offset, length < 0 ? (int)(new FileInfo(filename).Length - offset) : (int)length));
                }
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Status = statusCode;
                base.SendStatus(statusCode, statusDescription);
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                if (index == HeaderLocation)
                    Location = value;
                base.SendKnownResponseHeader(index, value);
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                Done.Set();
            }
        }
    }
}
