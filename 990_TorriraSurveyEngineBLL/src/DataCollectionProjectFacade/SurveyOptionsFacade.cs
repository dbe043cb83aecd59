/*
 * Merges a project's stored settings object with a set of survey option values into one
 * ISurveySettingsAndOptions view. The constructor keeps the project and settings, then
 * LoadSettings copies each option value into this object's own properties. The last step builds
 * the TerminationFacade and passes this object to it, so that facade reads the option values
 * already loaded. The project-setting members pass reads and writes through to the wrapped
 * settings object. The two Get*Value methods choose between a redirect URL and a localized project
 * message, then apply recall handling to the text.
 */
using System;
using Evsano.API;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Settings;
using Evsano.API.SurveyEngine;
using Evsano.API.Enums;
using Torrira.Diagnostic;
using Evsano.API.Entities;

namespace Torrira.SurveyEngine.BLL.DataCollectionProjectFacade
{
    /// <summary>
    /// The options object is read only during construction and is not kept as a field, so later
    /// changes to it do not reach these properties.
    /// </summary>
    public class SurveyOptionsFacade : ISurveySettingsAndOptions
    {
        #region Constructor

        /// <summary>
        /// Used only to look up localized project messages for the termination and quota texts.
        /// </summary>
        private IProject project;
        /// <summary>
        /// Backing store for every ISurveyProjectSettings member below; it is read on each access
        /// and never cached here.
        /// </summary>
        private ISurveyProjectSettings settings;

        /// <summary>
        /// The settings field must be assigned before LoadSettings runs, because LoadSettings logs
        /// settings.Id and the TerminationFacade it creates reads settings through this object.
        /// </summary>
        public SurveyOptionsFacade(IProject project, ISurveyProjectSettings settings, ISurveyOptions surveyOptions, IProjectInfoSource projectDataSource)
        {
            this.project = project;
            this.settings = settings;
            LoadSettings(project, surveyOptions, projectDataSource);
        }
        #endregion

        #region Private Methods

        private void LoadSettings(IProject project, ISurveyOptions surveyOptions, IProjectInfoSource projectDataSource)
        {
            Logger.Debug("Loading project settings (ID:{0})", settings.Id);
           
            // A missing start question gives 0.
            StartQuestionId = (surveyOptions.StartQuestion != null) ? surveyOptions.StartQuestion.Id : 0;
            Language = surveyOptions.DefaultLanguage;
            // Both resume ids keep their default of 0 when the question is null or has id 0, so 0
            // means "no resume question" in either case.
            if (surveyOptions.ResumeCompletedQuestion != null && surveyOptions.ResumeCompletedQuestion.Id != 0)
                ResumeQuestionCompletedId = surveyOptions.ResumeCompletedQuestion.Id;
            if (surveyOptions.ResumeNotCompletedQuestion != null && surveyOptions.ResumeNotCompletedQuestion.Id != 0)
                ResumeQuestionNotCompletedId = surveyOptions.ResumeNotCompletedQuestion.Id;
            // Starts from All, and each disable option subtracts that device type's value. Both
            // options can apply, which leaves All without SmartPhone and without Tablet.
            SupportedDeviceTypes = DeviceTypeSupport.All;
            if (surveyOptions.DisableSmartPhoneMobileSupport)
                SupportedDeviceTypes = SupportedDeviceTypes - (short)DeviceTypeSupport.SmartPhone;
            if (surveyOptions.DisableTabletMobileSupport)
                SupportedDeviceTypes = SupportedDeviceTypes - (short)DeviceTypeSupport.Tablet;
            // Unlike the device support value, grid options start at Normal and gain disable flags
            // with OR, so both disable flags can be set together.
            GridRenderingOptions = Evsano.API.Settings.GridRenderingOptions.Normal;
            if (surveyOptions.DisableSmartPhoneGridMobileRendering)
                GridRenderingOptions |= Evsano.API.Settings.GridRenderingOptions.DisableSmartPhone;
            if (surveyOptions.DisableTabletGridMobileRendering)
                GridRenderingOptions |= Evsano.API.Settings.GridRenderingOptions.DisableTablet;
            // The stored integer codes are cast straight to the enum types, so the numbering of
            // those stored codes must match the enums.
            UnknownDeviceHandling = (TerminationActions)surveyOptions.UnknownDeviceHandlingType;
            UnsupportedDeviceHandling = (TerminationActions)surveyOptions.UnsupportedDeviceHandlingType;
            MobileDeviceHandling = (TerminationActions)surveyOptions.MobileDeviceHandlingType;
            TabletDeviceHandling = (TerminationActions)surveyOptions.TabletDeviceHandlingType;
            // TerminationFacade uses these URLs only when the matching handling value above is
            // RedirectToUrl.
            UnknownDeviceRedirectURL = surveyOptions.UnknownDeviceRedirectURL;
            UnsupportedDeviceRedirectURL = surveyOptions.UnsupportedDeviceRedirectURL;
            MobileDeviceRedirectURL = surveyOptions.MobileDeviceRedirectURL;
            TabletDeviceRedirectURL = surveyOptions.TabletDeviceRedirectURL;
            CollectRespondentGeoLocation = surveyOptions.CollectRespondentGeoLocation;
            ExecuteAdvancedActionsOnResume = surveyOptions.ExecuteAdvancedActionsOnResume;
            Points = surveyOptions.Points;
            // Cast the same way as the device handling codes.
            QuitButtonAction = (QuitButtonActions)surveyOptions.QuitButtonType;
            // Stays 0 when there is no branch target.
            if (surveyOptions.QuitButtonBranchToQuestion != null && surveyOptions.QuitButtonBranchToQuestion.Id != 0)
                QuitButtonBranchToQuestionId = surveyOptions.QuitButtonBranchToQuestion.Id;
            AutoSynchronizePanelData = surveyOptions.AutoSynchronizePanelData;
            AutoSynchronizePanelDataExclusionFilter = surveyOptions.AutoSynchronizePanelDataExclusionFilter;
            CleanCallingQuestionOnPreloadBranching = surveyOptions.CleanCallingQuestionOnPreloadBranching;
            SAMLAttributeName = surveyOptions.SAMLAttribute;
            SaveRespondentQuestionsDisplayOrder = surveyOptions.SaveRespondentQuestionsDisplayOrder;
            SaveRespondentRandomizationPosition = surveyOptions.SaveRespondentRandomizationPosition;
            DefaultViewedUnansweredQuestionCode = surveyOptions.DefaultViewedUnansweredQuestionCode;
            SurveyAutoAdvanceMode = (SurveyAutoAdvanceModes)surveyOptions.SurveyAutoAdvanceMode;
            // A null list gives a null array, not an empty one. The text is split on commas only,
            // with no trimming, so "a, b" yields "a" and " b".
            ViewResponsesExcludedVariableNames = surveyOptions.ViewResponsesExcludedVariables?.Split(',');
            // This must stay the last step. The facade receives this object, and its device
            // handling reads the values assigned above.
            Termination = new TerminationFacade(project, this, surveyOptions, projectDataSource);
        }
        #endregion

        #region ISurveyOptions Members
        public string SAMLAttributeName { get; private set; }

        /// <summary>
        /// Both conditions are required. SurveyAccessMode is read live from the settings object, so
        /// changing it through its setter changes this result.
        /// </summary>
        public bool IsSAMLAuthentication
        {
            get { return SurveyAccessMode == SurveyAccessModes.OpenAccess && !string.IsNullOrEmpty(SAMLAttributeName); }
        }

        public int StartQuestionId { get; private set; }

        public TerminationActions UnknownDeviceHandling { get; private set; }

        public TerminationActions UnsupportedDeviceHandling { get; private set; }

        public TerminationActions MobileDeviceHandling { get; private set; }

        public TerminationActions TabletDeviceHandling { get; private set; }

        public string UnknownDeviceRedirectURL { get; private set; }

        public string UnsupportedDeviceRedirectURL { get; private set; }

        public string MobileDeviceRedirectURL { get; private set; }

        public string TabletDeviceRedirectURL { get; private set; }

        public DeviceTypeSupport SupportedDeviceTypes { get; private set; }

        public Evsano.API.Settings.GridRenderingOptions GridRenderingOptions { get; private set; }

        public int ResumeQuestionCompletedId { get; private set; }

        public int ResumeQuestionNotCompletedId { get; private set; }

        public bool CollectRespondentGeoLocation { get; private set; }

        /// <summary>
        /// Initially the options' default language. Unlike most option values, it stays writable
        /// after construction.
        /// </summary>
        public virtual string Language { get; set; }

        public bool ExecuteAdvancedActionsOnResume { get; set; }

        public int? Points { get; set; }

        public bool AutoSynchronizePanelData { get; set; }

        public string AutoSynchronizePanelDataExclusionFilter { get; set; }

        public QuitButtonActions QuitButtonAction { get; private set; }

        public int QuitButtonBranchToQuestionId { get; private set; }

        public bool CleanCallingQuestionOnPreloadBranching { get; private set; }

        public ITerminationFacade Termination { get; private set; }

        public bool SaveRespondentQuestionsDisplayOrder { get; private set; }

        public bool SaveRespondentRandomizationPosition { get; private set; }

        public SurveyAutoAdvanceModes SurveyAutoAdvanceMode { get; private set; }

        public string[] ViewResponsesExcludedVariableNames { get; private set; }

        public string DefaultViewedUnansweredQuestionCode { get; set; }

        #endregion

        #region ISurveyProjectSettings Members

        /// <summary>
        /// These members are thin pass-throughs. Each read goes to the settings object passed to
        /// the constructor.
        /// </summary>
        public virtual int Id
        {
            get
            {
                return settings.Id;
            }
        }

        public int Version
        {
            get
            {
                return settings.Version;
            }
        }

        public int ClientId
        {
            get
            {
                return settings.ClientId;
            }
        }

        public virtual string Name
        {
            get
            {
                return settings.Name;
            }
        }

        public virtual string Description
        {
            get
            {
                return settings.Description;
            }
        }

        public ProjectMode Mode
        {
            get
            {
                return settings.Mode;
            }
        }

        /// <summary>
        /// Setters write into the wrapped settings object, so the change is visible to every other
        /// holder of that object.
        /// </summary>
        public bool AllowLowerCaseInOpenEnds
        {
            get
            {
                return settings.AllowLowerCaseInOpenEnds;
            }
            set
            {
                settings.AllowLowerCaseInOpenEnds = value;
            }
        }

        public bool DisableBackwardBranching
        {
            get
            {
                return settings.DisableBackwardBranching;
            }
            set
            {
                settings.DisableBackwardBranching = value;
            }
        }

        /// <summary>
        /// TerminationFacade uses this value as the fallback redirect URL, so setting it here
        /// changes where redirects go when a disposition has no URL of its own.
        /// </summary>
        public string TerminationUrl
        {
            get
            {
                return settings.TerminationUrl;
            }
            set
            {
                settings.TerminationUrl = value;
            }
        }

        /// <summary>
        /// Writing this also changes IsSAMLAuthentication.
        /// </summary>
        public Evsano.API.Settings.SurveyAccessModes SurveyAccessMode
        {
            get
            {
                return settings.SurveyAccessMode;
            }
            set
            {
                settings.SurveyAccessMode = value;
            }
        }

        public string QuotaMetOrCloseRedirectUrl
        {
            get
            {
                return settings.QuotaMetOrCloseRedirectUrl;
            }
        }

        public virtual TerminationActions TerminationAction
        {
            get
            {
                return settings.TerminationAction;
            }
        }

        public Evsano.API.Settings.QuotaMetOrCloseActions QuotaMetOrCloseAction
        {
            get
            {
                return settings.QuotaMetOrCloseAction;
            }
        }

        public DateTime? SurveyStartDate
        {
            get
            {
                return settings.SurveyStartDate;
            }
        }

        public DateTime? SurveyEndDate
        {
            get
            {
                return settings.SurveyEndDate;
            }
        }

        public string SurveyPassword
        {
            get
            {
                return settings.SurveyPassword;
            }
        }

        public int MaxActiveSessions
        {
            get
            {
                return settings.MaxActiveSessions;
            }
        }

        public string SurveyLoginPageUrl
        {
            get
            {
                return settings.SurveyLoginPageUrl;
            }
        }

        public int SessionTimeout
        {
            get
            {
                return settings.SessionTimeout;
            }
        }

        public bool AutomaticDataCleaning
        {
            get
            {
                return settings.AutomaticDataCleaning;
            }
            set
            {
                settings.AutomaticDataCleaning = value;
            }
        }

        public AllowSaveNContinueOptions AllowSaveNContinue
        {
            get
            {
                return settings.AllowSaveNContinue;
            }
        }

        public bool AllowBackwardJumps
        {
            get
            {
                return settings.AllowBackwardJumps;
            }
            set
            {
                settings.AllowBackwardJumps = value;
            }
        }

        public string AutoGeneratePinMask
        {
            get
            {
                return settings.AutoGeneratePinMask;
            }
        }

        public bool InputRequired
        {
            get
            {
                return settings.InputRequired;
            }
        }

        public bool PreventSurveyIndexing
        {
            get
            {
                return settings.PreventSurveyIndexing;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return settings.IsCompleted;
            }
            set
            {
                settings.IsCompleted = value;
            }
        }

        public bool IsCAPI
        {
            get
            {
                return settings.IsCAPI;
            }
            set
            {
                settings.IsCAPI = value;
            }
        }

        public TerminationActions InactiveSurveyAction
        {
            get
            {
                return settings.InactiveSurveyAction;
            }
        }

        public string InactiveSurveyUrl
        {
            get
            {
                return settings.InactiveSurveyUrl;
            }
            set
            {
                settings.InactiveSurveyUrl = value;
            }
        }

        public SurveyReaccessActions SurveyReaccessAction
        {
            get
            {
                return settings.SurveyReaccessAction;
            }
        }

        public string SurveyReaccessUrl
        {
            get
            {
                return settings.SurveyReaccessUrl;
            }
            set
            {
                settings.SurveyReaccessUrl = value;
            }
        }

        #endregion

        #region ISurveyProjectSettings Members

        /// <summary>
        /// The localized text lookups come straight from the settings object and do not apply
        /// recall handling, unlike the Get*Value methods below.
        /// </summary>
        public string GetSurveyTitle(string language)
        {
            return settings.GetSurveyTitle(language);
        }

        public string GetTerminationMessage(string language)
        {
            return settings.GetTerminationMessage(language);
        }

        public string GetInactiveSurveyMessage(string language)
        {
            return settings.GetInactiveSurveyMessage(language);
        }

        public string GetSurveyReaccessMessage(string language)
        {
            return settings.GetSurveyReaccessMessage(language);
        }

        #endregion
        /// <summary>
        /// A redirect action returns TerminationUrl with recalls wiped. Any other action returns
        /// the project's termination message for the given language with recalls evaluated. A null
        /// or empty message is returned unchanged, without evaluation.
        /// </summary>
        public virtual string GetTerminationValue(string language)
        {
            // A new evaluator is created on each call, so no state carries over between calls.
            RecallEvaluator recallEvaluator = new RecallEvaluator();
            string val = string.Empty;
            if (TerminationAction == TerminationActions.RedirectToUrl)
                val = recallEvaluator.TransformRecalls(TerminationUrl, RecallMode.Wipe);
            else
            {
                val = project.Messages.GetMessage(language, MessageCodeType.TerminationMessage);
                if (!string.IsNullOrEmpty(val))
                    val = recallEvaluator.TransformRecalls(val, RecallMode.Evaluate);
            }
            return val;
        }

        /// <summary>
        /// Mirrors GetTerminationValue for the quota-met or closed case. The difference is that the
        /// message goes to TransformRecalls even when it is empty.
        /// </summary>
        public virtual string GetQuotaMetOrClosedValue(string language)
        {
            RecallEvaluator recallEvaluator = new RecallEvaluator();
            if (QuotaMetOrCloseAction == QuotaMetOrCloseActions.RedirectToUrl)
                return recallEvaluator.TransformRecalls(QuotaMetOrCloseRedirectUrl, RecallMode.Wipe);
            else
                return recallEvaluator.TransformRecalls(project.Messages.GetMessage(language, MessageCodeType.QuotaMetClosedMessage), RecallMode.Evaluate);
        }
    }
}
