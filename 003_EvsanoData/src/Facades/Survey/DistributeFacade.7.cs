using DistributionStatus = Evsano.API.Enums.TaskStatus;
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data.Converters;
using Evsano.Data.DTO;
using Evsano.Data.Exceptions;
using Evsano.Data.Respondent;
using Evsano.Framework;
using Evsano.Framework.Extensions;
using Evsano.Framework.Utilities;
using Evsano.Model;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evsano.Data.Facades.Survey
{
    public partial class DistributeFacade : DataContextFacade
    {
        /// <summary>
        /// Generates a safe, tidy filename for respondent attachments.
        /// </summary>
        /// <param name="surveyName">Survey name</param>
        /// <param name="respondentId">Respondent ID</param>
        /// <returns>A filename like "SurveyName_123.htm"</returns>
        private string GenerateAttachmentFileName(string surveyName, int respondentId)
        {
            // Handle empty or null names
            if (string.IsNullOrWhiteSpace(surveyName) || respondentId <= 0)
            {
                // A blank survey name or an id of zero or less gets one fixed name, so attachments
                // for different respondents are not told apart by name in that case.
                return "RespondentResponses.htm";
            }
            
            // Clean the survey name by replacing unsafe characters with underscores
            string safeName = System.Text.RegularExpressions.Regex.Replace(surveyName, 
                $"[{System.Text.RegularExpressions.Regex.Escape(new string(System.IO.Path.GetInvalidFileNameChars()))}]", 
                "_");
            
            // Prevent extremely long filenames
            if (safeName.Length > 100) 
            { 
                // Cuts to at most 100 characters before the "_{respondentId}.htm" suffix is added,
                // so the full name stays near 100 plus the id and extension. A 150-character
                // survey name with respondent 42 gives the first 100 characters followed by
                // "_42.htm".
                safeName = safeName.Substring(0, 100); 
            }
            
            // Final format: "SurveyName_123.htm"
            return $"{safeName}_{respondentId}.htm";
        }

        #region Email Templates
        /// <summary>
        /// Get email templates by Creation User
        /// </summary>
        /// <param name="ownerId">The owner id to optionally filter to a given user id</param>
        /// <returns>An IEnumerable of templates</returns>
        public IEnumerable GetEmailTemplatesForAutoComplete(int? ownerId = null)
        {
            // A null owner returns every template. The result is materialized here as value/label
            // pairs ordered by name.
            return (from t in UnitOfWork.EmailTemplates where ownerId == null || t.CreatedBy == ownerId orderby t.Name select new { Value = t.Id, Label = t.Name }).ToArray();
        }
        /// <summary>
        /// Get email template names
        /// </summary>
        /// <param name="ownerId">The owner id to optionally filter to a given user id</param>
        /// <returns>An IEnumerable of templates</returns>
        public IQueryable<EmailTemplateDTO> GetEmailTemplatesForDatatable(int? ownerId = null)
        {
            // This is left as a query, so filtering, paging and sorting by the caller are
            // translated to SQL before it runs.
            return (from t in UnitOfWork.EmailTemplates where ownerId == null || t.CreatedBy == ownerId orderby t.Name select new EmailTemplateDTO() { Id = t.Id, Name = t.Name, Subject = t.Subject, CreatedOn = t.CreationDate, LastModifiedOn = t.ModificationDate});
        }

        /// <summary>
        /// Whether this template exists
        /// </summary>
        /// <param name="id">The template ID to check</param>
        /// <returns>True or False</returns>
        public bool EmailTemplateExist(int id)
        {
            return UnitOfWork.EmailTemplates.Any(x => x.Id == id);
        }
        /// <summary>
        /// Gets an email template
        /// </summary>
        /// <param name="id">The template id</param>
        /// <returns>The email template</returns>
        public EmailTemplate GetEmailTemplate(int id)
        {
            return UnitOfWork.EmailTemplates.FirstOrDefault(t => t.Id == id);
        }

        /// <summary>
        /// Gets an email attachment
        /// </summary>
        /// <param name="emailInvitationId">The email invitation id</param>
        /// <returns>The email attachment</returns>
        public EmailAttachment GetEmailAttachment(int emailInvitationId)
        {
            return UnitOfWork.EmailAttachments.FirstOrDefault(t => t.EmailInvitationId == emailInvitationId);
        }

        /// <summary>
        /// Gets an email template
        /// </summary>
        /// <param name="name">The template name</param>
        /// <returns>The email template</returns>
        public EmailTemplate GetEmailTemplate(string name)
        {
            // Names are meant to be unique, see ValidateUniqueTemplateName, but if duplicates
            // exist this returns whichever row the database gives first.
            return UnitOfWork.EmailTemplates.FirstOrDefault(t => t.Name == name);
        }

        /// <summary>
        /// Validates the name of a new or edited template
        /// </summary>
        /// <param name="name">The user-entered name to validate</param>
        /// <returns>bool - True if the name is valid, False if it is not</returns>
        public bool ValidateUniqueTemplateName(string name)
        {
            // This matches across all templates regardless of owner, so a name in use by any user
            // makes the name invalid. The check and a later create are separate steps.
            return UnitOfWork.EmailTemplates.Any(t => t.Name == name) ? false : true;
        }
        /// <summary>
        /// Gets a template's name
        /// </summary>
        /// <param name="id">The template id</param>
        /// <returns>The name</returns>
        public string GetEmailTemplateName(int id)
        {
            // An unknown id gives an empty string rather than null.
            string template = string.Empty;
            var t = GetEmailTemplate(id);
            if (t != null)
                template = t.Name;
            return template;
        }

        /// <summary>
        /// Creates an email template
        /// </summary>
        /// <param name="name">The template name</param>
        /// <param name="subject">The template subject</param>
        /// <param name="htmlBody">The html body of the email</param>
        /// <param name="textBody">The text body of the email</param>
        /// <param name="userId">The logged in user id</param>
        public int CreateEmailTemplate(string name, string subject, string htmlBody, string textBody, int userId)
        {
            var template = new EmailTemplate()
            {
                Name = name,
                Subject = subject,
                HTMLBody = htmlBody,
                TEXTBody = textBody,
                CreatedBy = userId,
                CreationDate = DateTime.UtcNow,
                ModifiedBy = userId,
                ModificationDate = DateTime.UtcNow
            };
            UnitOfWork.EmailTemplates.Add(template);
            UnitOfWork.SaveChanges();
            // The Id is only available after SaveChanges has assigned it.
            return template.Id;
        }
        /// <summary>
        /// Updates an email template
        /// </summary>
        /// <param name="id">The template id</param>
        /// <param name="name">The template name</param>
        /// <param name="subject">The template subject</param>
        /// <param name="htmlBody">The html body of the email</param>
        /// <param name="textBody">The text body of the email</param>
        /// <param name="userId">The logged in user id</param>
        public void UpdateEmailTemplate(int id, string name, string subject, string htmlBody, string textBody, int userId)
        {
            var template = UnitOfWork.EmailTemplates.FirstOrDefault(t => t.Id == id);
            if (template != null)
            {
                // A blank name leaves the current name unchanged, but subject and bodies are
                // always overwritten, even with null. An unknown id is ignored silently.
                if (!string.IsNullOrWhiteSpace(name))
                    template.Name = name;
                template.Subject = subject;
                template.HTMLBody = htmlBody;
                template.TEXTBody = textBody;
                template.ModifiedBy = userId;
                template.ModificationDate = DateTime.UtcNow;
                UnitOfWork.SaveChanges();
            }
        }
        /// <summary>
        /// Deletes an array of email templates
        /// </summary>
        /// <param name="templateIds">Integer[] an array of email template ids</param>
        public void DeleteEmailTemplates(int[] templateIds)
        {
            foreach (int templateId in templateIds)
            {
                // Each template is deleted through its own connection and stored procedure call.
                // If one call fails, the templates before it stay deleted and the rest are not
                // attempted. A null array throws.
                DeleteEmailTemplate(templateId);
            }
        }
        /// <summary>
        /// Deletes an email template
        /// </summary>
        /// <param name="templateId">The template id</param>
        private void DeleteEmailTemplate(int templateId)
        {
            try
            {
                // Get a connection and execute
                using (SqlConnection connection = Config.CreateNewConnection(ClientId))
                {
                    // The delete goes through the stored procedure instead of the unit of work, so
                    // the change is made directly in the database and any template already loaded
                    // in the context is not updated.
                    using (SqlCommand cmd = new SqlCommand("VEM_sp_DeleteEmailTemplate", connection))
                    {
                        connection.Open();
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@iId", templateId);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SqlException ex)
            {
                // Rethrowing with "throw ex" resets the exception's stack trace to this line.
                throw ex;
            }
        }
        #endregion

        #region Social Media Distribution
        /// <summary>
        /// Creates a new twitter distribution
        /// </summary>
        /// <param name="surveyId">The survey id</param>
        /// <param name="userId">The id of the user who is creating the distribution</param>
        /// <param name="name">The distribution name</param>
        /// <param name="accountName">The account name to share on</param>
        /// <returns>int - the new distribution id</returns>
        public int CreateTwitterDistribution(int surveyId, int userId, string name, string accountName)
        {
            // Names must be unique only among Twitter distributions of the same survey. The same
            // name can be used for another type or another survey.
            if (UnitOfWork.Distributions.Any(d => d.Name == name && d.Type == (byte)DistributionType.Twitter && d.SurveyId == surveyId))
            {
                throw new DuplicateNameException();
            }
            var twitterDistribution = new TwitterDistribution
            {
                Name = name,
                Type = (byte)DistributionType.Twitter,
                Status = (byte)DistributionStatus.Stopped,
                SurveyId = surveyId,
                AccountName = accountName,
                TweetId = string.Empty,
                CreatedBy = userId,
                CreationDate = DateTime.UtcNow,
                ModifiedBy = userId,
                ModificationDate = DateTime.UtcNow
            };
            UnitOfWork.Distributions.Add(twitterDistribution);
            // The Id is generated by the database on save, so the save has to come before the
            // change log entry that records it.
            UnitOfWork.SaveChanges();

            DataContext.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, ChangeLogEventType.Create, ChangeLogObjectType.Distribution, twitterDistribution.Id, name, $"##ChangeLog_TwitterDistributionCreate:{name}##");

            return twitterDistribution.Id;
        }

        /// <summary>
        /// Gets a twitter distribution
        /// </summary>
        /// <param name="distributionId">The twitter distribution id</param>
        /// <returns>TwitterDistributionDTO</returns>
        public TwitterDistributionDTO GetTwitterDistribution(int distributionId)
        {
            return (from dist in UnitOfWork.Distributions.OfType<TwitterDistribution>()
                    where dist.Id == distributionId
                    select new TwitterDistributionDTO()
                    {
                        Id = dist.Id,
                        SurveyId = dist.SurveyId,
                        Name = dist.Name,
                        AccountName = dist.AccountName,
                        TweetId = dist.TweetId
                    }).FirstOrDefault();
        }


        /// <summary>
        /// Creates a new facebook distribution
        /// </summary>
        /// <param name="surveyId">The survey id</param>
        /// <param name="userId">The id of the user who is creating the distribution</param>
        /// <param name="name">The distribution name</param>
        /// <param name="accountName">The account name to share on</param>
        /// <returns>int - the new distribution id</returns>
        public int CreateFacebookDistribution(int surveyId, int userId, string name, string accountName)
        {
            // Facebook distributions are stored with the SocialMedia type, so the uniqueness check
            // and the saved record must both use that value and not a Facebook-specific one.
            if (UnitOfWork.Distributions.Any(d => d.Name == name && d.Type == (byte)DistributionType.SocialMedia && d.SurveyId == surveyId))
            {
                throw new DuplicateNameException();
            }
            var fbDistribution = new FacebookDistribution
            {
                Name = name,
                Type = (byte)DistributionType.SocialMedia,
                Status = (byte)DistributionStatus.Stopped,
                SurveyId = surveyId,
                AccountName = accountName,
                PostId = string.Empty,
                CreatedBy = userId,
                CreationDate = DateTime.UtcNow,
                ModifiedBy = userId,
                ModificationDate = DateTime.UtcNow
            };
            UnitOfWork.Distributions.Add(fbDistribution);
            UnitOfWork.SaveChanges();

            DataContext.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, ChangeLogEventType.Create, ChangeLogObjectType.Distribution, fbDistribution.Id, name, $"##ChangeLog_FacebookDistributionCreate:{name}##");

            return fbDistribution.Id;
        }

        /// <summary>
        /// Gets a facebook distribution
        /// </summary>
        /// <param name="distributionId">The facebook distribution id</param>
        /// <returns>FacebookDistributionDTO</returns>
        public FacebookDistributionDTO GetFacebookDistribution(int distributionId)
        {
            return (from dist in UnitOfWork.Distributions.OfType<FacebookDistribution>()
                    where dist.Id == distributionId
                    select new FacebookDistributionDTO()
                    {
                        Id = dist.Id,
                        SurveyId = dist.SurveyId,
                        Name = dist.Name,
                        AccountName = dist.AccountName,
                        PostId = dist.PostId
                    }).FirstOrDefault();
        }
        #endregion

        #region Website Pop-up Distribution


        /// <summary>
        /// Creates a new popup distribution
        /// </summary>
        /// <param name="surveyId">The survey id</param>
        /// <param name="userId">The id of the user who is creating the distribution</param>
        /// <param name="name">The distribution name</param>
        /// <param name="type">The distribution type</param>
        /// <param name="frequency">The frequency of popping up</param>
        /// <param name="text">The popup text</param>
        /// <param name="linkText">The popup link text</param>
        /// <param name="cancelText">The popup cancel link text</param>
        /// <returns>int - the new distribution id</returns>
        public int CreatePopUpDistribution(int surveyId, int userId, string name, DistributionPopUpType type, int frequency, string text, string linkText, string cancelText)
        {
            // There is no name uniqueness check here, unlike the social media distributions, so
            // duplicate pop-up names are accepted.
            var popupDistribution = new PopUpDistribution();
            popupDistribution.Name = name;
            popupDistribution.Type = (byte)DistributionType.PopUp;
            popupDistribution.Status = (byte)DistributionStatus.Stopped;
            popupDistribution.SurveyId = surveyId;
            popupDistribution.PopUpType = (byte)type;
            popupDistribution.Frequency = frequency;
            popupDistribution.Text = text;
            popupDistribution.LinkText = linkText;
            popupDistribution.CancelText = cancelText;
            popupDistribution.CreatedBy = userId;
            popupDistribution.CreationDate = DateTime.UtcNow;
            popupDistribution.ModifiedBy = userId;
            popupDistribution.ModificationDate = DateTime.UtcNow;

            UnitOfWork.Distributions.Add(popupDistribution);
            UnitOfWork.SaveChanges();

            DataContext.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, ChangeLogEventType.Create, ChangeLogObjectType.Distribution, popupDistribution.Id, name, $"##ChangeLog_WebsitePopupDistributionCreate:{name}##");

            return popupDistribution.Id;
        }

        /// <summary>
        /// Updates a popup distribution
        /// </summary>
        /// <param name="distributionId">The distribution id</param>
        /// <param name="userId">The user id</param>
        /// <param name="name">name of distribution</param>
        /// <param name="type">type of popup</param>
        /// <param name="frequency">frequency of popup</param>
        /// <param name="text">The popup text</param>
        /// <param name="linkText">The popup link text</param>
        /// <param name="cancelText">The popup cancel link text</param>
        public void UpdatePopUpDistribution(int distributionId, int userId, string name, DistributionPopUpType type, int frequency, string text, string linkText, string cancelText)
        {
            // OfType restricts the lookup to pop-up distributions, so an id belonging to another
            // distribution type is treated as not found.
            var popupDistribution = UnitOfWork.Distributions.OfType<PopUpDistribution>().FirstOrDefault(d => d.Id == distributionId);
            if (popupDistribution != null)
            {
                popupDistribution.Name = name;
                popupDistribution.PopUpType = (byte)type;
                popupDistribution.Frequency = frequency;
                popupDistribution.Text = text;
                popupDistribution.LinkText = linkText;
                popupDistribution.CancelText = cancelText;
                popupDistribution.ModifiedBy = userId;
                popupDistribution.ModificationDate = DateTime.UtcNow;
                UnitOfWork.SaveChanges();
                // The log is written only after a successful save and only when the distribution
                // exists. An unknown id does nothing and is not reported.
                DataContext.System.AppendChangeLogWithDescription(popupDistribution.SurveyId, ClientId, userId, ChangeLogEventType.Update, ChangeLogObjectType.Distribution, distributionId, popupDistribution.Name, $"##ChangeLog_WebsitePopupDistributionUpdate:{popupDistribution.Name}##");
            }
        }

        /// <summary>
        /// Gets a popup distribution
        /// </summary>
        /// <param name="distributionId">The popup distribution id</param>
        /// <returns>PopUpDistributionDTO</returns>
        public PopUpDistributionDTO GetPopUpDistribution(int distributionId)
        {
            return (from dist in UnitOfWork.Distributions.OfType<PopUpDistribution>()
                    where dist.Id == distributionId
                    select new PopUpDistributionDTO()
                    {
                        Id = dist.Id,
                        SurveyId = dist.SurveyId,
                        Name = dist.Name,
                        PopUpType = (DistributionPopUpType)dist.PopUpType,
                        Frequency = dist.Frequency,
                        Text = dist.Text,
                        LinkText = dist.LinkText,
                        CancelText = dist.CancelText
                    }).FirstOrDefault();
        }

        #endregion

        #region SMS Distribution

        /// <summary>
        /// Get SMS Distribution
        /// </summary>
        /// <param name="distributionId">the distribution id</param>
        /// <returns>SMS_Distribution</returns>
        public SMS_Distribution GetSMSDistribution(int distributionId)
        {
            return (from dist in UnitOfWork.Distributions.OfType<SMS_Distribution>()
                    where dist.Id == distributionId
                    select dist).FirstOrDefault();
        }

        /// <summary>
        /// Creates an SMS Distribution
        /// </summary>
        /// <param name="surveyId">The survey id</param>
        /// <param name="userId">The id of the user who is creating the distribution</param>
        /// <param name="name">The distribution name</param>
        /// <param name="description">Description</param>
        /// <param name="senderOutgoingConfigIds">The outgoing SMS configuration ids</param>
        /// <param name="message">Message</param>
        /// <param name="image">Image</param>
        /// <param name="sendDate">The planned send date</param>
        /// <param name="recipients">The distribution recipients</param>
        /// <param name="accessExpiration">Whether or not/or how long await for timeout</param>
        /// <param name="accessExpirationValue">Specific date of expiration</param>
        /// <param name="schedule">The distribution schedule</param>
        /// <returns>SMS_Distribution - the new distribution</returns>
        public SMS_Distribution CreateSMSDistribution(int surveyId, int userId, string name, string description, List<int> senderOutgoingConfigIds, 
            string message, string image, DateTime? sendDate, SMSDistributionRecipientsDTO recipients,bool sendEmailsByBatch, int? batchSize, int? batchWaitingPeriod, 
            bool useExclusionList, DistributionSetRespondentAccessExpirationOption accessExpiration, string accessExpirationValue, string schedule = null)
        {
            int respondentCount = 0;
            var smsDistribution = new SMS_Distribution();

            smsDistribution.Name = InputSanitizer.SanitizeRequestInput(name);
            smsDistribution.Description = InputSanitizer.SanitizeRequestInput(description);
            smsDistribution.FromNumber = null;
            smsDistribution.Message = message;
            smsDistribution.Image = image;
            smsDistribution.SurveyId = surveyId;
            smsDistribution.SendDate = sendDate;
            smsDistribution.Type = (byte)DistributionType.SMS;
            // A send date means the distribution is queued for sending. Without one it takes the
            // enum's default value. This status is later cast to TaskStatus for the tracking task,
            // so the two enums must keep matching values.
            smsDistribution.Status = (byte)(sendDate.HasValue ? DistributionStatus.Queued : default(DistributionStatus));
            smsDistribution.UseExclusionList = useExclusionList;
            smsDistribution.Schedule = schedule;
            smsDistribution.AccessExpiration = (byte)accessExpiration;
            smsDistribution.AccessExpirationValue = accessExpirationValue;
            smsDistribution.CreatedBy = userId;
            smsDistribution.CreationDate = DateTime.UtcNow;
            smsDistribution.ModifiedBy = userId;
            smsDistribution.ModificationDate = DateTime.UtcNow;

            // Batch settings are stored only when batching is on and a size is given. A waiting
            // period without a size is ignored, and the waiting period may be stored as null even
            // when a size is present.
            if (sendEmailsByBatch && batchSize.HasValue)
            {
                smsDistribution.BatchSize = batchSize;
                smsDistribution.WaitingPeriod = batchWaitingPeriod;
            }

            if (recipients.RecipientType == SMSInvitationRecipientType.StaticList)
            {
                // sanitize records.
                var validRecipients = recipients.Numbers.Where(r => Validator.ValidatePhone(r)).ToArray();
                smsDistribution.Recipients = validRecipients.Select(r => new Recipient() { Phone = r }).ToArray();
                respondentCount = validRecipients.Count();
            }
            else
            {
                RespondentFilter filter;
                if (recipients.RespondentFilter != null)
                {
                    filter = RespondentFilterConverter.Convert(recipients.RespondentFilter, false);
                }
                else
                {
                    filter = new RespondentFilter(ClientId, surveyId);
                }
                // The filter has to be created first so that FilterId is set before it is read two
                // lines below. With no filter given, a filter over the whole survey for this
                // client is used.
                Context.Survey.CreateRespondentFilter(filter);
                // The count is taken once, when the distribution is created, and is stored in
                // RespondentFilterCount. It is not recalculated if respondents change before
                // sending.
                respondentCount = Context.Respondent[surveyId].GetRespondentCount(filter, false, true);
                smsDistribution.RespondentFilterId = filter.FilterId;
            }
            smsDistribution.RespondentFilterCount = respondentCount;
            // Duplicate configuration ids are removed, so each outgoing SMS configuration is
            // linked once however often it appears in the list. A null list throws here, after the
            // respondent filter has already been created.
            smsDistribution.Distributions_OutgoingSMSConfigurations = senderOutgoingConfigIds.Select(x => x).Distinct().Select(
                configId => new Model.ClientDatabase.Distributions_OutgoingSMSConfigurations
                {
                    OutgoingConfigurationId = configId
                }).ToArray();
            UnitOfWork.Distributions.Add(smsDistribution);
            // This save must happen before the tracking task and change log below, because both
            // use the database-generated Id.
            UnitOfWork.SaveChanges();

            // The tracking task takes its time and status from the saved distribution, so it
            // matches what was stored. If this call fails, the distribution is already saved and
            // is left without a task.
            DataContext.SystemTask.CreateTrackingTask(smsDistribution.Id, ClientId, ScheduleType.pased, smsDistribution.SendDate, (TaskStatus)smsDistribution.Status, TaskApplication.SMSDistribution);
            DataContext.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, ChangeLogEventType.Create, ChangeLogObjectType.Distribution, smsDistribution.Id, name, $"##ChangeLog_SMSDistributionCreate:{name}##");

            return smsDistribution;
        }
        
        #endregion
    }
}
