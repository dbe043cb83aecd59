// Stand-in for AWSSDK.SimpleEmail (Amazon SES), which is not served: the members that the e-mail
// sender calls. The account of an access key lives in this process: its verified senders, and
// the messages it sent, each delivered over SMTP (MailKit) to the server named by the settings
// "AmazonSES.SmtpHost" (127.0.0.1 when absent) and "AmazonSES.SmtpPort" (25). Its quota comes from
// "AmazonSES.Max24HourSend" (200) and "AmazonSES.MaxSendRate" (1 a second), the sandbox figures.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Net;
using Amazon.Runtime;
using Amazon.SimpleEmail.Model;

namespace Amazon.SimpleEmail
{
    public interface IAmazonSimpleEmailService
    {
        SendRawEmailResponse SendRawEmail(SendRawEmailRequest request);
        ListVerifiedEmailAddressesResponse ListVerifiedEmailAddresses(ListVerifiedEmailAddressesRequest request);
        VerifyEmailAddressResponse VerifyEmailAddress(VerifyEmailAddressRequest request);
        DeleteVerifiedEmailAddressResponse DeleteVerifiedEmailAddress(DeleteVerifiedEmailAddressRequest request);
        GetSendQuotaResponse GetSendQuota(GetSendQuotaRequest request);
        GetSendStatisticsResponse GetSendStatistics(GetSendStatisticsRequest request);
    }

    public class AmazonSimpleEmailServiceException : AmazonServiceException
    {
        public AmazonSimpleEmailServiceException(string message, string errorCode)
            : base(message, ErrorType.Sender, errorCode, Guid.NewGuid().ToString(), HttpStatusCode.BadRequest)
        {
        }
    }

    public class AmazonSimpleEmailServiceClient : IAmazonSimpleEmailService
    {
        private class Account
        {
            public readonly HashSet<string> VerifiedAddresses = new HashSet<string>();
            public readonly List<DateTime> Sent = new List<DateTime>();
            public long Rejects;
        }

        private static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly Account account;

        public AmazonSimpleEmailServiceClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region)
        {
            if (string.IsNullOrEmpty(awsAccessKeyId) || region == null)
            {
                throw new AmazonSimpleEmailServiceException("The security token included in the request is invalid.", "InvalidClientTokenId");
            }
            lock (accounts)
            {
                string key = awsAccessKeyId + "@" + region.SystemName;
                if (!accounts.TryGetValue(key, out account))
                {
                    accounts[key] = account = new Account();
                }
            }
        }

        private static string Setting(string name, string defaultValue)
        {
            return ConfigurationManager.AppSettings[name] ?? defaultValue;
        }

        public SendRawEmailResponse SendRawEmail(SendRawEmailRequest request)
        {
            request.RawMessage.Data.Position = 0;
            MimeKit.MimeMessage message = MimeKit.MimeMessage.Load(request.RawMessage.Data);
            lock (account)
            {
                string from = message.From.Mailboxes.Select(m => m.Address).FirstOrDefault();
                if (from == null || !account.VerifiedAddresses.Contains(from))
                {
                    account.Rejects++;
                    throw new MessageRejectedException("Email address is not verified. The following identities failed the check: " + from);
                }
                GetSendQuotaResponse quota = GetSendQuota(new GetSendQuotaRequest());
                // Only the daily count is checked here. The MaxSendRate that GetSendQuota reports
                // is never enforced, unlike Amazon SES, which throttles sends above that rate.
                if (quota.SentLast24Hours >= quota.Max24HourSend)
                {
                    throw new AmazonSimpleEmailServiceException("Daily message quota exceeded.", "ThrottlingException");
                }
            }
            using (var smtp = new MailKit.Net.Smtp.SmtpClient())
            {
                try
                {
                    smtp.Connect(Setting("AmazonSES.SmtpHost", "127.0.0.1"), int.Parse(Setting("AmazonSES.SmtpPort", "25"), CultureInfo.InvariantCulture), MailKit.Security.SecureSocketOptions.None);
                    smtp.Send(message);
                    smtp.Disconnect(true);
                }
                catch (MailKit.Net.Smtp.SmtpCommandException ex)
                {
                    lock (account)
                    {
                        account.Rejects++;
                    }
                    throw new MessageRejectedException(ex.Message);
                }
            }
            lock (account)
            {
                account.Sent.Add(DateTime.UtcNow);
            }
            return new SendRawEmailResponse { MessageId = Guid.NewGuid().ToString("N") };
        }

        public ListVerifiedEmailAddressesResponse ListVerifiedEmailAddresses(ListVerifiedEmailAddressesRequest request)
        {
            lock (account)
            {
                return new ListVerifiedEmailAddressesResponse { VerifiedEmailAddresses = account.VerifiedAddresses.ToList() };
            }
        }

        /// <summary>
        /// The address counts as verified at once in this stub, unlike Amazon SES, which first
        /// mails a confirmation link to it and verifies the address only after that link is
        /// followed.
        /// </summary>
        public VerifyEmailAddressResponse VerifyEmailAddress(VerifyEmailAddressRequest request)
        {
            lock (account)
            {
                account.VerifiedAddresses.Add(request.EmailAddress);
            }
            return new VerifyEmailAddressResponse();
        }

        public DeleteVerifiedEmailAddressResponse DeleteVerifiedEmailAddress(DeleteVerifiedEmailAddressRequest request)
        {
            lock (account)
            {
                account.VerifiedAddresses.Remove(request.EmailAddress);
            }
            return new DeleteVerifiedEmailAddressResponse();
        }

        public GetSendQuotaResponse GetSendQuota(GetSendQuotaRequest request)
        {
            lock (account)
            {
                DateTime since = DateTime.UtcNow.AddDays(-1);
                return new GetSendQuotaResponse
                {
                    Max24HourSend = double.Parse(Setting("AmazonSES.Max24HourSend", "200"), CultureInfo.InvariantCulture),
                    MaxSendRate = double.Parse(Setting("AmazonSES.MaxSendRate", "1"), CultureInfo.InvariantCulture),
                    SentLast24Hours = account.Sent.Count(t => t > since)
                };
            }
        }

        public GetSendStatisticsResponse GetSendStatistics(GetSendStatisticsRequest request)
        {
            lock (account)
            {
                var points = new List<SendDataPoint>();
                // This stub gives at most one data point, stamped now, that totals all sends and
                // rejects of the account. Amazon SES gives one point for each 15-minute period of
                // the last two weeks. Bounces and Complaints always stay zero here.
                if (account.Sent.Count > 0 || account.Rejects > 0)
                {
                    points.Add(new SendDataPoint { Timestamp = DateTime.UtcNow, DeliveryAttempts = account.Sent.Count, Rejects = account.Rejects });
                }
                return new GetSendStatisticsResponse { SendDataPoints = points };
            }
        }
    }
}
