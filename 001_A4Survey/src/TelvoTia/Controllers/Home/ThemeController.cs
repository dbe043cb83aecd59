/*
 * Backs the theme editor. Editor renders the host page, and the other actions return JSON for the
 * client: the surveys a user can preview with, a preview survey's languages and engine URL,
 * library themes and single themes, a carousel feature flag, saving a theme, and adding a theme to
 * the library. Reads and writes go through DataContext.Current and the session's user and client
 * ids, and session state is read-only for these requests.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Evsano.API;
using Evsano.API.Enums.Security;
using Evsano.API.Themes;
using Evsano.Data;
using System.Collections.Generic;
using System.Web.Mvc.Html;
using Evsano.API.DTO.Themes.V2;
using Evsano.Utilities;
using Newtonsoft.Json;
using Torrira.SAT.BLL;
using Resources;
using A4Survey;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;

namespace TelvoTia.Controllers.Home
{
    [EvsanoSurveyFilter]
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ThemeController : A4Survey.Controllers.Controller
    {
        /// <summary>
        /// surveyId is optional and passed through to the page model. The editor base URL is the
        /// application base URL followed by "theme-editor".
        /// </summary>
        public ActionResult Editor(int themeId, int? surveyId = null)
        {
            var model = new ThemeEditorModel()
            {
                ThemeId = themeId,
                ThemeEditorBaseUrl = ViewHelpers.GetApplicationBaseUrl() + "theme-editor",
                SurveyId = surveyId,
                IsThemeEditorModEnabled = ViewHelpers.IsThemeEditorModEnabled()
            };

            return View(model);
        }

        /// <summary>
        /// Autocomplete entries for the current user are mapped from value/label pairs to Id/Name
        /// and sorted by name.
        /// </summary>
        public ActionResult GetPreviewSurveys()
        {
            var result = DataContext.Current.Survey.GetSurveysForAutoComplete(Session.User.Id, useS2: true)
                .Select(t => new ThemeSurveyDTO
                {
                    Id = t.Value,
                    Name = t.Label
                })
                .OrderBy(t => t.Name);

            return new JsonNetActionResult(result);
        }

        /// <summary>
        /// Builds a survey-engine URL from the encrypted survey token and fixed flags, plus the
        /// session language as dlang.
        /// </summary>
        public ActionResult GetPreviewSurvey(int surveyId)
        {
            var surveySessionContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);

            var defaultLanguage = surveySessionContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            var languages = surveySessionContext.QuestionnaireVersion.Languages.Select(l => l.Language).ToArray();

            var args = new List<string>
            {
                "st=" + Encrypter.GetEncryptedSurveyToken(Session.ClientId, surveyId),
                "m=1",
                "tedit=" + true.ToString(),
                $"tui={DateTime.UtcNow.Ticks}",
                "dlang=" + Session.Language
            };

            var theme = new ThemeSurveyDTO
            {
                Id = surveyId,
                Name = surveySessionContext.Questionnaire.Name,
                DefaultLanguage = defaultLanguage,
                Languages = languages,
                SurveyEngineUrl = ViewHelpers.GetS2BaseUrl() + "?" + String.Join("&", args)
            };

            return new JsonNetActionResult(theme);
        }

        /// <summary>
        /// Makes one GetThemeForEditor call per library theme, then copies the category id and name
        /// from the library entry. The Select is lazy and runs when the result is serialized.
        /// </summary>
        public ActionResult GetThemes()
        {
            var result = DataContext.Current.Theme.GetLibraryThemes(useS2: true)
                .Select(t =>
                {
                    ThemeDTO theme = DataContext.Current.Theme.GetThemeForEditor(t.Id);
                    theme.CategoryId = t.CategoryId;
                    theme.CategoryName = t.Category;

                    return theme;
                });

            return new JsonNetActionResult(result);
        }

        public ActionResult GetTheme(int themeId)
        {
            var theme = DataContext.Current.Theme.GetThemeForEditor(themeId);

            return new JsonNetActionResult(theme);
        }

        public ActionResult GetCarouselToggleEnableStatus()
        {
            // The flag is read as a client setting whose key is the enum member name
            // EnableCarrousel.
            var carouselFeatureToggled = DataContext.Current.Configuration.GetClientSetting<bool>(FeatureToggleKey.EnableCarrousel.ToString());

            return new JsonNetActionResult(carouselFeatureToggled);
        }

        [SkipValidateJsonXss] // The theme is not converted from JSON string when passed in the method, should be, but is not. This means there will be no runtime check for XSS attacks...
        public ActionResult UpdateTheme(int themeId, string theme)
        {
            var jsonSerializerSettings = new JsonSerializerSettings()
            {
                ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver()
                {
                    NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
                    {
                        //This converts the camelCase names (used in the clients javascript/node) to pascalCase (used in the server), in addition to check for properties in upper/lower/camel/mixed casing
                        ProcessDictionaryKeys = false, // Do NOT convert the camelCase dictionary keys to lowercase/snakecase!
                        OverrideSpecifiedNames = true
                    }
                }   // Be aware to never include propertynames in a Dictionary<string, X> that are the same except they are in different casings (e.g. "test" and "Test").
            };

            // The theme arrives as a raw JSON string and is deserialized here with the settings
            // above, then saved under the current user id.
            var themeObject = JsonConvert.DeserializeObject<ThemeDTO>(theme, jsonSerializerSettings);

            DataContext.Current.Theme.UpdateTheme(themeId, themeObject, Session.User.Id);

            return new JsonNetSuccessActionResult(InlineTexts.SavedChangeSuccess);
        }

        public ActionResult AddThemeToLibrary(int themeId, string name, string category = null)
        {
            // category may be null. A null category result passes a null category id to
            // AddThemeToLibrary through the null-conditional.
            var createCategoryResult = DataContext.Current.Theme.GetOrCreateCategory(category);

            DataContext.Current.Theme.AddThemeToLibrary(themeId, name, createCategoryResult?.Id, true, Session.User.Id);

            return new JsonNetSuccessActionResult(InlineTexts.SavedChangeSuccess);
        }
    }
}
