/*
 * Defines the data shapes for survey distributions. A base record holds a sent distribution's
 * counters and derives display strings and percentages from them, with email and SMS variants that
 * add a status message. Other types cover social-post and pop-up settings, per-respondent rows
 * that can mask their contact data, recipient selections, and email sending options. A helper
 * writes and reads access-expiration dates in one fixed text pattern. All derived members are
 * getters computed from the stored counters on every read, so they follow whatever values were
 * last set.
 */
using System;
using System.ComponentModel;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Reporting;
using Evsano.API.Responses;
using Evsano.API.Security;

namespace Evsano.API.Survey
{
    /// <summary>
    /// Counters for one distribution, with Type and Status kept as raw bytes and exposed as enums
    /// through read-only casts.
    /// </summary>
    public class DistributionDTO
    {
        public int Id { get; set; }
        public int SurveyId { get; set; }
		[DataTableSearchable]
        public String SurveyName { get; set; }
		[DataTableSearchable]
        public string Name { get; set; }
		[DataTableSearchable]
        public Byte Type { get; set; }
        /// <summary>
        /// The cast is unchecked, so a byte with no matching DistributionType member still yields
        /// an enum value rather than failing.
        /// </summary>
        public DistributionType TypeEnum { get { return (DistributionType)Type; } }
        public DateTime? SendDate { get; set; }
        public Byte Status { get; set; }
        public Evsano.API.Enums.TaskStatus StatusEnum { get { return (Evsano.API.Enums.TaskStatus)Status; } }
        public int Recipients { get; set; }
        public int Sent { get; set; }
        public int Bounced { get; set; }
        public int Started { get; set; }
        public int Completed { get; set; }
        public int Delivered { get; set; }

        /// <summary>
        /// Formats sent over total recipients, e.g. Sent 40 and Recipients 120 give "40/120".
        /// </summary>
        public string RecipientsSent
        {
            get { return string.Format("{0}/{1}", Sent, Recipients); }
        }
        /// <summary>
        /// Derived from the other counters: with Sent 100, Started 30, Completed 20 on an email
        /// distribution, NotCompleted is 30 and this gives 100 - 30 - 20 = 50. For a Weblink
        /// distribution with the same numbers, NotCompleted is 10 and this gives 70.
        /// </summary>
        public int NotStarted
        {
            get { return this.Sent - this.NotCompleted - this.Completed; }
        }

        /// <summary>
        /// For every type other than Weblink and SMS, the whole Started count is returned. Only for
        /// those two types is Completed subtracted from it.
        /// </summary>
        public int NotCompleted
        {
            get
            {
                if (TypeEnum != DistributionType.Weblink && TypeEnum != DistributionType.SMS)
                {
                    return Started;
                }
                return Started - Completed;
            }
        }

        /// <summary>
        /// Percentages against Sent, e.g. Started 50 of Sent 200 gives 25.0. A Sent of zero returns
        /// 0 instead of the NaN or infinity that the double division would produce.
        /// </summary>
        public double ParticipationRate
        {
            get { return Sent > 0 ? (100 * ((double)Started / (double)Sent)) : 0; }
        }

        public double CompletionRate
        {
            get { return Sent > 0 ? (100 * ((double)Completed / (double)Sent)) : 0; }
        }

        public double BounceRate
        {
            get { return Sent > 0 ? (100 * ((double)Bounced / (double)Sent)) : 0; }
        }

		public bool HasDistributionHistory { get; set; }
    }
    
    public class EmailDistributionDTO : DistributionDTO
    {
        public int InvitationId { get; set; }
        public string StatusMessage { get; set; }
    }

    public class SMSDistributionDTO : DistributionDTO
    {
        public string StatusMessage { get; set; }
    }

    public class TwitterDistributionDTO
    {
        public int Id { get; set; }
        public int SurveyId { get; set; }
        public string Name { get; set; }
        public string AccountName { get; set; }
        public string TweetId { get; set; }
    }

    public class FacebookDistributionDTO
    {
        public int Id { get; set; }
        public int SurveyId { get; set; }
        public string Name { get; set; }
        public string AccountName { get; set; }
        public string PostId { get; set; }
    }

    public class PopUpDistributionDTO
    {
        public int Id { get; set; }
        public int SurveyId { get; set; }
        public string Name { get; set; }
        public DistributionPopUpType PopUpType { get; set; }
        public int Frequency { get; set; }
        public string Text { get; set; }
        public string CancelText { get; set; }
        public string LinkText { get; set; }
    }

    public class DistributionRespondentDTO : IObfuscatable
    {
        public int RespondentId { get; set; }
        public string RespondentEmail { get; set; }
        public string RespondentPhone { get; set; }
        public int DistributionId { get; set; }
        public DistributionType DistributionType { get; set; }
        public DateTime AccessDate { get; set; }
        public DispositionCode DispositionCode { get; set; }
        public EmailInvitationStatus EmailInvitationStatus { get; set; }
        public String EmailInvitationMessage { get; set; }
        public bool IsPersonalInformationObfuscated { get; private set; }

        /// <summary>
        /// Overwrites both email and phone with the placeholder label in place, so the original
        /// values are gone from this object afterwards. Other fields are left untouched.
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            RespondentEmail = Resources.Labels.SecurePlaceholder;
            RespondentPhone = Resources.Labels.SecurePlaceholder;
            IsPersonalInformationObfuscated = true;
        }

    }

    public class SMSDistributionRespondentDTO : IObfuscatable
    {
        public int RespondentId { get; set; }
        public string RespondentPhone { get; set; }
        public int DistributionId { get; set; }
        public DistributionType DistributionType { get; set; }
        public DateTime AccessDate { get; set; }
        public DispositionCode DispositionCode { get; set; }
        public SMSMessageStatus Status { get; set; }
        public String Message { get; set; }
        public bool IsPersonalInformationObfuscated { get; private set; }

        /// <summary>
        /// The SMS row has only a phone to mask, so only that is replaced before the flag is set.
        /// </summary>
        public void ReplacePersonalDataWithPlaceholder()
        {
            RespondentPhone = Resources.Labels.SecurePlaceholder;
            IsPersonalInformationObfuscated = true;
        }
    }

    public class RecipientListDTO
    {
        public int Id { get; set; }
        [DataTableSearchable]
        public string Name { get; set; }
        public int Size { get; set; }

        /// <summary>
        /// Display text for pickers, e.g. Name "Panel" and Size 250 give "Panel (250)".
        /// </summary>
        public string Label
        {
            get { return string.Format("{0} ({1})", Name, Size); }
        }

        public DateTime? CreatedOn { get; set; }

        public DateTime? LastModifiedOn { get; set; }
    }

    public class EmailConditionalTemplateDTO
    {
        public Byte Position { get; set; }
        public int TemplateId { get; set; }
        public string TemplateName { get; set; }
        public string Condition { get; set; }
    }

    public class EmailDistributionRecipientsDTO
    {
        public EmailInvitationRecipientType RecipientType { get; set; }
        public String[] EmailAddresses { get; set; }
        public int[] RecipientLists { get; set; }
        public RespondentFilterDTO RespondentFilter { get; set; }
    }

    public class EmailDistributionAdvancedOptionsDTO
    {
        /// <summary>
        /// New options start with an empty conditional-template list and with the exclusion list
        /// and List-Unsubscribe header switched on. Every other option keeps its type default
        /// (false or null).
        /// </summary>
        public EmailDistributionAdvancedOptionsDTO()
        {
            ConditionalTemplates = new System.Collections.Generic.List<EmailConditionalTemplateDTO>();
            UseExclusionList = true;
            UseListUnsubscribeHeader = true;
        }

        public Boolean Disabled { get; set; }
        public Boolean SendEmailsByBatch { get; set; }
        public Int32? BatchSize { get; set; }
        public Int32? BatchWaitingPeriod { get; set; }
        public String ReplyToAddresses { get; set; }
        /// <summary>
        /// Recomputed on each read. Null or whitespace gives an empty array. Otherwise the text is
        /// split on CRLF, semicolon and comma, with empty pieces dropped, so "a;;b,c" gives a, b,
        /// c. Spaces around an entry are not trimmed.
        /// </summary>
        public String[] ReplyToAddressesList
        {
            get
            {
                return !String.IsNullOrWhiteSpace(ReplyToAddresses) ?
                    ReplyToAddresses.Split(new[] { "\r\n", ";", "," }, StringSplitOptions.RemoveEmptyEntries) :
                    new String[] { };
            }
        }
        public Boolean ReplyToHideAddresses { get; set; }
        public System.Collections.Generic.IList<EmailConditionalTemplateDTO> ConditionalTemplates { get; set; }
        public Boolean UseExclusionList { get; set; }
        public Boolean UseListUnsubscribeHeader { get; set; }
        public DistributionSetRespondentAccessExpirationOption AccessExpiration { get; set; }
        public String AccessExpirationValue { get; set; }

    }

    public class ExclusionListCustomFieldDTO
    {
        public bool Enabled { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int ColumnNumber { get; set; }
        public string Value { get; set; }
    }
    
    public class DistributionSummaryDTO
    {
        /// <summary>
        /// Read-only mirror of NotCompleted, so setting NotCompleted also sets what Started
        /// reports.
        /// </summary>
        public int Started { get { return NotCompleted; } }

        public int NotCompleted { get; set; }

        public int Completed { get; set; }
    }

    public class SMSDistributionRecipientsDTO
    {
        public SMSInvitationRecipientType RecipientType { get; set; }  
        public String[] Numbers { get; set; }
        public RespondentFilterDTO RespondentFilter { get; set; }
    }
    public static class AccessExpirationDate
    {
        /// <summary>
        /// Month and day without leading zeros, four-digit year, and a 12-hour clock with an AM/PM
        /// designator.
        /// </summary>
        private const String AccessExpirationDatePattern = "M/d/yyyy h:mm:ss tt";
        /// <summary>
        /// Attempts run in order and stop at the first success: the exact pattern under invariant
        /// culture, then the same pattern with the current culture's designators and separators,
        /// then any format the current culture recognizes. On total failure, date is left as
        /// default(DateTime).
        /// </summary>
        public static Boolean TryParse(String value, out DateTime date)
        {
            if (DateTime.TryParseExact(value, AccessExpirationDatePattern, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date)) return true;
            if (DateTime.TryParseExact(value, AccessExpirationDatePattern, System.Globalization.DateTimeFormatInfo.CurrentInfo, System.Globalization.DateTimeStyles.None, out date)) return true;
            if (DateTime.TryParse(value, out date)) return true;
            return false;
        }
        public static String ToString(DateTime date)
        {
            // Always writes with invariant culture, so a value produced here is accepted by the
            // first attempt in TryParse.
            return date.ToString(AccessExpirationDatePattern, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
