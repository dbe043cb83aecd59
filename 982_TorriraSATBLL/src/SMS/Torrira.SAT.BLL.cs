namespace Torrira.SAT.BLL.SMS
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Twilio.Clients;
    using Torrira.Diagnostic;
    using Evsano.API.Enums;

    public class TwilioSenderService : Torrira.SAT.BLL.Interfaces.ISMSSenderService
    {
        private Twilio.Clients.ITwilioRestClient client;
        private string fromNumber;
        private string WebHookURL;
        private const string HTML_NON_NUMERIC = @"[^0-9\+]";
        private System.Text.RegularExpressions.Regex nonNumeric;

        public Evsano.API.Email.SMSProviderType ProviderType => default;
        public int? OutgoingConfigurationId => default;

        public TwilioSenderService(string baseURL, int clientId = 0, int surveyId = 0, int distributionId = 0)
        {
            bool twilioWebhook = Evsano.Framework.Configuration.ConfigManager.ApplicationConfig.GetBoolean("EnableSMSWebhook", true);
            if (!System.Diagnostics.Debugger.IsAttached && twilioWebhook && !string.IsNullOrEmpty(baseURL))
                this.WebHookURL = baseURL + String.Format("TwilioWebhook/Sent?clientId={0}&surveyId={1}&distributionId={2}", clientId, surveyId, distributionId);
            else
                this.WebHookURL = string.Empty;

            this.nonNumeric = new Regex(HTML_NON_NUMERIC);
        }

        public void InitializeSenderService(string phone, string authenticationId, string authenticationToken)
        {
            this.fromNumber = phone;
            this.client = new TwilioRestClient(authenticationId, authenticationToken);
        }

        public System.Boolean TestConnection(String toNumber, out string errorMessage)
        {
            bool retVal = false;
            errorMessage = string.Empty;
            var tempResponse = default(Twilio.Rest.Api.V2010.Account.MessageResource);

            try
            {
                tempResponse = Twilio.Rest.Api.V2010.Account.MessageResource.Create(
    to: new Twilio.Types.PhoneNumber(toNumber),
    from: new Twilio.Types.PhoneNumber(fromNumber),
    body: "Test Sender",
    client: this.client);

                if (tempResponse.ErrorCode != null)
                {
                    errorMessage = string.Format("{0}, {1}", tempResponse.ErrorCode, tempResponse.ErrorMessage);
                }
                else
                    retVal = true;
            }
            catch (Twilio.Exceptions.ApiException twilioEx)
            {
                errorMessage = string.Format("{0}, {1}", twilioEx.Code, twilioEx.Message);
                retVal = false;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                retVal = false;
            }

            return retVal;
        }

        public void SendMessage(string toNumber, string text, int respondentId, ref string messageId, ref string responseMessage, ref SMSMessageStatus messageStatus, string mediaURL = null)
        {
            if (this.client == null)
            {
                throw new Exception("Twilio client has not been initialized");
            }

            string message = text;
            toNumber = this.nonNumeric.Replace(toNumber, "");

            try
            {
                if (!System.Diagnostics.Debugger.IsAttached)
                {
                    var mediaURIs = mediaURL == null ? new List<Uri>() : new List<Uri> { new Uri(mediaURL) };

                    var wbURL = respondentId > 0 && !string.IsNullOrEmpty(this.WebHookURL) ? (this.WebHookURL + $"&respondentId={respondentId}") : string.Empty;
                    Logger.Debug("Sending SMS from " + fromNumber + ", to " + toNumber + ", message " + message + ", Webhook " + wbURL);
                    var message1 = Twilio.Rest.Api.V2010.Account.MessageResource.Create(
                        to: new Twilio.Types.PhoneNumber(toNumber),
                        from: new Twilio.Types.PhoneNumber(fromNumber),
                        body: message,
                        mediaUrl: mediaURIs,
                        statusCallback: string.IsNullOrEmpty(wbURL) ? null : new Uri(wbURL),
                        client: this.client);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error while sending message from Twilio account with sender phone " + this.fromNumber + ", to receiver phone " + toNumber);
                throw;
            }
        }
    }
}

namespace Torrira.SAT.BLL.ServiceReference
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SurveySimulatorServiceClient : System.ServiceModel.ClientBase<ISurveySimulatorService>, ISurveySimulatorService
    {

        public SurveySimulatorServiceClient()
        {
        }

        public SurveySimulatorServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public SurveySimulatorServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public SurveySimulatorServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public SurveySimulatorServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public int ExecuteSimulation(int clientId, int userId, int simulationId)
        {
            return base.Channel.ExecuteSimulation(clientId, userId, simulationId);
        }

        public int GetSimulationProgress(int clientId, int simulationId)
        {
            return base.Channel.GetSimulationProgress(clientId, simulationId);
        }
    }
}

namespace Torrira.SAT.BLL.SendGrid
{
    using System;

    public class InvalidHttpNotificationException : Exception
    {
        public InvalidHttpNotificationException()
            : base()
        {
        }
    }

    public class MaxSendingRetryException : Exception
    {
        public int RetryCount
        {
            get;
            set;
        }

        public int ServerId
        {
            get;
            set;
        }

        public MaxSendingRetryException(int retryCount, int serverId)
            : base()
        {
            this.RetryCount = retryCount;
            this.ServerId = serverId;
        }
    }

    public class SendGridRequestException : Exception
    {
        public string Data
        {
            get;
            set;
        }

        public SendGridRequestException(string data)
            : base()
        {
            this.Data = data;
        }
    }
}

namespace Torrira.SAT.BLL.SendGrid
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Net;
    using System.IO;
    using System;
    using System.Collections.Specialized;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Runtime.Serialization;
    using Newtonsoft.Json.Linq;
    using Evsano.API;
    using Evsano.Data;
    using Evsano.Model.ClientDatabase;
    using Evsano.API.Enums;
    using Torrira.Diagnostic;

    [DataContract]
    public class SendGridHttpNotification
    {
        //SendGrid HTTP notification IDs
        public const string DELIVERED = "delivered";

        public const string OPENED = "open";

        public const string CLICKED = "click";

        public const string BOUNCED = "dropped";

        public const string DROPPED = "bounce";

        public const string UNSUBSCRIBED = "unsubscribe";

        public const string SPAM = "spamreport";

        public const string BLOCKED = "blocked";

        public const string SENDGRID_POST_EVENT = "event";

        public const string SENDGRID_POST_EMAILKEY = "email";

        public const string SENDGRID_POST_REASONKEY = "reason";

        public const string CLIENTID_KEY = "cid";

        public const string SURVEYID_KEY = "sid";

        public const string INVITATIONID_KEY = "iid";

        public const string SERVERID_KEY = "srid";

        public const string RESPONDENTID_KEY = "rid";

        public const string SENDGRID_POST_TYPE = "type";

        [DataMember(Name = "email")]
        public string Email
        {
            get;
            set;
        }

        [DataMember(Name = "event")]
        public string Event
        {
            get;
            set;
        }

        [DataMember(Name = "reason")]
        public string BounceReason
        {
            get;
            set;
        }

        [DataMember(Name = "type")]
        public string Type
        {
            get;
            set;
        }

        [DataMember(Name = "srid")]
        public int ServerId
        {
            get;
            set;
        }

        [DataMember(Name = "cid")]
        public int ClientId
        {
            get;
            set;
        }

        [DataMember(Name = "sid")]
        public int SurveyId
        {
            get;
            set;
        }

        [DataMember(Name = "iid")]
        public int InvitationId
        {
            get;
            set;
        }

        [DataMember(Name = "rid")]
        public int RespondentId
        {
            get;
            set;
        }

        public static Dictionary<string, string> SendGridEmailErrors = new Dictionary<string, string>() {
            {"bounce", "You may see the following drop reasons: Invalid SMTPAPI header, Spam Content (if Spam Checker app is enabled), Unsubscribed Address, Bounced Address, Spam Reporting Address, Invalid, Recipient List over Package Quota" },
            {"dropped", "Receiving server could not or would not accept mail to this recipient permanently. If a recipient has previously unsubscribed from your emails, the message is dropped." },
            {"blocked", "Receiving server could not or would not accept the message temporarily. If a recipient has previously unsubscribed from your emails, the message is dropped." },
            {"spamreport", "Recipient marked message as spam." },
            { "unsubscribe", "Recipient clicked on the 'Opt Out of All Emails' link (available after clicking the message's subscription management link). Subscription Tracking needs to be enabled for this type of event."},
        };

        public string ToJson()
        {
            return string.Format("{{\"unique_args\":{{\"{0}\":\"{1}\", \"{2}\":\"{3}\", \"{4}\":\"{5}\", \"{6}\":\"{7}\", \"{8}\":\"{9}\" }}}}",
                CLIENTID_KEY, ClientId,
                SURVEYID_KEY, SurveyId,
                INVITATIONID_KEY, InvitationId,
                SERVERID_KEY, ServerId,
                RESPONDENTID_KEY, RespondentId);
        }
    }

    public class SendGridNotificationService
    {
        public const string SERVER_REDIRECT_ARGUMENT = "notifservredirect";
        private static SendGridNotificationService current;
        private SendGridNotificationServiceConfiguration configuration;
        private const int MAX_RETRY_SENDINGNOTIFICATION = 3;

        private SendGridNotificationService(SendGridNotificationServiceConfiguration configuration)
        {
            this.configuration = configuration;
        }

        public static void Initialize(SendGridNotificationServiceConfiguration configuration)
        {
            current = new SendGridNotificationService(configuration);
        }


        public static SendGridNotificationService Current
        {
            get
            {
                if (current == null)
                {
                    throw new InvalidOperationException("SendGridNotificationService is not initialized");
                }
                return current;
            }
        }

        public void HandleJsonRequest(string data)
        {
            Logger.Info($"{data}");
            var notifications = JsonConvert.DeserializeObject<IEnumerable<SendGridHttpNotification>>(data);
            foreach (SendGridHttpNotification notification in notifications)
            {
                HandleNotification(notification);
            }
        }

        public void HandleFormRequest(NameValueCollection form)
        {
            throw new SendGridRequestException(CreateNotificationFromValueCollection(form).ToJson());
        }

        private void HandleNotification(SendGridHttpNotification notification)
        {
            if (notification != null
                && notification.ClientId > 0
                && notification.RespondentId > 0
                && notification.InvitationId > 0)
            {
                if (configuration.GetCurrentServerId() == notification.ServerId)
                {
                    UpdateInvitation(notification);
                }
                else
                {
                    SendNotificationToServer(notification);
                }
            }
            else
            {
                throw new InvalidHttpNotificationException();
            }
        }

        private SendGridHttpNotification CreateNotificationFromValueCollection(NameValueCollection collection)
        {
            try
            {
                return new SendGridHttpNotification()
                {
                    Email = collection.Get(SendGridHttpNotification.SENDGRID_POST_EMAILKEY),
                    BounceReason = collection.Get(SendGridHttpNotification.SENDGRID_POST_REASONKEY),
                    ServerId = GetNumericValueFromNameValueCollection(collection, SendGridHttpNotification.SERVERID_KEY),
                    ClientId = GetNumericValueFromNameValueCollection(collection, SendGridHttpNotification.CLIENTID_KEY),
                    SurveyId = GetNumericValueFromNameValueCollection(collection, SendGridHttpNotification.SURVEYID_KEY),
                    InvitationId = GetNumericValueFromNameValueCollection(collection, SendGridHttpNotification.INVITATIONID_KEY),
                    RespondentId = GetNumericValueFromNameValueCollection(collection, SendGridHttpNotification.RESPONDENTID_KEY)
                };
            }
            catch
            {
                return null;
            }
        }

        private int GetNumericValueFromNameValueCollection(NameValueCollection collection, string key)
        {
            int output = 0;
            int.TryParse(collection.Get(key), out output);
            return output;
        }

        private void UpdateInvitation(SendGridHttpNotification notification)
        {
            var ctx = DataContext.Get(notification.ClientId);
            EmailInvitation invitation = ctx.Distribute.GetEmailInvitation(notification.InvitationId);
            if (invitation != null)
            {
                string responseStatus = string.IsNullOrWhiteSpace(notification.Event) ? "" : notification.Event.ToLower();

                responseStatus = !string.IsNullOrWhiteSpace(notification.Type) && responseStatus.Equals(SendGridHttpNotification.DROPPED, StringComparison.OrdinalIgnoreCase)
                    && notification.Type.Equals(SendGridHttpNotification.BLOCKED, StringComparison.OrdinalIgnoreCase) ? SendGridHttpNotification.BLOCKED : responseStatus;

                var drops = new string[] { SendGridHttpNotification.BOUNCED, SendGridHttpNotification.DROPPED, SendGridHttpNotification.UNSUBSCRIBED, SendGridHttpNotification.SPAM, SendGridHttpNotification.BLOCKED };
                bool isDrop = drops.Any(i => i.Equals(responseStatus, StringComparison.OrdinalIgnoreCase));

                string responseMessage = String.Empty;

                if (isDrop)
                {
                    string sendGridMessage = SendGridHttpNotification.SendGridEmailErrors[responseStatus];
                    responseMessage = string.IsNullOrWhiteSpace(sendGridMessage) ? notification.BounceReason : sendGridMessage;
                }
                // First process the invitation
                ctx.Distribute.CreateInvitationHistory(invitation.ProjectId, notification.InvitationId, notification.RespondentId, notification.Email, GetResponseStatus(responseStatus), responseMessage, String.Empty);
                if (responseStatus.Equals(SendGridHttpNotification.UNSUBSCRIBED, StringComparison.OrdinalIgnoreCase))
                {
                    ctx.Distribute.ModifyExclusionList(notification.Email, string.Empty, notification.SurveyId, notification.InvitationId, string.Empty);
                }

                if (isDrop)
                {
                    ctx.Survey.IncrementProjectBounceEmails(invitation.ProjectId, 1);
                }
            }
        }

        private void SendNotificationToServer(SendGridHttpNotification notification)
        {
            var json = JsonConvert.SerializeObject(new List<SendGridHttpNotification>() { notification });
            int retry = 0;
            HttpWebResponse httpResponse = null;
            do
            {
                WebRequest httpWebRequest = HttpWebRequest.Create(this.configuration.GetExternalAddress(notification.ServerId));
                httpWebRequest.ContentType = "application/json; charset=utf-8";
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentLength = json.Length;

                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(json);
                    streamWriter.Close();
                }

                httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                if (retry++ > MAX_RETRY_SENDINGNOTIFICATION)
                {
                    throw new MaxSendingRetryException(MAX_RETRY_SENDINGNOTIFICATION, notification.ServerId);
                }
            } while (httpResponse != null && httpResponse.StatusCode != HttpStatusCode.OK);
        }

        private EmailInvitationStatus GetResponseStatus(string responseStatus)
        {
            EmailInvitationStatus statusType;
            try
            {
                switch (responseStatus.ToLower())
                {
                    case SendGridHttpNotification.DELIVERED:
                        statusType = EmailInvitationStatus.Delivered;
                        break;
                    case SendGridHttpNotification.OPENED:
                        statusType = EmailInvitationStatus.Opened;
                        break;
                    case SendGridHttpNotification.CLICKED:
                        statusType = EmailInvitationStatus.Clicked;
                        break;
                    case SendGridHttpNotification.BOUNCED:
                        statusType = EmailInvitationStatus.Bounced;
                        break;
                    case SendGridHttpNotification.DROPPED:
                        statusType = EmailInvitationStatus.Dropped;
                        break;
                    case SendGridHttpNotification.BLOCKED:
                        statusType = EmailInvitationStatus.Blocked;
                        break;
                    case SendGridHttpNotification.UNSUBSCRIBED:
                        statusType = EmailInvitationStatus.Unsubscribed;
                        break;
                    case SendGridHttpNotification.SPAM:
                        statusType = EmailInvitationStatus.SPAM;
                        break;
                    default:
                        statusType = EmailInvitationStatus.Sent;
                        break;
                }
            }
            catch
            {
                statusType = EmailInvitationStatus.Sent;
            }

            return statusType;
        }
    }

    public class SendGridNotificationServiceConfiguration
    {
        private const string CURRENT_SERVER_UNIQUEIDENFIER = "CurrentNotificationServerId";
        private const string OTHER_SERVER_ADDRESS = "NotificationServer_";
        private EvsanoServer current;
        private List<EvsanoServer> servers;

        public SendGridNotificationServiceConfiguration(IEnumerable<EvsanoServer> servers)
        {
            this.servers = servers.ToList();
            this.current = servers.FirstOrDefault(o => o.Current);
        }

        public static SendGridNotificationServiceConfiguration CreateForCurrentServer()
        {
            var config = DataContext.Config;
            var ctx = config.GetEvsanoEntities();
            List<EvsanoServer> servers = new List<EvsanoServer>();
            foreach (var serverInfo in ctx.ApplicationSettings.Where(serverInfo => serverInfo.Key.Contains(OTHER_SERVER_ADDRESS)))
            {
                string[] pair = serverInfo.Value.Split('_');
                servers.Add(new EvsanoServer()
                {
                    Id = int.Parse(pair[0]),
                    ExternalAddress = pair[1]
                });
            }

            int currentServerId = int.Parse(ctx.ApplicationSettings.Where(id => id.Key == CURRENT_SERVER_UNIQUEIDENFIER).Select(id => id.Value).FirstOrDefault());
            servers.First(o => o.Id == currentServerId).Current = true;
            return new SendGridNotificationServiceConfiguration(servers);
        }

        public int GetCurrentServerId()
        {
            return this.current.Id;
        }

        public string GetExternalAddress(int serverId)
        {
            EvsanoServer server = this.servers.FirstOrDefault(o => o.Id == serverId);
            if (server != null)
            {
                return server.ExternalAddress;
            }
            return null;
        }
    }

    public class EvsanoServer
    {
        public int Id
        {
            get;
            set;
        }

        public string ExternalAddress
        {
            get;
            set;
        }

        public bool Current
        {
            get;
            set;
        }
    }
}
