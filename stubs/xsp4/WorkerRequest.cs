// Part of the xsp4 stand-in (see Server.cs): the request as System.Web's runtime reads it.
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Mono.WebServer
{
    public class WorkerRequest : HttpWorkerRequest
    {
        private readonly Connection connection;
        private readonly string verb, rawUrl, protocol, filePath, pathInfo, queryString;
        private readonly string[][] headers;
        private readonly byte[] body;
        private bool headersSent;
        private readonly StringBuilder pendingHeaders = new StringBuilder();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        public WorkerRequest(Connection connection)
        {
            this.connection = connection;
            verb = connection.Verb;
            rawUrl = connection.RawUrl;
            protocol = connection.Protocol;
            headers = connection.Headers;
            body = connection.ReadBody();
            int q = rawUrl.IndexOf('?');
            string path = HttpUtility.UrlDecode(q < 0 ? rawUrl : rawUrl.Substring(0, q));
            queryString = q < 0 ? string.Empty : rawUrl.Substring(q + 1);
            // "/Page.aspx/Method": the file is the part up to the first segment with an extension.
            int slash = 0;
            filePath = path;
            pathInfo = string.Empty;
            while ((slash = path.IndexOf('/', slash + 1)) > 0)
            {
                if (path.LastIndexOf('.', slash) > path.LastIndexOf('/', slash - 1))
                {
                    filePath = path.Substring(0, slash);
                    pathInfo = path.Substring(slash);
                    break;
                }
            }
        }

        public override string GetUriPath() { return filePath + pathInfo; }
        public override string GetQueryString() { return queryString; }
        public override byte[] GetQueryStringRawBytes() { return Encoding.UTF8.GetBytes(queryString); }
        public override string GetRawUrl() { return rawUrl; }
        public override string GetHttpVerbName() { return verb; }
        public override string GetHttpVersion() { return protocol; }
        public override string GetRemoteAddress() { return connection.RemoteAddress; }
        public override int GetRemotePort() { return connection.RemotePort; }
        public override string GetLocalAddress() { return connection.LocalAddress; }
        public override int GetLocalPort() { return connection.LocalPort; }
        public override string GetServerName() { return connection.LocalAddress; }
        public override string GetFilePath() { return filePath; }
        public override string GetPathInfo() { return pathInfo; }
        public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
        public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
        public override string GetFilePathTranslated() { return MapPath(filePath); }
        /// <summary>
        /// The protocol is always "http", and IsSecure keeps the base answer of false, whereas xsp4
        /// started with its TLS options serves requests over HTTPS.
        /// </summary>
        public override string GetProtocol() { return "http"; }

        public override string MapPath(string virtualPath)
        {
            string appPath = HttpRuntime.AppDomainAppVirtualPath;
            string relative = virtualPath.StartsWith(appPath, StringComparison.Ordinal) ? virtualPath.Substring(appPath.Length) : virtualPath;
            return Path.Combine(HttpRuntime.AppDomainAppPath, relative.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index)
        {
            return FindHeader(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return FindHeader(name);
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return Array.FindAll(headers, h => GetKnownRequestHeaderIndex(h[0]) < 0);
        }

        private string FindHeader(string name)
        {
            foreach (string[] header in headers)
            {
                if (string.Equals(header[0], name, StringComparison.OrdinalIgnoreCase))
                {
                    return header[1];
                }
            }
            return null;
        }

        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int GetTotalEntityBodyLength() { return body.Length; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            connection.SetStatus(statusCode, statusDescription);
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (!headersSent)
            {
                connection.AddHeader(name, value);
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            headersSent = true;
            if (length > 0)
            {
                connection.Write(data, length);
            }
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                SendResponseFromStream(file, offset, length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (FileStream file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read))
            {
                SendResponseFromStream(file, offset, length);
            }
        }

        private void SendResponseFromStream(Stream stream, long offset, long length)
        {
            if (length < 0)
            {
                length = stream.Length - offset;
            }
            stream.Seek(offset, SeekOrigin.Begin);
            byte[] buffer = new byte[(int)length];
            int read = stream.Read(buffer, 0, buffer.Length);
            SendResponseFromMemory(buffer, read);
        }

        public override void FlushResponse(bool finalFlush) { headersSent = true; }

        public override void EndOfRequest() { Done.Set(); }

        public override void CloseConnection() { Done.Set(); }
    }
}
