/*
 * Builds a view model that holds a question's title and text in two languages, the reference
 * language and the translation target, so a view can show them side by side. Each value is looked
 * up through TranslateHelper with the default language code also passed, and the shared
 * BaseTranslateModel is kept for the view.
 */
namespace A4Survey.Areas.Survey.Translate.Models
{
    using Evsano.API.Entities;
    using A4Survey.Models;
    using System.Web.Mvc.Html;

    public class GeneralSettingsTranslator
    {
        public GeneralSettingsTranslator(IQuestion question, BaseTranslateModel baseTranslateModel)
        {
            // The reference and translate values come from the same helper and differ only in the
            // language code passed first.
            this.ReferenceQuestionTitle = TranslateHelper.GetQuestionTitle(question, baseTranslateModel.ReferenceLanguageCode, baseTranslateModel.DefaultLanguageCode);
            this.TranslateQuestionTitle = TranslateHelper.GetQuestionTitle(question, baseTranslateModel.TranslateLanguageCode, baseTranslateModel.DefaultLanguageCode);

            this.ReferenceQuestionText = TranslateHelper.GetQuestionText(question, baseTranslateModel.ReferenceLanguageCode, baseTranslateModel.DefaultLanguageCode);
            this.TranslateQuestionText = TranslateHelper.GetQuestionText(question, baseTranslateModel.TranslateLanguageCode, baseTranslateModel.DefaultLanguageCode);

            this.BaseTranslateModel = baseTranslateModel;
        }

        public string ReferenceQuestionTitle { get; set; }

        public string TranslateQuestionTitle { get; set; }

        public string ReferenceQuestionText { get; set; }

        public string TranslateQuestionText { get; set; }

        public BaseTranslateModel BaseTranslateModel { get; set; }
    }
}
