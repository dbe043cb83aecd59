/*
 * Turns email invitations and survey respondents into ready-to-send messages, and gathers the
 * recipients and respondent records a distribution needs. CreateEmailDefinition runs once per
 * invitation and builds a shared header, a default template and the conditional templates ordered
 * by Position. CreateEmailForRecipient then takes that definition and one recipient's DataInfo,
 * picks the first conditional template whose expression matches, and fills lookup fields and
 * inline questions. GetDistributionRecipients yields addresses not yet in the invitation history
 * and not excluded. CreateRespondentsForDistribution and GetRespondentsFromDistribution turn those
 * addresses into respondents and DataInfo rows with the keys the message builder reads.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Evsano.Model.SurveyData;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.Parser;
using Torrira.StateManagement;
using Torrira.Util;
using Torrira.Globalization;

namespace Torrira.EmailManagement.Business
{
    /// <summary>
    /// Holds only static members and static state, so every caller shares the version and resource
    /// manager set by Initialize.
    /// </summary>
    public class BLManager
    {

        /// <summary>
        /// Prefix for the plain text that is encrypted into the XSMTPAPI ApiKey in
        /// GetTemplatesHeader.
        /// </summary>
        public const string APIKEY_PREFIX = "TorriraKey";
        /// <summary>
        /// Prefix for the plain text that is encrypted into the XSMTPAPI ApiSecret in
        /// GetTemplatesHeader.
        /// </summary>
        public const string APISECRET_PREFIX = "TorriraSecret";

        /// <summary>
        /// Private so the class cannot be instantiated; all access goes through the static members.
        /// </summary>
        private BLManager()
        {
        }

        /// <summary>
        ///     Initializes the survey business manager.
        /// </summary>
        /// <param name="_applicationVersion">The application version.</param>
        public static void Initialize(string _applicationVersion, ResourceManager _resourceManager, bool enableLicenseChecking)
        {
            // Initialize is the only place that sets applicationVersion and resourceManager. Until
            // it runs, ApplicationVersion is an empty string and Translate returns keys unchanged.
            applicationVersion = _applicationVersion;
            resourceManager = _resourceManager;
            // Sets up the data layer with a ThreadStateProvider before any DataContext lookups
            // below are used.
            EFDataManager.Initialize(new ThreadStateProvider());
        }

        public static string ApplicationName => applicationName;
        public static string ApplicationVersion => applicationVersion;

        /// <summary>
        /// Falls back to the key itself when no resource manager was given, so a missing
        /// translation shows the raw key rather than failing.
        /// </summary>
        private static string Translate(string _key, string _language)
        {
            if (resourceManager != null)
            {
                return resourceManager.Translate(_key, _language);
            }
            return _key;
        }

        /// <summary>
        /// Single throws if no invitation has the given Id. The conditional templates are sorted by
        /// Position here, and that order is the one GetEmailMessageTemplateByRecipientInfo tests
        /// them in, so the lowest matching Position wins.
        /// </summary>
        public static EmailMessageDefinition CreateEmailDefinition(int clientId, int invitationId)
        {
            var entities = DataContext.Config.GetClientEntities(clientId);

            var invitation = entities.EmailInvitations.Single(x => x.Id == invitationId);
            var header = GetTemplatesHeader(clientId, invitation);
            var emailMessage = new EmailMessageDefinition(clientId, invitation.ProjectId, header, GetDefaultTemplate(entities, invitation));

            emailMessage.AddConditionalTemplates(invitation.TemplateConditions.OrderBy(condition => condition.Position).Select(condition => GetConditionalTemplate(condition.Template.Subject, condition.Template.TEXTBody, condition.Template.HTMLBody, condition.Condition)).ToArray());

            return emailMessage;
        }

        /// <summary>
        /// Conditional templates get the same [$PLINK] expansion as the default template, so either
        /// can be picked per recipient without further work.
        /// </summary>
        private static TorriraEmailMessageConditionalTemplate GetConditionalTemplate(string subject, string textBody, string htmlBody, string condition)
        {
            var torriraEmailMessageConditionalTemplate = new TorriraEmailMessageConditionalTemplate(subject, textBody, htmlBody, condition);
            ReplacePLINK(torriraEmailMessageConditionalTemplate);

            return torriraEmailMessageConditionalTemplate;
        }

        /// <summary>
        /// Builds the header shared by every recipient of the invitation. Fields that hold lookup
        /// tokens are resolved later per recipient in CreateEmailForRecipient.
        /// </summary>
        private static TorriraEmailMessageHeader GetTemplatesHeader(int clientId, EmailInvitation invitation)
        {
            var messageHeaderOptions = new TorriraEmailMessageHeader();

            messageHeaderOptions.FromDisplayName = invitation.FromName;
            messageHeaderOptions.FromEmail = invitation.FromEmailAddress;
            // The incoming mail configuration must match both the client and the invitation's
            // EmailClientId. SingleOrDefault gives null when none matches and throws when more
            // than one does.
            var emailClient = DataContext.Config.GetEvsanoEntities().IncomingMailConfigurations.SingleOrDefault(x => x.ClientId == clientId && x.Id == invitation.EmailClientId);
            if (emailClient != null)
            {
                messageHeaderOptions.ReturnPath = emailClient.InboxEmail;
            }
            // Reply-To is replaced by the configured inbox only when anonymizing is on and a mail
            // configuration was found. Otherwise the invitation's own reply-to list is used, which
            // may be empty.
            if (invitation.AnonymizeReplyAddresses && emailClient != null)
            {
                messageHeaderOptions.ReplyTo = new[] { emailClient.InboxEmail };
            }
            else
            {
                messageHeaderOptions.ReplyTo = invitation.VEM_InvitationReplyToEmail.Select(replyTo => replyTo.Email).ToArray();
            }

            // Only admin notifications fall back to the configured system sender when the
            // invitation has no from address. Other types keep the invitation's from address even
            // if it is empty.
            if (invitation.InvitationType == EmailType.AdminNotification.ToString())
            {
                if (!string.IsNullOrEmpty(invitation.FromEmailAddress))
                {
                    messageHeaderOptions.FromEmail = invitation.FromEmailAddress;
                }
                else
                {
                    messageHeaderOptions.FromEmail = ConfigManager.ApplicationConfig.GetString("SMTP_SystemMessageSenderEmail", "DoNotReply@mailer.example");
                }
            }

            // The key covers client and project, and the secret also includes the invitation Id,
            // so each invitation has its own secret. Client 5 and project 12 give the key input
            // "TorriraKey512".
            var apiKey = Torrira.Util.Encrypter.Encrypt(APIKEY_PREFIX + clientId.ToString() + invitation.ProjectId.ToString());
            var apiSecret = Torrira.Util.Encrypter.Encrypt(APISECRET_PREFIX + clientId.ToString() + invitation.ProjectId.ToString() + invitation.Id.ToString());


            // ServerId comes from int.Parse, so a missing or non-numeric
            // CurrentNotificationServerId setting throws here and no definition is built.
            messageHeaderOptions.XSMTPAPI = new XSMTPAPIHeader
            {
                ClientId = clientId,
                SurveyId = invitation.ProjectId,
                InvitationId = invitation.Id,
                ServerId = int.Parse(DataContext.Config.GetApplicationSetting<string>("CurrentNotificationServerId")),
                ApiKey = apiKey,
                ApiSecret = apiSecret
            };

            // The placeholder URL is passed through replaceLookupFields in
            // CreateEmailForRecipient, so each recipient gets their own unsubscribe link.
            if (invitation.UseListUnsubscribeHeader)
            {
                messageHeaderOptions.ListUnsubscribe = new ListUnsubscribeHeader("[$UNSUBSCRIBEURL]");
            }
            return messageHeaderOptions;
        }

        /// <summary>
        /// Admin notifications and support messages use the invitation's custom subject and message
        /// instead of a stored template. Every other type needs DefaultTemplateId to point to an
        /// existing template or the method throws.
        /// </summary>
        private static TorriraEmailMessageTemplate GetDefaultTemplate(Evsano.Model.Client.IUnitOfWork entities, EmailInvitation invitation)
        {
            TorriraEmailMessageTemplate template = null;
            if (invitation.InvitationType == EmailType.AdminNotification.ToString() || invitation.InvitationType == EmailType.SupportMessage.ToString())
            {
                // The text body is the HTML with every tag removed by a non-greedy match that can
                // span newlines. For example, "<p>Hi<br>there</p>" becomes "Hithere".
                template = new TorriraEmailMessageTemplate(invitation.CustomSubject, Regex.Replace(invitation.CustomMessage, "<(.|\\n)*?>", string.Empty), invitation.CustomMessage);
            }
            else
            {
                var emailTemplate = entities.EmailTemplates.FirstOrDefault(o => o.Id == invitation.DefaultTemplateId);
                if (emailTemplate == null)
                {
                    throw new Exception(string.Format("Email template id {0} cannot be found.", invitation.DefaultTemplateId));
                }

                template = new TorriraEmailMessageTemplate(emailTemplate.Subject, emailTemplate.TEXTBody, emailTemplate.HTMLBody);
            }

            ReplacePLINK(template);

            return template;
        }

        /// <summary>
        /// Runs when the definition is built, not per recipient, so later lookup field replacement
        /// sees the expanded anchor instead of [$PLINK]. HtmlBody must be non-null, since Replace
        /// is called on it directly.
        /// </summary>
        private static void ReplacePLINK(TorriraEmailMessageTemplate template)
        {
            // Replace PLINK with an anchor tag, the href will be replaced by the project url and the anchor text is the project name.
            template.Content.HtmlBody = template.Content.HtmlBody.Replace("[$PLINK]", "<a href=\"[$PURL]\">[$PNAME]</a>");
        }

        /// <summary>
        /// Renders one recipient's message from a shared definition. The To address comes from
        /// ResEmail, else Email, trimmed, and is null when neither is set. The language comes from
        /// ResLanguageCode, else defaultLanguage, else "EN".
        /// </summary>
        public static TorriraEmailMessage CreateEmailForRecipient(int clientId, int surveyId, int invitationId, int distributionId, int respondentId, EmailMessageDefinition emailMessageDefinition, DataInfo recipient, IEnumerable<IVariable> pipingVariables, IEnumerable<SurveyPropertyDTO> customProperties, string defaultLanguage, EmailTheme theme, EmailQuestionLoader emailQuestionLoader)
        {
            string recipientEmail = null;
            // A DataInfo value is treated as absent when it is either null or DBNull.Value, as
            // database rows use DBNull for empty columns.
            if (recipient["ResEmail"] != null && recipient["ResEmail"] != DBNull.Value)
            {
                recipientEmail = recipient["ResEmail"].ToString().Trim();
            }
            else if (recipient["Email"] != null && recipient["Email"] != DBNull.Value)
            {
                recipientEmail = recipient["Email"].ToString().Trim();
            }

            var recipientLanguageCode = defaultLanguage ?? "EN";
            if (recipient["ResLanguageCode"] != null && recipient["ResLanguageCode"] != DBNull.Value)
            {
                recipientLanguageCode = recipient["ResLanguageCode"].ToString();
            }

            TorriraEmailMessageTemplate template = GetEmailMessageTemplateByRecipientInfo(clientId, surveyId, emailMessageDefinition, recipient);

            var lookupFieldParser = new LookupFieldParser();
            // The inline question parser uses the recipient's language, while replaceLookupFields
            // below is given defaultLanguage.
            var inlineQuestionParser = new InlineQuestionParser(emailQuestionLoader, theme)
            {
                ClientId = clientId,
                SurveyId = surveyId,
                Language = recipientLanguageCode,
                SurveyVersion = 0, 
                RespondentId = respondentId,
                RespondentPIN = recipient["ResPIN"]?.ToString(),
                DistributionId = distributionId,
                InvitationId = invitationId,
            };

            // Every string in the message goes through this closure, so all fields share the same
            // recipient, ids, piping variables and custom properties.
            Func<string, string> replaceLookupFields = (content) => { return lookupFieldParser.ReplaceLookupFields(content, recipient, clientId, surveyId, invitationId, distributionId, respondentId, pipingVariables, customProperties, defaultLanguage, true, true, true); };

            // Reply-To entries that resolve to empty are dropped. The HTML body is resolved in
            // three steps: lookup fields, then inline questions, then lookup fields again, so
            // tokens produced by the inline question parser are filled too. ReturnPath, CcEmail
            // and XSMTPAPI are passed on without lookup replacement.
            var email = new TorriraEmailMessage(
                new TorriraEmailMessageHeader(
                    replaceLookupFields(emailMessageDefinition.Header.FromEmail),
                    replaceLookupFields(emailMessageDefinition.Header.FromDisplayName),
                    emailMessageDefinition.Header.ReplyTo.Select(x => replaceLookupFields(x)).Where(x => !string.IsNullOrEmpty(x)).ToArray(),
                    recipientEmail,
                    emailMessageDefinition.Header.ReturnPath,
                    emailMessageDefinition.Header.XSMTPAPI,
                    emailMessageDefinition.Header.CcEmail,
                    emailMessageDefinition.Header.ListUnsubscribe != null ? new ListUnsubscribeHeader(replaceLookupFields(emailMessageDefinition.Header.ListUnsubscribe.Url)) : null),
                new TorriraEmailMessageContent(
                    replaceLookupFields(template.Content.Subject),
                    replaceLookupFields(template.Content.TextBody),
                    replaceLookupFields(inlineQuestionParser.Replace(replaceLookupFields(template.Content.HtmlBody)))
                ));

            // Only rows with ResRespondent, such as those built by ConvertRespondentToDataInfo,
            // carry a respondent id into the tracking header. The cast throws if the stored value
            // is not a boxed int.
            if (recipient.ContainsKey("ResRespondent"))
            {
                email.Header.XSMTPAPI.RespondentId = (int)recipient["ResRespondent"];
            }

            email.Header.ToEmail = recipientEmail;
            return email;
        }

        /// <summary>
        /// Conditional templates are tested only when some exist and the recipient has a
        /// ResRespondent. In every other case the default template is returned.
        /// </summary>
        private static TorriraEmailMessageTemplate GetEmailMessageTemplateByRecipientInfo(int clientId, int surveyId, EmailMessageDefinition emailMessageDefinition, DataInfo recipient)
        {
            if (emailMessageDefinition.ConditionalTemplates.Count > 0 && recipient.ContainsKey("ResRespondent"))
            {
                var surveyDataEntities = DataContext.Config.GetSurveyDataEntities(clientId, surveyId);
                var respondentId = (int)recipient["ResRespondent"];
                // respondentEntity may be null when no row has the id, and it is passed to the
                // respondent provider as is.
                var respondentEntity = surveyDataEntities.Respondents.FirstOrDefault(o => o.Id == respondentId);
                var quotasProvider = emailMessageDefinition.GetParserQuotaProvider(surveyDataEntities);

                foreach (var conditionalTemplate in emailMessageDefinition.ConditionalTemplates)
                {
                    // Templates without an expression are skipped, and the first one whose
                    // expression is true is returned. ResLanguageCode must be present here,
                    // because ToString is called on it without a null check.
                    if (conditionalTemplate.Expression != null && conditionalTemplate.Expression.Execute(new ParserRespondentProvider(emailMessageDefinition.VariableDataProvider, respondentEntity, recipient["ResLanguageCode"].ToString()), quotasProvider))
                    {
                        return conditionalTemplate;
                    }
                }
            }

            return emailMessageDefinition.DefaultTemplate;
        }

        /// <summary>
        /// The caller's ids always replace those in the stored filter. For example, a filter saved
        /// with ClientId 7 and requested with clientId 5 logs a warning and comes back with
        /// ClientId 5. A stored ClientId of 0 is overwritten without a warning.
        /// </summary>
        public static RespondentFilter GetRespondentFilter(int clientId, int projectId, int filterId)
        {
            var filter = DataContext.Current.Survey.GetRespondentFilter(projectId, filterId);

            if (filter != null)
            {
                if (filter.ClientId != 0 && filter.ClientId != clientId)
                {
                    Logger.Warning("Serialized ClientId different from parameters when generating RespondentFilter.");
                }
                filter.ClientId = clientId;
                filter.ProjectId = projectId;
                filter.FilterId = filterId;

                return filter;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// maxNbRecords is passed unchanged to the respondent data layer of the filter's project.
        /// </summary>
        public static DataTable GetRespondents(RespondentFilter respondentFilter, int maxNbRecords = -1)
        {
            var ds = DataContext.Current.Respondent[respondentFilter.ProjectId].GetRespondents(respondentFilter, maxNbRecords);
            return ds;
        }

        /// <summary>
        /// The filter's ProjectId selects the respondent data layer, and both exclusion flags are
        /// passed through unchanged.
        /// </summary>
        public static int GetRespondentCount(RespondentFilter respondentFilter, bool excludeEmptyEmails = false, bool excludeEmptyPhones = false)
        {
            return DataContext.Current.Respondent[respondentFilter.ProjectId].GetRespondentCount(respondentFilter, excludeEmptyEmails, excludeEmptyPhones);
        }

        public static void IncrementProjectBounceEmails(int clientId, int projectId, int nbBounceEmail)
        {
            // Logs a trace line, then hands the project and count to the survey data layer.
            Logger.Trace("IncrementProjectBounceEmails projectId={0} nbBounceEmail={1}", projectId, nbBounceEmail);
            DataContext.Current.Survey.IncrementProjectBounceEmails(projectId, nbBounceEmail);
        }

        public static void IncrementProjectSentEmails(int clientId, int projectId, int nbSentEmail)
        {
            // Logs a trace line, then hands the project and count to the survey data layer.
            Logger.Trace("IncrementProjectSentEmails projectId={0} nbSentEmail={1}", projectId, nbSentEmail);
            DataContext.Current.Survey.IncrementProjectSentEmails(projectId, nbSentEmail);
        }

        /// <summary>
        /// Returns an empty array when the invitation or its distribution is missing, or when the
        /// distribution's recipient type is neither RecipientLists nor EmailAddress. Only the first
        /// distribution of the invitation is read.
        /// </summary>
        public static IEnumerable<string> GetDistributionRecipients(int clientId, int invitationId, string[] exclusions, int batchSize = -1)
        {
            IEnumerable<string> recipients = Enumerable.Empty<string>();

            var emailInvitation = DataContext.Config.GetClientEntities(clientId).EmailInvitations.FirstOrDefault(i => i.Id == invitationId);
            if (emailInvitation != null)
            {
                var distributionEmail = emailInvitation.EmailDistributions.FirstOrDefault();
                if (distributionEmail != null)
                {
                    DataContext.Current.Distribute.GetRecipientEmails(invitationId);

                    // Addresses gathered from recipient lists are de-duplicated with the default
                    // case-sensitive comparer. Directly entered addresses are not de-duplicated.
                    if (distributionEmail.InvitationRecipientType == EmailInvitationRecipientType.RecipientLists)
                    {
                        recipients = distributionEmail.RecipientLists
                            .SelectMany(x => x.Recipients.Select(r => r.Email))
                            .Distinct();
                    }
                    else if (distributionEmail.InvitationRecipientType == EmailInvitationRecipientType.EmailAddress)
                    {
                        recipients = distributionEmail.Recipients.Select(r => r.Email);
                    }

                    var distributionRecipients = recipients.ToArray();

                    if (distributionRecipients.Length > 0)
                    {
                        // Addresses already in the invitation history are removed ignoring case,
                        // so a recipient is not sent the same invitation twice.
                        var recipientEmailsEmailInvitationHistory = emailInvitation.VEM_InvitationHistory.Select(invitationHistory => invitationHistory.RecipientEmail).Distinct().ToArray();

                        if (recipientEmailsEmailInvitationHistory.Any())
                        {
                            distributionRecipients = distributionRecipients.Except(recipientEmailsEmailInvitationHistory, StringComparer.OrdinalIgnoreCase).ToArray();
                        }

                        // The exclusion list is also compared ignoring case. It must be non-null
                        // whenever recipients remain at this point, because Any is called on it.
                        if (distributionRecipients.Any() && exclusions.Any())
                        {
                            distributionRecipients = distributionRecipients.Except(exclusions, StringComparer.OrdinalIgnoreCase).ToArray();
                        }

                        recipients = distributionRecipients;
                    }
                }
            }

            // batchSize trims the list only after all filtering. For example, recipients a, B and
            // c with history b, exclusions C and batchSize 1 give just a.
            if (batchSize > 0)
            {
                recipients = recipients.Take(batchSize);
            }

            return recipients.ToArray();
        }

        /// <summary>
        /// The count comes from the same filtered and batch-limited list, so it is never larger
        /// than a positive batchSize.
        /// </summary>
        public static int GetDistributionRecipientsCount(int clientId, int invitationId, string[] exclusions, int batchSize = -1)
        {
            int recipientsCount = GetDistributionRecipients(clientId, invitationId, exclusions, batchSize).Count();

            return recipientsCount;
        }

        /// <summary>
        /// The comparer finds an existing respondent. When it finds none, the factory creates one
        /// marked active with disposition New, and it is added to the context. Every returned
        /// respondent gets the given access expiration date, null included. A single SaveChanges at
        /// the end stores all new and changed rows together. Null recipients give an empty list
        /// without opening a context.
        /// </summary>
        private static IEnumerable<Respondent> CreateRespondentsForDistribution(int clientId, int surveyId, DateTime? accessExpirationDate, IEnumerable<string> recipients,
            Func<Evsano.Model.SurveyData.IUnitOfWork, string, Respondent> respondentComparer, Func<string, Respondent> respondentFactory)
        {
            var respondentList = new List<Respondent>();
            if (recipients != null)
            {
                var dataEntities = DataContext.Config.GetSurveyDataEntities(clientId, surveyId);
                foreach (var recipient in recipients)
                {
                    var respondent = respondentComparer(dataEntities, recipient);
                    if (respondent == null)
                    {
                        respondent = respondentFactory(recipient);
                        respondent.IsActive = true;
                        respondent.Disposition = (byte)DispositionCode.New;
                        dataEntities.Respondents.Add(respondent);
                    }
                    if (respondent.AccessExpirationDate != accessExpirationDate)
                    {
                        respondent.AccessExpirationDate = accessExpirationDate;
                    }

                    respondentList.Add(respondent);
                }
                dataEntities.SaveChanges();
            }

            return respondentList;
        }

        /// <summary>
        /// Email respondents are matched by email address ignoring case, and new ones carry only
        /// the email.
        /// </summary>
        public static IEnumerable<Respondent> CreateRespondentsForDistribution(int clientId, int surveyId, DateTime? accessExpirationDate, IEnumerable<string> recipients)
        {
            return CreateRespondentsForDistribution(clientId, surveyId, accessExpirationDate,
                recipients,
                (uow, recipient) => uow.Respondents.FirstOrDefault(r => r.Email.Equals(recipient, StringComparison.CurrentCultureIgnoreCase)),
                r => new Respondent() { Email = r }
                );
        }

        /// <summary>
        /// SMS respondents are loaded into memory and matched by their stripped phone, so
        /// recipients are expected in the stripped form. New ones carry only the phone value given.
        /// </summary>
        public static IEnumerable<Respondent> CreateSMSRespondentsForDistribution(int clientId, int surveyId, DateTime? accessExpirationDate, IEnumerable<string> recipients)
        {
            return CreateRespondentsForDistribution(clientId, surveyId, accessExpirationDate,
                recipients,
                (uow, recipient) => uow.Respondents.AsEnumerable().FirstOrDefault(r => Validator.StripPhone(r.Phone).Equals(recipient, StringComparison.CurrentCultureIgnoreCase)),
                r => new Respondent() { Phone = r }
                );
        }

        /// <summary>
        /// Respondents with neither phone nor email are filtered out in the query, and the rest are
        /// matched in memory. Email matching is exact and case-sensitive and applies only when
        /// forEmail is true. Phone matching, on the stripped phone, applies in both modes.
        /// </summary>
        public static IEnumerable<DataInfo> GetRespondentsFromDistribution(int clientId, int surveyId, IEnumerable<string> recipients, bool forEmail = true)
        {
            IEnumerable<DataInfo> respondentList = Enumerable.Empty<DataInfo>();
            if (recipients != null && recipients.Count() > 0)
            {
                var dataEntities = DataContext.Config.GetSurveyDataEntities(clientId, surveyId);
                respondentList = dataEntities.Respondents
                    .Where(x => !string.IsNullOrEmpty(x.Phone) || !string.IsNullOrEmpty(x.Email))
                    .ToArray()
                    .Where(r => (forEmail && recipients.Contains(r.Email)) || (!string.IsNullOrEmpty(r.Phone) && recipients.Contains(Validator.StripPhone(r.Phone))))
                    .ToArray()
                    .Select(r => ConvertRespondentToDataInfo(r));
            }

            return respondentList.ToArray();
        }

        /// <summary>
        /// A null or empty input gives an empty sequence. Otherwise each respondent becomes one
        /// DataInfo, in input order.
        /// </summary>
        public static IEnumerable<DataInfo> GetRespondentDataInfo(IEnumerable<Respondent> respondents)
        {
            IEnumerable<DataInfo> respondentList = Enumerable.Empty<DataInfo>();
            if (respondents != null && respondents.Count() > 0)
            {
                respondentList = respondents
                    .Select(r => ConvertRespondentToDataInfo(r))
                    .ToArray();
            }

            return respondentList;
        }

        /// <summary>
        /// Produces the DataInfo keys CreateEmailForRecipient and
        /// GetEmailMessageTemplateByRecipientInfo read: ResRespondent, ResEmail, ResLanguageCode
        /// and ResPIN. The PIN is stored under both BaseRspPin and ResPIN.
        /// </summary>
        private static DataInfo ConvertRespondentToDataInfo(Respondent respondent)
        {
            var respondentInfo = new DataInfo();
            respondentInfo["ResRespondent"] = respondent.Id;
            respondentInfo["BaseRspPin"] = respondent.PIN;
            respondentInfo["ResDisposition"] = respondent.Disposition;
            respondentInfo["ResBlocked"] = respondent.IsBlocked;
            respondentInfo["ResSeed"] = respondent.Seed;
            respondentInfo["ResCompleted"] = respondent.IsCompleted;
            respondentInfo["ResActive"] = respondent.IsActive;
            respondentInfo["ResEmail"] = respondent.Email;
            respondentInfo["ResPhone"] = respondent.Phone;
            respondentInfo["ResPIN"] = respondent.PIN;
            respondentInfo["ResLanguageCode"] = respondent.LanguageCode;
            respondentInfo["IsRespondentOnline"] = respondent.IsOnline;
            respondentInfo["ResLastCallDate"] = respondent.LastCallDate;
            respondentInfo["Modified"] = respondent.ModifiedDateTime;
            // Stored as an int flag. A null or zero SimulationId gives 0, and a SimulationId of 3
            // gives 1.
            respondentInfo["IsSimulatedRespondent"] = (respondent.SimulationId.GetValueOrDefault() > 0) ? 1 : 0;
            respondentInfo["SampleId"] = respondent.SampleId;
            respondentInfo["AccessExpirationDate"] = respondent.AccessExpirationDate;
            // The activity keys are set only when a summary exists, so readers must allow for them
            // being absent.
            if (respondent.RespondentActivitySummary != null)
            {
                respondentInfo["EH"] = respondent.RespondentActivitySummary.EmailStatus;
                respondentInfo["TotalDuration"] = respondent.RespondentActivitySummary.Duration;
                respondentInfo["HistoricLastCallDate"] = respondent.RespondentActivitySummary.Date;
                respondentInfo["DeviceType"] = respondent.RespondentActivitySummary.DeviceType;
            }
            return respondentInfo;
        }

        /// <summary>
        /// Shared static state. ApplicationName is fixed, while applicationVersion and
        /// resourceManager stay at these defaults until Initialize runs.
        /// </summary>
        private static string applicationName = "Torrira.EmailManagement";
        private static string applicationVersion = "";
        private static ResourceManager resourceManager = null;
    }
}
