/*
 * Applies one imported setting, given as a name and a value, to the questionnaire being imported.
 * The name is upper-cased and matched against QuestionnaireServiceKey, and names that do not match
 * are ignored. Each key sends its value to one target: projectSettings.Value, the SurveyOption,
 * theme text or error-message texts of context.QuestionnaireVersion, or the survey, quota, user
 * and security services on DataContext.Current. Most typed values are parsed with TryParse and
 * dropped when malformed, but a few use Enum.Parse and throw. The method reads the instance state
 * language, questionnaireId, context, projectSettings and UserId, and returns nothing, so a caller
 * cannot tell whether a value was applied.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;

using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.Data;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Dispatches on the setting name and writes settingValue into the matching store.
        /// settingText is read only by the CAPI respondent column case. Every path returns without
        /// reporting, so a rejected value and an applied one look the same to the caller.
        /// </summary>
        private void ImportQuestionnaireSetting(string settingName, string settingValue, string settingText)
        {
            // The initial value is only there to satisfy definite assignment. TryParse overwrites
            // it, and the switch is reached only when parsing succeeds.
            QuestionnaireServiceKey parsedKey = QuestionnaireServiceKey.QUESTIONNAIRE;
            // Upper-casing makes matching case-insensitive: "survey_title" and "Survey_Title" both
            // resolve to SURVEY_TITLE. Enum.TryParse also accepts numeric strings, so a name such
            // as "3" parses to whatever key has that value. A name that matches nothing skips the
            // switch and changes nothing.
            if (Enum.TryParse<QuestionnaireServiceKey>(settingName.ToUpper(), out parsedKey))
            {
                // Keys that parse but have no case below, including QUESTIONNAIRE, reach the
                // default branch and are ignored.
                switch (parsedKey)
                {
                    case QuestionnaireServiceKey.SURVEY_TITLE:
                        // The title is always stored in the project settings for the current
                        // language first. The theme copy below is optional.
                        projectSettings.Value.SetSurveyTitle(language, settingValue);
                        // The title is mirrored into the theme only when a default theme text for
                        // SurveyTitle exists. When the lookup returns null, the break leaves only
                        // the project-settings title updated.
                        var themeText = context.ThemeDefaultTexts.GetByItem(ThemeDefaultTextItem.SurveyTitle);
                        if (themeText == null)
                            break;
                        context.QuestionnaireVersion.Theme.SetThemeText(themeText.Id, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.SURVEY_OBJECTIVE:
                        int objectiveId;
                        // A non-numeric objective is dropped without touching the survey. The
                        // literal 0 passed as the second argument is fixed for every import.
                        if (!int.TryParse(settingValue, out objectiveId))
                            break;
                        DataContext.Current.Survey.SetSurveyObjective(questionnaireId, 0, objectiveId);
                        break;
                    case QuestionnaireServiceKey.QUOTAS_ACTIVE:
                        bool active;
                        if (!bool.TryParse(settingValue, out active))
                            break;
                        // The DTO sets only Active, so each quota switch is sent as its own
                        // UpdateSettings call rather than combined with QUOTAS_IN_PERCENT.
                        DataContext.Current.Quota[questionnaireId].UpdateSettings(0, new QuotaSettingsDTO { Active = active });
                        break;
                    case QuestionnaireServiceKey.QUOTAS_IN_PERCENT:
                        bool inPercent;
                        if (!bool.TryParse(settingValue, out inPercent))
                            break;
                        DataContext.Current.Quota[questionnaireId].UpdateSettings(0, new QuotaSettingsDTO { InPercent = inPercent });
                        break;
                    // All seven question-reference keys share one helper. Passing parsedKey lets
                    // the helper tell which reference it is resolving from the same settingValue.
                    case QuestionnaireServiceKey.PROGRESSBARSTARTQUESTION:
                    case QuestionnaireServiceKey.PROGRESSBARENDQUESTION:
                    case QuestionnaireServiceKey.COMPLETION_QUESTION:
                    case QuestionnaireServiceKey.RESUME_COMPLETED_QUESTION:
                    case QuestionnaireServiceKey.RESUME_NOT_COMPLETED_QUESTION:
                    case QuestionnaireServiceKey.START_QUESTION:
                    case QuestionnaireServiceKey.QUIT_BUTTON_BRANCH_TO_QUESTION:
                        this.ImportQuestionnaireSettingQuestion(parsedKey, settingValue);
                        break;
                    case QuestionnaireServiceKey.QUIT_BUTTON_ACTION:
                        QuitButtonActions quitbuttonaction;
                        // The ignoreCase flag is true here, so "redirect" and "Redirect" both
                        // parse. The enum is then stored on SurveyOption as its numeric value cast
                        // to byte, not as the enum itself.
                        if (!Enum.TryParse<QuitButtonActions>(settingValue, true, out quitbuttonaction))
                            break;
                        this.context.QuestionnaireVersion.SurveyOption.QuitButtonType = (byte)quitbuttonaction;
                        break;
                    case QuestionnaireServiceKey.DISABLE_SMART_PHONE_MOBILE_SUPPORT:
                        // The generic helper receives the raw string, the target object and an
                        // expression naming the property. Parsing to bool and assigning the
                        // property happen inside it, unlike the inline TryParse cases elsewhere in
                        // this switch.
                        this.SetQuestionnaireSetting<bool>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.DisableSmartPhoneMobileSupport);
                        break;
                    case QuestionnaireServiceKey.DISABLE_SMART_PHONE_GRID_MOBILE_RENDERING:
                        this.SetQuestionnaireSetting<bool>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.DisableSmartPhoneGridMobileRendering);
                        break;
                    case QuestionnaireServiceKey.DISABLE_TABLET_MOBILE_SUPPORT:
                        this.SetQuestionnaireSetting<bool>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.DisableTabletMobileSupport);
                        break;
                    case QuestionnaireServiceKey.DISABLE_TABLET_GRID_MOBILE_RENDERING:
                        this.SetQuestionnaireSetting<bool>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.DisableTabletGridMobileRendering);
                        break;
                    case QuestionnaireServiceKey.SURVEY_PROVIDER_VARIABLE_NAME:
                        // The same helper is used with string, so no parsing is involved for this
                        // key.
                        this.SetQuestionnaireSetting<string>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.SurveyProviderVariableName);
                        break;
                    // The four device categories (unknown, unsupported, mobile, tablet) follow one
                    // pattern of three keys each. The handling type is parsed case-insensitively
                    // into TerminationActions and stored as a byte. The redirect URL is stored
                    // verbatim. The error message goes through SetErrorMessageText with a fixed id
                    // that differs for each category.
                    case QuestionnaireServiceKey.UNKNOWN_DEVICE_HANDLING_TYPE:
                        TerminationActions actions;
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out actions))
                            break;
                        this.context.QuestionnaireVersion.SurveyOption.UnknownDeviceHandlingType = (byte)actions;
                        break;
                    case QuestionnaireServiceKey.UNKNOWN_DEVICE_REDIRECT_URL:
                        // Redirect URLs are assigned without any parsing or check, so an empty
                        // string is stored as given.
                        this.context.QuestionnaireVersion.SurveyOption.UnknownDeviceRedirectURL = settingValue;
                        break;
                    case QuestionnaireServiceKey.UNKNOWN_DEVICE_ERROR_MESSAGE:
                        // The message is stored per language under a fixed numeric id. Each device
                        // category and each termination outcome below uses its own id, so the ids
                        // must stay distinct between cases.
                        context.QuestionnaireVersion.SetErrorMessageText(5201, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.UNSUPPORTED_DEVICE_HANDLING_TYPE:
                        TerminationActions actions1;
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out actions1))
                            break;
                        this.context.QuestionnaireVersion.SurveyOption.UnsupportedDeviceHandlingType = (byte)actions1;
                        break;
                    case QuestionnaireServiceKey.UNSUPPORTED_DEVICE_REDIRECT_URL:
                        this.context.QuestionnaireVersion.SurveyOption.UnsupportedDeviceRedirectURL = settingValue;
                        break;
                    case QuestionnaireServiceKey.UNSUPPORTED_DEVICE_ERROR_MESSAGE:
                        context.QuestionnaireVersion.SetErrorMessageText(5200, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.MOBILE_DEVICE_HANDLING_TYPE:
                        TerminationActions actions2;
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out actions2))
                            break;
                        this.context.QuestionnaireVersion.SurveyOption.MobileDeviceHandlingType = (byte)actions2;
                        break;
                    case QuestionnaireServiceKey.MOBILE_DEVICE_REDIRECT_URL:
                        this.context.QuestionnaireVersion.SurveyOption.MobileDeviceRedirectURL = settingValue;
                        break;
                    case QuestionnaireServiceKey.MOBILE_DEVICE_ERROR_MESSAGE:
                        context.QuestionnaireVersion.SetErrorMessageText(5202, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.TABLET_DEVICE_HANDLING_TYPE:
                        TerminationActions actions3;
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out actions3))
                            break;
                        this.context.QuestionnaireVersion.SurveyOption.TabletDeviceHandlingType = (byte)actions3;
                        break;
                    case QuestionnaireServiceKey.TABLET_DEVICE_REDIRECT_URL:
                        this.context.QuestionnaireVersion.SurveyOption.TabletDeviceRedirectURL = settingValue;
                        break;
                    case QuestionnaireServiceKey.TABLET_DEVICE_ERROR_MESSAGE:
                        context.QuestionnaireVersion.SetErrorMessageText(5203, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.COLLECT_RESPONDENT_GEO_LOCATION:
                        this.SetQuestionnaireSetting<bool>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.CollectRespondentGeoLocation);
                        break;
                    case QuestionnaireServiceKey.EXECUTE_ADVANCED_ACTIONS_ON_RESUME:
                        this.SetQuestionnaireSetting<bool>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.ExecuteAdvancedActionsOnResume);
                        break;
                    case QuestionnaireServiceKey.SURVEY_POINTS:
                        // The property is nullable int, so the helper is instantiated with int?
                        // rather than int.
                        this.SetQuestionnaireSetting<int?>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.Points);
                        break;
                    // The braces scope inputRequired to this case. The break inside them still
                    // leaves the switch, not just the block, so an unparsable value skips the
                    // assignment.
                    case QuestionnaireServiceKey.INPUT_REQUIRED:
                        {
                            bool inputRequired;
                            if (!Boolean.TryParse(settingValue, out inputRequired))
                                break;
                            this.projectSettings.Value.InputRequired = inputRequired;
                        }
                        break;
                    case QuestionnaireServiceKey.ALLOW_BACKWARD_JUMPS:
                        {
                            bool allowBackwardJumps;
                            if (!Boolean.TryParse(settingValue, out allowBackwardJumps))
                                break;
                            this.projectSettings.Value.AllowBackwardJumps = allowBackwardJumps;
                        }
                        break;
                    case QuestionnaireServiceKey.AUTO_DATA_CLEANING:
                        bool automaticDataCleaning;
                        if (!Boolean.TryParse(settingValue, out automaticDataCleaning))
                            break;
                        this.projectSettings.Value.AutomaticDataCleaning = automaticDataCleaning;
                        break;
                    case QuestionnaireServiceKey.CLEAN_QUESTION_PRELOAD:
                        {
                            // The false initializer is always overwritten by TryParse. When
                            // parsing fails, the break inside the braces exits the switch and the
                            // option is not touched.
                            bool cleanQuestionPreload = false;
                            if (!Boolean.TryParse(settingValue, out cleanQuestionPreload))
                                break;
                            this.context.QuestionnaireVersion.SurveyOption.CleanCallingQuestionOnPreloadBranching = cleanQuestionPreload;
                            break;
                        }
                    case QuestionnaireServiceKey.ALLOW_OPEN_END_LOWER_CASE:
                        bool allowLowerCase;
                        if (!Boolean.TryParse(settingValue, out allowLowerCase))
                            break;
                        this.projectSettings.Value.AllowLowerCaseInOpenEnds = allowLowerCase;
                        break;
                    case QuestionnaireServiceKey.CUSTOM_DOMAIN:
                        // Stored verbatim. An empty string replaces any existing custom domain.
                        this.projectSettings.Value.CustomDomain = settingValue;
                        break;
                    case QuestionnaireServiceKey.CUSTOM_IDENTIFIER:
                        // A null or empty identifier skips the uniqueness check and is stored,
                        // which clears the identifier. A non-empty one is stored only when the
                        // survey service reports it unique for this questionnaireId. For example,
                        // an identifier already used by another survey is dropped.
                        if (!string.IsNullOrEmpty(settingValue) && !DataContext.Current.Survey.IsUniqueSurveyIdentifier(this.questionnaireId, settingValue))
                            break;
                        this.projectSettings.Value.CustomSurveyIdentifier = settingValue;
                        break;
                    case QuestionnaireServiceKey.TERMINATION_ACTION:
                        TerminationActions termination;
                        // TERMINATION_ACTION goes to projectSettings, while COMPLETED, INTERRUPTED
                        // and SCREENEDOUT actions further down go to SurveyOption. Changing one
                        // target does not affect the others.
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out termination))
                            break;
                        this.projectSettings.Value.TerminationAction = termination;
                        break;
                    case QuestionnaireServiceKey.TERMINATION_ACTION_MESSAGE:
                        // The message is written twice: into the project settings per language,
                        // then into the questionnaire version's error-message text. Both copies
                        // are updated from the same value so they stay in step. The quota,
                        // inactive-survey and reaccess message cases follow the same double write.
                        this.projectSettings.Value.SetTerminationMessage(language, settingValue);
                        this.context.QuestionnaireVersion.SetErrorMessageText(5100, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.TERMINATION_ACTION_REDIRECT_URL:
                        this.projectSettings.Value.TerminationUrl = settingValue;
                        break;
                    case QuestionnaireServiceKey.QUOTA_ACTION:
                        QuotaMetOrCloseActions quota;
                        if (!Enum.TryParse<QuotaMetOrCloseActions>(settingValue, true, out quota))
                            break;
                        this.projectSettings.Value.QuotaMetOrCloseAction = quota;
                        break;
                    case QuestionnaireServiceKey.QUOTA_ACTION_MESSAGE:
                        this.projectSettings.Value.SetQuotaMetOrCloseMessage(language, settingValue);
                        this.context.QuestionnaireVersion.SetErrorMessageText(5101, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.QUOTA_ACTION_REDIRECT_URL:
                        this.projectSettings.Value.QuotaMetOrCloseRedirectUrl = settingValue;
                        break;
                    case QuestionnaireServiceKey.COMPLETED_ACTION:
                        TerminationActions termination2;
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out termination2))
                            break;
                        // Unlike the device handling types, the completed, interrupted and
                        // screened-out actions are assigned as TerminationActions directly, with
                        // no byte cast.
                        this.context.QuestionnaireVersion.SurveyOption.CompletedTerminationAction = termination2;
                        break;
                    case QuestionnaireServiceKey.COMPLETED_ACTION_MESSAGE:
                        // Only the questionnaire version's message text is written here. There is
                        // no project-settings copy, unlike TERMINATION_ACTION_MESSAGE.
                        this.context.QuestionnaireVersion.SetErrorMessageText(5102, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.COMPLETED_ACTION_REDIRECT_URL:
                        this.context.QuestionnaireVersion.SurveyOption.CompletedRedirectUrl = settingValue;
                        break;
                    case QuestionnaireServiceKey.INTERRUPTED_ACTION:
                        TerminationActions termination3;
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out termination3))
                            break;
                        this.context.QuestionnaireVersion.SurveyOption.InterruptedTerminationAction = termination3;
                        break;
                    case QuestionnaireServiceKey.INTERRUPTED_ACTION_MESSAGE:
                        this.context.QuestionnaireVersion.SetErrorMessageText(5104, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.INTERRUPTED_ACTION_REDIRECT_URL:
                        this.context.QuestionnaireVersion.SurveyOption.InterruptedRedirectUrl = settingValue;
                        break;
                    case QuestionnaireServiceKey.SCREENEDOUT_ACTION:
                        TerminationActions termination4;
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out termination4))
                            break;
                        this.context.QuestionnaireVersion.SurveyOption.ScreenedOutTerminationAction = termination4;
                        break;
                    case QuestionnaireServiceKey.SCREENEDOUT_ACTION_MESSAGE:
                        this.context.QuestionnaireVersion.SetErrorMessageText(5103, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.SCREENEDOUT_ACTION_REDIRECT_URL:
                        this.context.QuestionnaireVersion.SurveyOption.ScreenedOutRedirectUrl = settingValue;
                        break;
                    case QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION:
                        TerminationActions inactiveSurveyAction;
                        if (!Enum.TryParse<TerminationActions>(settingValue, true, out inactiveSurveyAction))
                            break;
                        this.projectSettings.Value.InactiveSurveyAction = inactiveSurveyAction;
                        break;
                    case QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION_MESSAGE:
                        this.projectSettings.Value.SetInactiveSurveyMessage(language, settingValue);
                        this.context.QuestionnaireVersion.SetErrorMessageText(5204, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION_REDIRECT_URL:
                        this.projectSettings.Value.InactiveSurveyUrl = settingValue;
                        break;
                    case QuestionnaireServiceKey.SURVEY_REACCESS_ACTION:
                        SurveyReaccessActions surveyReaccessAction;
                        if (!Enum.TryParse<SurveyReaccessActions>(settingValue, true, out surveyReaccessAction))
                            break;
                        this.projectSettings.Value.SurveyReaccessAction = surveyReaccessAction;
                        break;
                    case QuestionnaireServiceKey.SURVEY_REACCESS_ACTION_MESSAGE:
                        this.projectSettings.Value.SetSurveyReaccessMessage(language, settingValue);
                        this.context.QuestionnaireVersion.SetErrorMessageText(5205, language, settingValue);
                        break;
                    case QuestionnaireServiceKey.SURVEY_REACCESS_ACTION_REDIRECT_URL:
                        this.projectSettings.Value.SurveyReaccessUrl = settingValue;
                        break;
                    case QuestionnaireServiceKey.SURVEY_ACCESS_MODE:
                        SurveyAccessModes surveyAccessMode;
                        // Case-insensitive parse. An unknown mode name leaves the current access
                        // mode unchanged.
                        if (!Enum.TryParse<SurveyAccessModes>(settingValue, true, out surveyAccessMode))
                            break;
                        this.projectSettings.Value.SurveyAccessMode = surveyAccessMode;
                        break;
                    case QuestionnaireServiceKey.AUTO_GENERATE_PIN:
                        bool autoGeneratePIN;
                        if (!Boolean.TryParse(settingValue, out autoGeneratePIN))
                            break;
                        this.projectSettings.Value.AutoGeneratePin = autoGeneratePIN;
                        break;
                    case QuestionnaireServiceKey.ALLOW_SAVE_AND_CONTINUE:
                        AllowSaveNContinueOptions allowSaveNContinue;
                        if (!Enum.TryParse<AllowSaveNContinueOptions>(settingValue, true, out allowSaveNContinue))
                            break;
                        this.projectSettings.Value.AllowSaveNContinue = allowSaveNContinue;
                        break;
                    case QuestionnaireServiceKey.PREVENT_SURVEY_INDEXING:
                        bool preventIndexing;
                        if (!Boolean.TryParse(settingValue, out preventIndexing))
                            break;
                        this.projectSettings.Value.PreventSurveyIndexing = preventIndexing;
                        break;
                    case QuestionnaireServiceKey.PIN_GENERATION_MASK:
                        this.projectSettings.Value.AutoGeneratePinMask = settingValue;
                        break;
                    case QuestionnaireServiceKey.SURVEY_PASSWORD:
                        // The password string is assigned as given, with no transformation in this
                        // method.
                        this.projectSettings.Value.SurveyPassword = settingValue;
                        break;
                    case QuestionnaireServiceKey.SURVEY_LOGIN_PAGE_URL:
                        this.projectSettings.Value.SurveyLoginPageUrl = settingValue;
                        break;
                    case QuestionnaireServiceKey.SURVEY_START_DATE:
                        DateTime startDate;
                        // Parsing uses the invariant culture, so the format does not depend on the
                        // server's locale. NoCurrentDateDefault means a time-only value such as
                        // "14:30" gets year 1, month 1, day 1 instead of today's date.
                        if (!DateTime.TryParse(settingValue, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out startDate))
                            break;
                        this.projectSettings.Value.SurveyStartDate = startDate;
                        break;
                    case QuestionnaireServiceKey.SURVEY_END_DATE:
                        DateTime endDate;
                        if (!DateTime.TryParse(settingValue, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out endDate))
                            break;
                        this.projectSettings.Value.SurveyEndDate = endDate;
                        break;
                    case QuestionnaireServiceKey.SESSION_TIMEOUT:
                        int sessionTimeout;
                        // Only whole numbers from 1 to 1260 inclusive are accepted. For example,
                        // "30" is stored, while "0", "1261" and "abc" all leave the existing
                        // timeout unchanged.
                        if (!int.TryParse(settingValue, out sessionTimeout) || sessionTimeout < 1 || sessionTimeout > 1260)
                            break;
                        this.projectSettings.Value.SessionTimeout = sessionTimeout;
                        break;
                    case QuestionnaireServiceKey.MAX_ACTIVE_SESSIONS:
                        int maxActiveSessions;
                        // Any integer is accepted here, including zero and negatives, since no
                        // range check is applied.
                        if (!int.TryParse(settingValue, out maxActiveSessions))
                            break;
                        this.projectSettings.Value.MaxActiveSessions = maxActiveSessions;
                        break;
                    case QuestionnaireServiceKey.AUTOSYNCHRONIZEPANELDATA:
                        bool autoSynchronizePanelData;
                        if (!Boolean.TryParse(settingValue, out autoSynchronizePanelData))
                            break;
                        this.context.QuestionnaireVersion.SurveyOption.AutoSynchronizePanelData = autoSynchronizePanelData;
                        break;
                    case QuestionnaireServiceKey.AUTOSYNCHRONIZEPANELDATAEXCLUSIONFILTER:
                        this.context.QuestionnaireVersion.SurveyOption.AutoSynchronizePanelDataExclusionFilter = settingValue;
                        break;
                    case QuestionnaireServiceKey.RESPONSE_TRACKING_MODE:
                        // Enum.Parse is case-sensitive and throws instead of returning false. An
                        // unknown or differently cased mode name raises an exception out of this
                        // method rather than being skipped, and the parsed value is stored as a
                        // byte.
                        this.context.QuestionnaireVersion.SurveyOption.ResponseChangeTrackingMode = (byte)Enum.Parse(typeof(ResponseChangeTrackingMode), settingValue);
                        break;
                    case QuestionnaireServiceKey.RESPONSE_TRACKING_VARIABLES:
                        // The value is wrapped in square brackets before storing. For example,
                        // "Q1,Q2" becomes "[Q1,Q2]" and an empty value becomes "[]".
                        this.context.QuestionnaireVersion.SurveyOption.ResponseChangeTrackingVariables = string.Concat("[", settingValue, "]");
                        break;
                    case QuestionnaireServiceKey.SAVE_RESPONDENT_QUESTIONS_DISPLAY_ORDER:
                        bool saveQuestionDisplayOrder;
                        // This uses the positive form of the TryParse check, but the effect
                        // matches the other boolean cases: an unparsable value leaves the option
                        // as it was.
                        if (bool.TryParse(settingValue, out saveQuestionDisplayOrder))
                            this.context.QuestionnaireVersion.SurveyOption.SaveRespondentQuestionsDisplayOrder = saveQuestionDisplayOrder;
                        break;
                    case QuestionnaireServiceKey.SAVE_RESPONDENT_RANDOMIZATION_POSITION:
                        bool saveRespondentRandomizationPosition;
                        if (bool.TryParse(settingValue, out saveRespondentRandomizationPosition))
                            this.context.QuestionnaireVersion.SurveyOption.SaveRespondentRandomizationPosition = saveRespondentRandomizationPosition;
                        break;
                    case QuestionnaireServiceKey.DEFAULT_VIEWED_BUT_UNASWERED:
                            // Stored verbatim with no parsing.
                            this.context.QuestionnaireVersion.SurveyOption.DefaultViewedUnansweredQuestionCode = settingValue;
                        break;
                    case QuestionnaireServiceKey.AUTO_ADVANCE_MODE:
                        // Like the response tracking mode, this uses Enum.Parse, so an
                        // unrecognized name throws rather than being ignored.
                        this.context.QuestionnaireVersion.SurveyOption.SurveyAutoAdvanceMode = (byte)Enum.Parse(typeof(SurveyAutoAdvanceModes), settingValue);
                        break;
                    case QuestionnaireServiceKey.PII_VARIABLES:
                        // The variable list is imported only when the importing user passes the
                        // CanReadPII check. Otherwise the existing list is kept.
                        if (!DataContext.Current.Security.CanReadPII(this.UserId))
                            break;
                        // Stored upper-cased, so "email,phone" becomes "EMAIL,PHONE".
                        this.context.QuestionnaireVersion.SurveyOption.PIIVariables = settingValue.ToUpper();
                        break;
                    case QuestionnaireServiceKey.SAML_ATTRIBUTE:
                        this.context.QuestionnaireVersion.SurveyOption.SAMLAttribute = settingValue;
                        break;
                    case QuestionnaireServiceKey.ALLOW_CASE_CREATION_ON_MOBILE_DEVICES:
                        this.SetQuestionnaireSetting<bool>(settingValue, context.QuestionnaireVersion.SurveyOption, q => q.AllowCaseCreationOnMobileDevices);
                        break;
                    case QuestionnaireServiceKey.CAPI_RESPONDENT_COLUMN:
                        // This is the only case that uses settingText. Both the text and the value
                        // are handed to the column import.
                        ImportCAPIRespondentColumn(settingText, settingValue);
                        break;
                    case QuestionnaireServiceKey.CLOSED_STRATA_RULE:
                        // The DTO sets only ClosedStrataRule. Enum.Parse is case-sensitive and
                        // throws on an unknown rule name.
                        DataContext.Current.Quota[this.questionnaireId].UpdateSettings(0, new QuotaSettingsDTO { ClosedStrataRule = ((ClosedStrataRule)System.Enum.Parse(typeof(ClosedStrataRule), settingValue)) });
                        break;
                    case QuestionnaireServiceKey.IS_OFFLINE:
                        {
                            bool isCAPI;
                            if (!bool.TryParse(settingValue, out isCAPI))
                                break;
                            // The IS_OFFLINE key is written to the IsCAPI project setting.
                            this.projectSettings.Value.IsCAPI = isCAPI;
                            break;
                        }
                    case QuestionnaireServiceKey.OFFLINE_CONTACTS:
                        {
                            // The value is split on commas with no trimming, so in "a, b" the
                            // second identifier keeps its leading space. An empty value yields a
                            // single empty identifier.
                            string[] userGroupIdentifiers = settingValue.Split(',');
                            List<int> contactsId = new List<int>();
                            // Each identifier is looked up on its own. Unknown users, whether
                            // returned as null or reported by ItemNotFoundException, are skipped,
                            // so one bad entry does not stop the rest. A repeated identifier adds
                            // its id twice.
                            foreach (var userIdentifier in userGroupIdentifiers)
                            {
                                try
                                {
                                    var user = DataContext.Current.User.GetUser(userIdentifier, true);
                                    if (user != null)
                                        contactsId.Add(user.Id);
                                }
                                catch (ItemNotFoundException)
                                { }
                            }
                            // The collected ids are passed even when none resolved, so an empty
                            // list still reaches UpdateOfflineContacts.
                            DataContext.Current.Survey.UpdateOfflineContacts(this.questionnaireId, contactsId);
                            break;
                        }
                    case QuestionnaireServiceKey.OFFLINE_GROUPS:
                        {
                            // Group identifiers are split and looked up the same way as the
                            // contacts above, with unresolved groups skipped.
                            string[] userGroupIdentifiers = settingValue.Split(',');
                            List<int> groupsId = new List<int>();
                            foreach (var userGroupIdentifier in userGroupIdentifiers)
                            {
                                try
                                {
                                    var userGroup = DataContext.Current.User.GetUserGroup(userGroupIdentifier);
                                    if (userGroup != null)
                                        groupsId.Add(userGroup.Id);
                                }
                                catch (ItemNotFoundException)
                                { }
                            }
                            // The resolved group ids, possibly an empty list, are sent to
                            // UpdateSurveyUserGroups for this questionnaire.
                            DataContext.Current.Survey.UpdateSurveyUserGroups(this.questionnaireId, groupsId);
                            break;
                        }
                    case QuestionnaireServiceKey.VIEW_RESPONSES_EXCLUDED_VARIABLES:
                        // Stored verbatim, with no splitting or case change.
                        this.context.QuestionnaireVersion.SurveyOption.ViewResponsesExcludedVariables = settingValue;
                        break;
                    case QuestionnaireServiceKey.ENABLE_LEGACY_BROWSER_WARNING:
                        bool enableWarning;
                        // The warning flag changes only when the value parses as a boolean.
                        if (bool.TryParse(settingValue, out enableWarning))
                        {
                            this.projectSettings.Value.EnableLegacyBrowserWarning = enableWarning;
                        }
                        break;
                    // Recognized keys without a handler, such as QUESTIONNAIRE, end here and leave
                    // all settings unchanged.
                    default:
                        break;
                }
            }
        }
    }
}
