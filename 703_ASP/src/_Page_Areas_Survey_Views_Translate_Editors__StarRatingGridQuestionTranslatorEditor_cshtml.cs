/*
 * Renders the star rating grid translator as general settings, a single-column settings partial,
 * and grid rows.
 */
using A4Survey.Areas.Survey.Translate.Models;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace ASP
{
    public class _Page_Areas_Survey_Views_Translate_Editors__StarRatingGridQuestionTranslatorEditor_cshtml : WebViewPage<StarRatingGridQuestionTranslatorEditorModel>
    {
        /// <summary>
        /// The settings model here takes both the model's excluded and its mandatory setting lists,
        /// unlike the plain settings translator used by the other editors.
        /// </summary>
        public override void Execute()
        {
            // General Settings
            Html.RenderPartial("Editors/Translators/_GeneralSettingsTranslator", new GeneralSettingsTranslator(Model.Question, Model.BaseTranslateModel));

            // Settings
            Html.RenderPartial("Editors/Translators/_SingleColumnSettingsTranslator", new SingleColumnSettingsTranslatorModel(Model.Question, Model.BaseTranslateModel, Model.ExcludedSettings, Model.MandatorySettings));

            // Star Rating Grid Rows Translations
            Html.RenderPartial("Editors/Translators/_GridRowsTranslator", Model.GridRowsTranslatorModel);
        }
    }
}
