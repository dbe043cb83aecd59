using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Torrira.Agent;

namespace Agent.Tests
{
    /// <summary>
    /// The console as the web app joins it: an ASP.NET application over the console's own Web.config
    /// (settings, services, the page factory) and its assemblies, where the SQL Server, the Directory
    /// Server and the PHService at 127.0.0.1 do not answer. Its start (Global.asax) is left out, as it
    /// stops without the SQL Server. Each call runs in a request of a signed-in agent's session.
    /// </summary>
    internal static class AgentWeb
    {
        private static readonly Lazy<AgentHost> host = new Lazy<AgentHost>(Start);

        private static AgentHost Start()
        {
            string testBin = Path.GetDirectoryName(typeof(AgentWeb).Assembly.Location);
            string root = Path.Combine(Path.GetTempPath(), "agent-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "bin"));
            File.Copy(Path.Combine(testBin, "../../../../933_TorriraAgent/Web.config"), Path.Combine(root, "Web.config"));
            foreach (string file in Directory.GetFiles(testBin))
            {
                File.Copy(file, Path.Combine(root, "bin", Path.GetFileName(file)));
            }
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(root, true);
            return (AgentHost)ApplicationHost.CreateApplicationHost(typeof(AgentHost), "/", root);
        }

        /// <summary>Runs the call in a request for the page, with the query string given.</summary>
        public static string Call(string page, string query, Func<string> call)
        {
            return host.Value.Call(page, query, call);
        }

        /// <summary>Runs the compiled page standing at the path, as the console's handler factory serves it, and gives its HTML.</summary>
        public static string Page(string page, string query = "")
        {
            return host.Value.Call(page, query, AgentHost.RunPage);
        }
    }

    public class AgentHost : MarshalByRefObject
    {
        [ThreadStatic]
        private static StringWriter output;

        public override object InitializeLifetimeService() { return null; }

        public string Call(string page, string query, Func<string> call)
        {
            output = new StringWriter();
            HttpContext context = new HttpContext(new BrowserRequest(page, query, output));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(Guid.NewGuid().ToString("N"),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            new SessionFixation(context.Session, context.Request, context.Response).CreateSession();
            new UserSession("Ctx", "agent1", 42);
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                // Not every exception of System.Web crosses back to the test's domain: its text does.
                throw new InvalidOperationException(ex.ToString());
            }
            finally
            {
                HttpContext.Current = null;
            }
        }

        /// <summary>Where the page sent the browser, or its HTML when it did not.</summary>
        public static string RunPageRedirect()
        {
            string html = RunPage();
            return HttpContext.Current.Response.RedirectLocation ?? html;
        }

        public static string RunPage()
        {
            HttpContext context = HttpContext.Current;
            IHttpHandler handler = new CompiledPageHandlerFactory().GetHandler(context, "GET", context.Request.Path, context.Request.PhysicalPath);
            handler.ProcessRequest(context);
            context.Response.Flush();
            return output.ToString();
        }
    }

    /// <summary>A browser's request: it names its user agent.</summary>
    internal class BrowserRequest : SimpleWorkerRequest
    {
        public BrowserRequest(string page, string query, TextWriter output) : base(page, query, output) { }

        public override string GetKnownRequestHeader(int index)
        {
            return index == HeaderUserAgent ? "Mozilla/5.0 (X11; Linux) Firefox/115.0" : base.GetKnownRequestHeader(index);
        }
    }
}
