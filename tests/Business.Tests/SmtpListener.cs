/*
 * Acts as an SMTP server for one client at a time on a background thread, answering each command
 * with a fixed reply and keeping the data of each message. Commands are compared in upper case, so
 * the reject rule matches any casing of the address. A DATA block is read line by line up to the
 * lone dot and stored as one string. The default constructor binds port 0, and Port reports the
 * port the system picked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Business.Tests
{
    /// <summary>
    /// A small SMTP server on 127.0.0.1 for the tests: it accepts each message and keeps its data;
    /// a recipient whose address starts with "reject" is refused with the given reply.
    /// </summary>
    internal sealed class SmtpListener : IDisposable
    {
        private readonly TcpListener listener;
        private readonly Thread thread;
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Public so that a test can choose the refusal reply; the default is a permanent 550
        /// failure.
        /// </summary>
        public string RejectReply = "550 5.1.1 Domain contains illegal character";

        /// <summary>
        /// Port 0 leaves the choice of a free port to the system.
        /// </summary>
        public SmtpListener() : this(0)
        {
        }

        public SmtpListener(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Read from the bound endpoint, so it gives the real port even when 0 was asked for.
        /// </summary>
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                        writer.WriteLine("220 127.0.0.1 ESMTP test");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Only this upper-cased copy is used for matching, so the DATA lines
                            // below are stored as received.
                            string command = line.ToUpperInvariant();
                            if (command.StartsWith("EHLO") || command.StartsWith("HELO"))
                            {
                                writer.WriteLine("250 127.0.0.1");
                            }
                            else if (command.StartsWith("RCPT TO:<REJECT"))
                            {
                                // Only the reply differs; the session goes on, so the client can
                                // still reset or quit.
                                writer.WriteLine(RejectReply);
                            }
                            else if (command.StartsWith("DATA"))
                            {
                                writer.WriteLine("354 go on");
                                var data = new StringBuilder();
                                // The lone dot ends the data and is not stored; a closed
                                // connection also ends it.
                                while ((line = reader.ReadLine()) != null && line != ".")
                                {
                                    // AppendLine adds Environment.NewLine, so the stored text ends
                                    // each line that way rather than with the CRLF received.
                                    data.AppendLine(line);
                                }
                                lock (Messages)
                                {
                                    Messages.Add(data.ToString());
                                }
                                // The message is recorded before the success reply, so it is
                                // already in Messages when the client's send returns.
                                writer.WriteLine("250 2.0.0 queued");
                            }
                            else if (command.StartsWith("QUIT"))
                            {
                                writer.WriteLine("221 bye");
                                break;
                            }
                            else
                            {
                                // MAIL FROM, accepted RCPT TO and every other command are simply
                                // acknowledged.
                                writer.WriteLine("250 OK");
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
