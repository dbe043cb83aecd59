/*
 * Sends mail through Amazon SES and reads the account's verified senders, send quota and
 * statistics. The constructor builds the SES client from the configured credentials and region,
 * then loads the quota, so both stay null when no configuration is given. SendEmail checks that
 * the client exists and that the sender is in the cached verified list. It renders the message to
 * raw MIME, then waits until the quota-based gap since the last send has passed before sending.
 * Every SES call goes through ExecuteRequest, which retries rate errors and may lower the shared
 * Quota.MaxSendRate. SendEmail turns known rejections into the business exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Reflection;
using System.Threading;
using Amazon;
using Amazon.SimpleEmail;
using Amazon.SimpleEmail.Model;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Torrira.EmailManagement.Business.Exceptions;

namespace Torrira.EmailManagement.Business.Protocols.EmailClient {
    public class AmazonSESClient : ISendEmails {
        /// <summary>
        /// One static Random shared by every instance, created on first use, for retry back-off and
        /// rate reduction.
        /// </summary>
        private static Lazy<Random> randomizer = new Lazy<Random>();
        private IAmazonSimpleEmailService SES;
        /// <summary>
        /// Null means not yet fetched; GetVerifiedAddresses fills it and reuses it until asked to
        /// refresh.
        /// </summary>
        private IEnumerable<string> verifiedAddresses = null;
        /// <summary>
        /// Counts the first attempt, so there are at most 59 retries.
        /// </summary>
        private const int MaxRequestRetries = 60;

        private int? RespondentId { get; set; }

        private OutgoingMailConfiguration OutgoingMailConfiguration
        {
            get;
            set;
        }
        private EmailAccountQuota Quota { get; set; }

        public string LastMessageId { get; set; }
        public string LastMessageResponse { get; set; }

        public AmazonSESClient(OutgoingMailConfiguration outgoingMailConfiguration) {

            OutgoingMailConfiguration = outgoingMailConfiguration;

            // SetActiveClient must run first because RetrieveQuota does nothing while SES is null.
            SetActiveClient();
            RetrieveQuota();
        }

        private void SetActiveClient() {
            if (OutgoingMailConfiguration != null) {
                // Username and Password serve as the access key and secret key. The region comes
                // from the SES-specific configuration, or from the default AWS region when that
                // configuration is absent.
                SES = new AmazonSimpleEmailServiceClient(
                    OutgoingMailConfiguration.Username,
                    OutgoingMailConfiguration.Password,
                    RegionEndpoint.GetBySystemName(OutgoingMailConfiguration.AmazonSesOutgoingMailConfiguration == null ? DataContext.Aws.GetDefaultRegion() : OutgoingMailConfiguration.AmazonSesOutgoingMailConfiguration.Region)
                );

            }
        }

        private static int RandomSleepTime(int max) {
            return randomizer.Value.Next(max);
        }

        /// <summary>
        /// Execute the Amazon API call by retrying on rate exceeded exceptions
        /// </summary>
        /// <typeparam name="T">An action that return the type of the object needed</typeparam>
        private T ExecuteRequest<T>(Func<T> request) {
            // A loop iteration either returns or rethrows: attempt 60 always rethrows, so the loop
            // never ends by its condition.
            var attempt = 0;
            while (attempt < MaxRequestRetries) {
                try {
                    attempt++;
                    return request();
                } catch (AmazonSimpleEmailServiceException ex) {

                    var retry = false;
                    if (attempt < MaxRequestRetries) {
                        // Retries are chosen by exact exception message, ignoring case; any other
                        // message rethrows at once.
                        if (string.Equals(ex.Message, "Rate exceeded", StringComparison.CurrentCultureIgnoreCase)) {
                            retry = true;
                            Thread.Sleep(RandomSleepTime(500));
                        } else if (string.Equals(ex.Message, "Maximum sending rate exceeded", StringComparison.CurrentCultureIgnoreCase)) {
                            retry = true;
                            // Divides by a factor in [1, 2), so a rate of 14 becomes something
                            // between 7 and 14. This lowers the pacing in SendEmail for later
                            // sends.
                            Quota.MaxSendRate = Quota.MaxSendRate / (1 + randomizer.Value.NextDouble());
                            if (Quota.MaxSendRate == 0) {
                                Thread.Sleep(RandomSleepTime(500));
                            } else {
                                // With a rate of 7 the random term is under about 1428 ms, so
                                // Math.Max makes the wait 60 seconds. The random term can only
                                // exceed a minute when the rate falls below about 0.167.
                                Thread.Sleep(Math.Max(60000, RandomSleepTime((int)(10000 / Quota.MaxSendRate))));
                            }
                        }
                    }

                    if (!retry) {
                        throw;
                    }
                }
            }

            throw new InvalidProgramException("Should never get here");
        }


        /// <summary>
        /// Set only after a successful send, so failed sends do not push back the next send time.
        /// </summary>
        private DateTime? LastMailSentTime { get; set; }

        public bool SendEmail(TorriraEmailMessage mailMessage, int? respondentId = null, int? taskId = null) {
            VerifyClientExist();

            RespondentId = respondentId;

            VerifySenderHasBeenVerified(mailMessage.Header.FromEmail);
            try {
                // For example, a MaxSendRate of 14 gives 71 ms between sends; a missing or zero
                // quota falls back to 1000 ms.
                var milisecsBetweenSend = Quota == null || Quota.MaxSendRate == 0 ? 1000 : (int)(1000 / Quota.MaxSendRate);

                // Computed once before any retry. The first send in the lifetime of this instance
                // is due immediately.
                DateTime timeForSending = LastMailSentTime != null ? LastMailSentTime.Value.AddMilliseconds(milisecsBetweenSend) : DateTime.UtcNow;


                // Only the scheme, host and port of the configured URL are passed on. A missing
                // task id becomes 0.
                string surveyEngineUrl = new Uri(ConfigManager.ApplicationConfig.GetString("SurveyEngine_Url")).GetLeftPart(UriPartial.Authority);

                MailMessage netMailMessage = mailMessage.GetNetMailMessage(taskId ?? 0, surveyEngineUrl);

                var request = CreateSendEmailRequest(netMailMessage);
                var response = ExecuteRequest(() => {
                    if (DateTime.UtcNow < timeForSending) {
                        // Checked inside the lambda so each retry waits only if it is still early;
                        // the minimum of 1 ms avoids a zero sleep.
                        Thread.Sleep(Math.Max(1, (int)(timeForSending - DateTime.UtcNow).TotalMilliseconds));
                    }
                    return SES.SendRawEmail(request);
                });
                LastMessageId = response.MessageId;
                LastMailSentTime = DateTime.UtcNow;
            } catch (MessageRejectedException mrex) {

                // This catch precedes the general SES one because MessageRejectedException derives
                // from AmazonSimpleEmailServiceException. A blacklisted address is matched by
                // substring, ignoring case.
                if (mrex.Message.IndexOf("Address blacklisted", StringComparison.InvariantCultureIgnoreCase) != -1) {
                    throw new AddressBlackListed(mailMessage.Header.ToEmail);
                } else if (IsInvalidEmailException(mrex)) {
                    throw new InvalidEmailAddress(mailMessage.Header.ToEmail + "(" + mrex.Message + ")", mrex);
                }

                throw;

            } catch (AmazonSimpleEmailServiceException amzEx) {
                // Reached when a throttling error has a message that ExecuteRequest does not
                // retry, or when retries have run out.
                if (amzEx.ErrorCode.Equals("ThrottlingException")) {
                    throw new AmazonSESExceedQuota();
                } else if (IsInvalidEmailException(amzEx)) {
                    throw new InvalidEmailAddress(mailMessage.Header.ToEmail + "(" + amzEx.Message + ")", amzEx);
                }

                throw;
            } catch (Exception ex) {

                if (IsInvalidEmailException(ex)) {
                    throw new InvalidEmailAddress(mailMessage.Header.ToEmail + "(" + ex.Message + ")", ex);
                }

                throw;
            }

            return true;

        }

        private static MemoryStream ConvertMailMessageToMemoryStream(MailMessage message) {
            // Looks up the framework's internal MailWriter by reflection; when that type is
            // absent, MimeKit renders the message instead.
            var type = typeof(SmtpClient).GetTypeInfo().Assembly.GetType("System.Net.Mail.MailWriter");
            var memoryStream = new MemoryStream();
            if (type == null) {
                // Mono's System.Net.Mail has no MailWriter: MimeKit (under MailKit) writes the message.
                MimeKit.MimeMessage.CreateFromMailMessage(message).WriteTo(memoryStream);
                return memoryStream;
            }
            var instance = type.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Stream) }, null).Invoke(new object[] { memoryStream });
            var met = typeof(MailMessage).GetMethod("Send", BindingFlags.Instance | BindingFlags.NonPublic);
            // The internal Send method takes either two or three parameters depending on the
            // runtime, so the call is chosen by parameter count; the extra flag is passed as
            // false.
            if (met.GetParameters().Count() > 2) {
                met.Invoke(message, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { instance, true, false }, null);
            } else {
                met.Invoke(message, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { instance, true }, null);
            }


            // Closing the writer completes the MIME output in the stream before the stream is
            // wrapped into a RawMessage.
            instance.GetType().GetMethod("Close", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(instance, BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { }, null);
            return memoryStream;
        }



        private SendRawEmailRequest CreateSendEmailRequest(MailMessage message) {
            return new SendRawEmailRequest(new RawMessage(ConvertMailMessageToMemoryStream(message)));
        }

        public IEnumerable<string> GetVerifiedAddresses(bool refresh = false) {
            // Only a refresh or an empty cache triggers the SES call; otherwise the earlier list
            // is returned.
            if (refresh || verifiedAddresses == null) {
                var request = new ListVerifiedEmailAddressesRequest();
                var response = ExecuteRequest(() => SES.ListVerifiedEmailAddresses(request));
                verifiedAddresses = response.VerifiedEmailAddresses;
            }

            return verifiedAddresses;
        }

        public void VerifyEmailAddress(string address) {
            VerifyClientExist();
            ExecuteRequest(() => SES.VerifyEmailAddress(new VerifyEmailAddressRequest { EmailAddress = address }));
        }

        public void RemoveVerifiedAddress(string address) {
            VerifyClientExist();
            ExecuteRequest(() => SES.DeleteVerifiedEmailAddress(new DeleteVerifiedEmailAddressRequest { EmailAddress = address }));
        }

        public bool TestConnection() {
            // Only reports whether the client object was built; it makes no call to SES.
            LastMessageResponse = SES != null ? "Amazon SES client was successfully created" : "Amazon SES client could not be created. Please verify your credentials";
            return SES != null;
        }

        private void VerifyClientExist() {
            if (SES == null) {
                throw new Exception("Amazon SES client could not be created. Please verify your credentials");
            }
        }

        public void VerifySenderHasBeenVerified(string from) {
            VerifyClientExist();

            var verifiedAddresses = GetVerifiedAddresses();
            // Uses exact, case-sensitive string matching against the cached list, so a sender
            // verified after the cache was filled is not seen.
            var exists = verifiedAddresses.Contains(from);

            if (!exists) {
                throw new Exception(string.Format("The sender {0} has not been verified in Amazon SES.", from));
            }
        }

        private void RetrieveQuota() {

            if (SES != null) {
                var request = new GetSendQuotaRequest();
                var response = ExecuteRequest(() => SES.GetSendQuota(request));
                Quota = new EmailAccountQuota(response.MaxSendRate, response.Max24HourSend, response.SentLast24Hours);
            }
        }

        public EmailAccountStatistics GetStatistics {
            get {
                EmailAccountStatistics statistics = null;
                if (SES != null) {
                    var request = new GetSendStatisticsRequest();
                    // DefaultIfEmpty keeps one zero-valued data point when SES returns none. The
                    // constant GroupBy key folds all points into one group, whose totals become
                    // the single result.
                    statistics = ExecuteRequest(() => SES.GetSendStatistics(request)).SendDataPoints
                                    .DefaultIfEmpty(new SendDataPoint())
                                    .GroupBy(dp => 1)
                                    .Select(g => new EmailAccountStatistics {
                                        Bounces = g.Sum(x => x.Bounces),
                                        Complaints = g.Sum(x => x.Complaints),
                                        Delivered = g.Sum(x => x.DeliveryAttempts),
                                        Rejected = g.Sum(x => x.Rejects)
                                    })
                                    .FirstOrDefault();
                }

                return statistics;
            }
        }

        public EmailAccountQuota GetQuota {
            get {
                return Quota;
            }
        }

        public EmailAccountQuota QuotaDefinitionForTesting {
            get {
                // The getter reloads the quota from SES and overwrites any value set through the
                // setter.
                this.RetrieveQuota();
                return Quota;
            }
            // Added to support unit testing custom quota definition
            set {
                Quota = value;
            }
        }

        private bool IsInvalidEmailException(Exception exception) {
            // Matches lower-cased substrings of the exception message; a match makes SendEmail
            // throw InvalidEmailAddress.
            var msg = exception.Message.ToLower();
            
            return    msg.Contains("domain contains illegal character")
                   || msg.Contains("an invalid character was found in the mail header")
                   || msg.Contains("only configured for e-mail addresses with ascii")
                   || msg.Contains("4.4.0 message failed to be made redundant");
        }

        /// <summary>
        /// Does nothing: the client keeps no open connection between requests.
        /// </summary>
        public void CloseConnection() {
        }


    }
}
