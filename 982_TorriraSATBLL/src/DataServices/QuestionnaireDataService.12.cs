/*
 * Writes a questionnaire version's survey-level settings into a key/value table. Each row is one
 * AddRowToDataTable call, with a section key in the first column and the value in the last.
 * ExportQuestionnaireSettings first covers the version's languages, block randomizations,
 * shortcuts and SurveyOption fields. Then, only for a questionnaire owned by the current client,
 * it adds project settings, quota settings, termination messages and offline-survey details. It
 * reads state held by the partial class (language, context, questionnaireId, projectSettings,
 * isForCopy), so that state must be set before the call. Rows are appended in a fixed order, and
 * many are written only when their source value is present.
 */
using Evsano.API.Client.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Data;
using Evsano.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.SessionState;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Adds rows only; it returns nothing. Every value comes from the version argument, the
        /// shared context, projectSettings or DataContext.Current. Each row passes four text
        /// columns plus a value, and the value can be a string, bool, number, enum or null,
        /// depending on the setting.
        /// </summary>
        private void ExportQuestionnaireSettings(IQuestionnaireVersion version)
        {
            // A QUESTIONNAIRE row with every other column empty goes first, before any LANGUAGE,
            // RANDOMIZATION, SHORTCUT or SETTING row is added.
            AddRowToDataTable(QuestionnaireServiceKey.QUESTIONNAIRE, string.Empty, string.Empty, string.Empty, string.Empty);
            // One LANGUAGE row per language of the version, in the order the Languages collection
            // yields them.
            foreach (IQuestionnaireLanguage lang in version.Languages)
            {
                // The last column reads "Default" only for the language equal to the language
                // field used throughout this export. If that language is not in the version, no
                // row is flagged.
                AddRowToDataTable(QuestionnaireServiceKey.LANGUAGE, lang.Language, string.Empty, string.Empty, (language == lang.Language) ? "Default" : string.Empty);
            }
            // BlocksRandomizations may be null, and then no RANDOMIZATION rows are written. An
            // empty collection has the same result.
            if (version.SurveyOption.BlocksRandomizations != null)
            {
                foreach (IBlocksRandomization entry in version.SurveyOption.BlocksRandomizations)
                {
                    // The summary row names the block range as start and end joined by a dash, so
                    // blocks "B1" and "B3" give "B1-B3". The pattern goes in the fourth column.
                    // The last column holds the partner's Position only when the pattern is
                    // Synchronized and SynchronizeWith is set; otherwise it is empty.
                    AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, entry.StartBlock.Name + "-" + entry.EndBlock.Name, string.Empty, entry.RandomizationPattern.ToString(), entry.RandomizationPattern == RandomizationPattern.Synchronized && entry.SynchronizeWith != null ? entry.SynchronizeWith.Position.ToString() : string.Empty);

                    // Three detail rows follow each summary row, all under the RANDOMIZATION key,
                    // and tell themselves apart by the name in the second column. This one and the
                    // next store the start and end block names on their own.
                    AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, "RandomizationStart", string.Empty, string.Empty, entry.StartBlock.Name);
                    AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, "RandomizationEnd", string.Empty, string.Empty, entry.EndBlock.Name);
                    // When SeedAjustment is null, the entry's Id is written in its place, so this
                    // row always carries a value.
                    AddRowToDataTable(QuestionnaireServiceKey.RANDOMIZATION, "RandomizationSeedAjustment", string.Empty, string.Empty, entry.SeedAjustment ?? entry.Id);
                }
            }

            // A null Shortcuts collection is skipped, with no SHORTCUT rows.
            if (version.SurveyOption.Shortcuts != null)
            {
                // Export only the valid shortcuts
                var validShortcuts = version.SurveyOption.Shortcuts.Where(x => x.BranchToBlock != null);

                // Shortcuts whose BranchToBlock is null were filtered out above, which also keeps
                // the Name access below from reaching a null block.
                foreach (IShortcut entry in validShortcuts)
                {
                    // Row layout: target block name, shortcut Id, exit target, and the shortcut's
                    // text in the current language.
                    AddRowToDataTable(QuestionnaireServiceKey.SHORTCUT, entry.BranchToBlock.Name, entry.Id.ToString(), entry.ExitTo.ToString(), entry.GetText(language));
                }
            }

            // The survey title is a theme text rather than a SurveyOption field. The theme's
            // default-text item for SurveyTitle gives an Id, which is then looked up on the theme
            // for the current language.
            IThemeDefaultText theme = context.ThemeDefaultTexts.GetByItem(ThemeDefaultTextItem.SurveyTitle);
            if (theme != null)
            {
                // The lookup uses context.QuestionnaireVersion's theme, not the version argument,
                // and it uses the language field.
                ILocalizableText text = context.QuestionnaireVersion.Theme.GetThemeText(theme.Id, language);
                // No title row is written when the theme item is missing, the text is missing, or
                // its text is null or empty.
                if (text != null && !string.IsNullOrEmpty(text.Text))
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_TITLE, string.Empty, string.Empty, text.Text);
                }
            }

            // The next six settings each hold a question reference. Each is exported by the
            // question's Name and only when the reference is set, so an unset question produces no
            // row at all rather than an empty value.
            if (version.SurveyOption.CompletionQuestion != null)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.COMPLETION_QUESTION, string.Empty, string.Empty, version.SurveyOption.CompletionQuestion.Name);
            }

            if (version.SurveyOption.ProgressionStartQuestion != null)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.PROGRESSBARSTARTQUESTION, string.Empty, string.Empty, version.SurveyOption.ProgressionStartQuestion.Name);
            }

            if (version.SurveyOption.ProgressionEndQuestion != null)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.PROGRESSBARENDQUESTION, string.Empty, string.Empty, version.SurveyOption.ProgressionEndQuestion.Name);
            }

            if (version.SurveyOption.StartQuestion != null)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.START_QUESTION, string.Empty, string.Empty, version.SurveyOption.StartQuestion.Name);
            }

            if (version.SurveyOption.ResumeCompletedQuestion != null)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.RESUME_COMPLETED_QUESTION, string.Empty, string.Empty, version.SurveyOption.ResumeCompletedQuestion.Name);
            }

            if (version.SurveyOption.ResumeNotCompletedQuestion != null)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.RESUME_NOT_COMPLETED_QUESTION, string.Empty, string.Empty, version.SurveyOption.ResumeNotCompletedQuestion.Name);
            }

            // Always written. The stored integer is cast to QuitButtonActions and exported by its
            // enum name, so a value with no matching member is written as its number.
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.QUIT_BUTTON_ACTION, string.Empty, string.Empty, ((QuitButtonActions)version.SurveyOption.QuitButtonType).ToString());

            // The branch-to question is written only when set, whatever the quit action is.
            if (version.SurveyOption.QuitButtonBranchToQuestion != null)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.QUIT_BUTTON_BRANCH_TO_QUESTION, string.Empty, string.Empty, version.SurveyOption.QuitButtonBranchToQuestion.Name);
            }

            // The excluded-variables text is written only when it is non-empty.
            if (!string.IsNullOrEmpty(version.SurveyOption.ViewResponsesExcludedVariables))
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.VIEW_RESPONSES_EXCLUDED_VARIABLES, string.Empty, string.Empty, version.SurveyOption.ViewResponsesExcludedVariables);
            }

            // These flags are written every time, so the table holds an explicit value even when a
            // feature is left at its default.
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.DISABLE_SMART_PHONE_MOBILE_SUPPORT, string.Empty, string.Empty, version.SurveyOption.DisableSmartPhoneMobileSupport);
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.DISABLE_SMART_PHONE_GRID_MOBILE_RENDERING, string.Empty, string.Empty, version.SurveyOption.DisableSmartPhoneGridMobileRendering);
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.DISABLE_TABLET_MOBILE_SUPPORT, string.Empty, string.Empty, version.SurveyOption.DisableTabletMobileSupport);
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.DISABLE_TABLET_GRID_MOBILE_RENDERING, string.Empty, string.Empty, version.SurveyOption.DisableTabletGridMobileRendering);

            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.AUTOSYNCHRONIZEPANELDATA, string.Empty, string.Empty, version.SurveyOption.AutoSynchronizePanelData);
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.AUTOSYNCHRONIZEPANELDATAEXCLUSIONFILTER, string.Empty, string.Empty, version.SurveyOption.AutoSynchronizePanelDataExclusionFilter);
            // Written unconditionally, together with the two auto-synchronize settings above, and
            // passed through as stored.
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.DEFAULT_VIEWED_BUT_UNASWERED, string.Empty, string.Empty, version.SurveyOption.DefaultViewedUnansweredQuestionCode);

            // dtype is reused for four device kinds: unknown, unsupported, mobile and tablet. Each
            // stored integer is cast to TerminationActions and written only when it is not None.
            var dtype = (TerminationActions)version.SurveyOption.UnknownDeviceHandlingType;
            if (dtype != TerminationActions.None)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.UNKNOWN_DEVICE_HANDLING_TYPE, string.Empty, string.Empty, dtype);
                // A redirect URL is written only inside its handling-type block. A URL stored
                // while the handling type is None is therefore not exported.
                if (!string.IsNullOrEmpty(version.SurveyOption.UnknownDeviceRedirectURL))
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.UNKNOWN_DEVICE_REDIRECT_URL, string.Empty, string.Empty, version.SurveyOption.UnknownDeviceRedirectURL);
                }
            }
            // Same pattern as the unknown-device block, for unsupported devices.
            dtype = (TerminationActions)version.SurveyOption.UnsupportedDeviceHandlingType;
            if (dtype != TerminationActions.None)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.UNSUPPORTED_DEVICE_HANDLING_TYPE, string.Empty, string.Empty, dtype);
                if (!string.IsNullOrEmpty(version.SurveyOption.UnsupportedDeviceRedirectURL))
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.UNSUPPORTED_DEVICE_REDIRECT_URL, string.Empty, string.Empty, version.SurveyOption.UnsupportedDeviceRedirectURL);
                }
            }
            // Same pattern, for mobile devices.
            dtype = (TerminationActions)version.SurveyOption.MobileDeviceHandlingType;
            if (dtype != TerminationActions.None)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.MOBILE_DEVICE_HANDLING_TYPE, string.Empty, string.Empty, dtype);
                if (!string.IsNullOrEmpty(version.SurveyOption.MobileDeviceRedirectURL))
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.MOBILE_DEVICE_REDIRECT_URL, string.Empty, string.Empty, version.SurveyOption.MobileDeviceRedirectURL);
                }
            }
            // Same pattern, for tablet devices.
            dtype = (TerminationActions)version.SurveyOption.TabletDeviceHandlingType;
            if (dtype != TerminationActions.None)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.TABLET_DEVICE_HANDLING_TYPE, string.Empty, string.Empty, dtype);
                if (!string.IsNullOrEmpty(version.SurveyOption.TabletDeviceRedirectURL))
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.TABLET_DEVICE_REDIRECT_URL, string.Empty, string.Empty, version.SurveyOption.TabletDeviceRedirectURL);
                }
            }

            // Geo-location collection and replaying advanced actions on resume are always written
            // as stored.
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.COLLECT_RESPONDENT_GEO_LOCATION, string.Empty, string.Empty, version.SurveyOption.CollectRespondentGeoLocation);
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.EXECUTE_ADVANCED_ACTIONS_ON_RESUME, string.Empty, string.Empty, version.SurveyOption.ExecuteAdvancedActionsOnResume);

            // Points are written only when not null.
            if (version.SurveyOption.Points != null)
            {
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_POINTS, string.Empty, string.Empty, version.SurveyOption.Points);
            }

            // Response-change tracking settings are exported only when the application config is
            // not SaaS. Under SaaS neither the mode nor the variable list appears.
            if (!ConfigManager.ApplicationConfig.IsSaaS)
            {
                // The stored integer is cast to ResponseChangeTrackingMode, so the value is the
                // enum rather than the raw number.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.RESPONSE_TRACKING_MODE, string.Empty, string.Empty, (ResponseChangeTrackingMode)version.SurveyOption.ResponseChangeTrackingMode);

                // The variable list matters only in TrackVariables mode, so it is written only
                // then.
                if (version.SurveyOption.ResponseChangeTrackingMode == (int)ResponseChangeTrackingMode.TrackVariables)
                {
                    // Square brackets are stripped from the stored list, so "[Q1],[Q2]" is
                    // exported as "Q1,Q2".
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.RESPONSE_TRACKING_VARIABLES, string.Empty, string.Empty, version.SurveyOption.ResponseChangeTrackingVariables.Replace("[", "").Replace("]", ""));
                }
            }

            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SAVE_RESPONDENT_QUESTIONS_DISPLAY_ORDER, string.Empty, string.Empty, version.SurveyOption.SaveRespondentQuestionsDisplayOrder);
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SAVE_RESPONDENT_RANDOMIZATION_POSITION, string.Empty, string.Empty, version.SurveyOption.SaveRespondentRandomizationPosition);
            // The auto-advance mode is stored as an integer and cast to SurveyAutoAdvanceModes
            // here.
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.AUTO_ADVANCE_MODE, string.Empty, string.Empty, (SurveyAutoAdvanceModes)version.SurveyOption.SurveyAutoAdvanceMode);

            // The PII variable list is upper-cased. When it is null, the null-conditional call
            // yields null and the row is still added with a null value.
            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.PII_VARIABLES, string.Empty, string.Empty, version.SurveyOption.PIIVariables?.ToUpper());

            // Everything below runs only when the questionnaire's ContextId equals the current
            // client's Id. This block covers project settings, quotas, end-of-survey actions,
            // access control and offline data, and it is skipped for a questionnaire from another
            // context.
            if (version.Questionnaire.ContextId == DataContext.Current.ClientId)
            {
                // The objective is read by the questionnaireId field rather than
                // version.Questionnaire.Id, and it is written only when greater than zero.
                int objective = DataContext.Current.Survey.GetSurveyObjective(questionnaireId);
                if (objective > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_OBJECTIVE, string.Empty, string.Empty, objective);
                }

                // qSetting is declared outside the try so the offline section further down can
                // reuse it. It stays null when fetching quota settings fails.
                QuotaSettingsDTO qSetting = null;
                try
                {
                    // If the lookup or GetSettings throws, the empty catch swallows it. Both quota
                    // rows are then skipped, and if a throw happens after the first row was added,
                    // only that row remains.
                    qSetting = DataContext.Current.Quota[version.Questionnaire.Id].GetSettings();
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.QUOTAS_ACTIVE, string.Empty, string.Empty, qSetting.Active);
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.QUOTAS_IN_PERCENT, string.Empty, string.Empty, qSetting.InPercent);
                }
                catch
                {
                }

                // The core project settings are written every time for the client's own
                // questionnaires. projectSettings.Value is read for each row.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.INPUT_REQUIRED, string.Empty, string.Empty, projectSettings.Value.InputRequired);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.ALLOW_BACKWARD_JUMPS, string.Empty, string.Empty, projectSettings.Value.AllowBackwardJumps);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.AUTO_DATA_CLEANING, string.Empty, string.Empty, projectSettings.Value.AutomaticDataCleaning);
                // Unlike its neighbours, this value comes from SurveyOption, not projectSettings.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.CLEAN_QUESTION_PRELOAD, string.Empty, string.Empty, version.SurveyOption.CleanCallingQuestionOnPreloadBranching);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.ALLOW_OPEN_END_LOWER_CASE, string.Empty, string.Empty, projectSettings.Value.AllowLowerCaseInOpenEnds);

                // The null-and-length test is the same as a non-empty check. An empty custom
                // domain or identifier produces no row.
                if (projectSettings.Value.CustomDomain != null && projectSettings.Value.CustomDomain.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.CUSTOM_DOMAIN, string.Empty, string.Empty, projectSettings.Value.CustomDomain);
                }
                if (projectSettings.Value.CustomSurveyIdentifier != null && projectSettings.Value.CustomSurveyIdentifier.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.CUSTOM_IDENTIFIER, string.Empty, string.Empty, projectSettings.Value.CustomSurveyIdentifier);
                }

                // The termination group, like the quota, completed, interrupted, screened-out,
                // inactive and reaccess groups below, writes three things: the action row always,
                // the message row always, and the redirect URL row only when the URL is non-empty.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.TERMINATION_ACTION, string.Empty, string.Empty, projectSettings.Value.TerminationAction);

                // The message text is fetched from context.Messages for context.QuestionnaireId in
                // the current language, so a multi-language export holds only that language's
                // message.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.TERMINATION_ACTION_MESSAGE, string.Empty, string.Empty, context.Messages.GetMessageText(context.QuestionnaireId, MessageCodeType.TerminationMessage, language));
                if (projectSettings.Value.TerminationUrl != null && projectSettings.Value.TerminationUrl.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.TERMINATION_ACTION_REDIRECT_URL, string.Empty, string.Empty, projectSettings.Value.TerminationUrl);
                }

                // The quota action and URL come from projectSettings.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.QUOTA_ACTION, string.Empty, string.Empty, projectSettings.Value.QuotaMetOrCloseAction);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.QUOTA_ACTION_MESSAGE, string.Empty, string.Empty, context.Messages.GetMessageText(context.QuestionnaireId, MessageCodeType.QuotaMetClosedMessage, language));
                if (projectSettings.Value.QuotaMetOrCloseRedirectUrl != null && projectSettings.Value.QuotaMetOrCloseRedirectUrl.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.QUOTA_ACTION_REDIRECT_URL, string.Empty, string.Empty, projectSettings.Value.QuotaMetOrCloseRedirectUrl);
                }

                // The completed, interrupted and screened-out actions and URLs come from
                // SurveyOption, not projectSettings.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.COMPLETED_ACTION, string.Empty, string.Empty, version.SurveyOption.CompletedTerminationAction);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.COMPLETED_ACTION_MESSAGE, string.Empty, string.Empty, context.Messages.GetMessageText(context.QuestionnaireId, MessageCodeType.CompletedTerminationMessage, language));
                if (version.SurveyOption.CompletedRedirectUrl != null && version.SurveyOption.CompletedRedirectUrl.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.COMPLETED_ACTION_REDIRECT_URL, string.Empty, string.Empty, version.SurveyOption.CompletedRedirectUrl);
                }

                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.INTERRUPTED_ACTION, string.Empty, string.Empty, version.SurveyOption.InterruptedTerminationAction);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.INTERRUPTED_ACTION_MESSAGE, string.Empty, string.Empty, context.Messages.GetMessageText(context.QuestionnaireId, MessageCodeType.InterruptedTerminationMessage, language));
                if (version.SurveyOption.InterruptedRedirectUrl != null && version.SurveyOption.InterruptedRedirectUrl.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.INTERRUPTED_ACTION_REDIRECT_URL, string.Empty, string.Empty, version.SurveyOption.InterruptedRedirectUrl);
                }

                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SCREENEDOUT_ACTION, string.Empty, string.Empty, version.SurveyOption.ScreenedOutTerminationAction);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SCREENEDOUT_ACTION_MESSAGE, string.Empty, string.Empty, context.Messages.GetMessageText(context.QuestionnaireId, MessageCodeType.ScreenedOutTerminationMessage, language));
                if (version.SurveyOption.ScreenedOutRedirectUrl != null && version.SurveyOption.ScreenedOutRedirectUrl.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SCREENEDOUT_ACTION_REDIRECT_URL, string.Empty, string.Empty, version.SurveyOption.ScreenedOutRedirectUrl);
                }

                // The inactive-survey and reaccess actions and URLs come from projectSettings
                // again.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION, string.Empty, string.Empty, projectSettings.Value.InactiveSurveyAction);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION_MESSAGE, string.Empty, string.Empty, context.Messages.GetMessageText(context.QuestionnaireId, MessageCodeType.InactiveSurveyMessage, language));
                if (projectSettings.Value.InactiveSurveyUrl != null && projectSettings.Value.InactiveSurveyUrl.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION_REDIRECT_URL, string.Empty, string.Empty, projectSettings.Value.InactiveSurveyUrl);
                }

                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_REACCESS_ACTION, string.Empty, string.Empty, projectSettings.Value.SurveyReaccessAction);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_REACCESS_ACTION_MESSAGE, string.Empty, string.Empty, context.Messages.GetMessageText(context.QuestionnaireId, MessageCodeType.SurveyReaccessMessage, language));
                if (projectSettings.Value.SurveyReaccessUrl != null && projectSettings.Value.SurveyReaccessUrl.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_REACCESS_ACTION_REDIRECT_URL, string.Empty, string.Empty, projectSettings.Value.SurveyReaccessUrl);
                }
                // Access mode, PIN auto-generation, save-and-continue and indexing prevention are
                // always written.
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_ACCESS_MODE, string.Empty, string.Empty, projectSettings.Value.SurveyAccessMode);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.AUTO_GENERATE_PIN, string.Empty, string.Empty, projectSettings.Value.AutoGeneratePin);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.ALLOW_SAVE_AND_CONTINUE, string.Empty, string.Empty, projectSettings.Value.AllowSaveNContinue);
                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.PREVENT_SURVEY_INDEXING, string.Empty, string.Empty, projectSettings.Value.PreventSurveyIndexing);

                // The SAML attribute is exported only when the access mode is SAML, even if one is
                // stored for another mode.
                if (projectSettings.Value.SurveyAccessMode == SurveyAccessModes.SAML)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SAML_ATTRIBUTE, string.Empty, string.Empty, version.SurveyOption.SAMLAttribute);
                }

                // The optional access values that follow (PIN mask, password, login page URL) are
                // each written only when non-empty.
                if (projectSettings.Value.AutoGeneratePinMask != null && projectSettings.Value.AutoGeneratePinMask.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.PIN_GENERATION_MASK, string.Empty, string.Empty, projectSettings.Value.AutoGeneratePinMask);
                }
                if (projectSettings.Value.SurveyPassword != null && projectSettings.Value.SurveyPassword.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_PASSWORD, string.Empty, string.Empty, projectSettings.Value.SurveyPassword);
                }
                if (projectSettings.Value.SurveyLoginPageUrl != null && projectSettings.Value.SurveyLoginPageUrl.Length > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_LOGIN_PAGE_URL, string.Empty, string.Empty, projectSettings.Value.SurveyLoginPageUrl);
                }
                if (projectSettings.Value.SurveyStartDate.HasValue)
                {
                    // Start and end dates use the "g" format with the invariant culture. That
                    // gives a short date plus short time, and it does not depend on the server's
                    // culture.
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_START_DATE, string.Empty, string.Empty, projectSettings.Value.SurveyStartDate.Value.ToString("g", System.Globalization.CultureInfo.InvariantCulture));
                }
                if (projectSettings.Value.SurveyEndDate.HasValue)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_END_DATE, string.Empty, string.Empty, projectSettings.Value.SurveyEndDate.Value.ToString("g", System.Globalization.CultureInfo.InvariantCulture));
                }
                // Session timeout and max active sessions are written only when greater than zero,
                // so zero or a negative value leaves no row.
                if (projectSettings.Value.SessionTimeout > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SESSION_TIMEOUT, string.Empty, string.Empty, projectSettings.Value.SessionTimeout);
                }
                if (projectSettings.Value.MaxActiveSessions > 0)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.MAX_ACTIVE_SESSIONS, string.Empty, string.Empty, projectSettings.Value.MaxActiveSessions);
                }

                // Unlike the URL checks, this tests only for null, so an empty variable name is
                // still written.
                if (version.SurveyOption.SurveyProviderVariableName != null)
                {
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.SURVEY_PROVIDER_VARIABLE_NAME, string.Empty, string.Empty, version.SurveyOption.SurveyProviderVariableName);
                }

                AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.ENABLE_LEGACY_BROWSER_WARNING, string.Empty, string.Empty, projectSettings.Value.EnableLegacyBrowserWarning);

                // The offline-survey section runs only when the survey is flagged as offline. Its
                // rows follow all the regular settings.
                if (DataContext.Current.Survey.IsOfflineSurvey(version.Questionnaire.Id))
                {
                    // IS_OFFLINE is written only when exporting for a copy, and then always as
                    // true.
                    if (isForCopy)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.IS_OFFLINE, string.Empty, string.Empty, true);
                    }
                    // Case creation on mobile devices is written for every offline survey, copy or
                    // not.
                    AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.ALLOW_CASE_CREATION_ON_MOBILE_DEVICES, string.Empty, string.Empty, version.SurveyOption.AllowCaseCreationOnMobileDevices);

                    // qSetting is null when the quota fetch failed above, and then this row is
                    // skipped. A null ClosedStrataRule is written as its type's default value.
                    if (qSetting != null)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.CLOSED_STRATA_RULE, string.Empty, string.Empty, qSetting.ClosedStrataRule.GetValueOrDefault());
                    }
                    // Contact Ids are resolved to user names one by one. Contacts whose name is
                    // null or empty are dropped, so the list can be shorter than contactIds.
                    var contactIds = DataContext.Current.Survey.GetOfflineContactIds(version.Questionnaire.Id);
                    List<string> userNames = new List<string>();
                    foreach (var contactId in contactIds)
                    {
                        var userName = DataContext.Current.User.GetUserName(contactId);
                        if (!string.IsNullOrEmpty(userName))
                        {
                            userNames.Add(userName);
                        }
                    }

                    // Names are joined with commas and no spaces, so "u1" and "u2" become "u1,u2".
                    // No row is written when no name resolved.
                    if (userNames.Count > 0)
                    {
                        AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.OFFLINE_CONTACTS, string.Empty, string.Empty, string.Join(",", userNames));
                    }

                    // User groups are exported only for a copy. As with contacts, groups that are
                    // missing or have an empty name are skipped.
                    if (isForCopy)
                    {
                        var userGroupIds = DataContext.Current.Survey.GetSurveyUserGroups(version.Questionnaire.Id);
                        List<string> userGroups = new List<string>();
                        foreach (var userGroupId in userGroupIds)
                        {
                            var userGroup = DataContext.Current.User.GetUserGroup(userGroupId);
                            if (userGroup != null && !string.IsNullOrEmpty(userGroup.Name))
                            {
                                userGroups.Add(userGroup.Name);
                            }
                        }

                        // Group names are joined with commas in the order of the Ids returned. No
                        // row is written when none resolved.
                        if (userGroups.Count > 0)
                        {
                            AddRowToDataTable(QuestionnaireServiceKey.SETTING, QuestionnaireServiceKey.OFFLINE_GROUPS, string.Empty, string.Empty, string.Join(",", userGroups));
                        }

                    }

                }
            }
        }
    }
}
