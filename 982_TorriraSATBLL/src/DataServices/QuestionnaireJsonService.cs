/*
 * Builds a serializable Questionnaire snapshot from the questionnaire version held by an
 * IQuestionnaireContext. Export creates a fresh ExporterState and runs ExportChoiceLists before
 * anything else, then fills the result's properties in written order, several of which read
 * collections held in that state (choice lists, languages, question styles). Questionnaire-level
 * settings, custom properties and offline columns are read through DataContext.Get, keyed by the
 * questionnaire's ContextId. Settings are collected into typed dictionaries, stripped of null
 * values and re-keyed by name. Theme export takes one of two paths depending on whether the
 * context uses S2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.Settings;
using Evsano.API.Survey;
using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Framework.Extensions;
using Evsano.Model;
using Evsano.Data;
using System.Globalization;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireJsonService
    {
        /// <summary>
        /// Stamped into the _v field of every Questionnaire built by Export.
        /// </summary>
        public const string JSON_VERSION = "2.0.0";

        public const string KEY_AREA = "AREA";
        public const string KEY_CARD = "CARD";
        public const string KEY_CHOICE = "CHOICE";
        public const string KEY_COLUMN = "COLUMN";
        public const string KEY_DROPDOWN = "DROPDOWN";
        public const string KEY_MORE = "MORE";
        public const string KEY_ROW = "ROW";
        public const string KEY_SHORT_TEXT = "SHORT_TEXT";
        public const string KEY_TEXT = "TEXT";
        public const string KEY_TITLE = "TITLE";
        public const string KEY_SHORTCUT = "SHORTCUT";
        public const string KEY_VARIABLE = "VARIABLE";

        public const string KEY_CHOICE_EXP_PROP = "CHOICE_";
        public const string KEY_EMPTY_CHOICE = "$CH_";

        public const string KEY_SEARCH = "SEARCH";
        public const string KEY_SELECTED_ITEMS = "SELECTED_ITEMS";
        public const string KEY_SELECTED_ITEMS_LIMIT = "SELECTED_ITEMS_LIMIT";
        public const string KEY_DATA_TABLE_EMPTY_TABLE = "DATA_TABLE_EMPTY_TABLE";
        public const string KEY_DATA_TABLE_INFO = "DATA_TABLE_INFO";
        public const string KEY_DATA_TABLE_INFO_FILTERED = "DATA_TABLE_INFO_FILTERED";
        public const string KEY_DATA_TABLE_LENGTH_MENU = "DATA_TABLE_LENGTH_MENU";

        /// <summary>
        /// Export puts this text between the rendered theme CSS and the theme's custom CSS. Because
        /// it is a CSS comment padded with newlines, the joined text stays valid CSS and the custom
        /// part is easy to find.
        /// </summary>
        const string CUSTOM_CSS_SEPARATOR = " \n/******* Custom CSS *******/\n ";

        /// <summary>
        /// Stays null until Export runs. ExportShortcutTexts and ExportThemeCss read it, so they
        /// need Export to have set it first. Each Export call replaces it, so nothing carries over
        /// between exports.
        /// </summary>
        ExporterState state = null;

        IQuestionnaireContext context;
        /// <summary>
        /// Taken from the context once, in the constructor. If the context later points at another
        /// version, this service keeps exporting the one it captured.
        /// </summary>
        IQuestionnaireVersion version;
        readonly QuestionnaireJsonOptions options;

        /// <summary>
        /// Maps operator text to OperatorType using the default case-sensitive string comparer.
        /// Lookups must match exactly, e.g. "IS NOT EMPTY" in upper case with single spaces; "is
        /// empty" or "&lt;&gt;" find nothing.
        /// </summary>
        IDictionary<string, OperatorType> logicOperators = new Dictionary<string, OperatorType>
        {
            ["IS EMPTY"] = OperatorType.Empty,
            ["IS NOT EMPTY"] = OperatorType.NotEmpty,
            ["CONTAINS"] = OperatorType.Contains,
            ["DOES NOT CONTAIN"] = OperatorType.DoesNotContain,
            ["="] = OperatorType.Equals,
            ["!="] = OperatorType.DifferentThan,
            ["<"] = OperatorType.LessThan,
            ["<="] = OperatorType.LessThanOrEqual,
            [">"] = OperatorType.MoreThan,
            [">="] = OperatorType.MoreThanOrEqual,
            ["LIKE"] = OperatorType.Like,
            ["NOT LIKE"] = OperatorType.NotLike
        };

        /// <summary>
        /// Delegates to the two-argument constructor with a default QuestionnaireJsonOptions, so
        /// options is never null when built this way.
        /// </summary>
        public QuestionnaireJsonService( IQuestionnaireContext context )
            : this( context, new QuestionnaireJsonOptions() )
        {
        }

        public QuestionnaireJsonService( IQuestionnaireContext context, QuestionnaireJsonOptions options )
        {
            this.context = context;
            this.version = context.QuestionnaireVersion;
            this.options = options;
        }

        /// <summary>
        /// The result is built in one object initializer, whose assignments run top to bottom. Any
        /// state that ExportChoiceLists or ExportBlocks add is therefore already in place when
        /// ChoiceLists, Languages and QuestionStyles are read. Moving those reads above the Export*
        /// calls would assign collections before they are filled.
        /// </summary>
        public Questionnaire Export()
        {
            // A new state per call keeps lookups from a previous export out of this one.
            this.state = new ExporterState( this.context, this.version );

            this.ExportChoiceLists();

            // _d records the export time in UTC, not the local time of the server.
            var questionnaire = new Questionnaire
            {
                _v = JSON_VERSION,
                _d = DateTime.UtcNow,

                Id = this.version.Questionnaire.Id,
                Version = this.version.Version,
                
				UseS2 = this.version.Questionnaire.UseS2,
                Name = this.version.Questionnaire.Name,

                Blocks = this.ExportBlocks( this.version.Blocks.OrderBy( x => x.Position ) ),
                ChoiceLists = this.state.choiceListById,

                DefaultLanguage = this.version.SurveyOption.DefaultLanguage,
                Languages = this.state.languages,
                QuestionStyles = this.state.questionStyleById,

                Shortcuts = this.ExportShortcuts( this.version.SurveyOption.Shortcuts ),
                Randomizations = this.ExportRandomizations( ),
                Columns = this.ExportColumns(),
                Settings = ExportQuestionnaireSettings(),
                TranslatedTexts = this.ExportMessagesAndErrors(),

                SurveyProperties = this.ExportSurveyProperties(),
                Theme = this.ExportTheme( this.version.Theme ),
            };

            return questionnaire;
        }

        /// <summary>
        /// Values are gathered under QuestionnaireServiceKey keys in a Dictionary, whose Add throws
        /// on a repeated key, so each key may be added at most once on any path. At the end,
        /// entries with null values are removed and keys become their enum member names. For
        /// example, a null SAMLAttribute adds nothing, and SESSION_TIMEOUT is written as
        /// "SESSION_TIMEOUT".
        /// </summary>
        IDictionary<string, object> ExportQuestionnaireSettings()
        {
            var result = new Dictionary<QuestionnaireServiceKey, object>();

            // The objective is read here but only written out further down when it is greater than
            // zero.
            var objective = DataContext.Get( this.version.Questionnaire.ContextId ).Survey.GetSurveyObjective( this.version.Questionnaire.Id );

            // The null-conditional call makes qsettings null when the quota indexer returns null
            // for this questionnaire. The quota block below then adds nothing.
            QuotaSettingsDTO qsettings = DataContext.Get(this.version.Questionnaire.ContextId).Quota[this.version.Questionnaire.Id]?.GetSettings();

            // Project settings come from the same data context as the objective and quotas.
            // Entries that follow use either these project settings or the version's SurveyOption,
            // depending on where each value is stored.
            var psettings = DataContext.Get(this.version.Questionnaire.ContextId).Survey.GetProjectSettings(this.version.Questionnaire.Id, false);
            // --- SurveyOption ---

            if (this.version.SurveyOption.CompletionQuestionId.HasValue && this.version.SurveyOption.CompletionQuestion != null)
            {
                // Each question reference is exported by name only when both its id and its loaded
                // question are present. A set id whose question is not loaded leaves the key out
                // rather than failing on a null Name.
                result.Add(QuestionnaireServiceKey.COMPLETION_QUESTION, this.version.SurveyOption.CompletionQuestion.Name);
            }

            
            if (this.version.SurveyOption.ProgressionStartQuestionId.HasValue && this.version.SurveyOption.ProgressionStartQuestion != null)
            {
                result.Add(QuestionnaireServiceKey.PROGRESSBARSTARTQUESTION, this.version.SurveyOption.ProgressionStartQuestion.Name);
            }

            if (this.version.SurveyOption.ProgressionEndQuestionId.HasValue && this.version.SurveyOption.ProgressionEndQuestion != null)
            {
                result.Add(QuestionnaireServiceKey.PROGRESSBARENDQUESTION, this.version.SurveyOption.ProgressionEndQuestion.Name); 
            }

            if (this.version.SurveyOption.StartQuestionId.HasValue && this.version.SurveyOption.StartQuestion != null)
            {
                result.Add(QuestionnaireServiceKey.START_QUESTION, this.version.SurveyOption.StartQuestion.Name); 
            }

            if (this.version.SurveyOption.ResumeCompletedQuestionId.HasValue && this.version.SurveyOption.ResumeCompletedQuestion != null)
            {
                result.Add(QuestionnaireServiceKey.RESUME_COMPLETED_QUESTION, this.version.SurveyOption.ResumeCompletedQuestion.Name);
            }

            if (this.version.SurveyOption.ResumeNotCompletedQuestionId.HasValue && this.version.SurveyOption.ResumeNotCompletedQuestion != null)
            {
                result.Add(QuestionnaireServiceKey.RESUME_NOT_COMPLETED_QUESTION, this.version.SurveyOption.ResumeNotCompletedQuestion.Name);
            }

            // These flags are added without any condition. Boxed non-null values survive the final
            // null filter, so they always appear in the output.
            result.Add(QuestionnaireServiceKey.DISABLE_SMART_PHONE_MOBILE_SUPPORT, this.version.SurveyOption.DisableSmartPhoneMobileSupport);
            result.Add(QuestionnaireServiceKey.DISABLE_SMART_PHONE_GRID_MOBILE_RENDERING, this.version.SurveyOption.DisableSmartPhoneGridMobileRendering);
            result.Add(QuestionnaireServiceKey.DISABLE_TABLET_MOBILE_SUPPORT, this.version.SurveyOption.DisableTabletMobileSupport);

            result.Add(QuestionnaireServiceKey.DISABLE_TABLET_GRID_MOBILE_RENDERING, this.version.SurveyOption.DisableTabletGridMobileRendering);
            result.Add(QuestionnaireServiceKey.AUTOSYNCHRONIZEPANELDATA, this.version.SurveyOption.AutoSynchronizePanelData);
            result.Add(QuestionnaireServiceKey.AUTOSYNCHRONIZEPANELDATAEXCLUSIONFILTER, this.version.SurveyOption.AutoSynchronizePanelDataExclusionFilter);
            result.Add(QuestionnaireServiceKey.DEFAULT_VIEWED_BUT_UNASWERED, this.version.SurveyOption.DefaultViewedUnansweredQuestionCode );
            result.Add(QuestionnaireServiceKey.COLLECT_RESPONDENT_GEO_LOCATION, this.version.SurveyOption.CollectRespondentGeoLocation );
            result.Add(QuestionnaireServiceKey.EXECUTE_ADVANCED_ACTIONS_ON_RESUME, this.version.SurveyOption.ExecuteAdvancedActionsOnResume );
           
            // quotas specific
            if (objective > 0)
                result.Add(QuestionnaireServiceKey.SURVEY_OBJECTIVE, objective);
            

            // Above, SURVEY_OBJECTIVE is written only for a positive objective. Here, quota keys
            // appear only when quota settings exist. ClosedStrataRule is nullable; when it is
            // unset, GetValueOrDefault yields the enum's default value, and that member's name is
            // written.
            if (qsettings != null)
            {
                result.Add(QuestionnaireServiceKey.QUOTAS_ACTIVE, qsettings.Active);
                result.Add(QuestionnaireServiceKey.QUOTAS_IN_PERCENT, qsettings.InPercent);
                result.Add(QuestionnaireServiceKey.CLOSED_STRATA_RULE, qsettings.ClosedStrataRule.GetValueOrDefault().ToString());
               result.Add(QuestionnaireServiceKey.QUOTAS_SYNCHRONIZE, qsettings.Synchronize); 
               
            }

            // --- ProjectSettings ---

            result.Add(QuestionnaireServiceKey.INPUT_REQUIRED, psettings.InputRequired);
            // Project-level flags follow. CLEAN_QUESTION_PRELOAD sits among them but comes from
            // SurveyOption.
            result.Add(QuestionnaireServiceKey.ALLOW_BACKWARD_JUMPS, psettings.AllowBackwardJumps);

            result.Add(QuestionnaireServiceKey.AUTO_DATA_CLEANING, psettings.AutomaticDataCleaning);
            result.Add(QuestionnaireServiceKey.CLEAN_QUESTION_PRELOAD, this.version.SurveyOption.CleanCallingQuestionOnPreloadBranching);

            result.Add(QuestionnaireServiceKey.ALLOW_OPEN_END_LOWER_CASE, psettings.AllowLowerCaseInOpenEnds);

            // Optional text settings are added only when non-empty, so consumers see a missing key
            // rather than an empty string.
            if (!string.IsNullOrEmpty(psettings.CustomDomain))
            {
                result.Add(QuestionnaireServiceKey.CUSTOM_DOMAIN, psettings.CustomDomain );
            }


            if (!string.IsNullOrEmpty(psettings.CustomSurveyIdentifier))
            {
                result.Add(QuestionnaireServiceKey.CUSTOM_IDENTIFIER, psettings.CustomSurveyIdentifier );
            }
            
            // The stored number is cast to QuitButtonActions before ToString. A number with no
            // matching member comes out as its digits, e.g. "7", not a name.
            result.Add(QuestionnaireServiceKey.QUIT_BUTTON_ACTION, ((QuitButtonActions)this.version.SurveyOption.QuitButtonType).ToString() );

            if (this.version.SurveyOption.QuitButtonBranchToQuestionId.HasValue && this.version.SurveyOption.QuitButtonBranchToQuestion != null)
            {
                result.Add(QuestionnaireServiceKey.QUIT_BUTTON_BRANCH_TO_QUESTION, this.version.SurveyOption.QuitButtonBranchToQuestion.Name);
            }

            // Each termination-style action (termination, quota, completed, interrupted, screened
            // out, inactive, reaccess) is always written by name. Its redirect URL is written only
            // when one is set.
            result.Add(QuestionnaireServiceKey.TERMINATION_ACTION, psettings.TerminationAction.ToString() );
            if (!string.IsNullOrEmpty(psettings.TerminationUrl))
            {
                result.Add(QuestionnaireServiceKey.TERMINATION_ACTION_REDIRECT_URL, psettings.TerminationUrl );
            }

            result.Add(QuestionnaireServiceKey.QUOTA_ACTION, psettings.QuotaMetOrCloseAction.ToString() );
            if (!string.IsNullOrEmpty(psettings.QuotaMetOrCloseRedirectUrl))
            {
                result.Add(QuestionnaireServiceKey.QUOTA_ACTION_REDIRECT_URL, psettings.QuotaMetOrCloseRedirectUrl );
            }

            result.Add(QuestionnaireServiceKey.COMPLETED_ACTION, this.version.SurveyOption.CompletedTerminationAction.ToString() );
            if (!string.IsNullOrEmpty(this.version.SurveyOption.CompletedRedirectUrl))
            {
                result.Add(QuestionnaireServiceKey.COMPLETED_ACTION_REDIRECT_URL, this.version.SurveyOption.CompletedRedirectUrl );
            }

            result.Add(QuestionnaireServiceKey.INTERRUPTED_ACTION, this.version.SurveyOption.InterruptedTerminationAction.ToString() );
            if (!string.IsNullOrEmpty(this.version.SurveyOption.InterruptedRedirectUrl))
            {
                result.Add(QuestionnaireServiceKey.INTERRUPTED_ACTION_REDIRECT_URL, this.version.SurveyOption.InterruptedRedirectUrl );
            }

            result.Add(QuestionnaireServiceKey.SCREENEDOUT_ACTION, this.version.SurveyOption.ScreenedOutTerminationAction.ToString() );
            if (!string.IsNullOrEmpty(this.version.SurveyOption.ScreenedOutRedirectUrl))
            {
                result.Add(QuestionnaireServiceKey.SCREENEDOUT_ACTION_REDIRECT_URL, this.version.SurveyOption.ScreenedOutRedirectUrl );
            }

            result.Add(QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION, psettings.InactiveSurveyAction.ToString() );
            if (!string.IsNullOrEmpty(psettings.InactiveSurveyUrl))
            {
                result.Add(QuestionnaireServiceKey.INACTIVE_SURVEY_ACTION_REDIRECT_URL, psettings.InactiveSurveyUrl );
            }

            result.Add(QuestionnaireServiceKey.SURVEY_REACCESS_ACTION, psettings.SurveyReaccessAction.ToString() );
            if (!string.IsNullOrEmpty(psettings.SurveyReaccessUrl))
            {
                result.Add(QuestionnaireServiceKey.SURVEY_REACCESS_ACTION_REDIRECT_URL, psettings.SurveyReaccessUrl );
            }

            result.Add(QuestionnaireServiceKey.SURVEY_ACCESS_MODE, psettings.SurveyAccessMode.ToString() );
            result.Add(QuestionnaireServiceKey.AUTO_GENERATE_PIN, psettings.AutoGeneratePin );
            result.Add(QuestionnaireServiceKey.ALLOW_SAVE_AND_CONTINUE, psettings.AllowSaveNContinue.ToString() ); 
            result.Add(QuestionnaireServiceKey.PREVENT_SURVEY_INDEXING, psettings.PreventSurveyIndexing );

            // SAML_ATTRIBUTE is only considered in SAML access mode. Even then, a null attribute
            // is dropped by the final filter.
            if (psettings.SurveyAccessMode == SurveyAccessModes.SAML)
            {
                result.Add(QuestionnaireServiceKey.SAML_ATTRIBUTE, this.version.SurveyOption.SAMLAttribute);
            }

            if (!string.IsNullOrEmpty(psettings.AutoGeneratePinMask))
            {
                result.Add(QuestionnaireServiceKey.PIN_GENERATION_MASK, psettings.AutoGeneratePinMask );
            }

            if (!string.IsNullOrEmpty(psettings.SurveyPassword))
            {
                result.Add(QuestionnaireServiceKey.SURVEY_PASSWORD, psettings.SurveyPassword );
            }

            if (!string.IsNullOrEmpty(psettings.SurveyLoginPageUrl))
            {
                result.Add(QuestionnaireServiceKey.SURVEY_LOGIN_PAGE_URL, psettings.SurveyLoginPageUrl );
            }

            if (psettings.SurveyStartDate.HasValue)
            {
                // Dates use the invariant culture's "g" pattern (month/day/year with hours and
                // minutes), so the text does not depend on the server's culture. The value is
                // formatted as stored, with no time-zone conversion.
                result.Add(QuestionnaireServiceKey.SURVEY_START_DATE, psettings.SurveyStartDate.Value.ToString("g", CultureInfo.InvariantCulture) );
            }

            if (psettings.SurveyEndDate.HasValue)
            {
                result.Add(QuestionnaireServiceKey.SURVEY_END_DATE, psettings.SurveyEndDate.Value.ToString("g", CultureInfo.InvariantCulture) );
            }

            // Zero or negative timeout and session limits are left out of the output.
            if (psettings.SessionTimeout > 0)
            {
                result.Add(QuestionnaireServiceKey.SESSION_TIMEOUT, psettings.SessionTimeout );
            }

            if (psettings.MaxActiveSessions > 0)
            {
                result.Add(QuestionnaireServiceKey.MAX_ACTIVE_SESSIONS, psettings.MaxActiveSessions );
            }

            // Unlike the surrounding text checks, this tests only for null, so an empty variable
            // name is still exported.
            if (this.version.SurveyOption.SurveyProviderVariableName != null)
            {
                result.Add(QuestionnaireServiceKey.SURVEY_PROVIDER_VARIABLE_NAME, this.version.SurveyOption.SurveyProviderVariableName);
            }

            if (!string.IsNullOrEmpty(this.version.SurveyOption.ViewResponsesExcludedVariables))
            {
                result.Add(QuestionnaireServiceKey.VIEW_RESPONSES_EXCLUDED_VARIABLES, this.version.SurveyOption.ViewResponsesExcludedVariables);
            }

            result.Add(QuestionnaireServiceKey.ALLOW_CASE_CREATION_ON_MOBILE_DEVICES, this.version.SurveyOption.AllowCaseCreationOnMobileDevices);
            // Cast to SurveyAutoAdvanceModes before ToString, so an undefined number is written as
            // its digits.
            result.Add(QuestionnaireServiceKey.AUTO_ADVANCE_MODE, ((SurveyAutoAdvanceModes)this.version.SurveyOption.SurveyAutoAdvanceMode).ToString());

            result.Add(QuestionnaireServiceKey.ENABLE_LEGACY_BROWSER_WARNING, psettings.EnableLegacyBrowserWarning);


            // Removes null values, then turns enum keys into strings to produce the name-keyed
            // dictionary the Questionnaire expects.
            return result.Where(s => s.Value != null).ToDictionary(s => s.Key.ToString(), s => s.Value);
        }

        /// <summary>
        /// Properties with a null value are skipped. ToDictionary throws ArgumentException if two
        /// remaining properties share a Name.
        /// </summary>
        IDictionary<string, string> ExportSurveyProperties()
        {
            return DataContext.Get( this.version.Questionnaire.ContextId )
                .Survey.GetSurveyCustomProperties( this.version.Questionnaire.Id )
                .Where( p => p.Value != null )
                .ToDictionary( p => p.Name, p => p.Value );
        }

        /// <summary>
        /// Maps each offline respondent column's Title to its Variable. ToDictionary throws if two
        /// columns have the same Title, or if a Title is null.
        /// </summary>
        IDictionary<string, string> ExportColumns()
        {
            var columns = DataContext.Get( this.version.Questionnaire.ContextId )
                .Survey.GetOfflineRespondentColumns( this.version.Questionnaire.Id );

            return columns.ToDictionary( c => c.Title, c => c.Variable );
        }

        /// <summary>
        /// A null randomization list becomes an empty list. Otherwise the Select is deferred and
        /// runs each time the result is enumerated, e.g. during serialization, reading the blocks
        /// at that moment. Bounds joins the block names, so start "B1" and end "B3" give "B1-B3".
        /// </summary>
        IEnumerable<Randomization> ExportRandomizations()
        {
            if ( this.version.SurveyOption.BlocksRandomizations == null )
            {
                return new List<Randomization>();
            }

            return this.version.SurveyOption.BlocksRandomizations.Select( r => new Randomization
            {
                Id = r.Id,
                Bounds = r.StartBlock.Name + "-" + r.EndBlock.Name,
                Start = r.StartBlock.Name,
                End = r.EndBlock.Name,
                GroupCount = r.GroupCount,
                Pattern = r.RandomizationPattern,
                SynchronizedWithId = r.SynchronizeWithId,
                SeedAdjust = r.SeedAjustment
            } );
        }

        /// <summary>
        /// Deferred as well: ExportShortcut runs per shortcut only when the sequence is enumerated.
        /// </summary>
        IEnumerable<Shortcut> ExportShortcuts( IEnumerable<IShortcut> shortcuts )
        {
            return shortcuts.Select( ExportShortcut );
        }

        /// <summary>
        /// Returns one entry keyed by the target block's name, holding a text for every language in
        /// the export state. Each language uses its own text, then the default-language text, then
        /// the first available text, then the block name. For example, with languages en and fr,
        /// default en, and only an en text "Go", both languages get "Go". With no texts at all,
        /// both get the block name.
        /// </summary>
        IDictionary<string, IDictionary<string, string>> ExportShortcutTexts( IShortcut shortcut )
        {
            var result = new Dictionary<string, IDictionary<string, string>>();

            // The default text is found once, outside the per-language loop, and reused as the
            // fallback for every language.
            var defaultShortcutText = shortcut.ButtonTexts.FirstOrDefault( t => t.Language == this.state.defaultLanguage  );
            if ( defaultShortcutText == null && shortcut.ButtonTexts.Any() )
            {
                defaultShortcutText = shortcut.ButtonTexts.First();
            }

            // ToDictionary throws if state.languages holds the same language twice.
            var translatedTexts = this.state.languages.ToDictionary( l => l, l =>
            {
                var buttonText = shortcut.ButtonTexts.FirstOrDefault( t => t.Language == l );
                if ( buttonText == null )
                {
                    buttonText = defaultShortcutText;
                }

                if ( buttonText == null )
                {
                    return shortcut.BranchToBlock.Name;
                }

                return buttonText.Text;
            } );

            result.Add( shortcut.BranchToBlock.Name, translatedTexts );
            return result;
        }

        /// <summary>
        /// TranslatedTexts is always filled. In S2 mode only Settings is added, from stored JSON,
        /// and Css, Javascript, Head and ElementProperties stay unset. In the other mode a block
        /// theme gets only its custom CSS, while other themes get fully rendered mobile CSS with
        /// the custom CSS appended.
        /// </summary>
        Theme ExportTheme(ITheme theme, bool isBlockTheme = false)
        {
            var result = new Theme
            {
                Id = theme.Id,
                Name = theme.Name,
                TranslatedTexts = this.ExportThemeTexts( theme ),
            };

            if ( this.context.UseS2 )
            {
                result.Settings = this.ExportS2ThemeSettings( theme );
            }
            else
            {
                // Block themes skip ThemeRenderer and carry just CustomCSS. Questionnaire themes
                // carry the rendered CSS followed by the separator and the custom CSS.
                result.Css = isBlockTheme ? theme.CustomCSS : this.ExportThemeCss( theme, isMobile: true );
                result.Javascript = theme.CustomJavascript;
                result.Head = theme.HEAD;
                result.Settings = this.ExportThemeSettings( theme );
                result.ElementProperties = this.ExportThemeElementProperties( theme );
            }

            return result;
        }

        /// <summary>
        /// Renders with the export's default language passed for both language arguments, then
        /// appends the separator and the theme's custom CSS. This reads state, so it needs Export
        /// to have run.
        /// </summary>
        string ExportThemeCss( ITheme theme, bool isMobile )
        {
            return new Evsano.API.Themes.ThemeRenderer( theme, state.defaultLanguage, state.defaultLanguage ).Render( isMobile, false ) +
                CUSTOM_CSS_SEPARATOR + theme.CustomCSS;
        }

        /// <summary>
        /// Keys are literal property names that readers of the output must match exactly. Each
        /// position or location value is added only when its nullable *Type field is set. Button
        /// types always appear, falling back to the name of ThemeButtonType.None when unset.
        /// </summary>
        IDictionary<string, object> ExportThemeSettings( ITheme theme )
        {
            var result = new Dictionary<string, object>();

            if ( theme.BackButtonDisplayPositionType.HasValue )
            {
                // The HasValue check is made on the nullable *Type field, and the value written is
                // the matching non-nullable property's name.
                result.Add( "BackButtonDisplayPositionType", theme.BackButtonDisplayPosition.ToString() );
            }

            result.Add( "BackButtonType", theme.BackButtonType.HasValue ? theme.BackButton.ToString() : ThemeButtonType.None.ToString() );
            result.Add( "BackButtonVisible", theme.BackButtonVisible );
            result.Add( "CheckBoxButtonType", theme.CheckBoxButtonType.HasValue ? theme.CheckBoxButton.ToString() : ThemeButtonType.None.ToString() );

            if ( theme.LanguageSelectorLocationType.HasValue )
            {
                result.Add( "LanguageSelectorLocationType", theme.LanguageSelectorLocation.ToString() );
            }

            result.Add( "LanguageSelectorShowLabel", theme.LanguageSelectorShowLabel );
            result.Add( "LanguageSelectorVisible", theme.LanguageSelectorVisible );

            if ( theme.LanguageSelectorType.HasValue )
            {
                result.Add( "LanguageSelectorType", theme.LanguageSelector.ToString() );
            }

            if ( theme.NextButtonDisplayPositionType.HasValue )
            {
                result.Add( "NextButtonDisplayPositionType", theme.NextButtonDisplayPosition.ToString() );
            }

            result.Add( "NextButtonType", theme.NextButtonType.HasValue ? theme.NextButton.ToString() : ThemeButtonType.None.ToString() );
            result.Add( "NextButtonVisible", theme.NextButtonVisible );
            result.Add( "PageFooterVisible", theme.PageFooterVisible );
            result.Add( "PageHeaderVisible", theme.PageHeaderVisible );
            result.Add( "PageTitleVisible", theme.PageTitleVisible );

            if ( theme.ProgressBarLocationType.HasValue )
            {
                result.Add( "ProgressBarLocationType", theme.ProgressBarLocation.ToString() );
            }

            result.Add( "ProgressBarShowLabel", theme.ProgressBarShowLabel );
            result.Add( "ProgressBarShowPercentage", theme.ProgressBarShowPercentage );
            result.Add( "ProgressBarVisible", theme.ProgressBarVisible );
            result.Add( "QuestionBgSameAsBlock", theme.QuestionBgSameAsBlock );
            result.Add( "QuestionBlockBgSameAsPage", theme.QuestionBlockBgSameAsPage );
            result.Add( "QuestionLabelVisible", theme.QuestionLabelVisible );
            result.Add( "QuestionNameVisible", theme.QuestionNameVisible );

            if ( theme.QuitButtonDisplayPositionType.HasValue )
            {
                result.Add( "QuitButtonDisplayPositionType", theme.QuitButtonDisplayPosition.ToString() );
            }

            result.Add( "QuitButtonType", theme.QuitButtonType.HasValue ? theme.QuitButton.ToString() : ThemeButtonType.None.ToString() );
            result.Add( "QuitButtonVisible", theme.QuitButtonVisible );
            result.Add( "RadioButtonType", theme.RadioButtonType.HasValue ? theme.RadioButton.ToString() : ThemeButtonType.None.ToString() );

            if ( theme.SurveyShortcutLocationType.HasValue )
            {
                result.Add( "SurveyShortcutLocationType", theme.SurveyShorcutsLocation.ToString() );
            }

            result.Add( "SurveyShortcutVisible", theme.SurveyShortcutVisible );
            result.Add( "MobileUseStandardButtons", theme.MobileUseStandardButtons );
            result.Add( "CenterQuestions", theme.CenterQuestions );
            result.Add( "UsePageHeaderMobile", theme.UsePageHeaderMobile );
            result.Add( "UsePageFooterMobile", theme.UsePageFooterMobile );

            if ( theme.PrintResponsesButtonLocationType.HasValue )
            {
                result.Add( "PrintResponsesButtonLocationType", theme.PrintResponsesButtonLocation.ToString() );
            }

            result.Add( "PrintResponsesButtonVisible", theme.PrintResponsesButtonVisible );
            result.Add( "EnableBacklink", theme.EnableBacklink );

            // Filters out null values before returning. The boxed flags added above are never
            // null, so only a null value from one of the ToString calls could be removed.
            return result.Where( s => s.Value != null ).ToDictionary( s => s.Key, s => s.Value );
        }

        /// <summary>
        /// Groups element properties by their element type and turns each group into a
        /// Name-to-Value dictionary. The group key is cast to ThemeElementType for the outer key. A
        /// repeated Name within one element type makes the inner ToDictionary throw.
        /// </summary>
        IDictionary<ThemeElementType, IDictionary<string, string>> ExportThemeElementProperties( ITheme theme )
        {
            return theme.ThemeElementProperties.GroupBy( p => p.ThemeElementType)
                .ToDictionary( p => (ThemeElementType)p.Key, p => (IDictionary<string, string>)p.ToDictionary( g => g.Name, g => g.Value ) );
        }

        /// <summary>
        /// A null SettingsJSON leaves Settings null. Otherwise Json.NET parses it into a
        /// string-keyed dictionary, where nested JSON objects and arrays stay as Json.NET token
        /// objects rather than plain dictionaries or lists. Malformed JSON makes DeserializeObject
        /// throw, which stops the whole export.
        /// </summary>
        IDictionary<string, object> ExportS2ThemeSettings( ITheme theme )
        {
            if ( theme.SettingsJSON == null )
            {
                return null;
            }

            return Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>( theme.SettingsJSON );
        }
    }
}
