/*
 * Serves the POP3 commands a client needs to log in, count, fetch and delete messages, one
 * connection at a time on a background thread, recording every command line. USER bounces, PASS
 * secret and any DELE get +OK, and STAT reports the message count. RETR n sends the nth message,
 * counting from 1, followed by the terminating dot line. QUIT ends the connection, and anything
 * else, including a wrong user or password, gets -ERR.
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
    /// A small POP3 server on 127.0.0.1 for the tests: one mailbox (user "bounces", password
    /// "secret") holding the given messages; the commands it was sent are kept.
    /// </summary>
    internal sealed class Pop3Listener : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, which Port reads back once the listener has
        /// started.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<string> messages;
        public readonly List<string> Commands = new List<string>();

        public Pop3Listener(params string[] messages)
        {
            this.messages = new List<string>(messages);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // Connections are handled one after another; Dispose stops the listener,
                    // AcceptTcpClient then throws and the catch ends the thread.
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        var writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                        writer.WriteLine("+OK POP3 ready");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            lock (Commands)
                            {
                                // Recorded under a lock because the test thread reads the list.
                                Commands.Add(line);
                            }
                            if (line == "USER bounces" || line == "PASS secret" || line.StartsWith("DELE "))
                            {
                                writer.WriteLine("+OK");
                            }
                            else if (line == "STAT")
                            {
                                writer.WriteLine("+OK " + messages.Count + " 1000");
                            }
                            else if (line.StartsWith("RETR "))
                            {
                                writer.WriteLine("+OK");
                                // The message is sent as given; one that ends with CRLF puts the
                                // dot on a line of its own, which ends the RETR reply.
                                writer.Write(messages[int.Parse(line.Substring(5)) - 1]);
                                writer.WriteLine(".");
                            }
                            else if (line == "QUIT")
                            {
                                writer.WriteLine("+OK bye");
                                // Leaving the loop disposes the connection, and the server goes
                                // back to waiting for the next client.
                                break;
                            }
                            else
                            {
                                writer.WriteLine("-ERR");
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
