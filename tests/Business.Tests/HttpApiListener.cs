using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Business.Tests
{
    /// <summary>
    /// A small HTTP server on 127.0.0.1 for the tests, in place of an SMS provider's API: it keeps
    /// each request (method, path and query, authorization, body) and answers every one with the
    /// status and JSON body it was given.
    /// </summary>
    internal sealed class HttpApiListener : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        public readonly List<string[]> Requests = new List<string[]>();
        public int Status = 200;
        public string Answer = "{}";

        public HttpApiListener(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    lock (Requests)
                    {
                        Requests.Add(new[] { context.Request.HttpMethod, context.Request.Url.PathAndQuery, context.Request.Headers["Authorization"], body });
                    }
                    byte[] answer = Encoding.UTF8.GetBytes(Answer);
                    context.Response.StatusCode = Status;
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = answer.Length;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // the listener was closed
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
