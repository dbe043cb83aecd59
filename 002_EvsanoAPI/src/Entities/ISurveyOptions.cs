/*
 * Declares the survey-level options of a questionnaire version: answer handling flags, device
 * handling codes with redirect URLs, termination actions and redirect URLs per outcome, response
 * tracking and privacy variable lists, and a set of special questions that the survey flow refers
 * to. Each special question appears three times, as a nullable id, a nullable version and an
 * IQuestion, and each has its own Remove method. Shortcuts and block randomizations are held as
 * collections, and methods add, update or delete single entries in them.
 */
namespace Evsano.API.Entities
{
    using System;
    using System.Collections.Generic;
    using Evsano.API.Enums;
    using Evsano.API.Settings;

    public interface ISurveyOptions : IEntity
    {
        bool AutomaticCleaning { get; set; }
        bool AutoSubmitAnwers { get; set; }
        bool InputRequired { get; set; }
        string SurveyTerminationValue { get; set; }
        string DefaultLanguage { get; set; }
        SurveyPageBreakOptions PageOptions { get; set; }
        bool DisplayErrorAsPopUps { get; set; }
        /// <summary>
        /// Nullable, so an options record may carry no modifier or modification date.
        /// </summary>
        int? LastModifiedBy { get; set; }
        DateTime? LastModificationDate { get; set; }
        bool DisableSmartPhoneMobileSupport { get; set; }
        bool DisableTabletMobileSupport { get; set; }
        bool DisableTabletGridMobileRendering { get; set; }
        bool DisableSmartPhoneGridMobileRendering { get; set; }
        /// <summary>
        /// Raw byte codes with no enum in this contract; each handling type sits with a redirect
        /// URL string for the same device case just below.
        /// </summary>
        byte UnknownDeviceHandlingType { get; set; }
        byte UnsupportedDeviceHandlingType { get; set; }
        string UnknownDeviceRedirectURL { get; set; }
        string UnsupportedDeviceRedirectURL { get; set; }
        bool CollectRespondentGeoLocation { get; set; }
        /// <summary>
        /// The same byte-plus-URL pattern as for unknown and unsupported devices, here for phones
        /// and tablets.
        /// </summary>
        byte MobileDeviceHandlingType { get; set; }
        byte TabletDeviceHandlingType { get; set; }
        string MobileDeviceRedirectURL { get; set; }
        string TabletDeviceRedirectURL { get; set; }
        bool ExecuteAdvancedActionsOnResume { get; set; }
        int? Points { get; set; }
        byte QuitButtonType { get; set; }
        bool AutoSynchronizePanelData { get; set; }
        string AutoSynchronizePanelDataExclusionFilter { get; set; }
        byte ResponseChangeTrackingMode { get; set; }
        string ResponseChangeTrackingVariables { get; set; }
        bool CleanCallingQuestionOnPreloadBranching { get; set; }
        bool AllowCaseCreationOnMobileDevices { get; set; }
        string SAMLAttribute { get; set; }
        /// <summary>
        /// One redirect URL per outcome, covering the same three outcomes as the TerminationActions
        /// properties at the end.
        /// </summary>
        string CompletedRedirectUrl { get; set; }
        string ScreenedOutRedirectUrl { get; set; }
        string InterruptedRedirectUrl { get; set; }
        string SurveyProviderVariableName { get; set; }
        bool SaveRespondentQuestionsDisplayOrder { get; set; }
        bool SaveRespondentRandomizationPosition { get; set; }
        string DefaultViewedUnansweredQuestionCode { get; set; }
        string PIIVariables { get; set; }
        byte SurveyAutoAdvanceMode { get; set; }
        string ViewResponsesExcludedVariables { get; set; }
        string OpenEndAnalysisVariables { get; set; }
        /// <summary>
        /// The seven question ids line up one for one with the seven version properties and the
        /// seven IQuestion properties below. For example, CompletionQuestionId goes with
        /// CompletionQuestionVersion and CompletionQuestion, and the id and its version together
        /// point at one question.
        /// </summary>
        int? CompletionQuestionId { get; set; }
        int? ResumeCompletedQuestionId { get; set; }
        int? ResumeNotCompletedQuestionId { get; set; }
        int? ProgressionStartQuestionId { get; set; }
        int? ProgressionEndQuestionId { get; set; }
        int? StartQuestionId { get; set; }
        int? QuitButtonBranchToQuestionId { get; set; }
        int? CompletionQuestionVersion { get; set; }
        int? ResumeCompletedQuestionVersion { get; set; }
        int? ResumeNotCompletedQuestionVersion { get; set; }
        int? ProgressionStartQuestionVersion { get; set; }
        int? ProgressionEndQuestionVersion { get; set; }
        int? StartQuestionVersion { get; set; }
        int? QuitButtonBranchToQuestionVersion { get; set; }
        /// <summary>
        /// Typed as IQuestionnaireVersion, so these options attach to one version of a
        /// questionnaire.
        /// </summary>
        IQuestionnaireVersion Questionnaire { get; set; }
        IEnumerable<IShortcut> Shortcuts { get; set; }
        IEnumerable<IBlocksRandomization> BlocksRandomizations { get; set; }
        IQuestion CompletionQuestion { get; set; }
        IQuestion StartQuestion { get; set; }
        IQuestion ResumeCompletedQuestion { get; set; }
        IQuestion ResumeNotCompletedQuestion { get; set; }
        IQuestion ProgressionStartQuestion { get; set; }
        IQuestion ProgressionEndQuestion { get; set; }
        IQuestion QuitButtonBranchToQuestion { get; set; }
        TerminationActions CompletedTerminationAction { get; set; }
        TerminationActions ScreenedOutTerminationAction { get; set; }
        TerminationActions InterruptedTerminationAction { get; set; }
        /// <summary>
        /// Takes a block id and no position, unlike the overload that takes an IBlock and a
        /// position; both return the new shortcut.
        /// </summary>
        IShortcut AddShortcut(int _blockId, ShortcutExitToType _exitType, string _buttonTextLanguage, string _buttonText);
        /// <summary>
        /// Returns a HashSet, so each variable name is held at most once and lookups by name are
        /// constant-time on average.
        /// </summary>
        System.Collections.Generic.HashSet<string> GetPersonalInformationVariables();

        IShortcut AddShortcut(IBlock block, ShortcutExitToType exitType, string buttonTextLanguage, string buttonText, int position);
        /// <summary>
        /// Finds the shortcut by id, while DeleteShortcut takes the shortcut object itself.
        /// </summary>
        void UpdateShortcut(int _shortcutId, int _blockId, ShortcutExitToType _exitType, string _buttonTextLanguage, string _buttonText);
        void DeleteShortcut(IShortcut shortcut);
        /// <summary>
        /// Each Remove method clears one special-question slot; there is one method per id, version
        /// and IQuestion triple.
        /// </summary>
        void RemoveCompletionQuestion();
        void RemoveStartQuestion();
        void RemoveResumeCompletedQuestion();
        void RemoveResumeNotCompletedQuestion();
        void RemoveProgressionStartQuestion();
        void RemoveProgressionEndQuestion();
        void RemoveQuitButtonBranchToQuestion();
        /// <summary>
        /// Takes an already built randomization and returns nothing, unlike AddShortcut, which
        /// returns the shortcut it adds.
        /// </summary>
        void AddBlocksRandomization(IBlocksRandomization _randomization);
    }

}
