/*
 * Serves a survey's settings pages for General, Access, Mobile, Session, Termination,
 * Questionnaire and Offline, each as a GET and POST pair of MVC actions. Each GET opens a
 * questionnaire context for the session's client, survey and user, then reads from two stores: the
 * project settings from DataContext and the survey options on the questionnaire version. It copies
 * both into a view model. Each POST checks ModelState, writes the posted values back to those
 * stores, stamps the modification date and change log through UpdateLastModificationDate, then
 * saves the project settings before calling SaveChanges on the context. Shared helpers handle
 * language switching, optional question references and ordered child lists such as block
 * randomizations, shortcuts and offline respondent columns, which are applied according to each
 * row's ObjectState.
 */
using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Survey;
using Evsano.API.Entities;
using Evsano.API.Settings;
using Evsano.API.SAT;
using Evsano.API.Utilities;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Model.ClientDatabase;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Mvc;
using Resources;
using Torrira.SAT.BLL;

namespace A4Survey.Controllers.Survey.Settings
{
    /// <summary>
    /// These filters apply to every action in the class, so the minimum requirement is View
    /// permission; most POST actions add their own filter that also requires Modify.
    /// </summary>
    [SurveyVersionFilter]
    [SurveyAuthorizationFilter(Permissions.View)]
    public class SettingsController : Controller
    {
        /// <summary>
        /// Serves three purposes: the default language when every language is removed, the fallback
        /// language for message lookups, and one of the two languages treated as system-translated.
        /// </summary>
        private const string DefaultLanguage = "en";
        /// <summary>
        /// Together with DefaultLanguage, this counts as a system-translated language, so switching
        /// the survey's default to it skips copying error messages and look-and-feel messages.
        /// </summary>
        private const string FrenchLanguageCode = "fr";

        #region GENERAL

        /// <summary>
        /// Builds the General page from project settings, survey options, quota settings and
        /// license features; all of these are read inside the context's using block.
        /// </summary>
        [UpdateLastSurveyFilter]
        public ActionResult General(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                // Project settings come from DataContext rather than from the questionnaire
                // context, which is why every save path calls projectSettings.Save as well as
                // context.SaveChanges.
                var projectSettings = DataContext.Current.Survey.GetProjectSettings(surveyId);

                var questionnaireVersion = context.QuestionnaireVersion;
                // earl is the questionnaire entity; it supplies the survey name and the UseS2 flag
                // that chooses which survey engine URL the link is built on.
                var earl = questionnaireVersion.Questionnaire;
                var surveyOptions = questionnaireVersion.SurveyOption;
                // The quota settings fields are nullable; below they are coalesced, so a survey
                // with no stored quota values shows quotas as inactive and not in percent.
                var quotaSettings = DataContext.Current.Quota[surveyId].GetSettings();

                // The link is the engine URL with the encrypted survey token appended as the st
                // query parameter. HasModifyQuotaPermission is false whenever quota Synchronize is
                // true, even for users who hold ModifyQuota; if Synchronize is null,
                // GetValueOrDefault gives false and only the permission check decides.
                var model = new SettingsGeneralModel
                {
                    QuestionnaireId = surveyId,
                    IsOfflineSurvey = DataContext.Current.Survey.IsOfflineSurvey(surveyId),
                    IsReadonly = !DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Context.Session.User.Id),
                    Name = earl.Name,
                    Title = GetSurveyTitle(context, surveyOptions.DefaultLanguage),
                    Link = SitesInfo.Current.GetSurveyEngineUrl(earl.UseS2) + "?st=" + Encrypter.GetEncryptedSurveyToken(Context.Session.ClientId, surveyId),
                    Objective = DataContext.Current.Survey.GetSurveyObjective(surveyId),
                    CompletionQuestion = new QuestionModel(surveyOptions.CompletionQuestion),
                    DefaultLanguage = surveyOptions.DefaultLanguage,
                    Languages = questionnaireVersion.Languages.Select(lang => lang.Language).ToList(),
                    InputRequired = projectSettings.InputRequired,
                    AllowBackwardJump = projectSettings.AllowBackwardJumps,
                    AllowAutomaticDataCleaning = projectSettings.AutomaticDataCleaning,
                    CleanCallingQuestionOnPreloadBranching = surveyOptions.CleanCallingQuestionOnPreloadBranching,
                    AllowOpenEndLowerCase = projectSettings.AllowLowerCaseInOpenEnds,
                    CollectRespondentGeolocation = surveyOptions.CollectRespondentGeoLocation,
                    CustomSurveyIdentifier = projectSettings.CustomSurveyIdentifier,
                    CustomSurveyDomain = projectSettings.CustomDomain,
                    BaseSurveyUrl = SitesInfo.Current.GetSurveyEngineUrl(earl.UseS2) + "?st=" + Encrypter.GetEncryptedSurveyToken(Context.Session.ClientId, surveyId),
                    ClientId = Context.Session.ClientId,
                    HasQuotasFeature = DataContext.Current.License.HasFeature(FeatureType.QuotaControl),
                    HasModifyQuotaPermission = !quotaSettings.Synchronize.GetValueOrDefault() && DataContext.Current.Security.HasPermission(Permissions.ModifyQuota, surveyId, Context.Session.User.Id),
                    QuotasActive = quotaSettings.Active ?? false,
                    QuotasInPercent = quotaSettings.InPercent ?? false,
                    HasPanel = DataContext.Current.License.HasFeature(FeatureType.Panel),
                    Points = surveyOptions.Points,
                    AutoSynchronizePanelData = surveyOptions.AutoSynchronizePanelData,
                    AutoSynchronizePanelDataExclusionFilter = surveyOptions.AutoSynchronizePanelDataExclusionFilter,
                    TrackingMode = (ResponseChangeTrackingMode)surveyOptions.ResponseChangeTrackingMode,
                    SaveRespondentQuestionsDisplayOrder = surveyOptions.SaveRespondentQuestionsDisplayOrder,
                    SaveRespondentRandomizationPosition = surveyOptions.SaveRespondentRandomizationPosition,
                    DefaultViewedUnansweredQuestionCode = surveyOptions.DefaultViewedUnansweredQuestionCode,
                    UseS2 = context.UseS2
                };

                // Tracking variables are shown only in TrackVariables mode. They are stored as a
                // JSON string array and shown as one comma-joined string with a count; for
                // example, the stored ["Q1","Q2"] becomes "Q1,Q2" with NBTrackingVariables set to
                // 2.
                if (model.TrackingMode == ResponseChangeTrackingMode.TrackVariables && !string.IsNullOrEmpty(surveyOptions.ResponseChangeTrackingVariables))
                {
                    // The stored value is the JSON array that SaveGeneralSettings writes from a
                    // comma split, so the two methods round-trip through this format.
                    var variableNames = JsonConvert.DeserializeObject<string[]>(surveyOptions.ResponseChangeTrackingVariables);
                    model.TrackingVariables = string.Join(",", variableNames);
                    model.NBTrackingVariables = variableNames.Length;
                }

                return View(model);
            }
        }

        /// <summary>
        /// Starts with the questionnaire name and replaces it with the default theme's survey-title
        /// text for the given language when that text exists. A survey with no translated title
        /// therefore shows its internal name.
        /// </summary>
        private string GetSurveyTitle(IQuestionnaireContext context, string language)
        {
            var surveyTitle = context.Questionnaire.Name;
            var defaultThemeText = context.ThemeDefaultTexts.GetByItem(ThemeDefaultTextItem.SurveyTitle);
            var localizableText = context.QuestionnaireVersion.Theme.GetThemeText(defaultThemeText.Id, language);
            if (localizableText != null)
                surveyTitle = localizableText.Text;

            return surveyTitle;
        }

        /// <summary>
        /// On valid input this saves and then redirects to the GET, so a browser reload does not
        /// post the form again; on invalid input it re-renders the posted model unchanged.
        /// </summary>
        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.Modify)]
        public ActionResult General(SettingsGeneralModel model)
        {
            if (ModelState.IsValid)
            {
                SaveGeneralSettings(model);
                return RedirectToAction("General", new { surveyId = model.QuestionnaireId });
            }
            return View(model);
        }

        /// <summary>
        /// Order matters here: languages are saved first, while surveyOptions still holds the old
        /// default language, and the title is written afterwards in the new default language.
        /// Project settings are saved before the context. A DuplicateNameException raised anywhere
        /// in the block becomes a model error on the Name field.
        /// </summary>
        private void SaveGeneralSettings(SettingsGeneralModel model)
        {
            try
            {
                using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, model.QuestionnaireId, Context.Session.User.Id))
                {
                    var projectSettings = DataContext.Current.Survey.GetProjectSettings(model.QuestionnaireId);

                    var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                    // This must run before DefaultLanguage is overwritten, because SaveLanguages
                    // reads the current default as the source language for copying texts.
                    SaveLanguages(context, projectSettings, model.Languages, model.DefaultLanguage);
                    DataContext.Current.Survey.SetSurveyObjective(model.QuestionnaireId, Context.Session.User.Id, model.Objective);

                    surveyOptions.CollectRespondentGeoLocation = model.CollectRespondentGeolocation;
                    surveyOptions.Points = model.Points;
                    surveyOptions.AutoSynchronizePanelData = model.AutoSynchronizePanelData;
                    surveyOptions.AutoSynchronizePanelDataExclusionFilter = model.AutoSynchronizePanelDataExclusionFilter;
                    surveyOptions.SaveRespondentQuestionsDisplayOrder = model.SaveRespondentQuestionsDisplayOrder;
                    surveyOptions.SaveRespondentRandomizationPosition = model.SaveRespondentRandomizationPosition;
                    surveyOptions.DefaultViewedUnansweredQuestionCode = model.DefaultViewedUnansweredQuestionCode;
                    surveyOptions.ResponseChangeTrackingMode = (byte)model.TrackingMode;
                    // The field is cleared first, so leaving TrackVariables mode, or posting an
                    // empty list, stores an empty string instead of the previous list.
                    surveyOptions.ResponseChangeTrackingVariables = string.Empty;

                    if (model.TrackingMode == ResponseChangeTrackingMode.TrackVariables && !string.IsNullOrEmpty(model.TrackingVariables))
                    {
                        // The posted comma list is split and stored as a JSON array; "Q1,Q2"
                        // becomes ["Q1","Q2"], which the GET joins back into the same string.
                        var trackingVariables = model.TrackingVariables.Split(',');
                        surveyOptions.ResponseChangeTrackingVariables = JsonConvert.SerializeObject(trackingVariables);
                    }

                    // Id.Value is read only after IsValid passes. An invalid reference, or an id
                    // that GetById does not resolve, removes the completion question instead of
                    // keeping the old one. The Session and Questionnaire saves use the same
                    // pattern.
                    var question = model.CompletionQuestion.IsValid ? context.Questions.GetById(model.CompletionQuestion.Id.Value) : null;
                    if (question != null)
                    {
                        surveyOptions.CompletionQuestion = question;
                    }
                    else
                    {
                        surveyOptions.RemoveCompletionQuestion();
                    }

                    projectSettings.InputRequired = model.InputRequired;
                    projectSettings.AllowBackwardJumps = model.AllowBackwardJump;
                    projectSettings.AutomaticDataCleaning = model.AllowAutomaticDataCleaning;
                    surveyOptions.CleanCallingQuestionOnPreloadBranching = model.CleanCallingQuestionOnPreloadBranching;
                    projectSettings.AllowLowerCaseInOpenEnds = model.AllowOpenEndLowerCase;
                    projectSettings.CustomSurveyIdentifier = model.CustomSurveyIdentifier;
                    projectSettings.CustomDomain = model.CustomSurveyDomain;

                    // A null title is saved as an empty string, both in project settings and in
                    // every theme updated below.
                    var surveyTitle = model.Title ?? string.Empty;
                    projectSettings.SetSurveyTitle(model.DefaultLanguage, surveyTitle);

                    // This is the same default-text item that GetSurveyTitle reads, so the next
                    // GET shows the title written here for the default language.
                    var defaultThemeText = context.ThemeDefaultTexts.GetByItem(ThemeDefaultTextItem.SurveyTitle);
                    context.QuestionnaireVersion.Theme.SetThemeText(defaultThemeText.Id, model.DefaultLanguage, surveyTitle);

                    // Also modify the text element in the themes of the blocks that don't use the default theme
                    foreach (var useDefaultBlockTheme in context.QuestionnaireVersion.Blocks.Where(b => !b.UseDefaultTheme))
                    {
                        // Blocks that opt out of the default theme can have no theme assigned, and
                        // those blocks are skipped.
                        if (useDefaultBlockTheme.Theme != null)
                        {
                            useDefaultBlockTheme.Theme.SetThemeText(defaultThemeText.Id, model.DefaultLanguage, surveyTitle);
                        }
                    }

                    // Equals is an ordinal, case-sensitive comparison, so changing only the case
                    // of a name counts as a rename. A rename is written both to the entity and
                    // through UpdateSurveyName.
                    if (!context.Questionnaire.Name.Equals(model.Name))
                    {
                        context.Questionnaire.Name = model.Name;
                        DataContext.Current.Survey.UpdateSurveyName(model.QuestionnaireId, model.Name);
                    }

                    // The modification stamp and change-log entry are recorded on the context
                    // before SaveChanges, so they are committed with the rest of the changes.
                    UpdateLastModificationDate(context);

                    // Only Active and InPercent are sent in the quota update; the other quota
                    // settings are not part of this DTO.
                    var settings = new QuotaSettingsDTO
                    {
                        Active = model.QuotasActive,
                        InPercent = model.QuotasInPercent
                    };
                    DataContext.Current.Quota[model.QuestionnaireId].UpdateSettings(Context.Session.User.Id, settings);

                    // Project settings are persisted before the context changes; if SaveChanges
                    // then fails, the project settings have already been written.
                    projectSettings.Save(Context.Session.User.Id);
                    context.SaveChanges();
                }
            }
            catch (DuplicateNameException)
            {
                // The duplicate-name failure is reported against the Name field using the shared
                // error resource.
                ModelState.AddModelError("Name", ErrorMessages.DuplicateName);
            }
        }

        /// <summary>
        /// Copies translated texts when the default language changes, fills blank project messages,
        /// removes languages that are no longer selected, adds the selected ones and sets the
        /// default. If the list is empty, the default falls back to "en" regardless of the posted
        /// default.
        /// </summary>
        private void SaveLanguages(IQuestionnaireContext context, ProjectSettings projectSettings, List<string> languages, string defaultLanguage)
        {
            var questionnaireVersion = context.QuestionnaireVersion;
            var surveyOptions = questionnaireVersion.SurveyOption;

            // The comparison ignores case, so a posted "EN" against a stored "en" copies nothing.
            if (!surveyOptions.DefaultLanguage.Equals(defaultLanguage, StringComparison.InvariantCultureIgnoreCase))
                CopyTranslatedMessage(context, surveyOptions.DefaultLanguage, defaultLanguage);

            // This runs on every save, even when the default language did not change, because it
            // only fills messages that are still empty in the new language.
            CopyProjectSettingsMessage(projectSettings, surveyOptions.DefaultLanguage, defaultLanguage);

            // Remove the languages that are no longer selected.
            foreach (var qLanguage in questionnaireVersion.Languages.ToArray())
            {
                // List.Contains is case-sensitive. The loop walks a ToArray snapshot, so
                // RemoveLanguage can change the underlying collection during iteration.
                if (!languages.Contains(qLanguage.Language))
                {
                    context.RemoveLanguage(qLanguage.Language);
                }
            }

            // AddLanguage is called for every selected language, including languages that are
            // already present on the version.
            if (languages.Count > 0)
            {
                surveyOptions.DefaultLanguage = defaultLanguage;
                foreach (var language in languages)
                {
                    questionnaireVersion.AddLanguage(language);
                }
            }
            else // when all languages are removed, the default language becomes "en"
            {
                // The text-copy steps above have already run with the posted default language
                // before the default is reset here.
                surveyOptions.DefaultLanguage = DefaultLanguage;
            }
        }

        /// <summary>
        /// Question texts are always copied from the old language to the new one. Error messages
        /// and look-and-feel messages are copied only when the new language is not "en" or "fr";
        /// for example, switching from "de" to "fr" copies only question texts.
        /// </summary>
        private void CopyTranslatedMessage(IQuestionnaireContext context, string oldLanguage, string newLanguage)
        {
            if (!IsSystemTranslatedLanguages(newLanguage))
            {
                ContextProvider.GetQuestionnaireManagementContext(Context.Session.ClientId).ErrorMessages.CopyTranslatedMessages(Context.Session.ClientId, context.QuestionnaireId, oldLanguage, newLanguage);
                context.Themes.CopyLookAndFeelMessages(Context.Session.ClientId, context.QuestionnaireId, oldLanguage, newLanguage);
            }
            context.Questions.CopyQuestionsTexts(context.QuestionnaireId, oldLanguage, newLanguage);
        }

        /// <summary>
        /// Does nothing when the new language is "en". Otherwise it fills only the termination and
        /// quota-met messages that are empty in the new language, taking the value each
        /// WithDefaultLanguage getter returns for the old language with "en" as its default
        /// argument. Messages that already exist are never overwritten.
        /// </summary>
        private void CopyProjectSettingsMessage(ProjectSettings projectSettings, string oldLanguage, string newLanguage)
        {
            if (!IsDefaultLanguage(newLanguage))
            {
                // Passing null as the second argument lets an empty result signal that the new
                // language has no message of its own yet.
                if (String.IsNullOrEmpty(projectSettings.GetTerminationMessage(newLanguage, null)))
                    projectSettings.SetTerminationMessage(newLanguage, projectSettings.GetTerminationMessageWithDefaultLanguage(oldLanguage, DefaultLanguage));
                if (String.IsNullOrEmpty(projectSettings.GetQuotaMetOrCloseMessage(newLanguage, null)))
                    projectSettings.SetQuotaMetOrCloseMessage(newLanguage, projectSettings.GetQuotaMetOrCloseMessageWithDefaultLanguage(oldLanguage, DefaultLanguage));
            }
        }

        /// <summary>
        /// Compares case-insensitively against the "en" constant, so "EN" and "en" both match.
        /// </summary>
        private bool IsDefaultLanguage(string language)
        {
            return DefaultLanguage.Equals(language, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns true for "en" or "fr" in any case; these are the languages for which
        /// CopyTranslatedMessage skips copying error and look-and-feel messages.
        /// </summary>
        private bool IsSystemTranslatedLanguages(string language)
        {
            return IsDefaultLanguage(language) || language.Equals(FrenchLanguageCode, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion GENERAL

        #region ACCESS

        /// <summary>
        /// Builds the Access page. Start and end dates are stored in UTC and converted into the
        /// session's time zone for display.
        /// </summary>
        [UpdateLastSurveyFilter]
        public ActionResult Access(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var projectSettings = DataContext.Current.Survey.GetProjectSettings(surveyId);

                var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                var model = new SettingsAccessModel
                {
                    QuestionnaireId = surveyId,
                    IsOfflineSurvey = DataContext.Current.Survey.IsOfflineSurvey(surveyId),
                    IsReadonly = !DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Context.Session.User.Id),
                    Mode = projectSettings.SurveyAccessMode,
                    AutoGeneratePIN = projectSettings.AutoGeneratePin,
                    PINGenerationMask = projectSettings.AutoGeneratePinMask,
                    AllowSaveNContinue = projectSettings.AllowSaveNContinue,
                    Password = projectSettings.SurveyPassword,
                    LoginPageUrl = projectSettings.SurveyLoginPageUrl,
                    CanSurveyExpire = projectSettings.SurveyStartDate != null && projectSettings.SurveyEndDate != null,
                    ValidFrom = projectSettings.SurveyStartDate == null ? (DateTime?)null : TimeZoneInfo.ConvertTimeFromUtc(projectSettings.SurveyStartDate.Value, Context.Session.TimeZone),
                    ValidTo = projectSettings.SurveyEndDate == null ? (DateTime?)null : TimeZoneInfo.ConvertTimeFromUtc(projectSettings.SurveyEndDate.Value, Context.Session.TimeZone),
                    SAMLAttribute = surveyOptions.SAMLAttribute,
                    EnableLegacyBrowserWarning = projectSettings.EnableLegacyBrowserWarning
                };
                return View(model);
            }
        }

        /// <summary>
        /// The adjustments run before validation and whether or not it passes, so the re-rendered
        /// form always reflects the cleared password and the configured override. This action
        /// returns the view instead of redirecting.
        /// </summary>
        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.Modify)]
        public ActionResult Access(SettingsAccessModel model)
        {
            AdjustSAMLSettings(model);
            AdjustCustomSettings(model);

            if (ModelState.IsValid)
            {
                SaveAccessSettings(model);
            }
            return View(model);
        }

        /// <summary>
        /// Writes the access settings. The PIN mask is kept only while auto-generation is on.
        /// Expiry dates are converted from the session time zone back to UTC, and turning expiry
        /// off clears both dates.
        /// </summary>
        private void SaveAccessSettings(SettingsAccessModel model)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, model.QuestionnaireId, Context.Session.User.Id))
            {
                var projectSettings = DataContext.Current.Survey.GetProjectSettings(model.QuestionnaireId);

                var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                projectSettings.SurveyAccessMode = model.Mode;
                projectSettings.AutoGeneratePin = model.AutoGeneratePIN;
                projectSettings.AutoGeneratePinMask = (model.AutoGeneratePIN ? model.PINGenerationMask : string.Empty);
                projectSettings.AllowSaveNContinue = model.AllowSaveNContinue;
                projectSettings.SurveyPassword = model.Password;
                projectSettings.SurveyLoginPageUrl = model.LoginPageUrl;
                if (model.CanSurveyExpire)
                {
                    // This relies on validation supplying both dates whenever CanSurveyExpire is
                    // set, because casting a null DateTime? throws InvalidOperationException.
                    projectSettings.SurveyStartDate = TimeZoneInfo.ConvertTimeToUtc((DateTime)model.ValidFrom, Context.Session.TimeZone);
                    projectSettings.SurveyEndDate = TimeZoneInfo.ConvertTimeToUtc((DateTime)model.ValidTo, Context.Session.TimeZone);
                }
                else
                {
                    projectSettings.SurveyStartDate = null;
                    projectSettings.SurveyEndDate = null;
                }

                surveyOptions.SAMLAttribute = model.SAMLAttribute;
                projectSettings.EnableLegacyBrowserWarning = model.EnableLegacyBrowserWarning;

                UpdateLastModificationDate(context);
                projectSettings.Save(Context.Session.User.Id);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// SAML authentication does not use the survey password, so the posted password is blanked
        /// before it can be saved.
        /// </summary>
        private void AdjustSAMLSettings(SettingsAccessModel model)
        {
            if (model.IsSAMLAuthentication)
                model.Password = string.Empty;
        }

        /// <summary>
        /// In Custom access mode, a configured save-and-continue override replaces the posted
        /// checkbox value; if the override is null, the user's choice stands.
        /// </summary>
        private void AdjustCustomSettings(SettingsAccessModel model)
        {
            if (model.Mode == SurveyAccessModes.Custom)
            {
                var settingsOverrides = ConfigManager.CustomAccessModeConfig.UI.GetSettingsOverrides();
                if (settingsOverrides.AllowSaveAndContinue != null)
                {
                    model.AllowSaveNContinue = settingsOverrides.AllowSaveAndContinue.Value;
                }
            }
        }

        #endregion ACCESS

        #region MOBILE

        /// <summary>
        /// Builds the Mobile page. The stored options are "disable" flags and are inverted into
        /// "automatic" or "optimize" booleans; device messages are read in the session's language.
        /// </summary>
        [UpdateLastSurveyFilter]
        public ActionResult Mobile(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                var model = new SettingsMobileModel
                {
                    QuestionnaireId = surveyId,
                    IsReadonly = !DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Context.Session.User.Id),
                    AutomaticSmartPhoneSupport = !surveyOptions.DisableSmartPhoneMobileSupport,
                    AutomaticTabletSupport = !surveyOptions.DisableTabletMobileSupport,
                    OptimizeSmartPhoneGrids = !surveyOptions.DisableSmartPhoneGridMobileRendering,
                    OptimizeTabletGrids = !surveyOptions.DisableTabletGridMobileRendering,
                    FilterUnknownDeviceAction = (TerminationActions)surveyOptions.UnknownDeviceHandlingType,
                    FilterUnknownDeviceMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.UnknownDeviceMessage, Context.Session.Language),
                    FilterUnknownDeviceURL = surveyOptions.UnknownDeviceRedirectURL,
                    FilterUnsupportedDeviceAction = (TerminationActions)surveyOptions.UnsupportedDeviceHandlingType,
                    FilterUnsupportedDeviceMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.UnsupportedDeviceMessage, Context.Session.Language),
                    FilterUnsupportedDeviceURL = surveyOptions.UnsupportedDeviceRedirectURL,
                    FilterMobileDeviceAction = (TerminationActions)surveyOptions.MobileDeviceHandlingType,
                    FilterMobileDeviceMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.MobileDeviceMessage, Context.Session.Language),
                    FilterMobileDeviceURL = surveyOptions.MobileDeviceRedirectURL,
                    FilterTabletDeviceAction = (TerminationActions)surveyOptions.TabletDeviceHandlingType,
                    FilterTabletDeviceMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.TabletDeviceMessage, Context.Session.Language),
                    FilterTabletDeviceURL = surveyOptions.TabletDeviceRedirectURL
                };

                return View(model);
            }
        }

        /// <summary>
        /// Saves only when the model is valid and always re-renders the posted model instead of
        /// redirecting.
        /// </summary>
        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.Modify)]
        public ActionResult Mobile(SettingsMobileModel mobileModel)
        {
            if (ModelState.IsValid)
            {
                SaveMobileSettings(mobileModel);
            }
            return View(mobileModel);
        }

        /// <summary>
        /// Inverts the booleans back into disable flags and stores each action as a byte. For each
        /// device type, the message is written only when the action is DisplayMessage and the URL
        /// only when it is RedirectToUrl; the field for the unchosen option keeps its old value.
        /// </summary>
        private void SaveMobileSettings(SettingsMobileModel model)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, model.QuestionnaireId, Context.Session.User.Id))
            {
                var questionnaireVersion = context.QuestionnaireVersion;
                var surveyOptions = questionnaireVersion.SurveyOption;
                surveyOptions.DisableSmartPhoneMobileSupport = !model.AutomaticSmartPhoneSupport;
                surveyOptions.DisableTabletMobileSupport = !model.AutomaticTabletSupport;
                surveyOptions.DisableSmartPhoneGridMobileRendering = !model.OptimizeSmartPhoneGrids;
                surveyOptions.DisableTabletGridMobileRendering = !model.OptimizeTabletGrids;
                surveyOptions.UnknownDeviceHandlingType = (byte)model.FilterUnknownDeviceAction;
                surveyOptions.UnsupportedDeviceHandlingType = (byte)model.FilterUnsupportedDeviceAction;
                surveyOptions.MobileDeviceHandlingType = (byte)model.FilterMobileDeviceAction;
                surveyOptions.TabletDeviceHandlingType = (byte)model.FilterTabletDeviceAction;

                // Messages are written in the session's language, which matches the language the
                // GET reads them in.
                if (model.FilterUnknownDeviceAction == TerminationActions.DisplayMessage)
                {
                    questionnaireVersion.SetErrorMessageText((int)MessageCodeType.UnknownDeviceMessage, Context.Session.Language, model.FilterUnknownDeviceMessage);
                }
                else if (model.FilterUnknownDeviceAction == TerminationActions.RedirectToUrl)
                {
                    surveyOptions.UnknownDeviceRedirectURL = model.FilterUnknownDeviceURL;
                }

                if (model.FilterUnsupportedDeviceAction == TerminationActions.DisplayMessage)
                {
                    questionnaireVersion.SetErrorMessageText((int)MessageCodeType.UnsupportedDeviceMessage, Context.Session.Language, model.FilterUnsupportedDeviceMessage);
                }
                else if (model.FilterUnsupportedDeviceAction == TerminationActions.RedirectToUrl)
                {
                    surveyOptions.UnsupportedDeviceRedirectURL = model.FilterUnsupportedDeviceURL;
                }

                if (model.FilterMobileDeviceAction == TerminationActions.DisplayMessage)
                {
                    questionnaireVersion.SetErrorMessageText((int)MessageCodeType.MobileDeviceMessage, Context.Session.Language, model.FilterMobileDeviceMessage);
                }
                else if (model.FilterMobileDeviceAction == TerminationActions.RedirectToUrl)
                {
                    surveyOptions.MobileDeviceRedirectURL = model.FilterMobileDeviceURL;
                }

                if (model.FilterTabletDeviceAction == TerminationActions.DisplayMessage)
                {
                    questionnaireVersion.SetErrorMessageText((int)MessageCodeType.TabletDeviceMessage, Context.Session.Language, model.FilterTabletDeviceMessage);
                }
                else if (model.FilterTabletDeviceAction == TerminationActions.RedirectToUrl)
                {
                    surveyOptions.TabletDeviceRedirectURL = model.FilterTabletDeviceURL;
                }

                UpdateLastModificationDate(context);
                context.SaveChanges();
            }
        }

        #endregion MOBILE

        #region SESSION

        /// <summary>
        /// Builds the Session page, including the three optional question references wrapped in
        /// QuestionModel.
        /// </summary>
        [UpdateLastSurveyFilter]
        public ActionResult Session(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var projectSettings = DataContext.Current.Survey.GetProjectSettings(surveyId);

                var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                var model = new SettingsSessionModel
                {
                    QuestionnaireId = surveyId,
                    IsReadonly = !DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Context.Session.User.Id),
                    TimeOut = projectSettings.SessionTimeout,
                    MaxConcurrentRespondent = projectSettings.MaxActiveSessions,
                    ResumeCompletedAt = new QuestionModel(surveyOptions.ResumeCompletedQuestion),
                    ResumeNotCompletedAt = new QuestionModel(surveyOptions.ResumeNotCompletedQuestion),
                    PreventIndexing = projectSettings.PreventSurveyIndexing,
                    ExecuteAdvancedActionsOnResume = surveyOptions.ExecuteAdvancedActionsOnResume,
                    StartQuestion = new QuestionModel(surveyOptions.StartQuestion)
                };
                return View(model);
            }
        }

        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this post, so markup-like
        /// input reaches model binding.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [SurveyAuthorizationFilter(Permissions.Modify)]
        public ActionResult Session(SettingsSessionModel model)
        {
            if (ModelState.IsValid)
            {
                SaveSessionSettings(model);
            }
            return View(model);
        }

        /// <summary>
        /// A null MaxConcurrentRespondent is stored as 0. Each question reference is set when it
        /// resolves and removed otherwise, following the same pattern as the completion question.
        /// </summary>
        private void SaveSessionSettings(SettingsSessionModel model)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, model.QuestionnaireId, Context.Session.User.Id))
            {
                var projectSettings = DataContext.Current.Survey.GetProjectSettings(model.QuestionnaireId);
                projectSettings.SessionTimeout = model.TimeOut;
                projectSettings.MaxActiveSessions = model.MaxConcurrentRespondent.GetValueOrDefault();
                projectSettings.PreventSurveyIndexing = model.PreventIndexing;

                var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                var completed = model.ResumeCompletedAt.IsValid ? context.Questions.GetById(model.ResumeCompletedAt.Id.Value) : null;
                if (completed != null)
                {
                    surveyOptions.ResumeCompletedQuestion = completed;
                }
                else
                {
                    surveyOptions.RemoveResumeCompletedQuestion();
                }

                var notCompleted = model.ResumeNotCompletedAt.IsValid ? context.Questions.GetById(model.ResumeNotCompletedAt.Id.Value) : null;
                if (notCompleted != null)
                {
                    surveyOptions.ResumeNotCompletedQuestion = notCompleted;
                }
                else
                {
                    surveyOptions.RemoveResumeNotCompletedQuestion();
                }

                surveyOptions.ExecuteAdvancedActionsOnResume = model.ExecuteAdvancedActionsOnResume;

                var startQuestion = model.StartQuestion.IsValid ? context.Questions.GetById(model.StartQuestion.Id.Value) : null;
                if (startQuestion != null)
                {
                    surveyOptions.StartQuestion = startQuestion;
                }
                else
                {
                    surveyOptions.RemoveStartQuestion();
                }

                UpdateLastModificationDate(context);
                projectSettings.Save(Context.Session.User.Id);
                context.SaveChanges();
            }
        }

        #endregion SESSION

        #region TERMINATION

        /// <summary>
        /// Builds the Termination page. All messages are read in the questionnaire's default
        /// language, and any that are empty are then refilled by
        /// ReloadDefaultMessagesForDisabledFields.
        /// </summary>
        [UpdateLastSurveyFilter]
        public ActionResult Termination(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var projectSettings = DataContext.Current.Survey.GetProjectSettings(surveyId);

                var surveyOptions = context.QuestionnaireVersion.SurveyOption;

                // Get the questionnaire's language for all messages. In this case we use the default one.
                var questionnaireDefaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                var model = new SettingsTerminationModel
                {
                    QuestionnaireId = surveyId,
                    IsReadonly = !DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Context.Session.User.Id),
                    TerminationAction = projectSettings.TerminationAction,
                    TerminationActionMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.TerminationMessage, questionnaireDefaultLanguage),
                    TerminationActionRedirectURL = projectSettings.TerminationUrl,
                    QuotaMetOrClosedAction = projectSettings.QuotaMetOrCloseAction,
                    QuotaMetOrClosedMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.QuotaMetClosedMessage, questionnaireDefaultLanguage),
                    QuotaMetOrClosedRedirectURL = projectSettings.QuotaMetOrCloseRedirectUrl,
                    InactiveSurveyAction = projectSettings.InactiveSurveyAction,
                    InactiveSurveyActionMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.InactiveSurveyMessage, questionnaireDefaultLanguage),
                    InactiveSurveyActionRedirectURL = projectSettings.InactiveSurveyUrl,
                    SurveyReaccessAction = projectSettings.SurveyReaccessAction,
                    SurveyReaccessActionMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.SurveyReaccessMessage, questionnaireDefaultLanguage),
                    SurveyReaccessActionRedirectURL = projectSettings.SurveyReaccessUrl,
                    UseSurveyProvider = !string.IsNullOrEmpty(surveyOptions.SurveyProviderVariableName),
                    SurveyProviderVariableName = surveyOptions.SurveyProviderVariableName,
                    CompletedTerminationAction = surveyOptions.CompletedTerminationAction,
                    CompletedTerminationActionMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.CompletedTerminationMessage, questionnaireDefaultLanguage),
                    CompletedTerminationActionRedirectURL = surveyOptions.CompletedRedirectUrl,
                    ScreenedOutTerminationAction = surveyOptions.ScreenedOutTerminationAction,
                    ScreenedOutTerminationActionMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.ScreenedOutTerminationMessage, questionnaireDefaultLanguage),
                    ScreenedOutTerminationActionRedirectURL = surveyOptions.ScreenedOutRedirectUrl,
                    InterruptedTerminationAction = surveyOptions.InterruptedTerminationAction,
                    InterruptedTerminationActionMessage = context.Messages.GetMessageText(surveyId, MessageCodeType.InterruptedTerminationMessage, questionnaireDefaultLanguage),
                    InterruptedTerminationActionRedirectURL = surveyOptions.InterruptedRedirectUrl
                };

                // Disabled inputs post nothing, so this step also runs here to keep blank message
                // and URL fields filled from the stored values.
                ReloadDefaultMessagesForDisabledFields(model);

                return View(model);
            }
        }

        /// <summary>
        /// The reload runs after saving and also on invalid input, so fields that were disabled and
        /// posted empty are shown again with stored or default values.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [SurveyAuthorizationFilter(Permissions.Modify)]
        public ActionResult Termination(SettingsTerminationModel model)
        {
            if (ModelState.IsValid)
            {
                SaveTerminationSettings(model);
            }
            ReloadDefaultMessagesForDisabledFields(model);

            return View("Termination", model);
        }

        /// <summary>
        /// Covers seven action groups. Each one stores its action, then either a sanitized message
        /// or a redirect URL, leaving the other field unchanged. Termination, quota-met, inactive
        /// and reaccess messages are written both to project settings in the session language and
        /// to the questionnaire in its default language; completed, screened-out and interrupted
        /// messages are written only to the questionnaire.
        /// </summary>
        private void SaveTerminationSettings(SettingsTerminationModel model)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, model.QuestionnaireId, Context.Session.User.Id))
            {
                var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                var projectSettings = DataContext.Current.Survey.GetProjectSettings(model.QuestionnaireId);

                // We save the terminations messages in the questionnaire's language
                var questionnaireDefaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                projectSettings.TerminationAction = model.TerminationAction;
                if (projectSettings.TerminationAction == TerminationActions.DisplayMessage)
                {
                    // The message passes through Html.SanitizeHtmlFromTags once, and the same
                    // sanitized text goes to both stores.
                    var terminationMessage = Html.SanitizeHtmlFromTags(model.TerminationActionMessage);
                    projectSettings.SetTerminationMessage(Context.Session.Language, terminationMessage);
                    context.QuestionnaireVersion.SetErrorMessageText((int)MessageCodeType.TerminationMessage, questionnaireDefaultLanguage, terminationMessage);
                }
                else
                {
                    projectSettings.TerminationUrl = model.TerminationActionRedirectURL;
                }

                projectSettings.QuotaMetOrCloseAction = model.QuotaMetOrClosedAction;
                // The quota group uses its own action enum, and only DisplayMessageAndExit stores
                // a message.
                if (projectSettings.QuotaMetOrCloseAction == QuotaMetOrCloseActions.DisplayMessageAndExit)
                {
                    var quotaMetOrCloseMessage = Html.SanitizeHtmlFromTags(model.QuotaMetOrClosedMessage);
                    projectSettings.SetQuotaMetOrCloseMessage(Context.Session.Language, quotaMetOrCloseMessage);
                    context.QuestionnaireVersion.SetErrorMessageText((int)MessageCodeType.QuotaMetClosedMessage, questionnaireDefaultLanguage, quotaMetOrCloseMessage);
                }
                else
                {
                    projectSettings.QuotaMetOrCloseRedirectUrl = model.QuotaMetOrClosedRedirectURL;
                }

                // The completed, screened-out and interrupted actions live on the survey options
                // rather than in project settings.
                surveyOptions.CompletedTerminationAction = model.CompletedTerminationAction;
                if (surveyOptions.CompletedTerminationAction == TerminationActions.DisplayMessage)
                {
                    context.QuestionnaireVersion.SetErrorMessageText((int)MessageCodeType.CompletedTerminationMessage, questionnaireDefaultLanguage, Html.SanitizeHtmlFromTags(model.CompletedTerminationActionMessage));
                }
                else
                {
                    surveyOptions.CompletedRedirectUrl = model.CompletedTerminationActionRedirectURL;
                }

                surveyOptions.ScreenedOutTerminationAction = model.ScreenedOutTerminationAction;
                if (surveyOptions.ScreenedOutTerminationAction == TerminationActions.DisplayMessage)
                {
                    context.QuestionnaireVersion.SetErrorMessageText((int)MessageCodeType.ScreenedOutTerminationMessage, questionnaireDefaultLanguage, Html.SanitizeHtmlFromTags(model.ScreenedOutTerminationActionMessage));
                }
                else
                {
                    surveyOptions.ScreenedOutRedirectUrl = model.ScreenedOutTerminationActionRedirectURL;
                }

                surveyOptions.InterruptedTerminationAction = model.InterruptedTerminationAction;
                if (surveyOptions.InterruptedTerminationAction == TerminationActions.DisplayMessage)
                {
                    context.QuestionnaireVersion.SetErrorMessageText((int)MessageCodeType.InterruptedTerminationMessage, questionnaireDefaultLanguage, Html.SanitizeHtmlFromTags(model.InterruptedTerminationActionMessage));
                }
                else
                {
                    surveyOptions.InterruptedRedirectUrl = model.InterruptedTerminationActionRedirectURL;
                }

                projectSettings.InactiveSurveyAction = model.InactiveSurveyAction;
                if (projectSettings.InactiveSurveyAction == TerminationActions.DisplayMessage)
                {
                    var inactiveSurveyMessage = Html.SanitizeHtmlFromTags(model.InactiveSurveyActionMessage);
                    projectSettings.SetInactiveSurveyMessage(Context.Session.Language, inactiveSurveyMessage);
                    context.QuestionnaireVersion.SetErrorMessageText((int)MessageCodeType.InactiveSurveyMessage, questionnaireDefaultLanguage, inactiveSurveyMessage);
                }
                else
                {
                    projectSettings.InactiveSurveyUrl = model.InactiveSurveyActionRedirectURL;
                }

                projectSettings.SurveyReaccessAction = model.SurveyReaccessAction;
                // Reaccess uses the SurveyReaccessActions enum; any value other than
                // DisplayMessage stores the URL.
                if (projectSettings.SurveyReaccessAction == SurveyReaccessActions.DisplayMessage)
                {
                    var surveyReaccessMessage = Html.SanitizeHtmlFromTags(model.SurveyReaccessActionMessage);
                    projectSettings.SetSurveyReaccessMessage(Context.Session.Language, surveyReaccessMessage);
                    context.QuestionnaireVersion.SetErrorMessageText((int)MessageCodeType.SurveyReaccessMessage, questionnaireDefaultLanguage, surveyReaccessMessage);
                }
                else
                {
                    projectSettings.SurveyReaccessUrl = model.SurveyReaccessActionRedirectURL;
                }

                // When the provider checkbox is off, the variable name is stored as null, and the
                // GET reads a null or empty name as "not used".
                surveyOptions.SurveyProviderVariableName = model.UseSurveyProvider ? model.SurveyProviderVariableName : null;

                UpdateLastModificationDate(context);
                projectSettings.Save(Context.Session.User.Id);
                context.SaveChanges();
            }
        }

        // If messages or urls are empty, it means that one or more fields were disabled
        // And that those fields were disabled when we posted the form
        // Re-Render the form with the default message and default url
        private void ReloadDefaultMessagesForDisabledFields(SettingsTerminationModel model)
        {
            // Fills empty fields only. Project-settings messages fall back through the session
            // language with "en" as the default, URLs come from stored project settings, and
            // questionnaire messages are read in "en". A URL that is also empty in storage stays
            // empty.
            var projectSettings = DataContext.Current.Survey.GetProjectSettings(model.QuestionnaireId);

            if (String.IsNullOrEmpty(model.TerminationActionMessage))
                model.TerminationActionMessage = projectSettings.GetTerminationMessageWithDefaultLanguage(Context.Session.Language, DefaultLanguage);
            if (String.IsNullOrEmpty(model.TerminationActionRedirectURL))
                model.TerminationActionRedirectURL = projectSettings.TerminationUrl;

            if (String.IsNullOrEmpty(model.QuotaMetOrClosedMessage))
                model.QuotaMetOrClosedMessage = projectSettings.GetQuotaMetOrCloseMessageWithDefaultLanguage(Context.Session.Language, DefaultLanguage);
            if (String.IsNullOrEmpty(model.QuotaMetOrClosedRedirectURL))
                model.QuotaMetOrClosedRedirectURL = projectSettings.QuotaMetOrCloseRedirectUrl;

            if (String.IsNullOrEmpty(model.SurveyReaccessActionRedirectURL))
                model.SurveyReaccessActionRedirectURL = projectSettings.SurveyReaccessUrl;

            // A separate context is opened only to read the questionnaire messages, and nothing is
            // saved through it.
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, model.QuestionnaireId, Context.Session.User.Id))
            {
                if (String.IsNullOrEmpty(model.CompletedTerminationActionMessage))
                    model.CompletedTerminationActionMessage = context.Messages.GetMessageText(model.QuestionnaireId, MessageCodeType.CompletedTerminationMessage, DefaultLanguage);

                if (String.IsNullOrEmpty(model.ScreenedOutTerminationActionMessage))
                    model.ScreenedOutTerminationActionMessage = context.Messages.GetMessageText(model.QuestionnaireId, MessageCodeType.ScreenedOutTerminationMessage, DefaultLanguage);

                if (String.IsNullOrEmpty(model.InterruptedTerminationActionMessage))
                    model.InterruptedTerminationActionMessage = context.Messages.GetMessageText(model.QuestionnaireId, MessageCodeType.InterruptedTerminationMessage, DefaultLanguage);

                if (String.IsNullOrEmpty(model.InactiveSurveyActionMessage))
                    model.InactiveSurveyActionMessage = context.Messages.GetMessageText(model.QuestionnaireId, MessageCodeType.InactiveSurveyMessage, DefaultLanguage);

                if (String.IsNullOrEmpty(model.SurveyReaccessActionMessage))
                    model.SurveyReaccessActionMessage = context.Messages.GetMessageText(model.QuestionnaireId, MessageCodeType.SurveyReaccessMessage, DefaultLanguage);
            }
        }
        #endregion TERMINATION

        #region QUESTIONNAIRE

        /// <summary>
        /// Builds the Questionnaire page; shortcut captions are read in the questionnaire's default
        /// language.
        /// </summary>
        [UpdateLastSurveyFilter]
        public ActionResult Questionnaire(int surveyId)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, surveyId, Context.Session.User.Id))
            {
                var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                var questionnaireDefaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

                var model = new SettingsQuestionnaireModel
                {
                    QuestionnaireId = surveyId,
                    IsReadonly = !DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Context.Session.User.Id),
                    BlockRandomizations = surveyOptions.BlocksRandomizations.Select(br => new BlockRandomizationModel(br)).ToList(),
                    Shortcuts = surveyOptions.Shortcuts.Select(shortcut => new ShortcutModel(shortcut, questionnaireDefaultLanguage)).ToList(),
                    ProgressionStartQuestion = new QuestionModel(surveyOptions.ProgressionStartQuestion),
                    ProgressionEndQuestion = new QuestionModel(surveyOptions.ProgressionEndQuestion),
                    QuitButtonIsExitSurvey = (surveyOptions.QuitButtonType == (byte)QuitButtonActions.ExitSurvey),
                    QuitButtonBranchToQuestion = new QuestionModel(surveyOptions.QuitButtonBranchToQuestion),
                    SurveyAutoAdvanceMode = (SurveyAutoAdvanceModes)surveyOptions.SurveyAutoAdvanceMode,
                    PIIVariables = surveyOptions.PIIVariables,
                    CanReadPII = DataContext.Current.Security.CanReadPII(Context.Session.User.Id),
                    ViewResponsesExcludedVariables = surveyOptions.ViewResponsesExcludedVariables
                };

                return View(model);
            }
        }

        /// <summary>
        /// A false result means SaveQuestionnaireSettings added a model error, and the view is
        /// re-rendered. An UpdateException thrown while saving is reported as a form-level error
        /// instead of a page failure.
        /// </summary>
        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.Modify)]
        public ActionResult Questionnaire(SettingsQuestionnaireModel questionnaireModel)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    if (SaveQuestionnaireSettings(questionnaireModel))
                    {
                        return RedirectToAction("Questionnaire", new { surveyId = questionnaireModel.QuestionnaireId });
                    }
                }
                catch (System.Data.Entity.Core.UpdateException)
                {
                    ModelState.AddModelError(string.Empty, ErrorMessages.QuestionnaireSettingsInvalidItems);
                }
            }
            return View(questionnaireModel);
        }

        private bool SaveQuestionnaireSettings(SettingsQuestionnaireModel questionnaireModel)
        {
            using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, questionnaireModel.QuestionnaireId, Context.Session.User.Id))
            {
                var surveyOptions = context.QuestionnaireVersion.SurveyOption;
                var progressionStartQuestion = questionnaireModel.ProgressionStartQuestion.IsValid ? context.Questions.GetById(questionnaireModel.ProgressionStartQuestion.Id.Value) : null;
                var progressionEndQuestion = questionnaireModel.ProgressionEndQuestion.IsValid ? context.Questions.GetById(questionnaireModel.ProgressionEndQuestion.Id.Value) : null;
                // Unlike the other references, this one is null-checked before IsValid is read, so
                // a form that omits the quit-branch field is handled as "no question".
                var quitButtonBranchToQuestion = questionnaireModel.QuitButtonBranchToQuestion != null && questionnaireModel.QuitButtonBranchToQuestion.IsValid ? context.Questions.GetById(questionnaireModel.QuitButtonBranchToQuestion.Id.Value) : null;

                // Prevent an unvalid sequence. The start question must be located before the end question
                if (progressionStartQuestion != null && progressionEndQuestion != null &&
                    (progressionStartQuestion.Block.Position > progressionEndQuestion.Block.Position ||
                    (progressionStartQuestion.Block.Position == progressionEndQuestion.Block.Position && progressionStartQuestion.Position > progressionEndQuestion.Position)))
                {
                    // For example, a start question in block position 2 with an end question in
                    // block position 1 is rejected, as is a start at position 5 and an end at
                    // position 3 within the same block; equal positions in the same block are
                    // allowed.
                    ModelState.AddModelError("ProgressionStartQuestion", ErrorMessages.QuestionSettingsStartEndQuestionsBadSequence);
                    // The method returns before any option is changed, so the context is disposed
                    // without SaveChanges and nothing is saved.
                    return false;
                }

                if (progressionStartQuestion != null)
                {
                    surveyOptions.ProgressionStartQuestion = progressionStartQuestion;
                }
                else
                {
                    surveyOptions.RemoveProgressionStartQuestion();
                }

                if (progressionEndQuestion != null)
                {
                    surveyOptions.ProgressionEndQuestion = progressionEndQuestion;
                }
                else
                {
                    surveyOptions.RemoveProgressionEndQuestion();
                }

                if (quitButtonBranchToQuestion != null)
                {
                    surveyOptions.QuitButtonBranchToQuestion = quitButtonBranchToQuestion;
                }
                else
                {
                    surveyOptions.RemoveQuitButtonBranchToQuestion();
                }

                // The checkbox maps to two values: ExitSurvey when checked and BranchTo otherwise.
                surveyOptions.QuitButtonType = questionnaireModel.QuitButtonIsExitSurvey ? (byte)QuitButtonActions.ExitSurvey : (byte)QuitButtonActions.BranchTo;

                // A null list leaves the stored randomizations or shortcuts untouched; any list
                // that is posted is applied row by row according to ObjectState.
                if (questionnaireModel.BlockRandomizations != null)
                {
                    SaveBlockRandomizations(context, surveyOptions, questionnaireModel.BlockRandomizations);
                }
                if (questionnaireModel.Shortcuts != null)
                {
                    SaveShortcuts(context, surveyOptions, questionnaireModel.Shortcuts);
                }

                surveyOptions.SurveyAutoAdvanceMode = (byte)questionnaireModel.SurveyAutoAdvanceMode;
                surveyOptions.PIIVariables = questionnaireModel.PIIVariables;
                surveyOptions.ViewResponsesExcludedVariables = questionnaireModel.ViewResponsesExcludedVariables;

                UpdateLastModificationDate(context);
                context.SaveChanges();
                return true;
            }
        }

        /// <summary>
        /// Runs two passes over the rows sorted by Position. The first applies deletes, adds and
        /// updates, including each row's position. The second links Synchronized rows by matching
        /// position numbers, not ids, against surveyOptions.BlocksRandomizations, which is why it
        /// runs only after every position has been written.
        /// </summary>
        private void SaveBlockRandomizations(IQuestionnaireContext context, ISurveyOptions surveyOptions, List<BlockRandomizationModel> randomizations)
        {
            var orderedRandomizations = randomizations.OrderBy(rand => rand.Position).ToArray();
            foreach (var randomization in orderedRandomizations)
            {
                switch (randomization.ObjectState)
                {
                    case ObjectState.Deleted:
                        // A Deleted row with Id 0 was added and removed in the browser before it
                        // was ever stored, so there is nothing to delete.
                        if (randomization.Id == 0)
                            continue;

                        context.BlockRandomizations.DeleteCondition(randomization.Id);
                        break;
                    case ObjectState.New:
                        var br1 = context.BlockRandomizations.AddCondition(context.Blocks.GetById(randomization.StartEntityId),
                                                                          context.Blocks.GetById(randomization.EndEntityId),
                                                                          randomization.Pattern);
                        br1.Position = randomization.Position;
                        break;
                    case ObjectState.Updated:
                        var br2 = context.BlockRandomizations.GetById(randomization.Id);
                        br2.StartBlock = context.Blocks.GetById(randomization.StartEntityId);
                        br2.EndBlock = context.Blocks.GetById(randomization.EndEntityId);
                        br2.RandomizationPattern = randomization.Pattern;
                        br2.Position = randomization.Position;

                        // Leaving the Synchronized pattern drops any existing link so that no
                        // stale synchronization remains.
                        if (randomization.Pattern != RandomizationPattern.Synchronized)
                        {
                            if (br2.SynchronizeWith != null)
                            {
                                br2.SynchronizeWith = null;
                            }
                        }

                        break;
                }
            }

            foreach (var randomization in orderedRandomizations)
            {
                if (randomization.ObjectState == ObjectState.New || randomization.ObjectState == ObjectState.Updated)
                {
                    if (randomization.Pattern == RandomizationPattern.Synchronized)
                    {
                        if (randomization.SynchronizedWith != null)
                        {
                            // SynchronizedWith holds the position of the target row. The link is
                            // set only when rows at both positions are found; otherwise the row is
                            // skipped without an error.
                            var initialBlockRandomization = surveyOptions.BlocksRandomizations.FirstOrDefault(rand => rand.Position == randomization.Position);
                            var synchronizedWithBlockRandomization = surveyOptions.BlocksRandomizations.FirstOrDefault(rand => rand.Position == randomization.SynchronizedWith);
                            if (initialBlockRandomization != null && synchronizedWithBlockRandomization != null)
                            {
                                initialBlockRandomization.SynchronizeWith = synchronizedWithBlockRandomization;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies shortcut rows sorted by Position, with captions in the default language. The
        /// stored position is a string one lower than the model's value; for example, model
        /// position 1 is stored as "0".
        /// </summary>
        private void SaveShortcuts(IQuestionnaireContext context, ISurveyOptions surveyOptions, List<ShortcutModel> shortcuts)
        {
            var orderedShortcuts = shortcuts.OrderBy(shortcut => shortcut.Position).ToArray();
            var defaultLanguage = context.QuestionnaireVersion.SurveyOption.DefaultLanguage;

            foreach (var shortcut in orderedShortcuts)
            {
                switch (shortcut.ObjectState)
                {
                    case ObjectState.Deleted:
                        if (shortcut.Id == 0)
                            continue;

                        // The stored shortcut is loaded by id and then passed to Delete; rows with
                        // Id 0 never existed in storage and are skipped above.
                        context.Shortcuts.Delete(context.Shortcuts.GetById(shortcut.Id));
                        break;
                    case ObjectState.New:
                        // New shortcuts are created from the block id directly, while updates
                        // resolve the block entity through context.Blocks.
                        var newShortcut = surveyOptions.AddShortcut(shortcut.BlockId, shortcut.ExitTo, defaultLanguage, shortcut.Caption);
                        newShortcut.Position = (shortcut.Position - 1).ToString();
                        break;
                    case ObjectState.Updated:
                        var existingShortcut = context.Shortcuts.GetById(shortcut.Id);
                        existingShortcut.BranchToBlock = context.Blocks.GetById(shortcut.BlockId);
                        existingShortcut.ExitTo = shortcut.ExitTo;
                        existingShortcut.SetText(defaultLanguage, shortcut.Caption);
                        existingShortcut.Position = (shortcut.Position - 1).ToString();
                        break;
                }
            }
        }
        #endregion QUESTIONNAIRE

        /// <summary>
        /// Returns the neutral-language list as JSON for the language autocomplete on the General
        /// page.
        /// </summary>
        public JsonNetActionResult GetLanguagesForAutoComplete()
        {
            return new JsonNetActionResult(LanguageHelpers.GetNeutralLanguages());
        }

        /// <summary>
        /// Records the UTC time, the current user and an update change-log entry on the context. It
        /// does not save anything itself, so each caller follows it with context.SaveChanges.
        /// </summary>
        private void UpdateLastModificationDate(IQuestionnaireContext context)
        {
            var surveyOptions = context.QuestionnaireVersion.SurveyOption;
            surveyOptions.LastModificationDate = DateTime.UtcNow;
            surveyOptions.LastModifiedBy = Context.Session.User.Id;
            context.AppendUpdateChangeLog(ChangeLogObjectType.Survey, context.QuestionnaireId, context.Questionnaire.Name);
        }

        #region Offline

        /// <summary>
        /// Surveys that are not offline are redirected to General, so this page shows only offline
        /// settings.
        /// </summary>
        [UpdateLastSurveyFilter]
        public ActionResult Offline(int surveyId)
        {
            if (!DataContext.Current.Survey.IsOfflineSurvey(surveyId))
                return RedirectToAction("General", new { surveyId });

            var quotaSettings = DataContext.Current.Quota[surveyId].GetSettings();
            var offlineSettings = DataContext.Current.Questionnaire.Get(surveyId, 0).GetOfflineSettings(0);

            var model = new SettingsOfflineModel
            {
                SurveyId = surveyId,
                Contacts = DataContext.Current.Survey.GetOfflineContactIds(surveyId),
                ClosedStrataRule = quotaSettings.ClosedStrataRule.GetValueOrDefault(),
                AllowCaseCreation = offlineSettings.AllowCaseCreation,
                IsReadonly = !DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Context.Session.User.Id),
            };

            var respondentColumns = DataContext.Current.Survey.GetOfflineRespondentColumns(surveyId);
            // Rows are marked Existing, so on post only rows the client changes to New, Updated or
            // Deleted are acted on.
            model.RespondentColumns = respondentColumns.Select(c => new RespondentColumnModel
            {
                Id = c.Id,
                Position = c.Position.GetValueOrDefault(),
                Title = c.Title,
                Variable = c.Variable,
                VariableLabel = GetVariableLabel(c.Variable),
                ObjectState = ObjectState.Existing
            });

            return View(model);
        }

        /// <summary>
        /// Reads the current quota settings and changes only ClosedStrataRule, so the other quota
        /// fields are written back unchanged. It then updates contacts, offline settings, quotas
        /// and respondent columns, and finally stamps the modification date in a separate context
        /// before redirecting.
        /// </summary>
        [HttpPost]
        public ActionResult Offline(SettingsOfflineModel model)
        {
            if (ModelState.IsValid)
            {
                var quotaSettings = DataContext.Current.Quota[model.SurveyId].GetSettings();
                quotaSettings.ClosedStrataRule = model.ClosedStrataRule;

                DataContext.Current.Survey.UpdateOfflineContacts(model.SurveyId, model.Contacts);
                DataContext.Current.Questionnaire[model.SurveyId, 0].UpdateOfflineSettings(
                    new OfflineSurveySettingsDTO
                    {
                        AllowCaseCreation = model.AllowCaseCreation
                    });
                DataContext.Current.Quota[model.SurveyId].UpdateSettings(Context.Session.User.Id, quotaSettings);
                SaveRespondentColumns(model.SurveyId, model.RespondentColumns);

                using (var context = ContextProvider.GetQuestionnaireContext(Context.Session.ClientId, model.SurveyId, Context.Session.User.Id))
                {
                    UpdateLastModificationDate(context);
                    context.SaveChanges();
                }

                return RedirectToAction("Offline", new { surveyId = model.SurveyId });
            }

            return View(model);
        }

        /// <summary>
        /// Names starting with "$" are looked up as system variables and shown with their localized
        /// display-name label. Any other name, or a "$" name with no matching system variable, is
        /// returned unchanged. ResourceManager.GetString returns null when the resource key is
        /// missing.
        /// </summary>
        private string GetVariableLabel(string variableName)
        {
            if (variableName.StartsWith("$"))
            {
                var systemVariable = DataContext.System.GetSystemVariable(variableName);
                if (systemVariable != null)
                {
                    return Labels.ResourceManager.GetString(systemVariable.DisplayName);
                }
            }
            return variableName;
        }

        /// <summary>
        /// A null list clears all respondent columns, while an empty list changes nothing. Rows are
        /// applied in Position order; rows marked Existing match no case and are left as they are,
        /// and Deleted rows with Id 0 are skipped because they were never stored.
        /// </summary>
        private void SaveRespondentColumns(int surveyId, IEnumerable<RespondentColumnModel> columns)
        {
            if (columns != null)
            {
                var orderedColumns = columns.OrderBy(rand => rand.Position);
                foreach (var column in orderedColumns)
                {
                    var dto = new OfflineRespondentColumnDTO
                    {
                        Position = column.Position,
                        Title = column.Title,
                        Variable = column.Variable
                    };

                    switch (column.ObjectState)
                    {
                        case ObjectState.New:
                            DataContext.Current.Survey.AddOfflineRespondentColumn(surveyId, dto);
                            break;
                        case ObjectState.Updated:
                            DataContext.Current.Survey.UpdateOfflineRespondentColumn(surveyId, column.Id, dto);
                            break;
                        case ObjectState.Deleted:
                            if (column.Id == 0)
                                continue;

                            DataContext.Current.Survey.DeleteOfflineRespondentColumn(surveyId, column.Id);
                            break;
                    }
                }
            }
            else
            {
                DataContext.Current.Survey.ClearOfflineRespondentColumn(surveyId);
            }
        }

        #endregion Offline
    }
}
