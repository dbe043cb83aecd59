using System;
using System.ComponentModel.DataAnnotations;

namespace Evsano.API.Enums.Client
{
    /// <summary>
    /// Values are spaced by range: counters sit below 99000 (1-6, then multiples of 1000) and
    /// limits from 99001 up, so a new member should go in the range of its kind.
    /// </summary>
    public enum LicenseCounterType
    {
        #region Counters

        /// <summary>
        /// Counted for the entire cluster
        /// </summary>
        [Display(Name = "Responses")]
        Responses = 1,
        /// <summary>
        /// Counted for the entire cluster
        /// </summary>
        [Display(Name = "Concurrent Respondents")]
        ConcurrentRespondents = 2,
        /// <summary>
        /// Counted for the entire cluster
        /// </summary>
        [Display(Name = "Total Surveys")]
        TotalSurveys = 3,
        /// <summary>
        /// Counted for the entire cluster
        /// </summary>
        [Display(Name = "Active Surveys")]
        ActiveSurveys = 4,
        /// <summary>
        /// Counted for the entire cluster
        /// </summary>
        [Display(Name = "Completed Surveys")]
        CompletedSurveys = 5,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Mobile Offline Responses")]
        MobileOfflineResponses = 6,

        /// <summary>
        /// Number of user objects on the cluster
        /// </summary>
        [Display(Name = "Users")]
        Users = 1000,

        /// <summary>
        /// Counted for the entire client
        /// </summary>
        [Display(Name = "File Storage Space")]
        FileStorageSpace = 2000,

        /// <summary>
        /// Counted for the entire cluster
        /// </summary>
        [Display(Name = "Email Invitations Sent")]
        EmailInvitations = 3000,

        /// <summary>
        /// Auto translated texts (auto translation software has been 
        /// automatically applied on this text)
        /// </summary>
        [Display(Name = "Auto-Translation")]
        AutoTranslation = 4000,

        /// <summary>
        /// Sentiment Analysis 
        /// </summary>
        [Display(Name = "Sentiment Analysis")]
        SentimentAnalysis = 5000,

        /// <summary>
        /// Text Highlight
        /// </summary>
        [Display(Name = "Text Highlight")]
        TextHighlight = 6000,
        /// <summary>
        /// Image heat map
        /// </summary>
        [Display(Name = "Image Heat Map")]
        ImageHeatMap = 7000,
        /// <summary>
        /// The content distribution messages that the portal's expiring licence message reads with the completed surveys
        /// and responses (new value: no counter of this version counts them).
        /// </summary>
        ContentDistributionMessagesCount = 8000,
        #endregion

        #region Limits
        /// <summary>
        /// This member has the value 0 and no Display attribute, unlike the other counters; it
        /// still counts as a limit in IsLimit and is excluded in IsGroupedWithLimits.
        /// </summary>
        MaxPanelRespondents = 0,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Question Choices")]
        MaxQuestionChoices = 99001,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Question Variables")]
        MaxQuestionVariables = 99002,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Question Actions")]
        MaxQuestionActions = 99003,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Questions")]
        MaxQuestions = 99004,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Quotas/Strata")]
        MaxStrata = 99005,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Case Generator values")]
        MaxCaseGenerator = 99006,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Simulations")]
        MaxSimulations = 99007,
        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Simulated Respondents")]
        MaxSimulatedRespondents = 99008,

        /// <summary>
        /// Cluster specific (applies to all clusters)
        /// </summary>
        [Display(Name = "Max Respondents")]
        MaxRespondents = 99009,
        /// <summary>
        /// Counted at the client level
        /// </summary>
        [Display(Name = "Max Panel Size")]
        MaxPanelSize = 99100,
        /// <summary>
        /// Counted at the client level (only applies to panel creation)
        /// </summary>
        [Display(Name = "Panels")]
        Panels = 99101,
        /// <summary>
        /// Counted at the client level
        /// </summary>
        [Display(Name = "Max Upload File Size")]
        MaxUploadFileSize = 99102,
        #endregion
        AdvancedAnalyticsCredits = 99103,
        Ai1 = 99104,
        ConcurrentSimulationCount = 99105,
        EmailInvitationsPerMonth = 99106,
        FileStorageMaxSize = 99107,
        MultimediaContentSize = 99108,
        MultimediaFileSize = 99109,
        MultimediaLimitInMB = 99110,
        NumberOfCompletedResponses = 99111,
        NumberOfQuotas = 99112,
        ProjectMember = 99113,
        SMSCreditsCounter = 99114,
        SimulationSurvey = 99115,
        StartedSurveyCount = 99116,
        Undefined = 0,
        SurveyConcurrencyLimit = 99117,
        // Licence alert types named by the portal's notification settings (new values).
        IsSensePopulationizeAllowed = 99118,
        IsPopulationizeLiveAcquisitionAllowed = 99119,
        IsSenseSurveyProgrammingAllowed = 99120,
        IsPunchAndStampingAllowed = 99121
    }

    /// <summary>
    /// Classification helpers over LicenseCounterType; each lists members explicitly, so a new
    /// member belongs to no group until it is added to the relevant lists.
    /// </summary>
    public static class LicenseCounterTypeExtensions
    {
        /// <summary>
        /// Is the counter type a static counter i.e survey data counters that are loaded dynamically.
        /// </summary>
        public static bool IsStatic(this LicenseCounterType lct)
        {
            // TotalSurveys, ActiveSurveys, ConcurrentRespondents, Users, FileStorageSpace and
            // EmailInvitations are counters but not in this list, so they return false.
            return lct == LicenseCounterType.Responses || lct == LicenseCounterType.CompletedSurveys || lct == LicenseCounterType.MobileOfflineResponses ||
                   lct == LicenseCounterType.AutoTranslation || lct == LicenseCounterType.SentimentAnalysis || lct == LicenseCounterType.TextHighlight ||
                   lct == LicenseCounterType.ImageHeatMap;
        }
        /// <summary>
        /// Is the counter type a limit i.e 'Max' counters that are chosen upon quoting.
        /// </summary>
        public static bool IsLimit(this LicenseCounterType lct)
        {
            // All twelve members of the Limits region are listed here, including
            // MaxPanelRespondents with value 0; Panels is in that region but is not included.
            return lct == LicenseCounterType.MaxQuestionChoices || lct == LicenseCounterType.MaxQuestionVariables || lct == LicenseCounterType.MaxQuestionActions || lct == LicenseCounterType.MaxQuestions ||
                   lct == LicenseCounterType.MaxStrata || lct == LicenseCounterType.MaxCaseGenerator || lct == LicenseCounterType.MaxSimulations || lct == LicenseCounterType.MaxSimulatedRespondents ||
                   lct == LicenseCounterType.MaxRespondents || lct == LicenseCounterType.MaxPanelRespondents || lct == LicenseCounterType.MaxPanelSize || lct == LicenseCounterType.MaxUploadFileSize;
        }
        /// <summary>
        /// Is the counter type a survey object limit i.e 'Max' counters that can be grouped together on a quote.
        /// </summary>
        public static bool IsGroupedWithLimits(this LicenseCounterType lct)
        {
            // Leaves the nine limits from MaxQuestionChoices to MaxRespondents; panel size, panel
            // respondents and upload file size are limits that are quoted separately.
            return lct.IsLimit() && lct != LicenseCounterType.MaxPanelSize && lct != LicenseCounterType.MaxPanelRespondents && lct != LicenseCounterType.MaxUploadFileSize;
        }
        /// <summary>
        /// Gets the License Counter Category Type of the License Counter Type
        /// </summary>
        public static LicenseCounterCategoryType GetCategory(this LicenseCounterType lct)
        {
            // Members without a case keep Unknown; of the current members only MaxPanelRespondents
            // does so.
            LicenseCounterCategoryType ret = LicenseCounterCategoryType.Unknown;
            switch (lct)
            {
                case LicenseCounterType.TotalSurveys:
                case LicenseCounterType.ActiveSurveys:
                case LicenseCounterType.CompletedSurveys:
                    ret = LicenseCounterCategoryType.AllSurveys;
                    break;
                case LicenseCounterType.ConcurrentRespondents:
                case LicenseCounterType.Responses:
                    ret = LicenseCounterCategoryType.OnlineSurveys;
                    break;
                case LicenseCounterType.MobileOfflineResponses:
                    ret = LicenseCounterCategoryType.OfflineSurveys;
                    break;
                case LicenseCounterType.MaxQuestions:
                case LicenseCounterType.MaxQuestionVariables:
                case LicenseCounterType.MaxQuestionChoices:
                case LicenseCounterType.MaxQuestionActions:
                    ret = LicenseCounterCategoryType.SurveyObjects;
                    break;
                case LicenseCounterType.Users:
                    ret = LicenseCounterCategoryType.Users;
                    break;
                case LicenseCounterType.FileStorageSpace:
                // MaxUploadFileSize is a limit but shares the FileStorage category with the
                // FileStorageSpace counter.
                case LicenseCounterType.MaxUploadFileSize:
                    ret = LicenseCounterCategoryType.FileStorage;
                    break;
                case LicenseCounterType.EmailInvitations:
                    ret = LicenseCounterCategoryType.Distributions;
                    break;
                case LicenseCounterType.MaxStrata:
                case LicenseCounterType.MaxCaseGenerator:
                case LicenseCounterType.MaxRespondents:
                    ret = LicenseCounterCategoryType.SampleAndQuotas;
                    break;
                case LicenseCounterType.MaxSimulatedRespondents:
                case LicenseCounterType.MaxSimulations:
                    ret = LicenseCounterCategoryType.Simulation;
                    break;
                case LicenseCounterType.Panels:
                // Groups the Panels counter with the MaxPanelSize limit, so one category can hold
                // both kinds.
                case LicenseCounterType.MaxPanelSize:
                    ret = LicenseCounterCategoryType.Panels;
                    break;
                case LicenseCounterType.AutoTranslation:
                    ret = LicenseCounterCategoryType.AutoTranslation;
                    break;
                case LicenseCounterType.SentimentAnalysis:
                    ret = LicenseCounterCategoryType.SentimentAnalysis;
                    break;
                case LicenseCounterType.TextHighlight:
                    ret = LicenseCounterCategoryType.TextHighlight;
                    break;
                case LicenseCounterType.ImageHeatMap:
                    ret = LicenseCounterCategoryType.ImageHeatMap;
                    break;
            }

            return ret;
        }
    }
}
