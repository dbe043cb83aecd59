// Stand-in for the xsp4 web server (mono-xsp4): Debian's xsp4 4.2 does not start on its Mono 6.8
// (its TLS options name Mono.Security types that Mono 6.8 no longer has). This one serves an
// ASP.NET application folder from the same options (--root, --address, --port, --nonstop) through
// System.Web's hosting API: an HttpListener takes the requests and the application's own domain
// runs them. No TLS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace Mono.WebServer
{
    public static class Server
    {
        public static int Main(string[] args)
        {
            string root = ".";
            string address = "0.0.0.0";
            int port = 8080;
            bool nonstop = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--root": root = args[++i]; break;
                    case "--address": address = args[++i]; break;
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--nonstop": nonstop = true; break;
                    // Any option but these four, such as xsp4's --applications or --verbose, ends
                    // the run here with exit code 1, whereas xsp4 accepts them.
                    default:
                        Console.Error.WriteLine("Unknown option " + args[i]);
                        return 1;
                }
            }
            root = Path.GetFullPath(root);

            // The application's domain loads this host from its bin folder.
            string bin = Path.Combine(root, "bin");
            Directory.CreateDirectory(bin);
            string self = typeof(Server).Assembly.Location;
            string copy = Path.Combine(bin, Path.GetFileName(self));
            if (!string.Equals(Path.GetFullPath(self), copy, StringComparison.Ordinal))
            {
                File.Copy(self, copy, true);
            }

            ApplicationHost host = (ApplicationHost)System.Web.Hosting.ApplicationHost.CreateApplicationHost(typeof(ApplicationHost), "/", root);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://{0}:{1}/", address == "0.0.0.0" ? "+" : address, port));
            listener.Start();
            Console.WriteLine("Listening on address: {0}", address);
            Console.WriteLine("Root directory: {0}", root);
            Console.WriteLine("Listening on port: {0}", port);

            Thread accept = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (HttpListenerException)
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(_ => host.Process(new Connection(context)));
                }
            }) { IsBackground = !nonstop };
            accept.Start();

            if (!nonstop)
            {
                Console.WriteLine("Hit Return to stop the server.");
                Console.ReadLine();
                listener.Stop();
            }
            return 0;
        }
    }

    /// <summary>One request and its response, handed to the application's domain.</summary>
    public class Connection : MarshalByRefObject
    {
        private readonly HttpListenerContext context;

        public Connection(HttpListenerContext context) { this.context = context; }

        public string Verb { get { return context.Request.HttpMethod; } }
        public string RawUrl { get { return context.Request.RawUrl; } }
        public string Protocol { get { return "HTTP/" + context.Request.ProtocolVersion; } }
        public string RemoteAddress { get { return context.Request.RemoteEndPoint.Address.ToString(); } }
        public int RemotePort { get { return context.Request.RemoteEndPoint.Port; } }
        public string LocalAddress { get { return context.Request.LocalEndPoint.Address.ToString(); } }
        public int LocalPort { get { return context.Request.LocalEndPoint.Port; } }

        public string[][] Headers
        {
            get
            {
                List<string[]> headers = new List<string[]>();
                foreach (string name in context.Request.Headers.AllKeys)
                {
                    headers.Add(new[] { name, context.Request.Headers[name] });
                }
                return headers.ToArray();
            }
        }

        public byte[] ReadBody()
        {
            if (!context.Request.HasEntityBody)
            {
                return new byte[0];
            }
            using (MemoryStream body = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(body);
                return body.ToArray();
            }
        }

        public void SetStatus(int code, string description)
        {
            context.Response.StatusCode = code;
            context.Response.StatusDescription = description;
        }

        public void AddHeader(string name, string value)
        {
            if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
            {
                context.Response.ContentLength64 = long.Parse(value);
            }
            else if (string.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "Connection", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            else
            {
                context.Response.Headers.Add(name, value);
            }
        }

        public void Write(byte[] data, int length)
        {
            context.Response.OutputStream.Write(data, 0, length);
        }

        public void Close()
        {
            try { context.Response.Close(); } catch (Exception) { }
        }
    }

    /// <summary>Lives in the application's domain and runs each request there.</summary>
    public class ApplicationHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService() { return null; }

        public void Process(Connection connection)
        {
            WorkerRequest request = new WorkerRequest(connection);
            try
            {
                System.Web.HttpRuntime.ProcessRequest(request);
                request.Done.WaitOne();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
