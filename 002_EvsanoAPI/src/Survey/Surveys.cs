/*
 * Defines the data shapes for survey lists and screens. The main survey record carries counters,
 * audit fields and a flat set of permission flags. Around it sit a folder record with delete and
 * restore tracking, plus smaller records for autocomplete entries, start/stop status, published
 * versions, change-log rows, custom properties, panel providers and templates. The only behaviour
 * is a few read-only getters, recomputed on every read, that turn stored integers into enums or
 * format counts and group names for display. All permission flags are independent settable
 * booleans, and nothing in this file derives them from AllowedPermissions or DeniedPermissions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums;

namespace Evsano.API.Survey
{
    public class SurveyMenuDTO
    {
        public String SurveyHeader { get; set; }

        public String SurveyMenu { get; set; }
    }
	
	public class SurveyFolderDTO : FolderDTO
    {
        public int? DefaultThemeId { get; set; }
        public Boolean PublicDefaultTheme { get; set; }
        public Int32 SurveyFolderStatus { get; set; }
        /// <summary>
        /// global:: starts the type lookup at the root namespace, so the cast names the enum type
        /// even though a property called SurveyFolderStatus is in scope. The Int32 is cast without
        /// a range check.
        /// </summary>
        public Evsano.API.Enums.SurveyFolderStatus SurveyFolderStatusEnum { get { return (global::Evsano.API.Enums.SurveyFolderStatus)SurveyFolderStatus;} }
        public DateTime? LastestDeleteDate { get; set; }
        public string DeleteModifiedByUserName { get; set; }
        public DateTime? LastestRestoreDate { get; set; }
        public string RestoreModifiedByUserName { get; set; }
        public DateTime? PlannedPurgeDate { get; set; }
    }
	
    public class SurveyDTO
    {
        public int Id { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

		[DataTableSearchable]
        public string Description { get; set; }

        public int FolderId { get; set; }

        public String FolderName { get; set; }

        public Int32 Status { get; set; }

        /// <summary>
        /// Status is first narrowed to byte, which in the default unchecked context keeps only the
        /// low 8 bits, e.g. 258 becomes 2. The same narrowing applies to EvaluatedStatus below.
        /// </summary>
        public SurveyStatus StatusEnum { get { return (SurveyStatus)(byte)Status; } }
        public Int32 EvaluatedStatus { get; set; }
        public SurveyStatus EvaluatedStatusEnum { get { return (SurveyStatus)(byte)EvaluatedStatus; } }

        public Boolean IsPublished { get; set; }

        public Boolean DeployNeeded { get; set; }

        public Boolean IsCompleted { get; set; }

        public Boolean QuestionnaireModified { get; set; }

        public Boolean LookAndFeelModified { get; set; }

        public Boolean SurveySettingsModified { get; set; }
        
        public Boolean QuotasModified { get; set; }

        public SurveyStatusDTO SurveyStatusInfo { get; set; }

        /// <summary>
        /// Shows progress against the objective when one is set, e.g. Completed 45 and Objective
        /// 100 give "45/100". An objective of 0 or less shows just "45".
        /// </summary>
        public string Participation { get { return 
                (Objective>0) ? string.Format("{0}/{1}", Completed, Objective) : Completed.ToString(); } }

        public Int32 Completed { get; set; }

        public Int32 Objective { get; set; }

        public Int32? TotalCases { get; set; }

        public Int32? ToDo { get; set; }

        public Int32? DropOuts { get; set; }

        public Int32? DropRate { get; set; }

        public Int32? CompletionRate { get; set; }

        public String SurveyToken { get;set; }

        public Boolean IsCATI { get; set; }

        public Boolean IsOffline { get; set; }

        public Boolean UseS2 { get; set; }
        public IEnumerable<UserGroupDTO> UserGroups { get; set; }

        public String UserGroupNames
        {
            get
            {
                // A null collection gives an empty string; otherwise group names are joined with
                // ", ", e.g. "Sales, Support".
                return this.UserGroups == null ? String.Empty : String.Join(", ", this.UserGroups.Select(g => g.Name));
            }
        }

        public String CreatedBy { get; set; }
        public String CreatedByUserName { get; set; }
        public DateTime? LastAccess { get; set; }
        public DateTime? CreatedOn { get; set; }
        public String ModifiedBy { get; set; }        
        public DateTime? ModifiedOn { get; set; }
        public DateTime? DeletedOn { get; set; }
        public string DeletedByUserName { get; set; }
        public DateTime? RestoredOn { get; set; }
        public string RestoredByUserName { get; set; }
        public DateTime? PlannedPurgeDate { get; set; }

        public bool PublishInMarketSight { get; set; }
        public string MarketSightDatasetId { get; set; }

        /// <summary>
        /// Stored as 64-bit values alongside the Can* flags, which are set separately.
        /// </summary>
        public Int64 AllowedPermissions { get; set; }
        public Int64 DeniedPermissions { get; set; }

        public Boolean CanBeModified { get; set; }
        public Boolean CanBeStarted { get; set; }
        public Boolean CanBeDeleted { get; set; }

        public Boolean CanViewQuestionnaire { get; set; }
        public Boolean CanModifyQuestionnaire { get; set; }
        public Boolean CanViewTranslate { get; set; }
        public Boolean CanModifyTranslate { get; set; }
        public Boolean CanAutoTranslate { get; set; }
        public Boolean CanViewQuotas { get; set; }
        public Boolean CanViewSimulation { get; set; }
        public Boolean CanViewChangeLog { get; set; }
        public Boolean CanViewDistribution { get; set; }

        public Boolean CanImportSample { get; set; }
        public Boolean CanViewQuickResults { get; set; }
        public Boolean CanViewOfflineActivity { get; set; }
        public Boolean CanViewSurveyStatus { get; set; }
        public Boolean CanViewRespondents { get; set; }
        public Boolean CanExtractResults { get; set; }
        public Boolean CanViewReporting { get; set; }
        public Boolean CanViewCaseAssignmentRules { get; set; }
        public Boolean CanViewUserQuotas { get; set; }
        public Boolean CanViewQualityControl { get; set; }
        public Boolean EnableTorriraAudience { get; set; }
        public Boolean EnableWordImport { get; set; }

        public Boolean CanAccessSentimentDashboard { get; set; }

        public Boolean CanAccessNpsDashboard { get; set; }

        public Boolean CanAccessTextHighlighterDashboard { get; set; }
        public Boolean CanAccessImageHeatMapDashboard { get; set; }

    }

    public class AutoCompleteSurveyDTO
    {
        public int Value { get; set; }
        public string Label { get; set; }
        public string Folder { get; set; }
        public DateTime? LastModification { get; set; }
    }

    public class SurveyStatusDTO
    {
        public DateTime? SurveyLastStartDate { get; set; }
        public DateTime? SurveyLastStopDate { get; set; }
        public String SurveyLastStartUser { get; set; }
        public String SurveyLastStopUser { get; set; }
        public String SurveyLastStartUserName { get; set; }
        public String SurveyLastStopUserName { get; set; }
    }

    public class SurveyVersionDTO
    {
        public String PublishedDate { get; set; }
        public String Version { get; set; }
        public String CreatedBy { get; set; }
    }

    public class SurveyChangeLogDTO
    {
        public int? Id { get; set; }
        public String UserName { get; set; }
        public DateTime? EventTime { get; set; }
        public String EventType { get; set; }
        public String ObjectType { get; set; }
        public int? ObjectId { get; set; }
        public String ObjectName { get; set; }
        public String Description { get; set; }
    }

    public class SurveyCustomPropertyDefinitionDTO
    {
        public int Id { get; set; }

        [DataTableSearchable]
        [Required(ErrorMessageResourceType = typeof(Resources.ErrorMessages), ErrorMessageResourceName = "RequiredField")]
        public string Name { get; set; }
        public string DefaultValue { get; set; }
        public String CreatedBy { get; set; }
        public DateTime? CreatedOn { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime? ModifiedOn { get; set; }
    }

    public class SurveyPropertyDTO
    {
        public int PropertyDefinitionId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class SurveyProviderDTO
    {
        public int Id { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }
        /// <summary>
        /// Three redirect targets, one for each end state a respondent can reach: completed,
        /// screened out, or out of quota.
        /// </summary>
        public string CompletedURL { get; set; }
        public string ScreenedOutURL { get; set; }
        public string OutOfQuotaURL { get; set; }
        public String CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public String ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
	
    /// <summary>
    /// Template catalogue entry linking a category, the survey it came from and a reference survey,
    /// with usage and question counts for display.
    /// </summary>
    public class SurveyTemplateModel
    {
        public int Id { get; set; }
        public int CategoryId { get; set; }
        public int SurveyId { get; set; }
        public int NumberOfTimesUsed { get; set; }
        public int ReferenceSurveyId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Imagestring { get; set; }
        public string SurveyToken { get; set; }
        public string TimeToComplete { get; set; }
        public int QuestionsCount { get; set; }
    }
}
