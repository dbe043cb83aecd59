/*
 * Holds the settings of a sample import for a survey, along with the drop-down choices its form
 * needs. One constructor starts a new import for a chosen format with default options. The other
 * rebuilds the settings of a stored import task so they can be shown again, optionally read-only.
 * Both constructors read the current user, client and language from the session and set the survey
 * and format first. They then call InitializeComponentsChoices, which builds its lists from those
 * values. The parameterless constructor leaves every list null.
 */
using Evsano.API.Enums;
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

using Resources;
using A4Survey.StateManagement;

using Evsano.API.Distribution;

using System.Web.Mvc.Html;
using A4Survey.ValidationAttributes;
using Evsano.API.Survey;

using Torrira.Business.DataProcessing;
using Torrira.Business.DataProcessing.Adaptor;
using System.Collections;

namespace A4Survey.Areas.Survey.Distribute.Models
{
    public class ImportSampleModel
    {
        /// <summary>
        /// Set only by the task-based constructor; it stays false for a new import and for a model
        /// built by the parameterless constructor.
        /// </summary>
        public bool ReadOnly { get; set; }

        public int ImportationId { set; get; }
        public int UserId { set; get; }
        public int ClientId { set; get; }
        public int SurveyId { set; get; }
        public string Language { set; get; }
        public ImportationFormat Format { set; get; }
        public List<SelectListItem> ImportationFormats { get; set; }
        public List<SelectListItem> ImportationTypes { get; set; }
        public ImportationType ImportationType { set; get; }
        public LinkPanelistType LinkPanelistType { set; get; }

        /// <summary>
        /// Required only when ImportationType is Update or InsertOrUpdate. It names
        /// the field used to match imported rows to existing ones.
        /// </summary>
        [RequiredWhen("ImportationType", ImportationType.Update, ImportationType.InsertOrUpdate)] public string UpdateResponsesBase { set; get; }

        /// <summary>
        /// Filled by InitializeComponentsChoices with the respondent import variable names for the
        /// current client, survey and user; each item uses the name as both value and caption.
        /// </summary>
        public List<SelectListItem> ImportVariables { get; set; }
        public string VariableName { set; get; }

        public List<SelectListItem> DuplicateEmailTypes { get; set; }
        public DuplicateEmailsOptions DuplicateEmailType { set; get; }

        public string Name { set; get; }
        public string Description { set; get; }
        public bool ImportAsInactive { set; get; }
        public int NumberOfCases { set; get; }
        public bool GeneratePIN { set; get; }
        public string PinMask { set; get; }
        public bool AutoGenerateQuestions { set; get; }
        public List<SelectListItem> AccessTables { get; set; }
        public string AccessTable { set; get; }

        public bool FirstLineContainsHeader { set; get; }
        public bool ImportLoopMentionMapping { set; get; }
        public bool DichotomizedMultiple { set; get; }
        public List<SelectListItem> FileDelimiterTypes { get; set; }
        public string FileDelimiter { set; get; }

        public bool ImportStrataQuotaDefinitions { set; get; }
        public bool ImportCaseHistory { set; get; }

        public DuplicateCodeBehavior DuplicateCodeBehavior { set; get; }
        //list DataMap
        public IEnumerable<FieldMappingDTO> FieldsMappingRows { set; get; }

        public List<string> FileNames { set; get; }

        public bool ConfirmEmail { get; set; }
        public EmailInvitationRecipientType RecipientType { set; get; }
        public string EmailAddresses { set; get; }
        /// <summary>
        /// Splits the free-text field on CRLF, LF, semicolon, comma and space, and drops empty
        /// pieces, so mixed separators work. For example, "a; b,c\r\nd" gives the four entries a,
        /// b, c and d. A null or blank field gives an empty array, never null.
        /// </summary>
        public string[] EmailAddressesList
        {
            get { return String.IsNullOrWhiteSpace(EmailAddresses) ? new string[] { } : EmailAddresses.Split(new string[] { "\r\n", ";", ",", " ", "\n" }, StringSplitOptions.RemoveEmptyEntries); }
        }
        public int[] RecipientList { set; get; }

        public IEnumerable<RecipientListDTO> AvailableRecipientLists { get; set; }

        public bool HasLinkSampleToPanelAccess { get; set; }

        public bool IsOfflineSurvey { get; set; }

        /// <summary>
        /// Sets nothing, so every drop-down list and the session-derived ids stay at their defaults
        /// until assigned.
        /// </summary>
        public ImportSampleModel()
        {
        }

        public ImportSampleModel(ImportationFormat format, int surveyId)
        {
            UserId = Context.Current.Session.User.Id;
            ClientId = Context.Current.Session.ClientId;
            SurveyId = surveyId;
            Language = Context.Current.Session.Language;

            Format = format;
            ImportationType = ImportationType.Insert;
            FileDelimiter = ",";
            DuplicateCodeBehavior = DuplicateCodeBehavior.Ignore;
            DuplicateEmailType = DuplicateEmailsOptions.SkipRecord;
            // Only Excel and CSV start with the header box checked; every other format leaves it
            // false.
            if (format == ImportationFormat.Excel || format == ImportationFormat.CSV)
            {
                FirstLineContainsHeader = true;
            }

            IsOfflineSurvey = DataContext.Current.Survey.IsOfflineSurvey(surveyId);

            // Must run after UserId, ClientId, SurveyId and Format are set, because the lists it
            // builds depend on those values.
            InitializeComponentsChoices();
        }

        /// <summary>
        /// Rebuilds the form from a stored task configuration; the name, the description and the
        /// read-only flag come from the caller.
        /// </summary>
        public ImportSampleModel(DTSBaseImportTaskConfiguration config, int surveyId, bool readOnly = false, string name = "", string description = "",
            DateTime? scheduleDateTime = null)
        {
            ImportationId = config.TaskId;
            UserId = Context.Current.Session.User.Id;
            ClientId = Context.Current.Session.ClientId;
            SurveyId = surveyId;
            Language = Context.Current.Session.Language;

            Name = name;
            Description = description;

            // Enum.Parse needs DataFormat to match an ImportationFormat member name exactly
            // (case-sensitive), and throws for any other text.
            Format = (ImportationFormat)Enum.Parse(typeof(ImportationFormat), config.DataFormat);
            // A stored Unknown type is shown as Insert so the type drop-down always has a valid
            // selection.
            ImportationType = config.ImportationType == ImportationType.Unknown ? ImportationType.Insert : config.ImportationType;
            LinkPanelistType = config.LinkPanelistType;
            // Tests the stored type rather than the adjusted one, so an Unknown task gets an empty
            // base field. The match field is kept only for Update or InsertOrUpdate, the same two
            // types for which RequiredWhen demands it.
            if (config.ImportationType == ImportationType.Update || config.ImportationType == ImportationType.InsertOrUpdate)
                UpdateResponsesBase = config.UpdateResponsesBaseField;
            else
                UpdateResponsesBase = string.Empty;

            // A stored task carries a single source file name, so the list holds exactly one
            // entry.
            FileNames = new List<string> { config.SourceFileName };
            DuplicateEmailType = config.DuplicateEmailsOption;
            ImportAsInactive = config.ImportAsInactiveSample;
            NumberOfCases = config.NumberOfRecordsToImport;
            GeneratePIN = config.AutoGeneratePIN;
            AutoGenerateQuestions = config.AutoGenerateQuestions;
            // Only an exact empty string is replaced by the default mask; a null mask passes
            // through unchanged.
            PinMask = config.PINGenerationMASK == string.Empty ? "9999999999" : config.PINGenerationMASK;
            // The stored skip-first-record flag drives the header checkbox, so a skipped first row
            // is shown as a header row.
            FirstLineContainsHeader = config.SkipFirstRecord;
            ImportLoopMentionMapping = config.ImportLoopMentionMapping;
            FileDelimiter = config.FieldDelimitor;
            ImportStrataQuotaDefinitions = config.ImportQuotas;
            ImportCaseHistory = config.ImportCallHistory;
            var fieldMappingsDTOs = new List<FieldMappingDTO>();
            // Each stored data map becomes one mapping row, in the same order. The source column
            // becomes Position and the interviewer field name becomes Name.
            foreach (DTSImportationDataMap importationDataMap in config.ImportationDataMap)
            {
                fieldMappingsDTOs.Add(new FieldMappingDTO()
                {
                    Field = importationDataMap.SourceFieldName,
                    Length = importationDataMap.SourceLength,
                    Name = importationDataMap.InterviewerFieldName,
                    Position = importationDataMap.SourceColumn
                });
            }
            FieldsMappingRows = fieldMappingsDTOs;
            // VariableName and the abort-on-duplicate-code flag come from the task's generic
            // parameters and are read only for WebServerData. For other formats VariableName stays
            // null and DuplicateCodeBehavior keeps its enum default.
            if (Format == ImportationFormat.WebServerData)
            {
                VariableName = config.GetStringParameter("VariableName", string.Empty);
                DuplicateCodeBehavior = config.GetBoolParameter("AbortDuplicateCode", false)
                    ? DuplicateCodeBehavior.Abort
                    : DuplicateCodeBehavior.Ignore;
            }

            IsOfflineSurvey = DataContext.Current.Survey.IsOfflineSurvey(surveyId);

            ReadOnly = readOnly;

            // Runs last, after Format and the ids are set, since the format-specific lists depend
            // on Format.
            InitializeComponentsChoices();
        }

        /// <summary>
        /// Builds each drop-down from enums and data lookups. The format-specific lists exist only
        /// for their formats: AccessTables for Access, and FileDelimiterTypes for CSV and
        /// WebServerData. Otherwise they stay null, so views must check them before use.
        /// </summary>
        private void InitializeComponentsChoices()
        {
            ImportVariables = new List<SelectListItem>();
            foreach (var field in SampleImportationHelper.GetRespondentImportVariableNames(ClientId, SurveyId, UserId))
            {
                ImportVariables.Add(new SelectListItem { Value = field.Name, Text = field.Name });
            }

            ImportationFormats = new List<SelectListItem>();
            foreach (var f in Enum.GetValues(typeof(ImportationFormat)))
            {
                // Format captions are the raw enum member names, not localized text.
                ImportationFormats.Add(new SelectListItem { Value = ((ImportationFormat)f).ToString(), Text = f.ToString() });
            }

            ImportationTypes = new List<SelectListItem>();
            foreach (var t in Enum.GetValues(typeof(ImportationType)))
            {
                // Type captions come from the Types resources, keyed by the member name;
                // ResourceManager.GetString returns null for a missing key, leaving that caption
                // null.
                ImportationTypes.Add(new SelectListItem { Value = ((ImportationType)t).ToString(), Text = Types.ResourceManager.GetString(t.ToString()) });
            }

            DuplicateEmailTypes = new List<SelectListItem>();
            foreach (var d in Enum.GetValues(typeof(DuplicateEmailsOptions)))
            {
                // Keys join the prefix "DuplicateEmailsOptions" with the member name, for example
                // DuplicateEmailsOptionsSkipRecord.
                DuplicateEmailTypes.Add(new SelectListItem { Value = ((DuplicateEmailsOptions)d).ToString(), Text = Types.ResourceManager.GetString("DuplicateEmailsOptions" + d.ToString()) });
            }

            if (Format == ImportationFormat.Access)
            {
                // Created empty here; this method adds no tables to it.
                AccessTables = new List<SelectListItem>();
            }

            if (
                    Format == ImportationFormat.CSV
                        || Format == ImportationFormat.WebServerData
               )
            {
                FileDelimiterTypes = new List<SelectListItem>();
                // Each caption pairs the localized name with its symbol in parentheses, for
                // example the comma label followed by "(,)"; the value is the bare symbol.
                FileDelimiterTypes.Add(new SelectListItem { Value = ",", Text = string.Format("{0} ({1})", Labels.Comma, ",") });
                FileDelimiterTypes.Add(new SelectListItem { Value = ";", Text = string.Format("{0} ({1})", Labels.SemiColon, ";") });
            }

            AvailableRecipientLists = DataContext.Current.Distribute.GetDistributionLists(null);
        }
    }
}
