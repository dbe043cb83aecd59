/*
 * Imports a parsed questionnaire definition into the data layer. It copies survey options, quota
 * settings and project settings from key/value dictionaries, builds choice lists with per-choice
 * logic, open ends and texts, and creates blocks with their questions, settings and translations.
 * Choice lists and survey options are written through the shared `version` field, and entities are
 * created and saved through the shared `context`. UpdateChoiceListReferences links variables found
 * by name to choice lists by their position in `version.ChoiceLists`, so it only has effect once
 * both choice lists and variables exist. ImportChoiceLists saves once at its end, ImportBlocks
 * saves after every block, and quota and project settings are persisted by their own update and
 * save calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Web;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Interfaces;
using Evsano.API.SAT;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Model.SAT;
using Evsano.Model.SAT.Enums;
using MelviVio.Web.Controls.Grids;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireJsonService
    {
        #region Private Methods
        /// <summary>
        /// Copies each survey-level option from the settings dictionary onto
        /// `version.SurveyOption`. Settings that hold a question name are turned into question
        /// entities through GetQuestionByName, so they point at whatever questions that lookup can
        /// find when this runs. Flags pass an explicit default as the third argument; most default
        /// to false, but ExecuteAdvancedActionsOnResume and AllowCaseCreationOnMobileDevices
        /// default to true.
        /// </summary>
        private void ImportSurveyOptions(IDictionary<string, object> settings)
        {
            version.SurveyOption.CompletionQuestion = GetQuestionByName(GetSettingValue<string>(settings, QuestionnaireServiceKey.COMPLETION_QUESTION));
            version.SurveyOption.ProgressionStartQuestion = GetQuestionByName(GetSettingValue<string>(settings, QuestionnaireServiceKey.PROGRESSBARSTARTQUESTION));
            version.SurveyOption.ProgressionEndQuestion = GetQuestionByName(GetSettingValue<string>(settings, QuestionnaireServiceKey.PROGRESSBARENDQUESTION));
            version.SurveyOption.StartQuestion = GetQuestionByName(GetSettingValue<string>(settings, QuestionnaireServiceKey.START_QUESTION));
            version.SurveyOption.ResumeCompletedQuestion = GetQuestionByName(GetSettingValue<string>(settings, QuestionnaireServiceKey.RESUME_COMPLETED_QUESTION));
            version.SurveyOption.ResumeNotCompletedQuestion = GetQuestionByName(GetSettingValue<string>(settings, QuestionnaireServiceKey.RESUME_NOT_COMPLETED_QUESTION));
            version.SurveyOption.DisableSmartPhoneMobileSupport = GetSettingValue(settings, QuestionnaireServiceKey.DISABLE_SMART_PHONE_MOBILE_SUPPORT, false);
            version.SurveyOption.DisableSmartPhoneGridMobileRendering = GetSettingValue(settings, QuestionnaireServiceKey.DISABLE_SMART_PHONE_GRID_MOBILE_RENDERING, false);
            version.SurveyOption.DisableTabletMobileSupport = GetSettingValue(settings, QuestionnaireServiceKey.DISABLE_TABLET_MOBILE_SUPPORT, false);
            version.SurveyOption.DisableTabletGridMobileRendering = GetSettingValue(settings, QuestionnaireServiceKey.DISABLE_TABLET_GRID_MOBILE_RENDERING, false);
            version.SurveyOption.AutoSynchronizePanelData = GetSettingValue(settings, QuestionnaireServiceKey.AUTOSYNCHRONIZEPANELDATA, false);
            version.SurveyOption.AutoSynchronizePanelDataExclusionFilter = GetSettingValue<string>(settings, QuestionnaireServiceKey.AUTOSYNCHRONIZEPANELDATAEXCLUSIONFILTER);
            version.SurveyOption.CollectRespondentGeoLocation = GetSettingValue(settings, QuestionnaireServiceKey.COLLECT_RESPONDENT_GEO_LOCATION, false);
            version.SurveyOption.ExecuteAdvancedActionsOnResume = GetSettingValue(settings, QuestionnaireServiceKey.EXECUTE_ADVANCED_ACTIONS_ON_RESUME, true);
            version.SurveyOption.CleanCallingQuestionOnPreloadBranching = GetSettingValue(settings, QuestionnaireServiceKey.CLEAN_QUESTION_PRELOAD, false);

            // The setting is read as a QuitButtonActions value with Disabled as the default, then
            // cast to byte because the option property stores the numeric value.
            version.SurveyOption.QuitButtonType = (byte)GetSettingValue(settings, QuestionnaireServiceKey.QUIT_BUTTON_ACTION, QuitButtonActions.Disabled);
            version.SurveyOption.QuitButtonBranchToQuestion = GetQuestionByName(GetSettingValue<string>(settings, QuestionnaireServiceKey.QUIT_BUTTON_BRANCH_TO_QUESTION));

            // Each termination outcome (completed, interrupted, screened out) has an action,
            // defaulting to DisplayMessage, and a separate redirect URL string.
            version.SurveyOption.CompletedTerminationAction = GetSettingValue(settings, QuestionnaireServiceKey.COMPLETED_ACTION, TerminationActions.DisplayMessage);
            version.SurveyOption.CompletedRedirectUrl = GetSettingValue<string>(settings, QuestionnaireServiceKey.COMPLETED_ACTION_REDIRECT_URL);
            version.SurveyOption.InterruptedTerminationAction = GetSettingValue(settings, QuestionnaireServiceKey.INTERRUPTED_ACTION, TerminationActions.DisplayMessage);
            version.SurveyOption.InterruptedRedirectUrl = GetSettingValue<string>(settings, QuestionnaireServiceKey.INTERRUPTED_ACTION_REDIRECT_URL);
            version.SurveyOption.ScreenedOutTerminationAction = GetSettingValue(settings, QuestionnaireServiceKey.SCREENEDOUT_ACTION, TerminationActions.DisplayMessage);
            version.SurveyOption.ScreenedOutRedirectUrl = GetSettingValue<string>(settings, QuestionnaireServiceKey.SCREENEDOUT_ACTION_REDIRECT_URL);
            version.SurveyOption.SAMLAttribute = GetSettingValue<string>(settings, QuestionnaireServiceKey.SAML_ATTRIBUTE);

            version.SurveyOption.SurveyProviderVariableName = GetSettingValue<string>(settings, QuestionnaireServiceKey.SURVEY_PROVIDER_VARIABLE_NAME);


            version.SurveyOption.AllowCaseCreationOnMobileDevices = GetSettingValue(settings, QuestionnaireServiceKey.ALLOW_CASE_CREATION_ON_MOBILE_DEVICES, true);
            // Like the quit button type, the auto-advance mode is read as an enum with Disabled as
            // the default and stored as a byte.
            version.SurveyOption.SurveyAutoAdvanceMode = (byte)GetSettingValue(settings, QuestionnaireServiceKey.AUTO_ADVANCE_MODE, SurveyAutoAdvanceModes.Disabled);
            version.SurveyOption.ViewResponsesExcludedVariables = GetSettingValue<string>(settings, QuestionnaireServiceKey.VIEW_RESPONSES_EXCLUDED_VARIABLES);

            version.SurveyOption.DefaultViewedUnansweredQuestionCode = GetSettingValue<string>(settings, QuestionnaireServiceKey.DEFAULT_VIEWED_BUT_UNASWERED);
        }

        /// <summary>
        /// Builds a quota settings DTO from the dictionary and hands it to the quota store of the
        /// given questionnaire, recording userId as the user making the change. The three bool
        /// flags are read without an explicit default, and ClosedStrataRule is read as a nullable
        /// enum.
        /// </summary>
        private void ImportQuotaSettings(int questionnaireId, IDictionary<string, object> settings, int userId)
        {
            var quotaSettings = new QuotaSettingsDTO
            {
                Active = GetSettingValue<bool>(settings, QuestionnaireServiceKey.QUOTAS_ACTIVE),
                InPercent = GetSettingValue<bool>(settings, QuestionnaireServiceKey.QUOTAS_IN_PERCENT),
                Synchronize = GetSettingValue<bool>(settings, QuestionnaireServiceKey.QUOTAS_SYNCHRONIZE),
                ClosedStrataRule = GetSettingValue<ClosedStrataRule?>(settings, QuestionnaireServiceKey.CLOSED_STRATA_RULE)
            };

            // The quota store is reached through the `DataContext.Current` singleton indexed by
            // questionnaire id, not through the shared `context` field used for entity creation.
            DataContext.Current.Quota[questionnaireId].UpdateSettings(userId, quotaSettings);
        }

        /// <summary>
        /// Loads the questionnaire's existing project settings, overwrites them from the
        /// dictionary, and saves them with userId. A few values are applied only when they pass a
        /// check, so a rejected value leaves the stored setting unchanged.
        /// </summary>
        private void ImportProjectSettings(int questionnaireId, IDictionary<string, object> settings, int userId)
        {
            var projectSettings = DataContext.Current.Survey.GetProjectSettings(questionnaireId, false);

            // InputRequired, AllowBackwardJumps and AllowLowerCaseInOpenEnds default to true;
            // AutomaticDataCleaning defaults to false.
            projectSettings.InputRequired = GetSettingValue(settings, QuestionnaireServiceKey.INPUT_REQUIRED, true);
            projectSettings.AllowBackwardJumps = GetSettingValue(settings, QuestionnaireServiceKey.ALLOW_BACKWARD_JUMPS, true);
            projectSettings.AutomaticDataCleaning = GetSettingValue(settings, QuestionnaireServiceKey.AUTO_DATA_CLEANING, false);
            projectSettings.AllowLowerCaseInOpenEnds = GetSettingValue(settings, QuestionnaireServiceKey.ALLOW_OPEN_END_LOWER_CASE, true);
            projectSettings.CustomDomain = GetSettingValue<string>(settings, QuestionnaireServiceKey.CUSTOM_DOMAIN);

            var customSurveyID = GetSettingValue<string>(settings, QuestionnaireServiceKey.CUSTOM_IDENTIFIER);
            // An empty or missing custom identifier is always applied, which clears it. A
            // non-empty one is applied only if the survey store reports it unique for this
            // questionnaire; otherwise the previous identifier stays.
            if (string.IsNullOrEmpty(customSurveyID) || DataContext.Current.Survey.IsUniqueSurveyIdentifier(questionnaireId, customSurveyID))
            {
                projectSettings.CustomSurveyIdentifier = customSurveyID;
            }

            projectSettings.TerminationAction = GetSettingValue(settings, QuestionnaireServiceKey.TERMINATION_ACTION, TerminationActions.DisplayMessage);
            projectSettings.TerminationUrl = GetSettingValue<string>(settings, QuestionnaireServiceKey.TERMINATION_ACTION_REDIRECT_URL);

            // Quota met/closed uses its own action enum and defaults to displaying a message and
            // exiting, unlike the other actions, which default to DisplayMessage.
            projectSettings.QuotaMetOrCloseAction = GetSettingValue(settings, QuestionnaireServiceKey.QUOTA_ACTION, QuotaMetOrCloseActions.DisplayMessageAndExit);
            projectSettings.QuotaMetOrCloseRedirectUrl = GetSettingValue<string>(settings, QuestionnaireServiceKey.QUOTA_ACTION_REDIRECT_URL);

            projectSettings.InactiveSurveyAction = GetSettingValue(settings, QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION, TerminationActions.DisplayMessage);
            projectSettings.InactiveSurveyUrl = GetSettingValue<string>(settings, QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION_REDIRECT_URL);
            projectSettings.SurveyReaccessAction = GetSettingValue(settings, QuestionnaireServiceKey.SURVEY_REACCESS_ACTION, SurveyReaccessActions.DisplayMessage);
            projectSettings.SurveyReaccessUrl = GetSettingValue<string>(settings, QuestionnaireServiceKey.SURVEY_REACCESS_ACTION_REDIRECT_URL);

            projectSettings.SurveyAccessMode = GetSettingValue(settings, QuestionnaireServiceKey.SURVEY_ACCESS_MODE, SurveyAccessModes.OpenAccess);
            projectSettings.AutoGeneratePin = GetSettingValue<bool>(settings, QuestionnaireServiceKey.AUTO_GENERATE_PIN);
            projectSettings.AllowSaveNContinue = GetSettingValue(settings, QuestionnaireServiceKey.ALLOW_SAVE_AND_CONTINUE, AllowSaveNContinueOptions.DisplayCompletionHints);
            projectSettings.PreventSurveyIndexing = GetSettingValue<bool>(settings, QuestionnaireServiceKey.PREVENT_SURVEY_INDEXING);
            projectSettings.AutoGeneratePinMask = GetSettingValue<string>(settings, QuestionnaireServiceKey.PIN_GENERATION_MASK);
            projectSettings.SurveyPassword = GetSettingValue<string>(settings, QuestionnaireServiceKey.SURVEY_PASSWORD);
            projectSettings.SurveyLoginPageUrl = GetSettingValue<string>(settings, QuestionnaireServiceKey.SURVEY_LOGIN_PAGE_URL);
            // Start and end dates are read as nullable DateTime values.
            projectSettings.SurveyStartDate = GetSettingValue<DateTime?>(settings, QuestionnaireServiceKey.SURVEY_START_DATE);
            projectSettings.SurveyEndDate = GetSettingValue<DateTime?>(settings, QuestionnaireServiceKey.SURVEY_END_DATE);

            var sessionTimeout = GetSettingValue<int>(settings, QuestionnaireServiceKey.SESSION_TIMEOUT);
            // Only timeouts from 1 to 1260 inclusive are stored. For example, a missing or zero
            // value, or 1500, leaves the current timeout as it was, while 30 replaces it.
            if (sessionTimeout >= 1 && sessionTimeout <= 1260)
            {
                projectSettings.SessionTimeout = sessionTimeout;
            }

            projectSettings.MaxActiveSessions = GetSettingValue<int>(settings, QuestionnaireServiceKey.MAX_ACTIVE_SESSIONS);

            projectSettings.EnableLegacyBrowserWarning = GetSettingValue<bool>(settings, QuestionnaireServiceKey.ENABLE_LEGACY_BROWSER_WARNING);

            // Persists the updated settings with userId; the second argument is false here, as it
            // is in the load call above.
            projectSettings.Save(userId, false);
        }

        /// <summary>
        /// Creates one choice list entity on `version` for each inner sequence of choices, in input
        /// order. That order matters because UpdateChoiceListReferences later picks lists by
        /// position. Each choice gets its flags, parent value, optional skip and display logic,
        /// open-end configuration, remaining free-form settings and translated texts. All changes
        /// are saved once after every list has been processed.
        /// </summary>
        private void ImportChoiceLists(IEnumerable<IEnumerable<Choice>> choiceLists)
        {
            // Keys handled explicitly below, plus DisplayIfDisableInstead, are listed here so the
            // generic settings loop does not copy them a second time as raw string settings.
            string[] settingsToIgnore = { "Default", "Visible", "Fixed", "Exclusive", "OpenEndAnswerCode", "OpenEndType", "OpenEndVariable", "OpenEndLines", "OpenEndSize", "MinOpenEndLength", "MaxOpenEndLength", "DisplayOpenEndOnlyWhenSelected", "EnforceOpenEnd", "OpenEndHeight", "OpenEndWidth", "DisplayIfDisableInstead" };
            foreach (var choiceList in choiceLists)
            {
                var choiceListEntity = context.ChoiceLists.CreateChoiceList(version);

                foreach (var choice in choiceList)
                {
                    var choiceEntity = choiceListEntity.AddChoice(choice.Value);

                    // Choices are visible by default and not default-selected, fixed or exclusive
                    // unless the settings say so.
                    choiceEntity.Default = GetSettingValue(choice.Settings, "Default", false);
                    choiceEntity.Visible = GetSettingValue(choice.Settings, "Visible", true);
                    choiceEntity.Fixed = GetSettingValue(choice.Settings, "Fixed", false);
                    choiceEntity.Exclusive = GetSettingValue(choice.Settings, "Exclusive", false);
                    choiceEntity.ParentValue = choice.ParentValue;

                    // Logic entities are created only for non-blank expressions, and
                    // ImportSkipLogic is used for both skip logic and display logic.
                    if (!string.IsNullOrWhiteSpace(choice.SkipLogic))
                    {
                        choiceEntity.SkipLogic = context.ChoiceLists.CreateChoiceSkipLogic(choiceEntity);
                        ImportSkipLogic(choiceEntity.SkipLogic, choice.SkipLogic);
                    }

                    if (!string.IsNullOrWhiteSpace(choice.DisplayLogic))
                    {
                        choiceEntity.DisplayLogic = context.ChoiceLists.CreateChoiceDisplayLogic(choiceEntity);
                        ImportSkipLogic(choiceEntity.DisplayLogic, choice.DisplayLogic);
                    }

                    var openEndType = GetSettingValue(choice.Settings, "OpenEndType", GridOpenEndType.None);
                    var openEndVariable = GetSettingValue<string>(choice.Settings, "OpenEndVariable");
                    // An open end is configured only when a type other than None is given. Without
                    // an open-end variable, its properties are stored directly on the choice. With
                    // a variable, a grid open-end settings object is built and stored under
                    // "OpenEnd", but only when CreateGridOpenEnd returns one.
                    if (openEndType != GridOpenEndType.None)
                    {
                        if (string.IsNullOrWhiteSpace(openEndVariable))
                        {
                            choiceEntity.OpenEndType = (byte)openEndType;
                            choiceEntity.OpenEndLines = GetSettingValue<int>(choice.Settings, "OpenEndLines");
                            choiceEntity.OpenEndSize = GetSettingValue<string>(choice.Settings, "OpenEndSize");
                            choiceEntity.OpenEndMinLength = GetSettingValue<int?>(choice.Settings, "MinOpenEndLength");
                            choiceEntity.OpenEndMaxLength = GetSettingValue<int?>(choice.Settings, "MaxOpenEndLength");
                            choiceEntity.OpenEndDisplayWhenSelected = GetSettingValue<bool>(choice.Settings, "DisplayOpenEndOnlyWhenSelected");
                            choiceEntity.EnforceOpenEnd = GetSettingValue<bool>(choice.Settings, "EnforceOpenEnd");
                            choiceEntity.OpenEndHeight = GetSettingValue<string>(choice.Settings, "OpenEndHeight");
                            choiceEntity.OpenEndWidth = GetSettingValue<string>(choice.Settings, "OpenEndWidth");
                        }
                        else
                        {
                            var openEndSettings = CreateGridOpenEnd(choice.Settings, choice.OpenEndDisplayLogic);
                            if (openEndSettings != null)
                            {
                                choiceEntity.SetSetting<OpenEndSettings>("OpenEnd", openEndSettings);
                            }
                        }

                    }

                    // Copies every remaining setting not in the ignore list. DisableColumns is
                    // stored as a list of column numbers; other keys are stored as strings, and
                    // blank values are skipped.
                    if (choice.Settings != null)
                    {
                        foreach (var setting in choice.Settings.Where(s => !settingsToIgnore.Contains(s.Key)))
                        {
                            var settingValue = setting.Value?.ToString();

                            if (setting.Key == "DisableColumns")
                            {
                                // A blank DisableColumns value is stored as "[]", an empty list,
                                // rather than being skipped like other blank settings.
                                if (string.IsNullOrWhiteSpace(settingValue))
                                {
                                    choiceEntity.SetSetting(setting.Key, "[]");
                                    continue;
                                }

                                // Splits on commas, trims each part and parses it as an int. A
                                // part that does not parse becomes 0, so "1, x,3" yields 1, 0, 3.
                                IEnumerable<int> columns = settingValue.Split(',').Select(s =>
                                {
                                    var column = 0;
                                    int.TryParse(s.Trim(), out column);
                                    return column;
                                });

                                choiceEntity.SetSetting(setting.Key, columns);

                                continue;
                            }

                            if (string.IsNullOrWhiteSpace(settingValue)) continue;

                            choiceEntity.SetSetting(setting.Key, settingValue);
                        }
                    }

                    // Texts are applied last, after all settings, for each choice.
                    ImportChoiceTexts(choiceEntity, choice.TranslatedTexts);
                }
            }

            context.SaveChanges();
        }

        /// <summary>
        /// Walks every variable in every question of every block and, when the variable names a
        /// choice list id, assigns the matching list from `version.ChoiceLists` to the variable
        /// entity found by name. Variables without a matching entity are skipped.
        /// </summary>
        private void UpdateChoiceListReferences(IEnumerable<Block> blocks)
        {
            foreach (var block in blocks)
            {
                foreach (var question in block.Questions)
                {
                    foreach (var variable in question.Variables)
                    {
                        if (variable.ChoiceListId.HasValue)
                        {
                            var variableEntity = GetVariableByName(variable.Name);

                            if (variableEntity != null)
                            {
                                // The id is treated as a zero-based position in
                                // `version.ChoiceLists`, not a database key. An out-of-range id
                                // yields null, which is then assigned and leaves the variable with
                                // no list.
                                var choiceList = version.ChoiceLists.ElementAtOrDefault(variable.ChoiceListId.Value);

                                variableEntity.ChoiceList = choiceList;

                                // HasOpenEnd is only ever switched on here, when some choice in
                                // the list has an open end and the variable type allows one. It is
                                // never reset to false.
                                if (choiceList?.Choices != null && choiceList.Choices.Any(choice => (OpenEndType)choice.OpenEnd != OpenEndType.None) && context.Variables.CanHaveOpenEnd(variableEntity))
                                {
                                    variableEntity.HasOpenEnd = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each text key, KEY_TEXT entries become the choice's text per language. Any other key
        /// becomes a translatable setting with that key as its name, holding one value per
        /// language.
        /// </summary>
        private void ImportChoiceTexts(IChoice choiceEntity, IDictionary<string, IDictionary<string, string>> translatedTexts)
        {
            foreach (var translatedText in translatedTexts)
            {
                Action<KeyValuePair<string, string>> setText;
                if (translatedText.Key == KEY_TEXT)
                    setText = t => choiceEntity.SetText(t.Key, t.Value);
                else
                    setText = t => choiceEntity.AddTranslatableSetting(translatedText.Key, t.Key, t.Value);
                // Each entry's key is the language and its value is the text for that language.
                translatedText.Value.ToList().ForEach(setText);
            }
        }

        /// <summary>
        /// Creates blocks in input order with zero-based positions, copies their flags, attaches a
        /// custom theme when needed, and imports their questions. Changes are saved after each
        /// block, not once at the end.
        /// </summary>
        private void ImportBlocks(IEnumerable<Block> blocks, int userId, bool overrideStructure = false)
        {
            var blockPosition = 0;
            foreach (var block in blocks)
            {
                var blockEntity = context.Blocks.CreateBlock(block.Name, blockPosition);
                blockEntity.Description = GetSettingValue<string>(block.Settings, "Description");
                blockEntity.AutoPageBreakAfterQuestion = GetSettingValue<bool>(block.Settings, "AutoPageBreak");
                blockEntity.AutoAdvance = GetSettingValue<bool>(block.Settings, "AutoAdvance");
                blockEntity.DisplayShortcuts = GetSettingValue<bool>(block.Settings, "DisplayShortcuts");
                blockEntity.IsSection = GetSettingValue<bool>(block.Settings, "IsSection");
                // A missing theme forces the default theme, which guarantees `block.Theme` is
                // non-null in the custom-theme branch below.
                blockEntity.UseDefaultTheme = GetSettingValue<bool>(block.Settings, "UseDefaultTheme") || block.Theme == null;
                blockEntity.EnableLooping = GetSettingValue<bool>(block.Settings, "EnableLooping");
                blockEntity.MaxLoopSize = GetSettingValue<int>(block.Settings, "MaxLoopSize");

                // Load the custom theme if necessary.
                if (!blockEntity.UseDefaultTheme)
                {
                    blockEntity.Theme = context.Themes.CreateTheme(block.Theme.Name, userId);
                    ImportTheme(blockEntity.Theme, block.Theme, true);
                }

                // overrideStructure is passed unchanged to question creation.
                ImportQuestions(blockEntity, block.Questions.ToArray(), userId, overrideStructure);

                blockPosition++;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Creates each question in order within the block, sets Active and AnswerRequired, imports
        /// variables, generic settings and texts, and then applies grid or lookup-table extras
        /// before adding the question to the block. Page breaks take their own position slot, so
        /// positions are not the same as question indexes.
        /// </summary>
        private void ImportQuestions(IBlock blockEntity, IEnumerable<Question> questions, int userId, bool overrideStructure)
        {
            var questionPosition = 0;

            // Randomization keys are kept out of the generic settings pass. Active and
            // AnswerRequired are also listed because they are set explicitly right after creation.
            string[] settingsToIgnore =
            {
                "RandomizationPattern",
                "RandomizationGroupCount",
                "RandomizationGroupPattern",
                "RandomizationSynchronizedQuestionId",
                "VariableRandomizationPattern",
                "VariableRandomizationGroupCount",
                "VariableRandomizationGroupPattern",
                "VariableRandomizationSyncQuestionId",
                "RowRandomizationPattern",
                "RowRandomizationGroupCount",
                "RowRandomizationGroupPattern",
                "RowRandomizationSyncQuestionId",
                "ColumnRandomizationPattern",
                "ColumnRandomizationGroupCount",
                "ColumnRandomizationGroupPattern",
                "ColumnRandomizationSyncQuestionId",
                "AnswerRequired",
                "Active"
            };

            // Per-type extra exclusions. For example, a TableController question's "Type" setting
            // is not copied as a generic setting.
            var specialQuestionSettings = new Dictionary<QuestionTypes, IEnumerable<string>>()
            {
                { QuestionTypes.TableController, new []{ "Type" } }
            };

            foreach (var question in questions)
            {
                // The question type entity is looked up by the enum value's name.
                var questionType = context.QuestionTypes.GetByName(question.Type.ToString());
                var questionEntity = context.Questions.CreateQuestion(question.Name, questionType, blockEntity, questionPosition, userId, overrideStructure);

                // Questions are active by default and require an answer unless the settings say
                // otherwise.
                questionEntity.Active = GetSettingValue(question.Settings, "Active", true);
                questionEntity.AnswerRequired = GetSettingValue(question.Settings, "AnswerRequired", AnswerRequired.Yes);

                ImportVariables(questionEntity, question.Variables);

                // When the type has no entry, specialSettings stays null and only the shared
                // ignore list is used.
                specialQuestionSettings.TryGetValue(question.Type, out IEnumerable<string> specialSettings);

                var settingsNotSupported = specialSettings != null ? settingsToIgnore.Concat(specialSettings) : settingsToIgnore;

                ImportQuestionSettings(questionEntity, question.Settings, settingsNotSupported);

                ImportQuestionTexts(questionEntity, question.TranslatedTexts);

                // Grid settings and grid translatable settings are imported only for types whose
                // group is named "GridTypes".
                if (questionEntity.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    ImportGridSettings(questionEntity, question);
                    ImportGridTranslatableSettings(questionEntity, question);

                }

                // A lookup-table question stores the found table's id as a string under the
                // "LookupTable" setting definition. If no table matches the "Name" setting, no
                // reference is added.
                if (question.Type == QuestionTypes.LookupTable)
                {
                    var name = GetSettingValue<string>(question.Settings, "Name");
                    var lookupTable = DataContext.Current.LookupTables.GetLookupTable(name);
                    if (lookupTable != null)
                        questionEntity.AddSetting(questionEntity.Type.GetSettingDefinition("LookupTable"), lookupTable.Id.ToString());
                }


                blockEntity.AddQuestion(questionEntity);
                questionPosition++;


                // A page break takes the next position after the question. For example, a question
                // at 0 followed by a break puts the break at 1 and the next question at 2.
                if (question.IsPageBreak)
                {
                    blockEntity.AddPageBreak(questionPosition, true);
                    questionPosition++;
                }
            }
        }

        /// <summary>
        /// Sets each setting whose key is not ignored on the question through the question store. A
        /// null settings dictionary imports nothing.
        /// </summary>
        private void ImportQuestionSettings(IQuestion questionEntity, IDictionary<string, object> settings, IEnumerable<string> settingsToIgnore)
        {
            if (settings != null)
            {
                foreach (var setting in settings)
                {
                    if (!settingsToIgnore.Contains(setting.Key))
                        context.Questions.SetSetting(questionEntity, setting.Key, setting.Value);
                }
            }
        }

        /// <summary>
        /// Applies title, text and short text per language through their dedicated setters. Every
        /// other key not in the ignore list becomes a translatable setting whose definition is
        /// looked up from the question type by that key. A null dictionary imports nothing.
        /// </summary>
        private void ImportQuestionTexts(IQuestion questionEntity, IDictionary<string, IDictionary<string, string>> translatedTexts)
        {
            if (translatedTexts != null)
            {
                if (translatedTexts.ContainsKey(KEY_TITLE))
                    translatedTexts[KEY_TITLE].ToList().ForEach(t => questionEntity.SetTitle(t.Key, t.Value));

                if (translatedTexts.ContainsKey(KEY_TEXT))
                    translatedTexts[KEY_TEXT].ToList().ForEach(t => questionEntity.SetText(t.Key, t.Value));

                if (translatedTexts.ContainsKey(KEY_SHORT_TEXT))
                    translatedTexts[KEY_SHORT_TEXT].ToList().ForEach(t => questionEntity.SetShortText(t.Key, t.Value));

                // Title, text and short text were handled above. The search, selection, data-table
                // and row/column keys are also kept out of this generic pass.
                string[] settingsToIgnore =
                {
                    KEY_TITLE,
                    KEY_TEXT,
                    KEY_SHORT_TEXT,
                    KEY_SEARCH,
                    KEY_DATA_TABLE_LENGTH_MENU,
                    KEY_SELECTED_ITEMS_LIMIT,
                    KEY_SELECTED_ITEMS,
                    KEY_DATA_TABLE_EMPTY_TABLE,
                    KEY_DATA_TABLE_INFO,
                    KEY_DATA_TABLE_INFO_FILTERED,
                    "ColumnTranslatableSettings",
                    "RowTranslatableSettings"
                };

                Func<KeyValuePair<string, IDictionary<string, string>>, bool> translationSettingsExtractionPredicate =
                    _ => !settingsToIgnore.Contains(_.Key);
                using (var translatedSettingsEnumerator = translatedTexts
                    .Where(translationSettingsExtractionPredicate)
                    .GetEnumerator())
                {
                    while (translatedSettingsEnumerator.MoveNext())
                    {
                        var translatedText = translatedSettingsEnumerator.Current;
                        // Sets the translatable setting in each language.
                        translatedText.Value.ToList().ForEach(t => questionEntity.AddTranslatableSetting(questionEntity.Type.GetSettingDefinition(translatedText.Key), t.Key, t.Value));
                    }
                }
            }
        }
        #endregion
    }
}
