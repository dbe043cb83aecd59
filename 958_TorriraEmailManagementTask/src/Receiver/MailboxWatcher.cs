/*
 * Checks one incoming mailbox in a single run: the stored configuration supplies the server,
 * credentials, SSL setting and protocol, and EmailReceiver does the reading.
 */
using System;
using Evsano.Model.EvsanoDatabase;
using Torrira.EmailManagement.Business;

namespace Torrira.EmailManagement.Task.Receiver
{
    /// <summary>
    /// Reads one incoming mailbox once: its delivery reports and bounces update the invitations'
    /// histories (see EmailReceiver.ProcessInbox).
    /// </summary>
    public class MailboxWatcher : Torrira.EmailManagement.Task.Task
    {
        private readonly IncomingMailConfiguration configuration;

        public MailboxWatcher(int clientId, IncomingMailConfiguration configuration)
            : base(0, clientId, null, 0, null)
        {
            this.configuration = configuration;
        }

        protected override void ExecuteTask()
        {
            // The protocol name is matched case-insensitively against the Protocol enum; a name
            // matching no member makes Enum.Parse throw before any receiver is built.
            var protocol = (Evsano.API.Email.Protocol)Enum.Parse(typeof(Evsano.API.Email.Protocol), configuration.Protocol, true);
            var receiver = new EmailReceiver(configuration.Id, ClientId, configuration.InboxEmail, configuration.ServerAddress, configuration.ServerPort, configuration.Username, configuration.Password, configuration.UseSSL, protocol);
            receiver.ProcessInbox();
        }
    }
}
