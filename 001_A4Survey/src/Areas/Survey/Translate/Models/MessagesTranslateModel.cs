/*
 * Builds the view model for translating survey messages: the survey and language pair, the
 * supported languages, the message type, and whether auto-translation is offered.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using A4Survey.Models;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.Data;


namespace A4Survey.Areas.Survey.Translate.Models
{
    public class MessagesTranslateModel
    {
        public bool EnableAutoTranslate { get; set; }
        public BaseTranslateModel Base { get; set; }
        public IEnumerable<SelectListItem> SupportedLanguagesListItems { get; set; }
        public TranslationMessageType MessagesType { get; set; }

        public MessagesTranslateModel(int surveyId, string referenceLanguage, string translateLanguage, bool canModifyTranslations, IEnumerable<SelectListItem> supportedLanguages, TranslationMessageType messageType)
        {
            // Auto-translate is offered only when the client setting is on (false if absent) and
            // the current user has the auto-translate permission on this survey. The && skips the
            // permission lookup when the setting is off.
            EnableAutoTranslate = DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.EnableAutoTranslate.ToString(), false)
                                    && DataContext.Current.Security.HasPermission(Permissions.AutoTranslateQuestionnaire, surveyId, DataContext.Current.UserId);
            Base = new BaseTranslateModel { QuestionnaireId = surveyId, ReferenceLanguageCode = referenceLanguage, TranslateLanguageCode = translateLanguage, CanModifyTranslations = canModifyTranslations };
            SupportedLanguagesListItems = supportedLanguages;
            MessagesType = messageType;
        }
    }
}
