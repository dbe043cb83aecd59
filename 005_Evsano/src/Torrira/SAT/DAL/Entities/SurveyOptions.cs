/*
 * Holds one questionnaire version's survey settings as a serializable entity and keeps its object
 * links and key values in step. Each link to a Question is stored twice, as a navigation field and
 * as an Id/Version key pair. Assigning the navigation copies its keys through the Fixup methods,
 * and assigning a key that disagrees with the loaded navigation detaches it; _settingFK tells the
 * fixups that a key write is under way. CreateCopy, GenerateChildMapping and ReplaceReferences
 * make deep copies from an original-to-copy dictionary. The remaining methods edit shortcuts,
 * clear question links and parse the PII variable list.
 */
namespace Torrira.SAT.DAL.Entities
{
    using IUnitOfWork = Evsano.API.SAT.IUnitOfWork;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Collections.Specialized;
    using Evsano.API.SAT;
    using Evsano.API.Entities;
    using Evsano.API.Enums;
    using Evsano.API.Settings;
    using Evsano.Model;

    /// <summary>
    /// Data contracts are opt-in: only members marked DataMember are serialized. The questionnaire
    /// and question navigations are not marked, so a deserialized instance keeps only their key
    /// values, while the two child collections travel with it.
    /// </summary>
    [DataContract]
    public class SurveyOptions : ISurveyOptions, IEntity
    {
        #region Primitive Properties

        /// <summary>
        /// Key shared with the owning questionnaire version. It is serialized through this field,
        /// while the Id property wraps it with the detach logic.
        /// </summary>
        [DataMember]
        private Int32 _id;

        [DataMember]
        private Int32 _version;

        [DataMember]
        private Boolean _displayErrorAsPopUps;

        [DataMember]
        private Boolean _disableSmartPhoneMobileSupport;

        [DataMember]
        private Boolean _disableTabletMobileSupport;

        [DataMember]
        private Boolean _disableTabletGridMobileRendering;

        [DataMember]
        private Boolean _disableSmartPhoneGridMobileRendering;

        /// <summary>
        /// Stored as a raw byte with no range check; this class does not interpret the value.
        /// </summary>
        [DataMember]
        private Byte _unknownDeviceHandlingType;

        [DataMember]
        private Byte _unsupportedDeviceHandlingType;

        [DataMember]
        private Boolean _collectRespondentGeoLocation;

        /// <summary>
        /// Instances built by the constructor start with true. DataContractSerializer creates
        /// objects without running field initializers, so a deserialized instance gets this value
        /// only from the data, or false if the member is absent.
        /// </summary>
        [DataMember]
        private Boolean _executeAdvancedActionsOnResume = true;

        [DataMember]
        private Byte _quitButtonType;

        [DataMember]
        private Boolean _autoSynchronizePanelData;

        [DataMember]
        private Byte _responseChangeTrackingMode;

        [DataMember]
        private Boolean _cleanCallingQuestionOnPreloadBranching;

        /// <summary>
        /// Defaults to true in the same way, with the same serializer behaviour on deserialization.
        /// </summary>
        [DataMember]
        private Boolean _allowCaseCreationOnMobileDevices = true;

        [DataMember]
        private Boolean _saveRespondentQuestionsDisplayOrder;

        [DataMember]
        private Boolean _saveRespondentRandomizationPosition;

        [DataMember]
        private Byte _surveyAutoAdvanceMode;

        /// <summary>
        /// Each question link is a nullable Id here plus a nullable Version further down. Both null
        /// means no link, and the Fixup methods keep them equal to the loaded Question's Id and
        /// Version.
        /// </summary>
        [DataMember]
        private Nullable<Int32> _completionQuestionId;

        [DataMember]
        private Nullable<Int32> _resumeCompletedQuestionId;

        [DataMember]
        private Nullable<Int32> _resumeNotCompletedQuestionId;

        [DataMember]
        private Nullable<Int32> _progressionStartQuestionId;

        [DataMember]
        private Nullable<Int32> _progressionEndQuestionId;

        [DataMember]
        private Nullable<Int32> _startQuestionId;

        [DataMember]
        private Nullable<Int32> _quitButtonBranchToQuestionId;

        /// <summary>
        /// Version halves of the seven question keys, each paired with one of the Id fields above.
        /// </summary>
        [DataMember]
        private Nullable<Int32> _completionQuestionVersion;

        [DataMember]
        private Nullable<Int32> _startQuestionVersion;

        [DataMember]
        private Nullable<Int32> _resumeCompletedQuestionVersion;

        [DataMember]
        private Nullable<Int32> _resumeNotCompletedQuestionVersion;

        [DataMember]
        private Nullable<Int32> _progressionStartQuestionVersion;

        [DataMember]
        private Nullable<Int32> _progressionEndQuestionVersion;

        [DataMember]
        private Nullable<Int32> _quitButtonBranchToQuestionVersion;

        #endregion

        #region Associations

        /// <summary>
        /// Not a DataMember, so a deserialized instance has no questionnaire object and only Id and
        /// Version identify it.
        /// </summary>
        private QuestionnaireVersion _questionnaire;

        /// <summary>
        /// Serialized. It stays null until the first read through Shortcuts, which then creates a
        /// FixupCollection.
        /// </summary>
        [DataMember]
        private ICollection<Shortcut> _shortcuts;

        [DataMember]
        private ICollection<BlocksRandomization> _blocksRandomizations;

        /// <summary>
        /// Loaded question objects for the seven links. None are serialized, so after
        /// deserialization only the Id/Version fields remain.
        /// </summary>
        private Question _completionQuestion;
        private Question _startQuestion;
        private Question _resumeCompletedQuestion;
        private Question _resumeNotCompletedQuestion;
        private Question _progressionStartQuestion;
        private Question _progressionEndQuestion;
        private Question _quitButtonBranchToQuestion;

        #endregion


        /// <summary>
        /// True only while a key setter is running. The question Fixup methods read it so they do
        /// not null a key that the setter is about to store.
        /// </summary>
        private bool _settingFK = false;

        /// <summary>
        /// Navigations and collections start null; the collection getters create their
        /// FixupCollections on demand.
        /// </summary>
        public SurveyOptions()
        {
        }

        #region Primitive Properties

        /// <summary>
        /// Primary key, kept equal to the attached questionnaire's Id. Assigning the value it
        /// already has returns without touching the questionnaire.
        /// </summary>
        public virtual int Id
        {
            get
            {
                return this._id;
            }
            set
            {
                // The finally block resets _settingFK even if detaching the questionnaire throws,
                // so the question fixups never see the flag stuck at true.
                try
                {
                    this._settingFK = true;
                    if (this._id != value)
                    {
                        // A loaded questionnaire whose Id disagrees is detached through the
                        // Questionnaire setter, which also clears that questionnaire's
                        // SurveyOption if it points here. Example: with Questionnaire.Id 7,
                        // setting Id to 8 leaves Questionnaire null and Id 8.
                        if (this.Questionnaire != null && this.Questionnaire.Id != value)
                        {
                            this.Questionnaire = null;
                        }
                        this._id = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Second half of the key shared with the questionnaire. A questionnaire whose Version
        /// differs is detached as in Id; for example, Questionnaire.Version 2 with Version set to 3
        /// leaves Questionnaire null.
        /// </summary>
        public virtual int Version
        {
            get
            {
                return this._version;
            }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._version != value)
                    {
                        if (this.Questionnaire != null && this.Questionnaire.Version != value)
                        {
                            this.Questionnaire = null;
                        }
                        this._version = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Auto-properties have no explicit field, so DataMember goes on the property itself.
        /// </summary>
        [DataMember]
        public virtual bool AutomaticCleaning { get; set; }

        [DataMember]
        public virtual bool AutoSubmitAnwers { get; set; }

        [DataMember]
        public virtual bool InputRequired { get; set; }

        /// <summary>
        /// Raw storage for PageOptions, which casts it to and from SurveyPageBreakOptions. Being
        /// internal, code outside this assembly sees only the enum form.
        /// </summary>
        [DataMember]
        internal virtual byte PageOptionType { get; set; }

        /// <summary>
        /// Internal raw byte; CreateCopy carries it over like the other settings.
        /// </summary>
        [DataMember]
        internal virtual byte SurveyTerminationOptionType { get; set; }

        [DataMember]
        public virtual string SurveyTerminationValue { get; set; }

        [DataMember]
        public virtual string DefaultLanguage { get; set; }

        /// <summary>
        /// Properties with explicit fields carry DataMember on the field instead, so the serializer
        /// reads and writes the field and never runs these accessors.
        /// </summary>
        public virtual bool DisplayErrorAsPopUps
        {
            get { return this._displayErrorAsPopUps; }
            set { this._displayErrorAsPopUps = value; }
        }

        [DataMember]
        public virtual Nullable<int> LastModifiedBy { get; set; }

        [DataMember]
        public virtual Nullable<System.DateTime> LastModificationDate { get; set; }

        public virtual Boolean DisableSmartPhoneMobileSupport
        {
            get { return this._disableSmartPhoneMobileSupport; }
            set { this._disableSmartPhoneMobileSupport = value; }
        }

        public virtual Boolean DisableTabletMobileSupport
        {
            get { return this._disableTabletMobileSupport; }
            set { this._disableTabletMobileSupport = value; }
        }

        public virtual Boolean DisableTabletGridMobileRendering
        {
            get { return this._disableTabletGridMobileRendering; }
            set { this._disableTabletGridMobileRendering = value; }
        }

        public virtual Boolean DisableSmartPhoneGridMobileRendering
        {
            get { return this._disableSmartPhoneGridMobileRendering; }
            set { this._disableSmartPhoneGridMobileRendering = value; }
        }

        /// <summary>
        /// Plain pass-through to the byte field, with no validation of the value.
        /// </summary>
        public virtual Byte UnknownDeviceHandlingType
        {
            get { return this._unknownDeviceHandlingType; }
            set { this._unknownDeviceHandlingType = value; }
        }

        public virtual Byte UnsupportedDeviceHandlingType
        {
            get { return this._unsupportedDeviceHandlingType; }
            set { this._unsupportedDeviceHandlingType = value; }
        }

        [DataMember]
        public virtual String UnknownDeviceRedirectURL { get; set; }

        [DataMember]
        public virtual String UnsupportedDeviceRedirectURL { get; set; }

        public virtual Boolean CollectRespondentGeoLocation
        {
            get { return this._collectRespondentGeoLocation; }
            set { this._collectRespondentGeoLocation = value; }
        }

        [DataMember]
        public virtual Byte MobileDeviceHandlingType { get; set; }

        [DataMember]
        public virtual Byte TabletDeviceHandlingType { get; set; }

        [DataMember]
        public virtual String MobileDeviceRedirectURL { get; set; }

        [DataMember]
        public virtual String TabletDeviceRedirectURL { get; set; }

        public virtual Boolean ExecuteAdvancedActionsOnResume
        {
            get { return this._executeAdvancedActionsOnResume; }
            set { this._executeAdvancedActionsOnResume = value; }
        }

        /// <summary>
        /// Nullable, so "no points" is distinct from zero.
        /// </summary>
        [DataMember]
        public virtual Int32? Points { get; set; }

        public virtual Byte QuitButtonType
        {
            get { return this._quitButtonType; }
            set { this._quitButtonType = value; }
        }

        public virtual Boolean AutoSynchronizePanelData
        {
            get { return this._autoSynchronizePanelData; }
            set { this._autoSynchronizePanelData = value; }
        }

        /// <summary>
        /// Kept as an unparsed string; nothing in this class splits or checks it.
        /// </summary>
        [DataMember]
        public virtual String AutoSynchronizePanelDataExclusionFilter { get; set; }

        public virtual Byte ResponseChangeTrackingMode
        {
            get { return this._responseChangeTrackingMode; }
            set { this._responseChangeTrackingMode = value; }
        }

        [DataMember]
        public virtual String ResponseChangeTrackingVariables { get; set; }

        public virtual Boolean CleanCallingQuestionOnPreloadBranching
        {
            get { return this._cleanCallingQuestionOnPreloadBranching; }
            set { this._cleanCallingQuestionOnPreloadBranching = value; }
        }

        public virtual Boolean AllowCaseCreationOnMobileDevices
        {
            get { return this._allowCaseCreationOnMobileDevices; }
            set { this._allowCaseCreationOnMobileDevices = value; }
        }

        [DataMember]
        public virtual String SAMLAttribute { get; set; }

        [DataMember]
        public virtual String CompletedRedirectUrl { get; set; }

        [DataMember]
        public virtual String ScreenedOutRedirectUrl { get; set; }

        [DataMember]
        public virtual String InterruptedRedirectUrl { get; set; }

        [DataMember]
        public virtual String SurveyProviderVariableName { get; set; }

        public virtual Boolean SaveRespondentQuestionsDisplayOrder
        {
            get { return this._saveRespondentQuestionsDisplayOrder; }
            set { this._saveRespondentQuestionsDisplayOrder = value; }
        }

        public virtual Boolean SaveRespondentRandomizationPosition
        {
            get { return this._saveRespondentRandomizationPosition; }
            set { this._saveRespondentRandomizationPosition = value; }
        }

        /// <summary>
        /// Comma-separated list of variable names, parsed by GetPersonalInformationVariables.
        /// </summary>
        [DataMember]
        public virtual String PIIVariables { get; set; }

        public virtual Byte SurveyAutoAdvanceMode
        {
            get { return this._surveyAutoAdvanceMode; }
            set { this._surveyAutoAdvanceMode = value; }
        }

        [DataMember]
        public virtual String ViewResponsesExcludedVariables { get; set; }

        [DataMember]
        public virtual String OpenEndAnalysisVariables { get; set; }

        /// <summary>
        /// Key half of the completion-question link. On a change, a loaded CompletionQuestion with
        /// a different Id is dropped. Example: with question 42 loaded, setting 50 leaves
        /// CompletionQuestion null, CompletionQuestionId 50, and CompletionQuestionVersion
        /// unchanged.
        /// </summary>
        public virtual Nullable<int> CompletionQuestionId
        {
            get { return this._completionQuestionId; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._completionQuestionId != value)
                    {
                        if (this.CompletionQuestion != null &&
                            this.CompletionQuestion.Id != value)
                        {
                            // The field is cleared directly, then the fixup runs with skipKeys.
                            // Because the navigation is now null and skipKeys is true, the fixup
                            // rewrites neither key, and the new Id stored below stands.
                            var previousCompletionQuestion = this._completionQuestion;
                            this._completionQuestion = null;
                            FixupCompletionQuestion(previousCompletionQuestion, skipKeys: true);
                        }
                        this._completionQuestionId = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Same pattern as CompletionQuestionId, applied to the resume-completed link: a
        /// mismatching loaded question is dropped and the new Id is kept.
        /// </summary>
        public virtual Nullable<int> ResumeCompletedQuestionId
        {
            get { return this._resumeCompletedQuestionId; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._resumeCompletedQuestionId != value)
                    {
                        if (this.ResumeCompletedQuestion != null &&
                            this.ResumeCompletedQuestion.Id != value)
                        {
                            var previousResumeCompletedQuestion = this._resumeCompletedQuestion;
                            this._resumeCompletedQuestion = null;
                            FixupResumeCompletedQuestion(previousResumeCompletedQuestion, skipKeys: true);
                        }
                        this._resumeCompletedQuestionId = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Same pattern for the resume-not-completed link.
        /// </summary>
        public virtual Nullable<int> ResumeNotCompletedQuestionId
        {
            get { return this._resumeNotCompletedQuestionId; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._resumeNotCompletedQuestionId != value)
                    {
                        if (this.ResumeNotCompletedQuestion != null &&
                            this.ResumeNotCompletedQuestion.Id != value)
                        {
                            var previousResumeNotCompletedQuestion = this._resumeNotCompletedQuestion;
                            this._resumeNotCompletedQuestion = null;
                            FixupResumeNotCompletedQuestion(previousResumeNotCompletedQuestion, skipKeys: true);
                        }
                        this._resumeNotCompletedQuestionId = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Same pattern for the progression-start link.
        /// </summary>
        public virtual Nullable<int> ProgressionStartQuestionId
        {
            get { return this._progressionStartQuestionId; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._progressionStartQuestionId != value)
                    {
                        if (this.ProgressionStartQuestion != null &&
                            this.ProgressionStartQuestion.Id != value)
                        {
                            var previousProgressionStartQuestion = this._progressionStartQuestion;
                            this._progressionStartQuestion = null;
                            FixupProgressionStartQuestion(previousProgressionStartQuestion, skipKeys: true);
                        }
                        this._progressionStartQuestionId = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Same pattern for the progression-end link.
        /// </summary>
        public virtual Nullable<int> ProgressionEndQuestionId
        {
            get { return this._progressionEndQuestionId; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._progressionEndQuestionId != value)
                    {
                        if (this.ProgressionEndQuestion != null &&
                            this.ProgressionEndQuestion.Id != value)
                        {
                            var previousProgressionEndQuestion = this._progressionEndQuestion;
                            this._progressionEndQuestion = null;
                            FixupProgressionEndQuestion(previousProgressionEndQuestion, skipKeys: true);
                        }
                        this._progressionEndQuestionId = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Same pattern for the start-question link.
        /// </summary>
        public virtual Nullable<int> StartQuestionId
        {
            get { return this._startQuestionId; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._startQuestionId != value)
                    {
                        if (this.StartQuestion != null &&
                            this.StartQuestion.Id != value)
                        {
                            var previousStartQuestion = this._startQuestion;
                            this._startQuestion = null;
                            FixupStartQuestion(previousStartQuestion, skipKeys: true);
                        }
                        this._startQuestionId = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Same pattern for the quit-button branch target link.
        /// </summary>
        public virtual Nullable<int> QuitButtonBranchToQuestionId
        {
            get { return this._quitButtonBranchToQuestionId; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._quitButtonBranchToQuestionId != value)
                    {
                        if (this.QuitButtonBranchToQuestion != null &&
                            this.QuitButtonBranchToQuestion.Id != value)
                        {
                            var previousQuitButtonBranchToQuestion = this._quitButtonBranchToQuestion;
                            this._quitButtonBranchToQuestion = null;
                            FixupQuitButtonBranchToQuestion(previousQuitButtonBranchToQuestion, skipKeys: true);
                        }
                        this._quitButtonBranchToQuestionId = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Version half of the completion-question key, handled like CompletionQuestionId but
        /// compared with the loaded question's Version. A mismatch in either half alone is enough
        /// to drop the navigation, while the other key value is kept.
        /// </summary>
        public virtual Nullable<int> CompletionQuestionVersion
        {
            get { return this._completionQuestionVersion; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._completionQuestionVersion != value)
                    {
                        if (this.CompletionQuestion != null &&
                            this.CompletionQuestion.Version != value)
                        {
                            var previousCompletionQuestion = this._completionQuestion;
                            this._completionQuestion = null;
                            FixupCompletionQuestion(previousCompletionQuestion, skipKeys: true);
                        }
                        this._completionQuestionVersion = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Version half of the start-question key, with the same detach-on-mismatch rule.
        /// </summary>
        public virtual Nullable<int> StartQuestionVersion
        {
            get { return this._startQuestionVersion; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._startQuestionVersion != value)
                    {
                        if (this.StartQuestion != null &&
                            this.StartQuestion.Version != value)
                        {
                            var previousStartQuestion = this._startQuestion;
                            this._startQuestion = null;
                            FixupStartQuestion(previousStartQuestion, skipKeys: true);
                        }
                        this._startQuestionVersion = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Version half of the resume-completed key.
        /// </summary>
        public virtual Nullable<int> ResumeCompletedQuestionVersion
        {
            get { return this._resumeCompletedQuestionVersion; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._resumeCompletedQuestionVersion != value)
                    {
                        if (this.ResumeCompletedQuestion != null &&
                            this.ResumeCompletedQuestion.Version != value)
                        {
                            var previousResumeCompletedQuestion = this._resumeCompletedQuestion;
                            this._resumeCompletedQuestion = null;
                            FixupResumeCompletedQuestion(previousResumeCompletedQuestion, skipKeys: true);
                        }
                        this._resumeCompletedQuestionVersion = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Version half of the resume-not-completed key.
        /// </summary>
        public virtual Nullable<int> ResumeNotCompletedQuestionVersion
        {
            get { return this._resumeNotCompletedQuestionVersion; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._resumeNotCompletedQuestionVersion != value)
                    {
                        if (this.ResumeNotCompletedQuestion != null &&
                            this.ResumeNotCompletedQuestion.Version != value)
                        {
                            var previousResumeNotCompletedQuestion = this._resumeNotCompletedQuestion;
                            this._resumeNotCompletedQuestion = null;
                            FixupResumeNotCompletedQuestion(previousResumeNotCompletedQuestion, skipKeys: true);
                        }
                        this._resumeNotCompletedQuestionVersion = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Version half of the progression-start key.
        /// </summary>
        public virtual Nullable<int> ProgressionStartQuestionVersion
        {
            get { return this._progressionStartQuestionVersion; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._progressionStartQuestionVersion != value)
                    {
                        if (this.ProgressionStartQuestion != null &&
                            this.ProgressionStartQuestion.Version != value)
                        {
                            var previousProgressionStartQuestion = this._progressionStartQuestion;
                            this._progressionStartQuestion = null;
                            FixupProgressionStartQuestion(previousProgressionStartQuestion, skipKeys: true);
                        }
                        this._progressionStartQuestionVersion = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Version half of the progression-end key.
        /// </summary>
        public virtual Nullable<int> ProgressionEndQuestionVersion
        {
            get { return this._progressionEndQuestionVersion; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._progressionEndQuestionVersion != value)
                    {
                        if (this.ProgressionEndQuestion != null &&
                            this.ProgressionEndQuestion.Version != value)
                        {
                            var previousProgressionEndQuestion = this._progressionEndQuestion;
                            this._progressionEndQuestion = null;
                            FixupProgressionEndQuestion(previousProgressionEndQuestion, skipKeys: true);
                        }
                        this._progressionEndQuestionVersion = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        /// <summary>
        /// Version half of the quit-button branch key.
        /// </summary>
        public virtual Nullable<int> QuitButtonBranchToQuestionVersion
        {
            get { return this._quitButtonBranchToQuestionVersion; }
            set
            {
                try
                {
                    this._settingFK = true;
                    if (this._quitButtonBranchToQuestionVersion != value)
                    {
                        if (this.QuitButtonBranchToQuestion != null &&
                            this.QuitButtonBranchToQuestion.Version != value)
                        {
                            var previousQuitButtonBranchToQuestion = this._quitButtonBranchToQuestion;
                            this._quitButtonBranchToQuestion = null;
                            FixupQuitButtonBranchToQuestion(previousQuitButtonBranchToQuestion, skipKeys: true);
                        }
                        this._quitButtonBranchToQuestionVersion = value;
                    }
                }
                finally
                {
                    this._settingFK = false;
                }
            }
        }

        [DataMember]
        public virtual string DefaultViewedUnansweredQuestionCode { get; set; }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Comparison is by reference, so assigning the same instance again does nothing. A
        /// different instance, including null, runs FixupQuestionnaire with the previous one.
        /// </summary>
        public virtual QuestionnaireVersion Questionnaire
        {
            get
            {
                return this._questionnaire;
            }
            set
            {
                if (!ReferenceEquals(this._questionnaire, value))
                {
                    var previousValue = this._questionnaire;
                    this._questionnaire = value;
                    FixupQuestionnaire(previousValue);
                }
            }
        }

        /// <summary>
        /// Interface view of the questionnaire link. The setter casts, so an IQuestionnaireVersion
        /// of another concrete type throws InvalidCastException; null passes and detaches.
        /// </summary>
        IQuestionnaireVersion ISurveyOptions.Questionnaire {
            get { return this.Questionnaire; }
            set { this.Questionnaire = (QuestionnaireVersion)value; }
        }

        /// <summary>
        /// Interface view of Shortcuts. The setter needs an ICollection&lt;Shortcut&gt; or null,
        /// otherwise the cast throws InvalidCastException.
        /// </summary>
        IEnumerable<IShortcut> ISurveyOptions.Shortcuts
        {
            get
            {
                return Shortcuts;
            }
            set
            {
                this.Shortcuts = (ICollection<Shortcut>)value;
            }
        }

        public virtual ICollection<Shortcut> Shortcuts
        {
            get
            {
                // Creates an empty FixupCollection on first read and hooks FixupShortcuts, so
                // items added afterwards get their SurveyOption set. A null stored by the setter
                // is replaced the same way on the next read.
                if (_shortcuts == null)
                {
                    var newCollection = new FixupCollection<Shortcut>();
                    newCollection.CollectionChanged += FixupShortcuts;
                    _shortcuts = newCollection;
                }
                return _shortcuts;
            }
            set
            {
                // Moves the FixupShortcuts handler from the old collection to the new one. A
                // collection that is not a FixupCollection gets no handler, so adding to it sets
                // no back-references.
                if (_shortcuts != value)
                {
                    var previousValue = _shortcuts as FixupCollection<Shortcut>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupShortcuts;
                    }
                    _shortcuts = value;
                    var newValue = value as FixupCollection<Shortcut>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupShortcuts;
                    }
                }
            }
        }

        /// <summary>
        /// Interface view of BlocksRandomizations, with the same cast rule as Shortcuts.
        /// </summary>
        IEnumerable<IBlocksRandomization> ISurveyOptions.BlocksRandomizations
        {
            get
            {
                return BlocksRandomizations;
            }
            set
            {
                this.BlocksRandomizations = (ICollection<BlocksRandomization>)value;
            }
        }

        public virtual ICollection<BlocksRandomization> BlocksRandomizations
        {
            get
            {
                // Lazily creates a FixupCollection hooked to FixupBlocksRandomizations, as
                // Shortcuts does.
                if (_blocksRandomizations == null)
                {
                    var newCollection = new FixupCollection<BlocksRandomization>();
                    newCollection.CollectionChanged += FixupBlocksRandomizations;
                    _blocksRandomizations = newCollection;
                }
                return _blocksRandomizations;
            }
            set
            {
                // Swaps the handler between collections; only FixupCollection instances receive
                // it.
                if (_blocksRandomizations != value)
                {
                    var previousValue = _blocksRandomizations as FixupCollection<BlocksRandomization>;
                    if (previousValue != null)
                    {
                        previousValue.CollectionChanged -= FixupBlocksRandomizations;
                    }
                    _blocksRandomizations = value;
                    var newValue = value as FixupCollection<BlocksRandomization>;
                    if (newValue != null)
                    {
                        newValue.CollectionChanged += FixupBlocksRandomizations;
                    }
                }
            }
        }

        /// <summary>
        /// Assigning a different instance runs FixupCompletionQuestion, which copies the question's
        /// keys. Example: assigning a question with Id 42 and Version 3 sets CompletionQuestionId
        /// 42 and CompletionQuestionVersion 3; assigning null clears both.
        /// </summary>
        public virtual Question CompletionQuestion
        {
            get
            {
                return this._completionQuestion;
            }
            set
            {
                if (!ReferenceEquals(this._completionQuestion, value))
                {
                    var previousValue = this._completionQuestion;
                    this._completionQuestion = value;
                    FixupCompletionQuestion(previousValue);
                }
            }
        }

        /// <summary>
        /// Interface view. The setter's cast throws InvalidCastException for an IQuestion that is
        /// not a Question.
        /// </summary>
        IQuestion ISurveyOptions.CompletionQuestion {
            get { return this.CompletionQuestion; }
            set { this.CompletionQuestion = (Question)value; }
        }

        /// <summary>
        /// Assigning copies the start question's Id and Version into StartQuestionId and
        /// StartQuestionVersion; null clears both.
        /// </summary>
        public virtual Question StartQuestion
        {
            get
            {
                return this._startQuestion;
            }
            set
            {
                if (!ReferenceEquals(this._startQuestion, value))
                {
                    var previousValue = this._startQuestion;
                    this._startQuestion = value;
                    FixupStartQuestion(previousValue);
                }
            }
        }

        /// <summary>
        /// Same cast rule as the completion-question interface property.
        /// </summary>
        IQuestion ISurveyOptions.StartQuestion {
            get { return this.StartQuestion; }
            set { this.StartQuestion = (Question)value; }
        }

        /// <summary>
        /// Assigning copies the question's keys into the resume-completed Id/Version pair; null
        /// clears them.
        /// </summary>
        public virtual Question ResumeCompletedQuestion
        {
            get
            {
                return this._resumeCompletedQuestion;
            }
            set
            {
                if (!ReferenceEquals(this._resumeCompletedQuestion, value))
                {
                    var previousValue = this._resumeCompletedQuestion;
                    this._resumeCompletedQuestion = value;
                    FixupResumeCompletedQuestion(previousValue);
                }
            }
        }

        IQuestion ISurveyOptions.ResumeCompletedQuestion {
            get { return this.ResumeCompletedQuestion; }
            set { this.ResumeCompletedQuestion = (Question)value; }
        }

        /// <summary>
        /// Assigning copies the question's keys into the resume-not-completed pair; null clears
        /// them.
        /// </summary>
        public virtual Question ResumeNotCompletedQuestion
        {
            get
            {
                return this._resumeNotCompletedQuestion;
            }
            set
            {
                if (!ReferenceEquals(this._resumeNotCompletedQuestion, value))
                {
                    var previousValue = this._resumeNotCompletedQuestion;
                    this._resumeNotCompletedQuestion = value;
                    FixupResumeNotCompletedQuestion(previousValue);
                }
            }
        }

        IQuestion ISurveyOptions.ResumeNotCompletedQuestion {
            get { return this.ResumeNotCompletedQuestion; }
            set { this.ResumeNotCompletedQuestion = (Question)value; }
        }

        /// <summary>
        /// Assigning copies the question's keys into the progression-start pair; null clears them.
        /// </summary>
        public virtual Question ProgressionStartQuestion
        {
            get
            {
                return this._progressionStartQuestion;
            }
            set
            {
                if (!ReferenceEquals(this._progressionStartQuestion, value))
                {
                    var previousValue = this._progressionStartQuestion;
                    this._progressionStartQuestion = value;
                    FixupProgressionStartQuestion(previousValue);
                }
            }
        }

        IQuestion ISurveyOptions.ProgressionStartQuestion {
            get { return this.ProgressionStartQuestion; }
            set { this.ProgressionStartQuestion = (Question)value; }
        }

        /// <summary>
        /// Assigning copies the question's keys into the progression-end pair; null clears them.
        /// </summary>
        public virtual Question ProgressionEndQuestion
        {
            get
            {
                return this._progressionEndQuestion;
            }
            set
            {
                if (!ReferenceEquals(this._progressionEndQuestion, value))
                {
                    var previousValue = this._progressionEndQuestion;
                    this._progressionEndQuestion = value;
                    FixupProgressionEndQuestion(previousValue);
                }
            }
        }

        IQuestion ISurveyOptions.ProgressionEndQuestion {
            get { return this.ProgressionEndQuestion; }
            set { this.ProgressionEndQuestion = (Question)value; }
        }

        /// <summary>
        /// Assigning copies the question's keys into the quit-button branch pair; null clears them.
        /// </summary>
        public virtual Question QuitButtonBranchToQuestion
        {
            get
            {
                return this._quitButtonBranchToQuestion;
            }
            set
            {
                if (!ReferenceEquals(this._quitButtonBranchToQuestion, value))
                {
                    var previousValue = this._quitButtonBranchToQuestion;
                    this._quitButtonBranchToQuestion = value;
                    FixupQuitButtonBranchToQuestion(previousValue);
                }
            }
        }

        IQuestion ISurveyOptions.QuitButtonBranchToQuestion {
            get { return this.QuitButtonBranchToQuestion; }
            set { this.QuitButtonBranchToQuestion = (Question)value; }
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps the one-to-one link consistent on both sides. The old questionnaire loses its
        /// SurveyOption only if it still points here, the new one is pointed at this instance, and
        /// Id and Version are copied from it.
        /// </summary>
        private void FixupQuestionnaire(QuestionnaireVersion previousValue)
        {
            if (previousValue != null && ReferenceEquals(previousValue.SurveyOption, this))
            {
                previousValue.SurveyOption = null;
            }

            if (this.Questionnaire != null)
            {
                // If this assignment leads back into the Questionnaire setter with the same
                // instance, the ReferenceEquals check makes that call a no-op.
                this.Questionnaire.SurveyOption = this;
                if (this.Id != this.Questionnaire.Id)
                {
                    // Example: a questionnaire with Id 7 and Version 2 sets Id 7 and Version 2
                    // here. Each setter then finds the questionnaire matching and keeps it
                    // attached.
                    this.Id = this.Questionnaire.Id;
                }
                if (this.Version != this.Questionnaire.Version)
                {
                    this.Version = this.Questionnaire.Version;
                }
            }
        }

        /// <summary>
        /// Runs after the navigation field has changed. A non-null question pushes its Id and
        /// Version into the key properties, whose setters see the matching navigation and keep it.
        /// A null navigation clears both keys, unless a key setter is running or the caller passed
        /// skipKeys; in that case the caller owns the keys.
        /// </summary>
        private void FixupCompletionQuestion(Question previousValue, bool skipKeys = false)
        {
            if (this.CompletionQuestion != null)
            {
                if (this.CompletionQuestionId != this.CompletionQuestion.Id)
                {
                    this.CompletionQuestionId = this.CompletionQuestion.Id;
                }
                if (this.CompletionQuestionVersion != this.CompletionQuestion.Version)
                {
                    this.CompletionQuestionVersion = this.CompletionQuestion.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                // Reached, for example, from RemoveCompletionQuestion on a loaded question,
                // leaving both key values null.
                this.CompletionQuestionId = null;
                this.CompletionQuestionVersion = null;
            }
        }

        /// <summary>
        /// Same rules as FixupCompletionQuestion, applied to the start-question keys.
        /// </summary>
        private void FixupStartQuestion(Question previousValue, bool skipKeys = false)
        {
            if (this.StartQuestion != null)
            {
                if (this.StartQuestionId != this.StartQuestion.Id)
                {
                    this.StartQuestionId = this.StartQuestion.Id;
                }
                if (this.StartQuestionVersion != this.StartQuestion.Version)
                {
                    this.StartQuestionVersion = this.StartQuestion.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                this.StartQuestionId = null;
                this.StartQuestionVersion = null;
            }
        }

        /// <summary>
        /// Same rules, applied to the resume-completed keys.
        /// </summary>
        private void FixupResumeCompletedQuestion(Question previousValue, bool skipKeys = false)
        {
            if (this.ResumeCompletedQuestion != null)
            {
                if (this.ResumeCompletedQuestionId != this.ResumeCompletedQuestion.Id)
                {
                    this.ResumeCompletedQuestionId = this.ResumeCompletedQuestion.Id;
                }
                if (this.ResumeCompletedQuestionVersion != this.ResumeCompletedQuestion.Version)
                {
                    this.ResumeCompletedQuestionVersion = this.ResumeCompletedQuestion.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                this.ResumeCompletedQuestionId = null;
                this.ResumeCompletedQuestionVersion = null;
            }
        }

        /// <summary>
        /// Same rules, applied to the resume-not-completed keys.
        /// </summary>
        private void FixupResumeNotCompletedQuestion(Question previousValue, bool skipKeys = false)
        {
            if (this.ResumeNotCompletedQuestion != null)
            {
                if (this.ResumeNotCompletedQuestionId != this.ResumeNotCompletedQuestion.Id)
                {
                    this.ResumeNotCompletedQuestionId = this.ResumeNotCompletedQuestion.Id;
                }
                if (this.ResumeNotCompletedQuestionVersion != this.ResumeNotCompletedQuestion.Version)
                {
                    this.ResumeNotCompletedQuestionVersion = this.ResumeNotCompletedQuestion.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                this.ResumeNotCompletedQuestionId = null;
                this.ResumeNotCompletedQuestionVersion = null;
            }
        }

        /// <summary>
        /// Same rules, applied to the progression-start keys.
        /// </summary>
        private void FixupProgressionStartQuestion(Question previousValue, bool skipKeys = false)
        {
            if (this.ProgressionStartQuestion != null)
            {
                if (this.ProgressionStartQuestionId != this.ProgressionStartQuestion.Id)
                {
                    this.ProgressionStartQuestionId = this.ProgressionStartQuestion.Id;
                }
                if (this.ProgressionStartQuestionVersion != this.ProgressionStartQuestion.Version)
                {
                    this.ProgressionStartQuestionVersion = this.ProgressionStartQuestion.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                this.ProgressionStartQuestionId = null;
                this.ProgressionStartQuestionVersion = null;
            }
        }

        /// <summary>
        /// Same rules, applied to the progression-end keys.
        /// </summary>
        private void FixupProgressionEndQuestion(Question previousValue, bool skipKeys = false)
        {
            if (this.ProgressionEndQuestion != null)
            {
                if (this.ProgressionEndQuestionId != this.ProgressionEndQuestion.Id)
                {
                    this.ProgressionEndQuestionId = this.ProgressionEndQuestion.Id;
                }
                if (this.ProgressionEndQuestionVersion != this.ProgressionEndQuestion.Version)
                {
                    this.ProgressionEndQuestionVersion = this.ProgressionEndQuestion.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                this.ProgressionEndQuestionId = null;
                this.ProgressionEndQuestionVersion = null;
            }
        }

        /// <summary>
        /// Same rules, applied to the quit-button branch keys.
        /// </summary>
        private void FixupQuitButtonBranchToQuestion(Question previousValue, bool skipKeys = false)
        {
            if (this.QuitButtonBranchToQuestion != null)
            {
                if (this.QuitButtonBranchToQuestionId != this.QuitButtonBranchToQuestion.Id)
                {
                    this.QuitButtonBranchToQuestionId = this.QuitButtonBranchToQuestion.Id;
                }
                if (this.QuitButtonBranchToQuestionVersion != this.QuitButtonBranchToQuestion.Version)
                {
                    this.QuitButtonBranchToQuestionVersion = this.QuitButtonBranchToQuestion.Version;
                }
            }
            else if (!_settingFK && !skipKeys)
            {
                this.QuitButtonBranchToQuestionId = null;
                this.QuitButtonBranchToQuestionVersion = null;
            }
        }

        /// <summary>
        /// Handler on the Shortcuts FixupCollection: added items are pointed at this instance and
        /// removed items are unlinked.
        /// </summary>
        private void FixupShortcuts(object sender, NotifyCollectionChangedEventArgs e)
        {
            // NewItems and OldItems are null for change kinds that carry no items, hence both
            // checks.
            if (e.NewItems != null)
            {
                foreach (Shortcut item in e.NewItems)
                {
                    item.SurveyOption = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Shortcut item in e.OldItems)
                {
                    // Clears the link only when the item still points here, so a removal does not
                    // undo a newer link to another SurveyOptions.
                    if (ReferenceEquals(item.SurveyOption, this))
                    {
                        item.SurveyOption = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same add and remove handling as FixupShortcuts, for blocks randomizations.
        /// </summary>
        private void FixupBlocksRandomizations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (BlocksRandomization item in e.NewItems)
                {
                    item.SurveyOption = this;
                }
            }

            if (e.OldItems != null)
            {
                foreach (BlocksRandomization item in e.OldItems)
                {
                    if (ReferenceEquals(item.SurveyOption, this))
                    {
                        item.SurveyOption = null;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Shallow copy built with new rather than through a unit of work.
        /// </summary>
        public virtual IEntity CreateCopy()
        {
            return CreateCopy(null);
        }

        /// <summary>
        /// Copies every scalar and key value one by one into a fresh instance. Id, the navigations
        /// and both collections are not copied, so a newly constructed copy starts with Id 0, null
        /// navigations and empty collections. CreateDeepCopy fills those in afterwards.
        /// </summary>
        public virtual IEntity CreateCopy(IUnitOfWork unitOfWork)
        {
            SurveyOptions copy;

            if (unitOfWork == null)
            {
                copy = new SurveyOptions();
            }
            else
            {
                copy = unitOfWork.CreateObject<SurveyOptions>();
            }

            // Version is assigned while the copy has no questionnaire, so its setter has nothing
            // to detach.
            copy.Version = this.Version;
            copy.AutomaticCleaning = this.AutomaticCleaning;
            copy.AutoSubmitAnwers = this.AutoSubmitAnwers;
            copy.InputRequired = this.InputRequired;
            copy.PageOptionType = this.PageOptionType;
            copy.SurveyTerminationOptionType = this.SurveyTerminationOptionType;
            copy.SurveyTerminationValue = this.SurveyTerminationValue;
            copy.DefaultLanguage = this.DefaultLanguage;
            copy.DisplayErrorAsPopUps = this.DisplayErrorAsPopUps;
            copy.LastModifiedBy = this.LastModifiedBy;
            copy.LastModificationDate = this.LastModificationDate;
            copy.DisableSmartPhoneMobileSupport = this.DisableSmartPhoneMobileSupport;
            copy.DisableTabletMobileSupport = this.DisableTabletMobileSupport;
            copy.DisableTabletGridMobileRendering = this.DisableTabletGridMobileRendering;
            copy.DisableSmartPhoneGridMobileRendering = this.DisableSmartPhoneGridMobileRendering;
            copy.UnknownDeviceHandlingType = this.UnknownDeviceHandlingType;
            copy.UnsupportedDeviceHandlingType = this.UnsupportedDeviceHandlingType;
            copy.UnknownDeviceRedirectURL = this.UnknownDeviceRedirectURL;
            copy.UnsupportedDeviceRedirectURL = this.UnsupportedDeviceRedirectURL;
            copy.CollectRespondentGeoLocation = this.CollectRespondentGeoLocation;
            copy.MobileDeviceHandlingType = this.MobileDeviceHandlingType;
            copy.TabletDeviceHandlingType = this.TabletDeviceHandlingType;
            copy.MobileDeviceRedirectURL = this.MobileDeviceRedirectURL;
            copy.TabletDeviceRedirectURL = this.TabletDeviceRedirectURL;
            copy.ExecuteAdvancedActionsOnResume = this.ExecuteAdvancedActionsOnResume;
            copy.Points = this.Points;
            copy.QuitButtonType = this.QuitButtonType;
            copy.AutoSynchronizePanelData = this.AutoSynchronizePanelData;
            copy.AutoSynchronizePanelDataExclusionFilter = this.AutoSynchronizePanelDataExclusionFilter;
            copy.ResponseChangeTrackingMode = this.ResponseChangeTrackingMode;
            copy.ResponseChangeTrackingVariables = this.ResponseChangeTrackingVariables;
            copy.CleanCallingQuestionOnPreloadBranching = this.CleanCallingQuestionOnPreloadBranching;
            copy.AllowCaseCreationOnMobileDevices = this.AllowCaseCreationOnMobileDevices;
            copy.SAMLAttribute = this.SAMLAttribute;
            // The termination actions are outside the data contract, yet they are still carried
            // over here.
            copy.CompletedTerminationAction = this.CompletedTerminationAction;
            copy.CompletedRedirectUrl = this.CompletedRedirectUrl;
            copy.ScreenedOutTerminationAction = this.ScreenedOutTerminationAction;
            copy.ScreenedOutRedirectUrl = this.ScreenedOutRedirectUrl;
            copy.InterruptedTerminationAction = this.InterruptedTerminationAction;
            copy.InterruptedRedirectUrl = this.InterruptedRedirectUrl;
            copy.SurveyProviderVariableName = this.SurveyProviderVariableName;
            copy.SaveRespondentQuestionsDisplayOrder = this.SaveRespondentQuestionsDisplayOrder;
            copy.SaveRespondentRandomizationPosition = this.SaveRespondentRandomizationPosition;
            copy.PIIVariables = this.PIIVariables;
            copy.SurveyAutoAdvanceMode = this.SurveyAutoAdvanceMode;
            copy.ViewResponsesExcludedVariables = this.ViewResponsesExcludedVariables;
            copy.OpenEndAnalysisVariables = this.OpenEndAnalysisVariables;
            // Key values are assigned while the copy's question navigations are null, so no setter
            // detaches anything. The copy refers to the same question keys as the source.
            copy.CompletionQuestionId = this.CompletionQuestionId;
            copy.ResumeCompletedQuestionId = this.ResumeCompletedQuestionId;
            copy.ResumeNotCompletedQuestionId = this.ResumeNotCompletedQuestionId;
            copy.ProgressionStartQuestionId = this.ProgressionStartQuestionId;
            copy.ProgressionEndQuestionId = this.ProgressionEndQuestionId;
            copy.StartQuestionId = this.StartQuestionId;
            copy.QuitButtonBranchToQuestionId = this.QuitButtonBranchToQuestionId;
            copy.CompletionQuestionVersion = this.CompletionQuestionVersion;
            copy.StartQuestionVersion = this.StartQuestionVersion;
            copy.ResumeCompletedQuestionVersion = this.ResumeCompletedQuestionVersion;
            copy.ResumeNotCompletedQuestionVersion = this.ResumeNotCompletedQuestionVersion;
            copy.ProgressionStartQuestionVersion = this.ProgressionStartQuestionVersion;
            copy.ProgressionEndQuestionVersion = this.ProgressionEndQuestionVersion;
            copy.QuitButtonBranchToQuestionVersion = this.QuitButtonBranchToQuestionVersion;
            copy.DefaultViewedUnansweredQuestionCode = this.DefaultViewedUnansweredQuestionCode;

            return copy;
        }

        /// <summary>
        /// Deep copy with no unit of work; the original-to-copy dictionary is discarded.
        /// </summary>
        public virtual IEntity CreateDeepCopy()
        {
            return CreateDeepCopy(null);
        }

        /// <summary>
        /// Same as the three-argument overload, but drops the dictionary.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork)
        {
            IDictionary<IEntity, IEntity> mapping;
            return CreateDeepCopy(unitOfWork, out mapping);
        }

        /// <summary>
        /// Order matters. This instance is mapped to its shallow copy first, so traversals that
        /// lead back here do not copy it again. GenerateChildMapping then adds copies of the
        /// children. Only then does ReplaceReferences rewire the copy using the complete
        /// dictionary. outMapping lets callers find the copy made for any original.
        /// </summary>
        public virtual IEntity CreateDeepCopy(IUnitOfWork unitOfWork, out IDictionary<IEntity, IEntity> outMapping)
        {
            IDictionary<IEntity, IEntity> mapping = new Dictionary<IEntity, IEntity>();
            SurveyOptions copy = (SurveyOptions)this.CreateCopy(unitOfWork);
            mapping.Add(this, copy);
            this.GenerateChildMapping(unitOfWork, mapping);
            copy.ReplaceReferences(this, mapping);

            outMapping = mapping;
            return copy;
        }

        /// <summary>
        /// Adds an original-to-copy entry for each shortcut, each blocks randomization and the
        /// questionnaire, and lets each of them add its own descendants. Question navigations are
        /// not added here, so they get copies only if another entity's mapping step adds them.
        /// CustomizeChildMapping runs last.
        /// </summary>
        public virtual void GenerateChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping)
        {
            // ToArray iterates a snapshot, so the loop is not disturbed if the collection changes
            // while children build their mappings.
            foreach (Shortcut shortcut in this.Shortcuts.ToArray())
            {
                // Skips an entity that is already an original key, or that is itself a copy in the
                // dictionary, so cycles in the graph are not copied twice. Values.Contains scans
                // every value, so each check grows with the dictionary size.
                if (!mapping.ContainsKey(shortcut) && !mapping.Values.Contains(shortcut))
                {
                    mapping.Add(shortcut, shortcut.CreateCopy(unitOfWork));
                    shortcut.GenerateChildMapping(unitOfWork, mapping);
                }
            }


            foreach (BlocksRandomization blocksRandomization in this.BlocksRandomizations.ToArray())
            {
                if (!mapping.ContainsKey(blocksRandomization) && !mapping.Values.Contains(blocksRandomization))
                {
                    mapping.Add(blocksRandomization, blocksRandomization.CreateCopy(unitOfWork));
                    blocksRandomization.GenerateChildMapping(unitOfWork, mapping);
                }
            }


            // The questionnaire is mapped under the same rules, and then its own children are
            // mapped.
            if (this.Questionnaire != null && !mapping.ContainsKey(this.Questionnaire) && !mapping.Values.Contains(this.Questionnaire))
            {
                mapping.Add(this.Questionnaire, this.Questionnaire.CreateCopy(unitOfWork));
                this.Questionnaire.GenerateChildMapping(unitOfWork, mapping);
            }

            this.CustomizeChildMapping(unitOfWork, mapping);
        }

        /// <summary>
        /// Starts the rewrite with an empty set of already-processed copies.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            ReplaceReferences(source, mapping, new HashSet<IEntity>());
        }

        /// <summary>
        /// Called on a copy with its source. This copy is recorded first, so cycles leading back
        /// here stop. Links whose targets have copies are then redirected to those copies, and all
        /// other single-valued links point at the source's originals.
        /// </summary>
        public virtual void ReplaceReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            replacedEntities.Add(this);

            this.ReplaceMappedReferences(source, mapping, replacedEntities);
            this.ResetUnmappedReferences(source, mapping);
        }

        /// <summary>
        /// For each source navigation that has a copy in mapping, assigns that copy here and
        /// recurses into it unless already processed. Collection items that have copies are
        /// appended to this instance's collections. Items without a copy are left out, because
        /// ResetUnmappedReferences handles only the single-valued links.
        /// </summary>
        private void ReplaceMappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping, ISet<IEntity> replacedEntities)
        {
            IEntity replacement;

            SurveyOptions _source = (SurveyOptions)source;
            if (_source.Questionnaire != null && mapping.TryGetValue(_source.Questionnaire, out replacement))
            {
                // Going through the setter fires FixupQuestionnaire. The copied questionnaire's
                // SurveyOption then points at this copy, and this copy takes its Id and Version
                // from it.
                this.Questionnaire = (QuestionnaireVersion)replacement;
                // replacedEntities stops an entity reached along several paths, or around a cycle,
                // from being rewired more than once.
                if (!replacedEntities.Contains(replacement))
                {
                    ((QuestionnaireVersion)replacement).ReplaceReferences(_source.Questionnaire, mapping, replacedEntities);
                }
            }
            if (_source.CompletionQuestion != null && mapping.TryGetValue(_source.CompletionQuestion, out replacement))
            {
                // Through the setter, the copy's completion-question keys are set from the mapped
                // question.
                this.CompletionQuestion = (Question)replacement;
                if (!replacedEntities.Contains(replacement))
                {
                    ((Question)replacement).ReplaceReferences(_source.CompletionQuestion, mapping, replacedEntities);
                }
            }
            if (_source.StartQuestion != null && mapping.TryGetValue(_source.StartQuestion, out replacement))
            {
                this.StartQuestion = (Question)replacement;
                if (!replacedEntities.Contains(replacement))
                {
                    ((Question)replacement).ReplaceReferences(_source.StartQuestion, mapping, replacedEntities);
                }
            }
            if (_source.ResumeCompletedQuestion != null && mapping.TryGetValue(_source.ResumeCompletedQuestion, out replacement))
            {
                this.ResumeCompletedQuestion = (Question)replacement;
                if (!replacedEntities.Contains(replacement))
                {
                    ((Question)replacement).ReplaceReferences(_source.ResumeCompletedQuestion, mapping, replacedEntities);
                }
            }
            if (_source.ResumeNotCompletedQuestion != null && mapping.TryGetValue(_source.ResumeNotCompletedQuestion, out replacement))
            {
                this.ResumeNotCompletedQuestion = (Question)replacement;
                if (!replacedEntities.Contains(replacement))
                {
                    ((Question)replacement).ReplaceReferences(_source.ResumeNotCompletedQuestion, mapping, replacedEntities);
                }
            }
            if (_source.ProgressionStartQuestion != null && mapping.TryGetValue(_source.ProgressionStartQuestion, out replacement))
            {
                this.ProgressionStartQuestion = (Question)replacement;
                if (!replacedEntities.Contains(replacement))
                {
                    ((Question)replacement).ReplaceReferences(_source.ProgressionStartQuestion, mapping, replacedEntities);
                }
            }
            if (_source.ProgressionEndQuestion != null && mapping.TryGetValue(_source.ProgressionEndQuestion, out replacement))
            {
                this.ProgressionEndQuestion = (Question)replacement;
                if (!replacedEntities.Contains(replacement))
                {
                    ((Question)replacement).ReplaceReferences(_source.ProgressionEndQuestion, mapping, replacedEntities);
                }
            }
            if (_source.QuitButtonBranchToQuestion != null && mapping.TryGetValue(_source.QuitButtonBranchToQuestion, out replacement))
            {
                this.QuitButtonBranchToQuestion = (Question)replacement;
                if (!replacedEntities.Contains(replacement))
                {
                    ((Question)replacement).ReplaceReferences(_source.QuitButtonBranchToQuestion, mapping, replacedEntities);
                }
            }

            // In a copy made by CreateCopy the collections start empty, so this loop builds them
            // from the copied items in source order.
            foreach (Shortcut _item in _source.Shortcuts.ToArray())
            {
                if (_item != null && mapping.TryGetValue(_item, out replacement))
                {
                    // Adding through the FixupCollection fires FixupShortcuts, which sets the
                    // copied shortcut's SurveyOption to this copy.
                    this.Shortcuts.Add((Shortcut)replacement);
                    if (!replacedEntities.Contains(replacement))
                    {
                        ((Shortcut)replacement).ReplaceReferences(_item, mapping, replacedEntities);
                    }
                }
            }

            foreach (BlocksRandomization _item in _source.BlocksRandomizations.ToArray())
            {
                if (_item != null && mapping.TryGetValue(_item, out replacement))
                {
                    // Adding fires FixupBlocksRandomizations, which links the copied item to this
                    // copy.
                    this.BlocksRandomizations.Add((BlocksRandomization)replacement);
                    if (!replacedEntities.Contains(replacement))
                    {
                        ((BlocksRandomization)replacement).ReplaceReferences(_item, mapping, replacedEntities);
                    }
                }
            }
        }

        /// <summary>
        /// Links whose target has no copy keep the original object, so copy and source share it. A
        /// null source link is assigned too. If the copy's link is already null, the setter returns
        /// early and the key values copied by CreateCopy stay as they are.
        /// </summary>
        private void ResetUnmappedReferences(IEntity source, IDictionary<IEntity, IEntity> mapping)
        {
            SurveyOptions _source = (SurveyOptions)source;

            // If the questionnaire is shared this way, FixupQuestionnaire points its SurveyOption
            // at this copy.
            if (_source.Questionnaire == null || !mapping.ContainsKey(_source.Questionnaire))
            {
                this.Questionnaire = _source.Questionnaire;
            }

            // A shared question runs FixupCompletionQuestion, which writes the same Id and Version
            // the copy already holds.
            if (_source.CompletionQuestion == null || !mapping.ContainsKey(_source.CompletionQuestion))
            {
                this.CompletionQuestion = _source.CompletionQuestion;
            }

            if (_source.StartQuestion == null || !mapping.ContainsKey(_source.StartQuestion))
            {
                this.StartQuestion = _source.StartQuestion;
            }

            if (_source.ResumeCompletedQuestion == null || !mapping.ContainsKey(_source.ResumeCompletedQuestion))
            {
                this.ResumeCompletedQuestion = _source.ResumeCompletedQuestion;
            }

            if (_source.ResumeNotCompletedQuestion == null || !mapping.ContainsKey(_source.ResumeNotCompletedQuestion))
            {
                this.ResumeNotCompletedQuestion = _source.ResumeNotCompletedQuestion;
            }

            if (_source.ProgressionStartQuestion == null || !mapping.ContainsKey(_source.ProgressionStartQuestion))
            {
                this.ProgressionStartQuestion = _source.ProgressionStartQuestion;
            }

            if (_source.ProgressionEndQuestion == null || !mapping.ContainsKey(_source.ProgressionEndQuestion))
            {
                this.ProgressionEndQuestion = _source.ProgressionEndQuestion;
            }

            if (_source.QuitButtonBranchToQuestion == null || !mapping.ContainsKey(_source.QuitButtonBranchToQuestion))
            {
                this.QuitButtonBranchToQuestion = _source.QuitButtonBranchToQuestion;
            }
        }

        /// <summary>
        /// The hash is the Id. All unsaved instances with Id 0 share one hash, and the hash changes
        /// whenever Id is reassigned, including through FixupQuestionnaire. Equals is not
        /// overridden, so equality stays by reference.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Id;
        }

        #region ISurveyOptions Members

        /// <summary>
        /// Not marked DataMember, so the data contract serializer leaves these three out;
        /// CreateCopy still copies them.
        /// </summary>
        public TerminationActions CompletedTerminationAction { get; set; }

        public TerminationActions ScreenedOutTerminationAction { get; set; }

        public TerminationActions InterruptedTerminationAction { get; set; }

        /// <summary>
        /// When Shortcuts and BlocksRandomizations hold their FixupCollections, adding fires
        /// FixupBlocksRandomizations, which sets the item's SurveyOption to this instance.
        /// </summary>
        public void AddBlocksRandomization(IBlocksRandomization _randomization)
        {
            this.BlocksRandomizations.Add(_randomization as BlocksRandomization);
        }

        /// <summary>
        /// Creates a shortcut identified by a block Id at position "0", sets its button text for
        /// the given language, and adds it to Shortcuts so it is linked back here. The shortcut's
        /// own Id is not assigned in this method.
        /// </summary>
        public IShortcut AddShortcut(int _blockId, ShortcutExitToType _exitType, string _buttonTextLanguage, string _buttonText)
        {
            var shortcut = new Shortcut
            {
                BlockId = _blockId,
                ExitTo = _exitType,
                Position = "0"
            };

            // Text is set before the shortcut joins the collection, so it is complete when the
            // collection change fires.
            shortcut.SetText(_buttonTextLanguage, _buttonText);

            this.Shortcuts.Add((Shortcut)shortcut);

            return shortcut;
        }

        /// <summary>
        /// Links the shortcut to the block object instead of a block Id and stores the position as
        /// text; for example, 3 becomes "3". The block is cast to Block, so another IBlock
        /// implementation throws InvalidCastException.
        /// </summary>
        public IShortcut AddShortcut(IBlock block, ShortcutExitToType exitType, string buttonTextLanguage, string buttonText, int position) 
        {
            var shortcut = new Shortcut
            {
                BranchToBlock = (Block)block,
                ExitTo = exitType,
                Position = position.ToString()
            };

            shortcut.SetText(buttonTextLanguage, buttonText);

            this.Shortcuts.Add((Shortcut)shortcut);

            return shortcut;
        }

        /// <summary>
        /// Finds the first loaded shortcut with the given Id and overwrites its block Id, exit
        /// target and text, resetting Position to "0". An Id that matches nothing is ignored
        /// without an error.
        /// </summary>
        public void UpdateShortcut(int _shortcutId, int _blockId, ShortcutExitToType _exitType, string _buttonTextLanguage, string _buttonText)
        {
            var shortcut = this.Shortcuts.FirstOrDefault(s => s.Id == _shortcutId);
            if (shortcut != null)
            {
                shortcut.BlockId = _blockId;
                shortcut.ExitTo = _exitType;
                shortcut.Position = "0";

                shortcut.SetText(_buttonTextLanguage, _buttonText);
            }
        }

        /// <summary>
        /// Removal fires FixupShortcuts, which clears the shortcut's SurveyOption if it still
        /// points here. The argument must be a Shortcut for the cast to succeed.
        /// </summary>
        public void DeleteShortcut(IShortcut shortcut)
        {
            this.Shortcuts.Remove((Shortcut)shortcut);
        }

        /// <summary>
        /// Casts the stored byte to the enum and back. The cast does not check for a defined
        /// member, so an unknown stored byte comes back as an undefined enum value.
        /// </summary>
        public SurveyPageBreakOptions PageOptions { get { return (SurveyPageBreakOptions)this.PageOptionType; } set { this.PageOptionType = (byte)value; } }

        /// <summary>
        /// Clearing through the setter nulls the navigation and, via the fixup, both key values.
        /// When the navigation is not loaded the call does nothing, so key values alone stay in
        /// place.
        /// </summary>
        public void RemoveCompletionQuestion()
        {
            if (this.CompletionQuestion != null)
            {
                this.CompletionQuestion = null;
            }
        }

        /// <summary>
        /// Same as RemoveCompletionQuestion, for the start question and its keys.
        /// </summary>
        public void RemoveStartQuestion()
        {
            if (this.StartQuestion != null)
            {
                this.StartQuestion = null;
            }
        }

        /// <summary>
        /// Same as RemoveCompletionQuestion, for the resume-completed link.
        /// </summary>
        public void RemoveResumeCompletedQuestion()
        {
            if (this.ResumeCompletedQuestion != null)
            {
                this.ResumeCompletedQuestion = null;
            }
        }

        /// <summary>
        /// Same as RemoveCompletionQuestion, for the resume-not-completed link.
        /// </summary>
        public void RemoveResumeNotCompletedQuestion()
        {
            if (this.ResumeNotCompletedQuestion != null)
            {
                this.ResumeNotCompletedQuestion = null;
            }
        }

        /// <summary>
        /// Same as RemoveCompletionQuestion, for the progression-start link.
        /// </summary>
        public void RemoveProgressionStartQuestion()
        {
            if (this.ProgressionStartQuestion != null)
            {
                this.ProgressionStartQuestion = null;
            }
        }

        /// <summary>
        /// Same as RemoveCompletionQuestion, for the progression-end link.
        /// </summary>
        public void RemoveProgressionEndQuestion()
        {
            if (this.ProgressionEndQuestion != null)
            {
                this.ProgressionEndQuestion = null;
            }
        }

        /// <summary>
        /// Same as RemoveCompletionQuestion, for the quit-button branch link.
        /// </summary>
        public void RemoveQuitButtonBranchToQuestion()
        {
            if (this.QuitButtonBranchToQuestion != null)
            {
                this.QuitButtonBranchToQuestion = null;
            }
        }

        #endregion

        /// <summary>
        /// Extension point for subclasses, called at the end of GenerateChildMapping so it can add
        /// or replace entries once the built-in ones exist. The base version does nothing.
        /// </summary>
        protected virtual void CustomizeChildMapping(IUnitOfWork unitOfWork, IDictionary<IEntity, IEntity> mapping) { }

        #region Public Methods

        /// <summary>
        /// Splits PIIVariables on commas with no trimming and no removal of empty parts; for
        /// example, "email, phone,,email" yields {"email", " phone", ""}. Null or an empty string
        /// gives an empty set, and a new set is built on every call.
        /// </summary>
        public HashSet<string> GetPersonalInformationVariables()
        {
            return new HashSet<string>(
                this.PIIVariables != null && this.PIIVariables.Length > 0 ?
                    this.PIIVariables?.Split(',').ToList() :
                    new List<string>());
        }

        #endregion

    }
}
