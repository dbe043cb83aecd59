/*
 * Gathers what a question settings translation view needs: the question's exclusive translatable
 * setting names minus any excluded ones, whether short text is shown for this question type, and
 * that short text in the reference and target languages.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Areas.Survey.Translate.Models
{
    using Evsano.API.Entities;
    using A4Survey.Models;
    using System.Web.Mvc.Html;

    public class SettingsTranslatorModel
    {
        public SettingsTranslatorModel(IQuestion question, BaseTranslateModel baseTranslateModel, string[] excludedSettings)
        {
            IEnumerable<string> tmpSettingNames = question.GetAllExclusiveTranslatableSettingNames();

            // A null excludedSettings counts as empty, and if the question returns null names the
            // null-conditional leaves SettingNames null.
            this.SettingNames = tmpSettingNames?.Except(excludedSettings?? Enumerable.Empty<string>());

            this.Question = question;

            this.BaseTranslateModel = baseTranslateModel;

            // Short text is hidden for questions in the grid types group and for the five question
            // types listed by name.
            this.DisplayShortText = question.Type.QuestionTypeGroup.Name != "GridTypes" && question.Type.Name != "RespondentMetaData" && question.Type.Name != "CustomQuestion" && question.Type.Name != "Description" && question.Type.Name != "NumericRanking" && question.Type.Name != "Signature";

            // The calls differ only in language code and the last argument, which is true for the
            // reference language and false for the target.
            this.ReferenceQuestionShortText = TranslateHelper.GetQuestionShortText(question, baseTranslateModel.ReferenceLanguageCode, baseTranslateModel.DefaultLanguageCode, true);
            this.TranslateQuestionShortText = TranslateHelper.GetQuestionShortText(question, baseTranslateModel.TranslateLanguageCode, baseTranslateModel.DefaultLanguageCode, false);
        }

        public IQuestion Question { get; set; }

        public IEnumerable<string> SettingNames { get; set; }

        public BaseTranslateModel BaseTranslateModel { get; set; }

        public bool DisplayShortText { get; set; }
        public string ReferenceQuestionShortText { get; set; }
        public string TranslateQuestionShortText { get; set; }
    }
}
