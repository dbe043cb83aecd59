/*
 * Int-backed message codes grouped by numeric range: zero for an expected termination, the 5000s
 * for answer checks, 5100 and 5200 upward for termination, device and access messages, 18000 to
 * 60000 for questionnaire, data, action, setting, respondent and loading errors, and the 70000s
 * for general kinds. A member added without a value takes the previous value plus one. That can
 * collide with an existing code: a member added after ClosedStrata (5009) would take 5010, which
 * is already PageHasErrors.
 */
namespace Evsano.API.Enums
{
    public enum MessageCodeType : int
    {
        ExpectedTermination                     = 0,
        /// <summary>
        /// Answer check codes run from 5000 to 5042 with unused numbers between them, such as 5012,
        /// 5015 and 5018 to 5020.
        /// </summary>
        InvalidNumber                           = 5000,
        InvalidTextFormat                       = 5001,
        OutOfBounds                             = 5002,
        IncompatibleChoices                     = 5003,
        InvalidChoicesMax                       = 5004,
        InvalidChoicesMin                       = 5005,
        InvalidAnswer                           = 5006,
        IncompleteAnswer                        = 5007,
        FullQuota                               = 5008,
        ClosedStrata                            = 5009,
        PageHasErrors                           = 5010,
        InvalidCreditCard                       = 5011,
        LockedRecord                            = 5013,
        InvalidRecordNumber                     = 5014,
        InvalidDate                             = 5016,
        UnavailableDate                         = 5017,
        InvalidEmailAddress                     = 5021,
        InvalidTimeForDate                      = 5028,
        LowerBoundNotFulfilled                  = 5031,
        UpperBoundNotFulfilled                  = 5032,
        InvalidCharactersMin                    = 5033,
        InvalidCharactersMax                    = 5034,
        InvalidFileType                         = 5040,
        InvalidFileSize                         = 5041,
        InvalidRankingValue                     = 5042,
        /// <summary>
        /// Termination messages from 5100 to 5105; the completed, screened-out and interrupted ones
        /// use the same outcome names as DispositionCode.
        /// </summary>
        TerminationMessage                      = 5100,
        QuotaMetClosedMessage                   = 5101,
        CompletedTerminationMessage             = 5102,
        ScreenedOutTerminationMessage           = 5103,
        InterruptedTerminationMessage           = 5104,
        TerminationByTimerQuestion              = 5105,
        UnsupportedDeviceMessage                = 5200,
        UnknownDeviceMessage                    = 5201,
        MobileDeviceMessage                     = 5202,
        TabletDeviceMessage                     = 5203,
        InactiveSurveyMessage                   = 5204,
        SurveyReaccessMessage                   = 5205,
        PreviewModeMessage                      = 5206,
        LegacyBrowserWarning                    = 5207,
        /// <summary>
        /// Headers from 5216 to 5220 follow the same order as the messages from 5100 to 5104, each
        /// 116 higher; for example, 5102 pairs with 5218.
        /// </summary>
        SurveyTerminationMessageHeader          = 5216,
        QuotaMetClosedMessageHeader             = 5217,
        CompletedMessageHeader                  = 5218,
        ScreenedOutMessageHeader                = 5219,
        InterruptedMessageHeader                = 5220,
        /// <summary>
        /// Codes grouped by thousands: questionnaire problems at 18000 to 18004, module and project
        /// data at 19000 and 19100, actions at 20000 to 21000, settings at 25000, and respondent
        /// access at 30000.
        /// </summary>
        QuestionnaireNotFound                   = 18000,
        QuestionnaireNotPublished               = 18001,
        QuestionnaireDuplicateVariable          = 18002,
        UnknownSystemTypeException              = 18003,
        DuplicateSampleProviderId               = 18004,
        InvalidModuleData                       = 19000,
        InvalidProjectData                      = 19100,
        ActionUnexpectedProperty                = 20000,
        MissingActionProperty                   = 20001,
        InvalidActionProperty                   = 20002,
        ActionExecutionFailed                   = 21000,
        InvalidQuestionSettingValue             = 25000,
        InvalidUriValue                         = 25001,
        InvalidRespondentPin                    = 30000,
        RespondentPinRequired                   = 30001,
        RespondentAccessExpired                 = 30002,
        RespondentSequenceEnd                   = 31000,
        InvalidQuestionnaireNoQuestionFound     = 40001,
        InvalidQuestionnaireInfiniteLoop        = 40002,
        SurveyIsLoading                         = 50000,
        ErrorMessageNotFound                    = 60000,
        /// <summary>
        /// General message kinds run from 70000 to 70012 without gaps.
        /// </summary>
        Standard                                = 70000,
        Err_Other                               = 70001,
        Err_Response                            = 70002,
        Err_Option_Required                     = 70003,
        Err_Logic                               = 70004,
        Err_PageFailure                         = 70005,
        Notification                            = 70006,
        GeneralSoftPrompt = 70007,
        GridColumnLowerBoundInvalid = 70008,
        GridColumnUpperBoundInvalid = 70009,
        NumericRanking_TotalShouldBeOne = 70010,
        SysMsgNumRankingMinAnswerMsg = 70011,
        AnswerASurveyQuestion = 70012
    }
}
