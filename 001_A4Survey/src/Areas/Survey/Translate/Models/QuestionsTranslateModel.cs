/*
 * Builds the view model for translating one question. It holds the question list and the
 * questionnaire's languages as drop-down items, plus whether auto-translation is offered for the
 * questionnaire.
 */
using System.Collections.Generic;
using Evsano.API.SAT;
using System.Linq;
using A4Survey.Helpers;
using System.Web.Mvc;
using Evsano.API.Entities;
using A4Survey.Models;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.API.Enums;

namespace A4Survey.Areas.Survey.Translate.Models
{
    public class QuestionsTranslateModel
    {
        public bool EnableAutoTranslate { get; set; }
        public int QuestionId { get; set; }
        public BaseTranslateModel Base { get; set; }
        public IEnumerable<SelectListItem> QuestionsListItems { get; set; }
        public IEnumerable<SelectListItem> SupportedLanguagesListItems { get; set; }

        public QuestionsTranslateModel(IQuestionnaireContext context, int questionId, string referenceLanguageCode, string translateLanguageCode, bool canModifyTranslations)
        {
            // Auto-translate needs both the client setting (false when absent) and the user's
            // auto-translate permission on this questionnaire; the permission is checked only when
            // the setting is on.
            EnableAutoTranslate = DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.EnableAutoTranslate.ToString(), false)
                                    && DataContext.Current.Security.HasPermission(Permissions.AutoTranslateQuestionnaire, context.QuestionnaireId, DataContext.Current.UserId);
            QuestionId = questionId;
            Base = new BaseTranslateModel { QuestionnaireId = context.QuestionnaireId, ReferenceLanguageCode = referenceLanguageCode, TranslateLanguageCode = translateLanguageCode, CanModifyTranslations = canModifyTranslations };
            // ToList runs the query once, here in the constructor, so the view sees a fixed list;
            // each item's value is the question id as text.
            QuestionsListItems = context.Questions.GetAllQuestions().Select(q => new SelectListItem { Text = q.Name, Value = q.Id.ToString() }).ToList();
            // Captions are the display labels for each language code, while values keep the raw
            // code for posting back.
            SupportedLanguagesListItems = context.QuestionnaireVersion.Languages.Select(l => new SelectListItem { Text = LanguageHelpers.GetLanguageLabel(l.Language), Value = l.Language }).ToList();
        }
    }
}
