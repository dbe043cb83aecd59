/*
 * Holds the connection settings and logging helpers shared by the protocol clients, plus two plain
 * value holders for an account's sending quota and delivery counts. Derived clients get server,
 * port, credentials and the SSL flag once through the constructor; only server and port are
 * readable from outside.
 */
using Evsano.Framework.Configuration;

using System;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient
{
    public class EmailAccountQuota
    {
        public EmailAccountQuota(double maxSendRate, double maxDailyLimit, double dayTotalSent)
        {
            this.MaxSendRate = maxSendRate;
            this.MaxDailyLimit = maxDailyLimit;
            this.DayTotalSent = dayTotalSent;
        }
        public double MaxSendRate { get; set; }
        public double MaxDailyLimit { get; set; }
        public double DayTotalSent { get; set; }
        /// <summary>
        /// Remaining daily sends, floored at zero and truncated to an int: a limit of 200 with
        /// 150.5 sent gives 49, and 250 sent gives 0.
        /// </summary>
        public int AvailableEmailQuota
        {
            get
            {
                return (int)Math.Max(MaxDailyLimit - DayTotalSent, 0);
            }
        }
    }
    public class EmailAccountStatistics
    {
        public EmailAccountStatistics()
        {
        }

        public long Bounces { get; set; }
        public long Complaints { get; set; }
        public long Delivered { get; set; }
        public long Rejected { get; set; }
    }
    public abstract class ClientBase
    {
        /// <summary>
        /// Milliseconds, applied as the stream read and write timeouts by EmailClient.Connect.
        /// </summary>
        protected const int CONNECTION_TIMEOUT = 60000;
        public ClientBase(string serverAddress, int port, string user, string password, bool useSSL)
        {
            ServerAddress = serverAddress;
            ServerPort = port;
            User = user;
            Password = password;
            UseSSL = useSSL;
        }

        public string ServerAddress { get; private set; }
        public int ServerPort { get; private set; }
        protected string User { get; set; }
        protected string Password { get; set; }
        protected bool UseSSL { get; set; }

        public abstract bool TestConnection();
        public abstract void CloseConnection();

        protected void LogInfo(string message)
        {
            Diagnostic.Logger.Info(message);
        }

        protected void LogWarning(string message)
        {
            Diagnostic.Logger.Warning(message);
        }

        protected void LogException(Exception ex, string message)
        {
            Diagnostic.Logger.Error(ex, message);
        }

        /// <summary>
        /// Returns true for every exception when the EmailService_FailOnSmtpError setting is false
        /// (it defaults to true); otherwise only when the lowercased message contains one of the
        /// listed phrases.
        /// </summary>
        protected bool IsInvalidEmailException(Exception exception)
        {
            string msg = exception.Message.ToLower();
            return !ConfigManager.ApplicationConfig.GetBoolean("EmailService_FailOnSmtpError", true)
                || msg.Contains("domain contains illegal character")
                || msg.Contains("an invalid character was found in the mail header")
                || msg.Contains("only configured for e-mail addresses with ascii")
                || msg.Contains("4.4.0 message failed to be made redundant");
        }
    }
}
